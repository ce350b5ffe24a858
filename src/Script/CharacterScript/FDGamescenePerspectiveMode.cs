/*
 * Runs a side-scrolling flap mode seen through a perspective camera. Gamescene_Setuplevel resets
 * the character, camera and pools, lays out five poles and two sets of ground blocks (only the
 * mode set is shown), and leaves the mode in IDLE. The first Gamescene_ButtonDown switches to
 * INGAME and makes the body dynamic, after which Gamescene_Update drives horizontal speed and the
 * chase camera. Each Gamescene_Score marks the next queued pole and spawns one more ahead, adding
 * ground blocks whenever a new pole passes the last block. Gamescene_Die moves to DIE, which
 * blocks input and updates until the next setup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FDGamescenePerspectiveMode : FDGamesceneInstance 
{
	public GameObject m_prefabPoles;
	public GameObject m_prefabPolesHard;
	public GameObject m_prefabStaggeredPoles;
    public GameObject m_prefabTwoHoleStaggeredPoles;
    public GameObject m_prefabPoleBase;

    public GameObject m_prefabCoin;
    public GameObject m_objectCoin;
    public GameObject m_objectMessage;
    public GameObject m_objectMessageShadow;
    public GameObject m_spotLight;
    public GameObject m_prefabBlock;

    public Image m_imageFullBar;
    public Color m_colorFullBarYellow;
    public Color m_colorFullBarGain;
    public Color m_colorFullBarFull;

    public List<int> m_listSpawnTuning;
    public List<int> m_listSpawnTuningHard;
    public List<int> m_listSpawnTuningType;
    /// <summary>
    /// Index into m_listSpawnTuning for the next pole; Awake starts it at a random entry and
    /// SpawnPole wraps it to 0 after the last entry.
    /// </summary>
    private int m_currentSpawnTuningCount;
    private int m_currentSpawnTuningTypeCount;
    /// <summary>
    /// Height for the next pole; SpawnPole moves it up or down on each call and keeps it between
    /// POLE_MIN_HEIGHT and POLE_MAX_HEIGHT.
    /// </summary>
    private float m_currentPoleY;
    private float POLE_MIN_HEIGHT = 34.27f;
    private float POLE_MAX_HEIGHT = 240.15f;

    public List<Color> m_listCameraColors;
    public Light m_directionalLight;
    private CHAR_STATE m_eState;
    private MODE_STATE_LEVEL m_eModeState;

    public GameObject m_rootSpawnedObjects;

	private List<GameObject> m_ModeBlocks = new List<GameObject>();
	private List<GameObject> m_shopBlocks = new List<GameObject>();

	/// <summary>
	/// Poles that are spawned but not yet marked as next; SpawnLevel leaves four in it, and each
	/// score removes one and adds one, so it stays at four.
	/// </summary>
	private Queue<PoleObject> m_PipesQueue = new Queue<PoleObject>();

	[Header("Exclusive Variables")]

	[SerializeField] private fpsCloudsScript m_CloudsParallax;
	[SerializeField] private GameObject[] m_exclusiveObjects;
	[SerializeField] private GameObject m_extraLightObj;

	Rigidbody2D m_BirdRigidBody2D;

	int m_currentPipeColorIndex;
	[SerializeField]private GameObject m_BlockPrefabShop;

	/// <summary>
	/// Count of poles spawned since SpawnLevel; it scales how far heights may jump and how wide
	/// gaps are.
	/// </summary>
	int currentXIndex;
    public GameObject m_objectSky;
    GameObject spawnObject;
    private int m_poleColorRounder;
    /// <summary>
    /// X of the next pole; SpawnPole advances it by 200 per pole.
    /// </summary>
    private float currentX = 70f;

    /// <summary>
    /// Setter-only switch: true shows the exclusive objects and hides the extra light and cloud
    /// layer, false does the opposite; the clouds are stopped either way, and Gamescene_ButtonDown
    /// is what restarts them.
    /// </summary>
    private bool setExclusiveObjectsActive
	{
		set
		{
			foreach(GameObject exObj in m_exclusiveObjects)
				exObj.SetActive(value);
			
			m_extraLightObj.SetActive(!value);
			m_CloudsParallax.gameObject.SetActive(!value);
			m_CloudsParallax.IsMoving = false;
		}
	}

	/// <summary>
	/// Setter-only switch between the two block sets built by SpawnInitialBlocks: true shows the
	/// mode blocks and hides the shop blocks.
	/// </summary>
	public bool isGameModeBlocks
	{
		set
		{
			foreach(GameObject obj in m_shopBlocks)
				obj.SetActive(!value);
			foreach(GameObject obj in m_ModeBlocks)
				obj.SetActive(value);
		}
	}
	

	/// <summary>
	/// Pool sizes are registered with ZObjectMgr before any Spawn2D call, and the mode starts in
	/// DIE so input and updates are ignored until Gamescene_Setuplevel puts it in IDLE.
	/// </summary>
	void Awake()
	{
        ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_prefabPoles.name, 20, m_rootSpawnedObjects);
        ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_prefabBlock.name, 15, m_rootSpawnedObjects);
        ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_BlockPrefabShop.name, 15, m_rootSpawnedObjects);
        ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_prefabCoin.name, 15, m_rootSpawnedObjects);
        m_currentPoleY = Random.Range(POLE_MIN_HEIGHT,POLE_MAX_HEIGHT);
        m_eModeState = MODE_STATE_LEVEL.DIE;
        m_currentSpawnTuningCount = Random.Range(0, m_listSpawnTuning.Count);
        m_currentSpawnTuningTypeCount = 0;
 		m_BirdRigidBody2D = m_scriptCharacter.GetComponent<Rigidbody2D> ();

        
	}

    /// <summary>
    /// SmoothDamp's running velocity; it lives in a field so the damping carries over from one
    /// frame to the next.
    /// </summary>
    Vector3 velo = Vector3.one;
	public override void Gamescene_Update ()
    {
        
        // Nothing moves before the first tap or after a crash.
        if (m_eModeState == MODE_STATE_LEVEL.DIE || m_eModeState == MODE_STATE_LEVEL.IDLE)
            return;

		float Horizontalspeed = 78.55f;

		// Horizontal velocity is overwritten every frame and only vertical velocity is left to
		// physics: types 0 and 2 run at 78.55, type 3 at 110.55 and type 10 at (78.55 + 32) * 1.2
		// = 132.66; any other type keeps the body's current horizontal velocity.
		switch (GameScene.instance.m_birdType)
		{
			case 0:
				m_BirdRigidBody2D.velocity = new Vector2 (Horizontalspeed, m_BirdRigidBody2D.velocity.y);
			break;
			case 2:
				m_BirdRigidBody2D.velocity = new Vector2 (Horizontalspeed, m_BirdRigidBody2D.velocity.y);
			break;
			case 3:
				m_BirdRigidBody2D.velocity = new Vector2 (Horizontalspeed + 32, m_BirdRigidBody2D.velocity.y);
			break;
			case 10:
				float fastifier = 1.2f;
				m_BirdRigidBody2D.velocity = new Vector2 ((Horizontalspeed + 32) * fastifier, m_BirdRigidBody2D.velocity.y);
			break;
		}

        // The camera trails 160 units behind the character at z 0, and its height follows 25 units
        // above the character within -5..145, so a character at y 200 gives a camera y of 145.
        Vector3 target = new Vector3(m_scriptCharacter.transform.position.x - 160, 0, 0);
        target.y = Mathf.Clamp(m_scriptCharacter.transform.position.y + 25, -5, 145);
        // The smooth time scales with frame time (about 0.04 s at 60 fps), so the camera closes
        // most of the gap within a few frames.
        Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, target, ref velo, Time.deltaTime * 2.5f);
        
        
    }

    public override void Gamescene_ButtonDown ()
    {
        if (m_eModeState == MODE_STATE_LEVEL.DIE)
            return;

        // A tap from IDLE both starts the run and flaps, because the body turns dynamic just
        // before the flap check below.
        if (m_eModeState == MODE_STATE_LEVEL.IDLE)
        {
            m_eModeState = MODE_STATE_LEVEL.INGAME;
			m_BirdRigidBody2D.bodyType = RigidbodyType2D.Dynamic;
            m_CloudsParallax.IsMoving = true;
        }
        LeanTween.cancel(ZCameraMgr.instance.gameObject);
		// While the body is kinematic (set in Gamescene_Setuplevel), taps do not flap.
		if (m_BirdRigidBody2D.bodyType == RigidbodyType2D.Dynamic)
		{
			float flapStrength = 220f;
			m_scriptCharacter.Flap (flapStrength);
		}

    }

    public override void Gamescene_ButtonUp ()
    {
    }
    public override void Gamescene_Die()
    {
        // Makes a second collision in the same run a no-op, so the message and coin fade are not
        // replayed.
        if (m_eModeState == MODE_STATE_LEVEL.DIE)
            return;

        m_CloudsParallax.IsMoving = false;
        // The coin fades after 0.2 s and again when the message tween ends.
        LeanTween.delayedCall(0.2f, Coin_Fadeout);
        // The message sits 25 units ahead of the character; a crash at y 150 puts it at y 124.6.
        Vector3 messagePosition = m_scriptCharacter.gameObject.transform.position + new Vector3(25, 0, 0);


        if(messagePosition.y >= 124.6f)
        {
            messagePosition = new Vector3(messagePosition.x, 124.6f, messagePosition.z);
        }
        m_objectMessage.transform.position = messagePosition;
        LeanTween.cancel(m_objectCoin);
        // Alpha is forced back to 1 while the material's RGB is kept.
        Color dummyColor = m_objectMessage.GetComponent<Renderer>().material.color;
        m_objectMessage.GetComponent<Renderer>().material.color = new Color(dummyColor.r,dummyColor.g,dummyColor.b,1);
        LeanTween.move(m_objectMessage.gameObject, m_objectMessage.transform.position + new Vector3(0, 7, 0), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(Coin_Fadeout);

        // Random.Range with ints excludes 100, so the roll is 0..99: 81–99 gives "Ouch" (19
        // values), 61–80 "Woops", 41–60 "Oh!", 21–40 "Noo!" and 0–20 "Waaa" (21 values); the
        // shadow gets the same text.
        int randomSpeech = Random.Range(0, 100);
        if (randomSpeech > 80)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Ouch";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Ouch";
        }
        else if (randomSpeech > 60)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Woops";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Woops";
        }
        else if (randomSpeech > 40)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Oh!";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Oh!";
        }
        else if (randomSpeech > 20)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Noo!";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Noo!";
        }
        else
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Waaa";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Waaa";
        }



        m_eModeState = MODE_STATE_LEVEL.DIE;
    }

    private void Coin_Fadeout()
    {
        LeanTween.alpha(m_objectCoin.gameObject, 0, 0.5f);
    }

    /// <summary>
    /// The front pole is marked as next before a new one is spawned; Queue.Dequeue throws on an
    /// empty queue, so this relies on SpawnLevel having filled it.
    /// </summary>
    public override void Gamescene_Score()
    {
        DequeueNextPipe();
        SpawnPole();

        // One colour step per 5 points, clamped to the last entry: score 12 gives index 2, and
        // every score past the end of the list keeps the last colour.
        int colorIndex = Mathf.FloorToInt(GameScene.instance.GetScore() / 5f);
        if (colorIndex >= m_listCameraColors.Count - 1)
            colorIndex = m_listCameraColors.Count - 1;

        setBackgroundColor(m_listCameraColors[colorIndex]);
        
        // Every tenth point from 10 on shows level floor(score / 10) + 1, so score 10 shows "LEVEL
        // 2" and score 20 shows "LEVEL 3".
        if (GameScene.instance.GetScore() > 2)
        {
            if (GameScene.instance.GetScore() % 10 == 0 )
            {
                GameScene.instance.ShowMessage("LEVEL " + (Mathf.FloorToInt(GameScene.instance.GetScore() / 10f) + 1), 2);
            }
        }
    }


    /// <summary>
    /// The light always takes the given colour; the camera background uses a fixed parsed colour
    /// when given the first list entry, and the same colour otherwise.
    /// </summary>
    private void setBackgroundColor(Color _setColor)
    {
        m_directionalLight.color = _setColor;
        Color blue;
        ColorUtility.TryParseHtmlString("#87F8F3FF", out blue);
        Camera.main.backgroundColor = (_setColor == m_listCameraColors[0]) ? blue : _setColor;
    }

    /// <summary>
    /// Shows the bar in the full colour once coins reach the shop price and in yellow below it, the
    /// same test Gamescene_Setuplevel makes.
    /// </summary>
    private void ScoreRoutine()
    {
        if (GameScene.instance.GetCurrentCoins() >= GameScene.instance.GetCurrentShopPrice())
        {
            m_imageFullBar.color = m_colorFullBarFull;
        }
        else
        {
            m_imageFullBar.color = m_colorFullBarYellow;
        }
    }
    private void SpawnPole(bool isHard = false)
    {
        isHard = false;

        // The pole is spawned at the old currentX and height, then moved once both have advanced,
        // so it ends one step further on: the first pole of SpawnLevel spawns at x 150 and settles
        // at x 350.
        spawnObject = ZSingleton<ZObjectMgr>.Instance.Spawn2D(m_prefabPoles.name, new Vector2(currentX, m_currentPoleY));
        LeanTween.cancel(spawnObject);
        PoleObject p = spawnObject.GetComponent<PoleObject>();
        p.Reset();
        p.SetPipeColor(m_currentPipeColorIndex);
        // Pipe colours cycle 0, 1, 2, 0 through Mathf.Repeat.
        m_currentPipeColorIndex = (int)Mathf.Repeat(m_currentPipeColorIndex + 1, 3);

        m_poleColorRounder++;

        int yMoveDirection = 0;
        float incrementFactor = Random.Range(30f, 90f);

        float randomFactor = 60;

        // The modulo keeps the index inside the list; the list must not be empty.
        int currentTuning = m_listSpawnTuning [(m_currentSpawnTuningCount % m_listSpawnTuning.Count)];


        p.Spawn(currentTuning, currentXIndex);
        bool isSub = false;

        if (yMoveDirection == 0)
        {
            if (Random.Range(0, 100) > 50)
            {
                yMoveDirection = -1;
            }
            else
            {
                yMoveDirection = 1;
            }
        }

        // Exact comparison works because the clamps below set the height to exactly these bounds,
        // so a pole at a bound turns back on the next call.
        if (m_currentPoleY == POLE_MAX_HEIGHT)
            yMoveDirection = -1;
        else if (m_currentPoleY == POLE_MIN_HEIGHT)
        {
            yMoveDirection = 1;
        }


        int randomFactorNumber = Random.Range(0, 100);
        if (randomFactorNumber > 80)
        {
            incrementFactor = Random.Range(80f, 100f);
        }
        else if (randomFactorNumber > 30)
        {
            incrementFactor = Random.Range(60f, 80f);
        }
        else
        {
            incrementFactor = Random.Range(27f, 60f);
        }
        incrementFactor = 200;

        // For the same tuning, rises are smaller than drops; tuning values outside 0–3 keep the
        // default 60.
        if (yMoveDirection == 1)
        {
            switch (currentTuning)
            {
                case 0:
                    randomFactor = Random.Range(0f, 30f);
                    break;
                case 1:
                    randomFactor = Random.Range(30f, 60f);
                    break;
                case 2:
                    randomFactor = Random.Range(70f, 100f);
                    break;
                case 3:
                    randomFactor = 120;
                    break;
            }
        }
        else
        {
            switch (currentTuning)
            {
                case 0:
                    randomFactor = Random.Range(0f, 70f);
                    break;
                case 1:
                    randomFactor = Random.Range(70f, 150f);
                    break;
                case 2:
                    randomFactor = Random.Range(150f, 170f);
                    break;
                case 3:
                    randomFactor = 180;
                    break;
            }
        }

        // Early poles move less: up to index 10 by 70%, 11–20 by 80% and beyond that fully; tuning
        // 1 going down with a roll of 100 at index 5 shifts the height by 70.
        if (currentXIndex > 20)
            randomFactor *= 1f;
        else if (currentXIndex > 10)
            randomFactor *= 0.8f;
        else
        {
            randomFactor *= 0.7f;
        }
        p.m_debugTuning = currentTuning;
        if (yMoveDirection == 1)
            m_currentPoleY += randomFactor;
        else
            m_currentPoleY -= randomFactor;

        if (m_currentPoleY >= POLE_MAX_HEIGHT)
            m_currentPoleY = POLE_MAX_HEIGHT;
        if (m_currentPoleY <= POLE_MIN_HEIGHT)
            m_currentPoleY = POLE_MIN_HEIGHT;

        // The first pole after SpawnLevel ignores the steps above and sits at 90 ± 20.
        if (currentXIndex <= 0)
            m_currentPoleY = 90 + Random.Range(-20f, 20f);

        currentX += incrementFactor;

        if (isSub)
        {
            currentX += 30;
        }

        currentXIndex++;

        spawnObject.transform.localPosition = new Vector2(currentX, m_currentPoleY);

        int tuningType = m_listSpawnTuningType[m_currentSpawnTuningTypeCount % m_listSpawnTuningType.Count];
        tuningType = Random.Range(0, 100) % 4;


        int dummyTuning = Mathf.FloorToInt((currentXIndex - 1) / 5f);
        dummyTuning = 0;
        switch (dummyTuning)
        {
            case 0:
                p.Behavior_GapFixed();
                break;
            case 1:
                p.Behavior_GapFixedAnim();
                break;
            case 2:
                p.Behavior_GapMoving();
                break;
            case 3:
                p.Behavior_GapClosing();
                break;
            default:
                int randomTuning = Random.Range(0, 100) % 4;
                if (randomTuning == 0)
                {
                    p.Behavior_GapFixed();
                }
                else if (randomTuning == 1)
                {
                    p.Behavior_GapFixedAnim();
                }
                else if (randomTuning == 2)
                {
                    p.Behavior_GapMoving();
                }
                else
                {
                    p.Behavior_GapClosing();
                }

                break;
        }

        // SpawnBlock updates m_previousXblock, so each nested test sees the newest block; blocks
        // advance 100 per block against 200 per pole, so this usually adds two blocks and never
        // more than three per pole.
        if (spawnObject.transform.position.x > m_previousXblock)
        {
            SpawnBlock();
            if (spawnObject.transform.position.x > m_previousXblock)
            {
                SpawnBlock();

                if (spawnObject.transform.position.x > m_previousXblock)
                {
                    SpawnBlock();
                }
            }
        }

        // Gaps narrow as the run goes on, with the index already counting this pole: 1–10 gives
        // 0.31, 11–20 0.30, 21–30 0.29, 31–40 0.28 and above 40 0.27.
        float gapDistance = 0.27f;

        if (currentXIndex > 40)
        {
            gapDistance = 0.27f;
        }
        else if (currentXIndex > 30)
        {
            gapDistance = 0.28f;
        }
        else if (currentXIndex > 20)
        {
            gapDistance = 0.29f;
        }
        else if (currentXIndex > 10)
        {
            gapDistance = 0.30f;
        }
        else
        {
            gapDistance = 0.31f;
        }

        p.Tuning_SetGapDistance(gapDistance);

        m_currentSpawnTuningTypeCount++;
        if (m_currentSpawnTuningTypeCount >= m_listSpawnTuningType.Count)
            m_currentSpawnTuningTypeCount = 0;

        m_currentSpawnTuningCount++;
        if (m_currentSpawnTuningCount >= m_listSpawnTuning.Count)
            m_currentSpawnTuningCount = 0;

        // Only DequeueNextPipe sets isNextPipe to true.
        p.isNextPipe = false;
        m_PipesQueue.Enqueue(p);

	}

	/// <summary>
	/// Rebuilds the track with five poles from x 150 and marks the first as next, leaving four
	/// queued.
	/// </summary>
	void SpawnLevel()
	{
        m_PipesQueue.Clear();
		currentX = 150;
		currentXIndex = 0;
		for (int i = 0; i < 5; i++) 
		{
			SpawnPole ();
		}
		DequeueNextPipe();
	}

	void DequeueNextPipe()
	{
		m_PipesQueue.Dequeue().isNextPipe = true;
	}

	private float m_previousXblock;
	private float m_currentBlockX;
    
    private float m_shopBlockX;
  
    /// <summary>
    /// Spawns one pooled block of the chosen set; each set has its own X cursor that advances 100
    /// per block, while m_previousXblock records the latest block of either set.
    /// </summary>
    GameObject SpawnBlock(bool _forShop = false)
    {
        // The spawn position is replaced right away by a local position at y -25.87 and z 137.1.
        GameObject gameObjBlock = ZSingleton<ZObjectMgr>.Instance.Spawn2D( _forShop ? m_BlockPrefabShop.name : m_prefabBlock.name, new Vector2(m_currentBlockX, -27));
        gameObjBlock.transform.localPosition = new Vector3(_forShop ? m_shopBlockX : m_currentBlockX, -25.87f, 137.1f);
        gameObjBlock.GetComponent<StageBlock>().RefreshStageBlock();
        m_previousXblock = gameObjBlock.transform.position.x;
        if(!_forShop)
            m_currentBlockX += 100;
        else
            m_shopBlockX += 100;
        return gameObjBlock;
    }

	/// <summary>
	/// Both sets start at x -137 with 15 blocks 100 apart, so each spans -137 to 1263; the shop set
	/// is built last, so m_previousXblock ends at 1263.
	/// </summary>
	void SpawnInitialBlocks()
	{
		
		m_currentBlockX = -137;
        m_shopBlockX = -137;
		m_shopBlocks.Clear ();
		m_ModeBlocks.Clear ();
		for(int i = 0; i < 15;i++)
			m_ModeBlocks.Add (SpawnBlock(false));
		
		for(int i = 0; i < 15;i++)
			m_shopBlocks.Add (SpawnBlock(true));
	}

    public override void Gamescene_Setuplevel(bool hardreset)
    {
		GameScene.instance.CamBkgColorSetByHexCode (string.Empty, "FFFFFF"); //remove bkg colour set if any

        
        // A soft reset is skipped when the mode is already IDLE, so the track is not rebuilt
        // twice.
        if (!hardreset)
        {
            if (m_eModeState == MODE_STATE_LEVEL.IDLE)
                return;
        }

        m_spotLight.gameObject.SetActive(false);
        m_directionalLight.gameObject.SetActive(true);
        // Moves the message to x -9999, where it is not seen until the next crash.
        m_objectMessage.transform.localPosition = new Vector3(-9999, 0, 0);
        setBackgroundColor(m_listCameraColors[0]);

        if (GameScene.instance.GetCurrentCoins() >= GameScene.instance.GetCurrentShopPrice())
        {
            m_imageFullBar.color = m_colorFullBarFull;
        }
        else
        {
            m_imageFullBar.color = m_colorFullBarYellow;
        }

        m_scriptCharacter.Reset();
        m_scriptCharacter.gameObject.transform.position = GameScene.instance.m_objectCharacterRoot.gameObject.transform.position;
        // Kinematic with zero velocity and spin holds the character still until the first tap
        // makes it dynamic.
        m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		m_scriptCharacter.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		m_scriptCharacter.GetComponent<Rigidbody2D> ().angularVelocity = 0;

		// Gravity depends on bird type; type 0 and any unlisted type keep the current
		// gravityScale.
		switch (GameScene.instance.m_birdType)
		{
			case 0:
				
			break;
			case 2:
				m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().gravityScale = 90;

			break;
			case 3:
				m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().gravityScale = 95;
			break;
			case 10:
				m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().gravityScale = 74;
			break;
		}


		// Tweens are cancelled first so repeated setups do not stack the idle bob, which
		// ping-pongs 8 units over 1 s.
		LeanTween.cancel(m_scriptCharacter.gameObject);
		LeanTween.moveLocalY(m_scriptCharacter.gameObject, m_scriptCharacter.gameObject.transform.localPosition.y + 8, 1f).setLoopPingPong().setEase(LeanTweenType.easeInOutCubic);
        // The start height stays at least 40 inside the bounds, i.e. 74.27..200.15.
        m_currentPoleY = Random.Range(POLE_MIN_HEIGHT+40, POLE_MAX_HEIGHT-40);

        Camera main = Camera.main;
        main.orthographic = false;
        main.orthographicSize = 195;
        main.transform.eulerAngles = new Vector3(5, 90, 0);
        main.transform.position = new Vector3(-160, 25, 0);

        gameObject.SetActive(true);
        // Pools are reset before SpawnLevel and SpawnInitialBlocks draw new objects from them.
        ZSingleton<ZObjectMgr>.Instance.ResetAll();
        // Random.Range with ints gives 0..9, so this is 0..45 in steps of 5.
        m_poleColorRounder = Mathf.FloorToInt(Random.Range(0, 10) * 5);

        SpawnLevel();
        SpawnInitialBlocks();
        transform.localEulerAngles = Vector3.zero;
        m_eState = CHAR_STATE.IDLE;
        m_eModeState = MODE_STATE_LEVEL.IDLE;
        GameScene.instance.m_eState = GAME_STATE.IDLE;

        setExclusiveObjectsActive = false;
		isGameModeBlocks = true;
        
    }

	/// <summary>
	/// Reverses the setup switches: exclusive objects on, extra light and clouds off, then the mode
	/// object is deactivated.
	/// </summary>
	public override void Gamescene_Unloadlevel()
    {
        setExclusiveObjectsActive = true;
        gameObject.SetActive(false);
        Debug.Log("Unload Level");
    }

}
