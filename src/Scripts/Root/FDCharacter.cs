/*
 * Controls the player bird: its Rigidbody2D, flap impulses and rotation tweens, and trail setup.
 * It turns contacts into game events. Collisions tagged Enemy or Floor call Die, which reports to
 * GameScene. Triggers tagged Coin score a pole pass. Triggers tagged Cat fly the pickup to the
 * coin bar and add a coin when the flight ends. Reset must run before flapping in each round; it
 * caches trail lengths on its first call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FDCharacter : MonoBehaviour
{
    public GameObject m_objectCharacter;
    public GameObject m_objectFoot;
    public GameObject m_objectTrail;

    public AudioClip m_audioFlap;
    public ParticleSystem m_particleSystem;



    float m_currentChargeTime = 0.0f;
    bool m_isDead = false;
    CHAR_STATE m_eState = CHAR_STATE.IDLE;

    [SerializeField] RectTransform m_CoinBarRect;
    [SerializeField] Rigidbody2D m_RigidBody2D;
    [SerializeField] TrailRenderer[] m_TrailRenderers;
    bool m_isInit = false;

    List<float> m_TrailNormalTimes = new List<float>();

    // Use this for initialization
    void Start()
    {
        // A looping squash tween; Flap and Die cancel it along with every other tween on this
        // object.
        LeanTween.scale(gameObject, new Vector3(1.0f, 0.9f, 1.0f), 0.5f).setLoopPingPong();
        Reset();
    }


    bool isWarpTime = false;
    // Update is called once per frame
    void Update()
    {
        // While warping, drag falls by 50 per second. Once it drops below zero it is set to 0 and
        // the warp ends.
        if (isWarpTime)
        {
            if (m_RigidBody2D.drag >= 0)
            {
                m_RigidBody2D.drag -= 50 * Time.deltaTime;
            }
            else
            {
                m_RigidBody2D.drag = 0;
                isWarpTime = false;
            }
        }
    }

    void FixedUpdate()
    {
        // Pushes down harder while falling, so the bird drops faster than it rises.
        if (m_RigidBody2D.velocity.y < 0.0f)
        {
            m_RigidBody2D.AddForce(new Vector2(0.0f, -300.0f));
        }
    }

    public void Reset()
    {
        // Trail times are cached only once, so halving them for mode 1 below does not compound
        // across resets. The cache needs m_TrailRenderers to keep the same length.
        if (m_isInit == false)
        {
            m_TrailNormalTimes.Clear();
            foreach (TrailRenderer t in this.m_TrailRenderers)
            {
                this.m_TrailNormalTimes.Add(t.time);
            }
            m_isInit = true;
        }

        

        this.m_isDead = false;
        this.transform.localEulerAngles = Vector3.zero;
        this.transform.localScale = new Vector3(1, 1, 1);
        this.m_objectTrail.SetActive(true);
        for (int i = 0; i < m_TrailRenderers.Length; i++)
        {
            float time = m_TrailNormalTimes[i];
            if (GameScene.instance.GetMode() == 1)
            {
                time = time / 2;
            }
            m_TrailRenderers[i].time = time;
            m_TrailRenderers[i].Clear();
        }
    }


    /// <summary>
    /// Plays 1–2 particles, a rotation tween chosen by the shop bird's animation type, and a
    /// velocity set by bird type, then the flap sound. Types 0, 1, 2 and 4 cancel the shop rotation
    /// and replace it with their own.
    /// </summary>
    public void Flap(float _baseJumpSpeed = 220.0f)
    {
        m_particleSystem.gameObject.SetActive(true);
        m_particleSystem.Emit(UnityEngine.Random.Range(1, 3));

        LeanTween.cancel(this.gameObject);

        switch (GameScene.instance.GetCurrentShopBird().flipAnimType)
        {
            case ShopBirdFlapAnimType.FLIP:
                {
                    LeanTween.rotateZ(this.gameObject, this.gameObject.transform.localEulerAngles.z - 150.0f, 0.35f).setEase(LeanTweenType.easeOutCubic);
                }
                break;
            case ShopBirdFlapAnimType.FLAPPY:
                {
                    LeanTween.rotateZ(this.gameObject, 39.0f, 0.15f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(DipDown);
                }
                break;
            case ShopBirdFlapAnimType.REVERSEFLIP:
                {
                    LeanTween.rotateZ(this.gameObject, this.gameObject.transform.localEulerAngles.z + 120.0f, 0.3f).setEase(LeanTweenType.easeOutCubic);
                }
                break;
            case ShopBirdFlapAnimType.FLIPPY:
                {
                    LeanTween.rotateZ(this.gameObject, this.gameObject.transform.localEulerAngles.z - 170.0f, 0.35f).setEase(LeanTweenType.easeOutCubic).setOnComplete(DipDown);
                }
                break;
        }


        // With the default 220, the resulting velocities are: type 0 (0,220), type 1 (100,250),
        // type 2 (0,170) whatever the argument, type 3 (x kept, 200), type 4 (50,150), and type 10
        // (x kept, 227).
        switch (GameScene.instance.m_birdType)
        {
                case 0:
                {

                    
                    m_RigidBody2D.velocity = new Vector2(0, _baseJumpSpeed);
                    LeanTween.cancel(this.gameObject);
                    LeanTween.cancel(this.gameObject);
                    LeanTween.rotateZ(this.gameObject, this.gameObject.transform.localEulerAngles.z + 60.0f, 0.2f).setEase(LeanTweenType.easeOutQuad);
                    
                }
                break;

            case 1:
                {
                    m_RigidBody2D.velocity = new Vector2(100, _baseJumpSpeed + 30);
                    LeanTween.cancel(this.gameObject);
                    LeanTween.cancel(this.gameObject);
                    LeanTween.rotateZ(this.gameObject, this.gameObject.transform.localEulerAngles.z + 120.0f, 0.3f).setEase(LeanTweenType.easeOutCubic);
                }
                break;

            case 2:
                {
                    m_RigidBody2D.velocity = new Vector2(0, 170);
                    LeanTween.cancel(this.gameObject);
                    LeanTween.cancel(this.gameObject);
                    LeanTween.rotateZ(this.gameObject, this.gameObject.transform.localEulerAngles.z + 150.0f, 0.3f).setEase(LeanTweenType.easeOutCubic);
                }
                break;

            case 3:
                {
                    m_RigidBody2D.velocity = new Vector2(m_RigidBody2D.velocity.x, _baseJumpSpeed - 20);

                }
                break;

            case 4:
                {
                    m_RigidBody2D.velocity = new Vector2(50, _baseJumpSpeed - 70);
                    LeanTween.cancel(this.gameObject);
                    LeanTween.cancel(this.gameObject);
                    LeanTween.rotateZ(this.gameObject, this.gameObject.transform.localEulerAngles.z + 150.0f, 0.3f).setEase(LeanTweenType.easeOutCubic);
                }
                break;

            case 10:
                {
                    m_RigidBody2D.velocity = new Vector2(m_RigidBody2D.velocity.x, _baseJumpSpeed + 7);
                }
                break;
        }

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioFlap, UnityEngine.Random.Range(0.9f, 1.1f));
    }


    public void Rotate()
    {
        LeanTween.rotateZ(this.gameObject, this.gameObject.transform.localEulerAngles.z + 150.0f, 0.1f).setEase(LeanTweenType.easeOutCubic);
    }

    /// <summary>
    /// Follows the FLAPPY and FLIPPY turns, tipping the bird nose-down to −90° over 0.8 s.
    /// </summary>
    void DipDown()
    {
        LeanTween.cancel(this.gameObject);
        LeanTween.rotateZ(this.gameObject, -90.0f, 0.8f).setEase(LeanTweenType.easeInOutCubic);
    }

    void FlipDown()
    {
        LeanTween.cancel(this.gameObject);
        LeanTween.rotateLocal(this.gameObject, new Vector3(0, 0, -90), 0.8f).setEase(LeanTweenType.easeInOutCubic);
    }

    public void Land()
    {
        m_RigidBody2D.angularVelocity = 0;
        m_RigidBody2D.velocity = Vector2.zero;
        GameScene.instance.Score(1);
    }

    /// <summary>
    /// Ignored in the results state. It spins the body with a torque from −950 to 900, emits 10–29
    /// particles, and sets m_isDead so coin triggers stop scoring.
    /// </summary>
    public void Die()
    {
        
        if (GameScene.instance.m_eState == GAME_STATE.RESULTS)
            return;

        LeanTween.cancel(this.gameObject);

        int randomLifes = UnityEngine.Random.Range(0, 120);


        m_RigidBody2D.AddTorque(UnityEngine.Random.Range(-950f, 900f));
        
        m_particleSystem.gameObject.GetComponent<ParticleSystem>().Emit(UnityEngine.Random.Range(10, 30));
        this.m_isDead = true;
        GameScene.instance.Die();
    }

    void Move()
    {
        m_RigidBody2D.bodyType = RigidbodyType2D.Dynamic;
    }

    void BackInTime()
    {
        m_RigidBody2D.bodyType = RigidbodyType2D.Dynamic;
    }

    

    /// <summary>
    /// An enemy hit also stops the pole's own animations through the PoleObject on a parent.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            Die();
            if (coll.gameObject.name == "piperedbottom" && GameScene.instance.m_eState == GAME_STATE.RESULTS)
            {
                this.transform.localScale = new Vector3(1.0f, UnityEngine.Random.Range(0.3f, 0.5f), 1.0f);
            }
            coll.gameObject.GetComponentInParent<PoleObject>().CancelAnims();
            isFloor = false;
        }


        if (coll.gameObject.tag == "Floor")
        {
            // Shop birds marked willFlat are squashed to 30–50% height when they hit the floor.
            if (GameScene.instance.GetCurrentShopBird().willFlat)
            {
                this.transform.localScale = new Vector3(1.0f, UnityEngine.Random.Range(0.3f, 0.5f), 1.0f);
            }
            LeanTween.cancel(this.gameObject);

            Die();
            isFloor = true;
        }
    }

    #region Coin
    public GameObject m_objectCoin;
    public AudioClip m_audioBumpCoin;
    void Coin_Fadeout()
    {
        LeanTween.alpha(m_objectCoin.gameObject, 0, 0.5f);
    }
    /// <summary>
    /// Runs when the pickup's flight ends. It adds one coin, hides the pickup, and re-enables the
    /// collider that the trigger disabled, so the pooled object can be collected again.
    /// </summary>
    void Coin_AddCoinRoutine(object p_coinObject)
    {
        GameObject currentCoinObject = (GameObject)p_coinObject;
        GameScene.instance.AddCoins(1, false);
        currentCoinObject.SetActive(false);


        currentCoinObject.gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }

    #endregion
    bool isFloor = false;

    void OnTriggerEnter2D(Collider2D coll)
    {


        // Scores once per pole, since PoleObject.isHit is checked first, and not after death. In
        // mode 2 the pole is told whether it was the last one.
        if (coll.gameObject.tag == "Coin" && !coll.gameObject.GetComponent<PoleObject>().isHit)
        {
            if (m_isDead)
            {
                return;
            }
            GameScene.instance.Score(1);
            bool islast = false;
            if (GameScene.instance.GetMode() == 2)
            {
                islast = GameScene.instance.LevelMode_GetPipesLeft == 0;
            }
            coll.gameObject.GetComponent<PoleObject>().Score(islast);
        }
        else if (coll.gameObject.tag == "Cat")
        {
            Vector3[] v = new Vector3[4];
            
                // Corner 2 of GetWorldCorners is the bar's top-right; the flight targets it, with
                // an offset in mode 1.
                m_CoinBarRect.GetWorldCorners(v);
                Vector3 targetPos = Camera.main.ScreenToWorldPoint(v[2]);
            LeanTween.move(coll.gameObject, GameScene.instance.GetMode() == 1 ? new Vector3(targetPos.x+100.0f, targetPos.y + 175.0f, targetPos.z - 100.0f ) : targetPos, 0.4f).setOnComplete(Coin_AddCoinRoutine, coll.gameObject).setEase(LeanTweenType.easeInQuad);

            // Disabling the collider during the 0.4 s flight stops the same pickup from triggering
            // twice.
            coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;

            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioBumpCoin);
        }

    }
}
