using UnityEngine;

/// <summary>
/// States of character.
/// </summary>
public enum MTCHAR_STATES
{
	IDLE,
	RUN,
	RUNSTRAIGHT,
	DIE,
	SWOOP,
	SWOOPUP,
	SUCCESS,
	POOPRUN
};

/// <summary>
/// AI for MT character.
/// </summary>
public class MTCharacter : MonoBehaviour { 

	/// <summary>
	/// Instance referene that can be accessed.
	/// </summary>
	public static MTCharacter instance;

	/// <summary>
	/// Object holding the sprite animator.
	/// </summary>
	public GameObject m_spriteObject;

	/// <summary>
	/// Root position where poop spawns.
	/// </summary>
	public GameObject m_objectHairRoot;
	/// <summary>
	/// Particle object for hits.
	/// </summary>
	public GameObject m_objectParticle;

	/// <summary>
	/// Particle object for death.
	/// </summary>
	public GameObject m_objectParticleChar;
	/// <summary>
	/// Root particle handler.
	/// </summary>
	public GameObject m_rootParticle;

	/// <summary>
	/// Audio for swooping.
	/// </summary>
	public AudioClip m_audioSwoosh;

	/// <summary>
	/// Current mode of MT level.
	/// </summary>
	public int m_currentMode;

	/// <summary>
	/// The prefab poop.
	/// </summary>
	public GameObject m_prefabPoop;
	/// <summary>
	/// The root poop.
	/// </summary>
	public GameObject m_rootPoop;

	/// <summary>
	/// The sfx poop spawn.
	/// </summary>
	public SFXHandler m_sfxPoopSpawn;
	/// <summary>
	/// The sfx poop die.
	/// </summary>
	public SFXHandler m_sfxPoopDie;

	/// <summary>
	/// Current state of the character.
	/// </summary>
	public MTCHAR_STATES m_currentState;
	/// <summary>
	/// State that SWOOPUP switches to once the climb passes m_maxFlight. RUN is honoured only above
	/// level 3; every other case ends in RunStraight.
	/// </summary>
	MTCHAR_STATES m_nextState;

	/// <summary>
	/// Minimum spawn range.
	/// </summary>
	float m_minSpawnRange = 0f;

	/// <summary>
	/// Move speed of the character, horizontal.
	/// </summary>
	float m_moveSpeed = 5f;
	/// <summary>
	/// Move speed of the character, vertical.
	/// </summary>
	float m_moveSpeedVertical = 3f;

	/// <summary>
	/// Direction of the character while moving, horizontal.
	/// -1 to left, 1 to right.
	/// </summary>
	float m_moveDirection = 1f;
	/// <summary>
	/// Direction of the character while moving, vertical
	/// -1 to down, 1 to up.
	/// </summary>
	float m_moveDirectionVertical = 1f;

	/// <summary>
	/// Whether the character has spawned since the last enemy hit.
	/// </summary>
	bool m_hasSpawned = false;

	/// <summary>
	/// Whether the character has pooped.
	/// </summary>
	bool m_hasPooped = false;

	/// <summary>
	/// Default scale of MT.
	/// </summary>
	public float m_defaultScale = 0.8f;

	/// <summary>
	/// Speed multiplier of the character.
	/// </summary>
	float m_speedMultiplier = 1f;

	/// <summary>
	/// The swoop speed.
	/// </summary>
	float m_swoopSpeed = -22f;

	/// <summary>
	/// Height at which swooping back up ends.
	/// </summary>
	float m_maxFlight = 9f;

	/// <summary>
	/// The max spawn range.
	/// </summary>
	float m_maxSpawnRange = 10f;

	/// <summary>
	/// The max speed multiplier when running.
	/// </summary>
	float m_maxSpeed = 1.5f;

	/// <summary>
	/// Target vertical position.
	/// </summary>
	float m_targetVertical = 0f;
	/// <summary>
	/// Max vertical range.
	/// </summary>
	float m_targetVerticalMax = 0f;

    /// <summary>
    /// Initialize.
    /// </summary>
    void Start()
	{
		m_moveDirection = 1f;
		m_moveDirectionVertical = -1f;
		instance = this;
		m_nextState = MTCHAR_STATES.RUN;
		m_hasSpawned = false;
		m_hasPooped = false;
		// Registers a pool of 20 poops keyed by the prefab name. Poop spawns by that same name, so
		// this must run before the first Poop call.
		ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_prefabPoop.name, 20, m_rootPoop);
	}
	
	/// <summary>
	/// Update.
	/// </summary>
	void Update()
	{
		// Each moving state rewrites the Rigidbody2D velocity every frame, overriding physics.
		// IDLE and DIE leave the last velocity as it was.
		switch (m_currentState)
		{
			case MTCHAR_STATES.IDLE:
				break;

			case MTCHAR_STATES.POOPRUN:
				// A vertical direction of 0 means the target height was reached, so neither branch
				// runs and the body stays at the zero velocity set on arrival.
				if (m_moveDirectionVertical == 1f) {
					MoveUpPoop ();
				}
				else if (m_moveDirectionVertical == -1f) {
					MoveDownPoop ();
				}
				break;

			case MTCHAR_STATES.RUN:
				// A value of 1 drives MoveLeft, which flips it to -1 past x = -5.6. MoveRight
				// flips it back past 5.6, so the character shuttles between those bounds.
				if (m_moveDirection == 1f)
				{
					MoveLeft();
				}
				else
				{
					MoveRight();
				}
				// After RunStraight the vertical direction is 0. MoveDown is then called, but
				// vertical velocity stays 0 unless y has dropped below -1.
				if (m_moveDirectionVertical == 1f) {
					MoveUp ();
				}
				else {
					MoveDown ();
				}
				break;

			case MTCHAR_STATES.RUNSTRAIGHT:
				if (m_moveDirection == 1f)
				{
					MoveLeft();
				}
				else
				{
					MoveRight();
				}
				if (m_moveDirectionVertical == 1f) {
					MoveUp ();
				}
				else {
					MoveDown ();
				}
				break;
			
			case MTCHAR_STATES.DIE:
				break;

			case MTCHAR_STATES.SWOOP:
				// Constant dive at 22 units per second. It lasts until another call changes the
				// state, usually the enemy collision.
				GetComponent<Rigidbody2D>().velocity = new Vector3(0f, m_swoopSpeed, 0f);
				break;

			case MTCHAR_STATES.SWOOPUP:
				
				GetComponent<Rigidbody2D>().velocity = new Vector3(0f, -m_swoopSpeed, 0f);
				// The climb ends only once local y passes m_maxFlight. Run and RunStraight then
				// restore the upright rotation and scale.
				if (transform.localPosition.y > m_maxFlight)
				{
					if (GameScene.instance.GetLevel() > 3 && m_nextState == MTCHAR_STATES.RUN)
					{
						Run(m_maxSpeed);
					}
					else
					{
						RunStraight(m_maxSpeed);
					}
				}
				break;

			case MTCHAR_STATES.SUCCESS:
				if (m_moveDirection == 1f)
				{
					MoveLeft();
				}
				else
				{
					MoveRight();
				}
				if (m_moveDirectionVertical == 1f) {
					MoveUp ();
				}
				else {
					MoveDown ();
				}
				break;
		}
	}

	/// <summary>
	/// Spawns a poop.
	/// </summary>
	public void Poop()
	{
		// A dead character never drops poop.
		if (m_currentState == MTCHAR_STATES.DIE)
		{
			return;
		}

		// The poop comes from the pool, so its parent, rotation, collider, body type, position and
		// scale are all set again before use.
		GameObject objectPoop = ZSingleton<ZObjectMgr>.Instance.Spawn2D(m_prefabPoop.name, m_objectHairRoot.transform.position);
		objectPoop.transform.parent = m_rootPoop.transform;
		objectPoop.transform.localEulerAngles = Vector3.zero;
		objectPoop.GetComponent<BoxCollider2D> ().enabled = true;
		objectPoop.GetComponent<Rigidbody2D> ().isKinematic = false;
		objectPoop.transform.position = m_objectHairRoot.transform.position;
		objectPoop.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
		// The newest poop becomes the ball GameScene tracks.
		GameScene.instance.m_objectBall = objectPoop;
		m_sfxPoopSpawn.PlaySFX ();
	}

	/// <summary>
	/// When player completes the game.
	/// </summary>
	public void Success() {
		
		// Guard so repeat calls keep the first random speed and direction.
		if (m_currentState == MTCHAR_STATES.SUCCESS)
		{
			return;
		}
		transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		transform.localScale = new Vector3 (m_defaultScale, m_defaultScale, m_defaultScale);
		m_speedMultiplier = Random.Range (1f, 2f);

		// The integer range excludes 100, so values 51..99 (49 of 100) start upward and 0..50 (51
		// of 100) start downward.
		int randomStart = Random.Range (0, 100);
		if (randomStart > 50) {
			m_moveDirectionVertical = 1f;
		} else {
			m_moveDirectionVertical = -1f;
		}
		m_currentState = MTCHAR_STATES.SUCCESS;
	}

	/// <summary>
	/// When the poop is die.
	/// </summary>
	public void PoopDie() {
		
		m_sfxPoopDie.PlaySFX ();
	}

	/// <summary>
	/// When the poop is running.
	/// </summary>
	public void PoopRun(float forceVertical = -999f) {
		// -999 means no height was forced, so the target is picked from a band that widens with
		// level. For example, level 12 gives a target from -1 to 9.
		if (forceVertical == -999f) {
			if (GameScene.instance.GetLevel () > 25) {
				m_targetVertical = Random.Range (-1f, 10f);
			} else if (GameScene.instance.GetLevel () > 10) {
				m_targetVertical = Random.Range (-1f, 9f);
			} else if (GameScene.instance.GetLevel () > 5) {
				m_targetVertical = Random.Range (-1f, 8f);
			} else {
				m_targetVertical = Random.Range (-1f, 7f);
			}
		}
		else {
			m_targetVertical = forceVertical;
		}


		// When y already equals the target, the previous vertical direction is kept.
		if (transform.localPosition.y < m_targetVertical) {
			m_moveDirectionVertical = 1f;
		} else if (transform.localPosition.y > m_targetVertical) {
			m_moveDirectionVertical = -1f;
		}
		m_currentState = MTCHAR_STATES.POOPRUN;
	}

	/// <summary>
	/// Set max speed.
	/// </summary>
	/// <param name="maxSpeed">Max speed.</param>
	public void SetMaxSpeed(float maxSpeed) {
		m_maxSpeed = maxSpeed;
		// Mode 1 runs slower. For example, 1.5 becomes 1.2.
		if (m_currentMode == 1) {
			m_maxSpeed *= 0.8f;
		}
	}

	/// <summary>
	/// Set default direction on spawn.
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void SetDirection(int direction) {
		// direction is expected to be 1 or -1. The sign mirrors the sprite on x.
		transform.localScale = new Vector3 (m_defaultScale * direction, m_defaultScale, m_defaultScale);
	}

	/// <summary>
	/// Set MT character to run mode.
	/// </summary>
	/// <param name="maxSpeed">Maximum speed.</param>
	public void Run(float maxSpeed = 1f)
	{
		if (m_currentState == MTCHAR_STATES.RUN)
		{
			return;
		}
		transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		transform.localScale = new Vector3 (m_defaultScale, m_defaultScale, m_defaultScale);
		// With the default maxSpeed of 1 the multiplier is exactly 1.
		m_speedMultiplier = Random.Range (1f, maxSpeed);

		int randomStart = Random.Range (0, 100);
		if (randomStart > 50) {
			m_moveDirectionVertical = 1f;
		} else {
			m_moveDirectionVertical = -1f;
		}
		m_currentState = MTCHAR_STATES.RUN;
	}

	/// <summary>
	/// Set MT character to straight run mode.
	/// </summary>
	/// <param name="maxSpeed">Maximum speed.</param>
	public void RunStraight(float maxSpeed = 1f)
	{
		if (m_currentState == MTCHAR_STATES.RUNSTRAIGHT)
		{
			return;
		}
		transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		transform.localScale = new Vector3 (m_defaultScale, m_defaultScale, m_defaultScale);
		m_speedMultiplier = Random.Range (1f, maxSpeed);
		// Zero vertical direction zeroes the vertical part of the velocity in MoveLeft and
		// MoveRight.
		m_moveDirectionVertical = 0f;
		m_currentState = MTCHAR_STATES.RUNSTRAIGHT;
	}

	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset()
	{
		// Undoes Die: the body becomes dynamic again, the collider is re-enabled and the animator
		// playback started in Die is stopped. PoopRun(3f) sends the character to height 3 in
		// POOPRUN.
		GetComponent<Rigidbody2D>().isKinematic = false;
		PoopRun (3f);
		m_hasSpawned = false;
		GetComponent<CircleCollider2D> ().enabled = true;
		m_spriteObject.GetComponent<Animator> ().StopPlayback ();
		m_objectParticle.SetActive (false);
	}

	/// <summary>
	/// Swoops downward.
	/// </summary>
	public void Swoop()
	{
		// No dive while dead. Re-entering SWOOP would only replay the swoosh.
		if (m_currentState == MTCHAR_STATES.DIE)
		{
			return;
		}

		if (m_currentState == MTCHAR_STATES.SWOOP)
		{
			return;
		}
		ZSingleton<ZAudioMgr>.Instance.PlaySFX (m_audioSwoosh);
		// Rotated -90 degrees so the sprite faces the dive.
		transform.localEulerAngles = new Vector3(0f, 0f, -90f);
		transform.localScale = new Vector3 (m_defaultScale, m_defaultScale, m_defaultScale);
		m_currentState = MTCHAR_STATES.SWOOP;
	}

	/// <summary>
	/// Sets the spawn range.
	/// </summary>
	public void SetSpawnRange(float minRange, float maxRange) {
		m_minSpawnRange = minRange;
		m_maxSpawnRange = maxRange;
	}

	/// <summary>
	/// Sets the character running at max speed.
	/// </summary>
	public void RandomSwoop()
	{
		Run (m_maxSpeed);
	}

	/// <summary>
	/// Swoops the up.
	/// </summary>
	public void SwoopUp()
	{
		
		if (m_currentState == MTCHAR_STATES.SWOOPUP)
		{
			return;
		}

		// Above 50 (49%) gives a zigzag run heading down, keeping the previous m_maxFlight. 31..50
		// (20%) climbs to within 2 of the top of the spawn range. 0..30 (31%) climbs to within 3
		// above the bottom. With ranges 0 and 10, that is 8–10 or 0–3.
		int random = Random.Range (0, 100);

		if (random > 50) {
			m_moveDirectionVertical = -1f;
			m_nextState = MTCHAR_STATES.RUN;
		} else {
			if (random > 30) {
				m_nextState = MTCHAR_STATES.RUNSTRAIGHT;
				m_maxFlight = Random.Range(m_maxSpawnRange - 2f, m_maxSpawnRange);
			} else {
				m_nextState = MTCHAR_STATES.RUNSTRAIGHT;
				m_maxFlight = Random.Range(m_minSpawnRange, m_minSpawnRange + 3f);
			}
		}

		// Mode 1 overrides the roll: always a straight run, at a height from the minimum spawn
		// range up to 6.
		if (m_currentMode == 1) {
			m_maxFlight = Random.Range (m_minSpawnRange, 6f);
			m_nextState = MTCHAR_STATES.RUNSTRAIGHT;
		}

		// Gravity off so the constant climb velocity is not pulled back down.
		GetComponent<Rigidbody2D>().gravityScale = 0;
		ZSingleton<ZAudioMgr>.Instance.PlaySFX (m_audioSwoosh);
		transform.localEulerAngles = new Vector3(0f, 0f, 90f);
		transform.localScale = new Vector3 (m_defaultScale, m_defaultScale, m_defaultScale);
		m_currentState = MTCHAR_STATES.SWOOPUP;
	}

	/// <summary>
	/// Swoops up to a fixed height, then runs straight.
	/// </summary>
	public void SwoopUpReset()
	{

		// Fixed climb to height 4, with no sound and no gravity change.
		if (m_currentState == MTCHAR_STATES.SWOOPUP)
		{
			return;
		}
		m_nextState = MTCHAR_STATES.RUNSTRAIGHT;
		m_maxFlight = 4f;

		transform.localEulerAngles = new Vector3(0f, 0f, 90f);
		transform.localScale = new Vector3 (m_defaultScale, m_defaultScale, m_defaultScale);
		m_currentState = MTCHAR_STATES.SWOOPUP;
	}

	/// <summary>
	/// Hit by sharp object, dies.
	/// </summary>
	public void Die()
	{
		if (m_currentState == MTCHAR_STATES.DIE)
		{
			return;
		}
		// A kinematic body with its collider off takes no further hits. OnCollisionEnter2D also
		// returns early in DIE.
		GetComponent<Rigidbody2D>().isKinematic = true;
		GetComponent<CircleCollider2D> ().enabled = false;
		m_currentState = MTCHAR_STATES.DIE;
		// The animator and death particle play only in modes 0 and 2, but the particle object is
		// still moved and activated in every mode.
		if (m_currentMode == 0 || m_currentMode == 2) {
			m_spriteObject.GetComponent<Animator>().StartPlayback();
		}
		m_objectParticleChar.GetComponent<ParticleSystem> ().Clear ();
		m_objectParticleChar.transform.position = m_rootParticle.transform.position;
		m_objectParticleChar.SetActive (true);
		if (m_currentMode == 0 || m_currentMode == 2) {
			m_objectParticleChar.GetComponent<ParticleSystem> ().Play ();
		}
	}

	/// <summary>
	/// Move toward another direction.
	/// </summary>
	void MoveLeft()
	{
		GetComponent<Rigidbody2D>().velocity = new Vector3(-m_moveSpeed * m_speedMultiplier, m_moveSpeedVertical * m_moveDirectionVertical * m_speedMultiplier, 0f);
		transform.localScale = new Vector3 (-m_defaultScale, m_defaultScale, m_defaultScale);

		// Left bound of the horizontal shuttle. In mode 1 each bounce also switches to a straight
		// run, and m_hasSpawned is set only outside RESULTS and READY.
		if (transform.localPosition.x < -5.6f)
		{
			m_moveDirection = -1f;

			ZSingleton<ZAudioMgr>.Instance.PlaySFX (m_audioSwoosh);
			if (!m_hasSpawned && m_currentMode == 1 && GameScene.instance.m_eState != GAME_STATE.RESULTS && GameScene.instance.m_eState != GAME_STATE.READY) {
				m_hasSpawned = true;
			}
			if (m_currentMode == 1) {
				RunStraight (m_maxSpeed);
			}
		} 
	}

	/// <summary>
	/// Move toward another direction.
	/// </summary>
	void MoveRight()
	{
		GetComponent<Rigidbody2D>().velocity = new Vector3(m_moveSpeed * m_speedMultiplier, m_moveSpeedVertical * m_moveDirectionVertical * m_speedMultiplier, 0f);
		transform.localScale = new Vector3 (m_defaultScale, m_defaultScale, m_defaultScale);

		if (transform.localPosition.x > 5.6f)
		{
			m_moveDirection = 1f;
			ZSingleton<ZAudioMgr>.Instance.PlaySFX (m_audioSwoosh);

			if (!m_hasSpawned && m_currentMode == 1 && GameScene.instance.m_eState != GAME_STATE.RESULTS && GameScene.instance.m_eState != GAME_STATE.READY) {
				m_hasSpawned = true;
			}
			if (m_currentMode == 1) {
				RunStraight (m_maxSpeed);
			}
		}
    }

	void MoveDown()
	{
		// Lower bound of the zigzag: below y = -1 the character turns upward.
		if (transform.localPosition.y < -1f) {
			m_moveDirectionVertical = 1f;
			ZSingleton<ZAudioMgr>.Instance.PlaySFX (m_audioSwoosh);
		}
    }

	void MoveUp()
	{
		// Upper bound of the zigzag: above y = 9 the character turns downward.
		if (transform.localPosition.y > 9f) {
			m_moveDirectionVertical = -1f;
			ZSingleton<ZAudioMgr>.Instance.PlaySFX (m_audioSwoosh);
		}
    }

	void MoveDownPoop()
	{
		// On passing the target, the direction is set to 0 so Update stops calling this, and the
		// swoosh plays once.
		if (transform.localPosition.y < m_targetVertical) {
			m_moveDirectionVertical = 0f;
			ZSingleton<ZAudioMgr>.Instance.PlaySFX (m_audioSwoosh);
			GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 0f, 0f);
    	}
		else {
			// Fixed speed of 10, not scaled by m_speedMultiplier.
			GetComponent<Rigidbody2D>().velocity = new Vector3(0f, -10, 0f);
    	}
    }

	void MoveUpPoop()
	{
		if (transform.localPosition.y > m_targetVertical) {
			m_moveDirectionVertical = 0f;
			ZSingleton<ZAudioMgr>.Instance.PlaySFX (m_audioSwoosh);
			GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 0f, 0f);
    	}
		else {
			GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 10, 0f);
    	}
    }

	/// <summary>
	/// Animates the death particle.
	/// </summary>
	/// <param name="enemyObject">Enemy object.</param>
	public void AnimateDeathParticle(GameObject enemyObject)
	{
		m_objectParticle.GetComponent<ParticleSystem>().Clear();
		m_objectParticle.transform.position = enemyObject.transform.position;
		m_objectParticle.SetActive(true);
		m_objectParticle.GetComponent<ParticleSystem>().Play();
	}

	/// <summary>
	/// When this object colliides with another.
	/// </summary>
	/// <param name="coll">Object collided.</param>
	void OnCollisionEnter2D(Collision2D coll) {
		// Hits are ignored while dead or once results are showing.
		if (m_currentState == MTCHAR_STATES.DIE)
		{
			return;
		}
		if (GameScene.instance.m_eState == GAME_STATE.RESULTS) {
			return;
		}
		// "Die" hazards end the run through GameScene rather than this Die method.
		if (coll.gameObject.tag == "Die")
		{
			GameScene.instance.Die();
		}
		else if (coll.gameObject.tag == "Enemy") {

			// SwoopUp returns early if already climbing, but the hit below is still scored.
			SwoopUp ();

			// Scores 2 when the character is in a narrow window on the enemy's leading side. For
			// an enemy at x = 2 moving right, the window is 1.95 < x < 2.5. Any other hit scores
			// 1.
			if (
				((coll.gameObject.GetComponent<MTEnemy>().m_moveDirection > 0f && transform.position.x < coll.gameObject.transform.position.x + 0.5f && transform.position.x > coll.gameObject.transform.position.x - 0.05f) ||
				(coll.gameObject.GetComponent<MTEnemy>().m_moveDirection < 0f && transform.position.x > coll.gameObject.transform.position.x - 0.5f && transform.position.x < coll.gameObject.transform.position.x + 0.05f))
			)
			{
				GameScene.instance.Score (2);
			}
			else {
				GameScene.instance.Score (1);
			}

			m_objectParticle.GetComponent<ParticleSystem>().Clear();
			m_objectParticle.transform.position = m_rootParticle.transform.position;
			m_objectParticle.SetActive(true);
			m_objectParticle.GetComponent<ParticleSystem>().Play();
			// Cleared so the next bounce counts again.
			m_hasSpawned = false;
		}
	}
}
