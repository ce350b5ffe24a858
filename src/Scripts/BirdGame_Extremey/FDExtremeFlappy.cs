/*
 * Runs one side-scrolling flappy mode as an FDGamesceneInstance subclass, driven through its
 * Gamescene_* hooks. Awake leaves the mode in DIE, so Update and ButtonDown do nothing until
 * Gamescene_Setuplevel resets the character, camera and object pool, lays out five poles and
 * fifteen floor blocks, and sets IDLE. The first ButtonDown switches to INGAME and makes the bird
 * dynamic. Update then drives it forward and makes the camera follow. Each Gamescene_Score spawns
 * one more pole ahead, shifts the background colour and may raise the level. Pole placement
 * depends on currentX, m_currentPoleY and currentXIndex, which carry over from one SpawnPole call
 * to the next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FDExtremeFlappy : FDGamesceneInstance
{

    [SerializeField]
    public GameObject m_prefabPoles, m_prefabPolesHard, m_prefabStaggeredPoles, m_prefabTwoHoleStaggeredPoles, m_prefabPoleBase, m_prefabCoin;
    public GameObject m_objectCoin, m_objectMessage, m_objectMessageShadow, m_spotLight;
    public GameObject m_prefabBlock;

    public Image m_imageFullBar;

    public Color m_colorFullBarYellow;
    public Color m_colorFullBarGain;
    public Color m_colorFullBarFull;

    /// <summary>
    /// Pole patterns come from m_listSpawnTuning, cycled by m_currentSpawnTuningCount. Both lists
    /// read in SpawnPole must be non-empty, because indexing them by modulo Count throws on zero.
    /// </summary>
    public List<int> m_listSpawnTuning, m_listSpawnTuningHard, m_listSpawnTuningType;
    int m_currentSpawnTuningCount = 0, m_currentSpawnTuningTypeCount = 0;
    float m_currentPoleY = 0.0f;

    public List<Parallex> m_listParallax;
    public List<Color> m_listCameraColors;

    public Light m_directionalLight;



    CHAR_STATE m_eState = CHAR_STATE.IDLE;
    MODE_STATE_LEVEL m_eModeState = MODE_STATE_LEVEL.IDLE;

    int m_currentLevel = 1; // 1 ~ 5 

    Rigidbody2D m_BirdRigidBody2D;
    float currentX = 70.0f;
    /// <summary>
    /// Vertical limits for a pole's centre; SpawnPole clamps m_currentPoleY to this range after
    /// each step.
    /// </summary>
    float POLE_MIN_HEIGHT = 34.27f;
    float POLE_MAX_HEIGHT = 193.17f;

    public GameObject m_objectSky;
    GameObject spawnObject;

    private void Awake()
    {
        m_BirdRigidBody2D = m_scriptCharacter.GetComponent<Rigidbody2D>();
        // Setuplevel picks this value again before any pole spawns.
        m_currentPoleY = UnityEngine.Random.Range(POLE_MIN_HEIGHT, POLE_MAX_HEIGHT);
        m_eModeState = MODE_STATE_LEVEL.DIE;
        m_currentSpawnTuningTypeCount = 0;
    }

    int currentXIndex = 0;
    /// <summary>
    /// Forward speed depends on the bird type: 0 and 2 move at 63, 3 at 95, and 10 at 95 × 1.6 =
    /// 152. Types 4 and any other leave the x velocity that Flap or physics gave.
    /// </summary>
    public override void Gamescene_Update()
    {
        if (m_eModeState == MODE_STATE_LEVEL.DIE)
            return;

        if (m_eModeState == MODE_STATE_LEVEL.IDLE)
            return;

        switch (GameScene.instance.m_birdType)
        {
            case 0:
                m_BirdRigidBody2D.velocity = new Vector2(63, m_BirdRigidBody2D.velocity.y);
                break;

            case 2:
                m_BirdRigidBody2D.velocity = new Vector2(63, m_BirdRigidBody2D.velocity.y);
                break;
            case 3:
                m_BirdRigidBody2D.velocity = new Vector2(95, m_BirdRigidBody2D.velocity.y);
                break;
            case 4:
                break;
            case 10:
                float coef = 1.6f;
                m_BirdRigidBody2D.velocity = new Vector2(95 * coef, m_BirdRigidBody2D.velocity.y);
                break;
        }

        // The camera tracks only the bird's x, sitting 10 units ahead, with a fixed height of 50
        // and 300 units back in z.
        ZCameraMgr.instance.transform.localPosition = new Vector3(m_scriptCharacter.gameObject.transform.localPosition.x + 10.0f, 50.0f, m_scriptCharacter.gameObject.transform.localPosition.z - 300.0f);
    }

    public override void Gamescene_ButtonDown()
    {
        if (m_eModeState == MODE_STATE_LEVEL.DIE)
            return;

        // The first press starts the run: the body turns dynamic and parallax begins, so the same
        // press also flaps below.
        if (m_eModeState == MODE_STATE_LEVEL.IDLE)
        {
            m_eModeState = MODE_STATE_LEVEL.INGAME;
            m_BirdRigidBody2D.bodyType = RigidbodyType2D.Dynamic;
            foreach (Parallex p in m_listParallax)
            {
                p.StartParallax();
            }
        }

        // Stops any running camera tween so it does not fight the follow set in Gamescene_Update.
        LeanTween.cancel(ZCameraMgr.instance.gameObject);

        if (m_BirdRigidBody2D.bodyType == RigidbodyType2D.Dynamic)
        {
            m_scriptCharacter.Flap(220.0f);
        }
    }

    public override void Gamescene_ButtonUp()
    {

    }

    /// <summary>
    /// The DIE guard makes repeat calls harmless; the state is set last, after the effects.
    /// </summary>
    public override void Gamescene_Die()
    {
        if (m_eModeState == MODE_STATE_LEVEL.DIE)
            return;

        LeanTween.delayedCall(0.2f, Coin_Fadeout);

        Vector3 messageVector = m_scriptCharacter.gameObject.transform.position + new Vector3(25, 0, 0);
        // Caps the death message at y 124.6 so it stays in view when the bird dies high.
        if (messageVector.y >= 124.6f)
        {
            messageVector = new Vector3(messageVector.x, 124.6f, messageVector.z);
        }


        m_objectMessage.transform.position = messageVector;
        LeanTween.cancel(m_objectCoin);
        Color originalColor = m_objectMessage.GetComponent<Renderer>().material.color;
        // Restores full alpha, because Coin_Fadeout from an earlier death may have left it faded.
        m_objectMessage.GetComponent<Renderer>().material.color = new Color(originalColor.r, originalColor.g, originalColor.b, 1);
        LeanTween.move(m_objectMessage.gameObject, m_objectMessage.transform.position + new Vector3(0, 7, 0), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(Coin_Fadeout);
        // Picks one of five texts from a number in 0–99: 81–99 gives the first, 61–80 the second,
        // 41–60 the third, 21–40 the fourth, and 0–20 the last. The shadow mesh gets the same
        // text.
        int score = UnityEngine.Random.Range(0, 100);
        if (score > 80)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Ouch";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Ouch";
        }
        else if (score > 60)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Woops";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Woops";
        }
        else if (score > 40)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Oh!";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Oh!";
        }
        else if (score > 20)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Noo!";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Noo!";
        }
        else
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Waaa";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Waaa";
        }

        foreach (Parallex p in m_listParallax)
        {
            p.StopParallax();
        }

        m_eModeState = MODE_STATE_LEVEL.DIE;
    }

    #region Coin
    void Coin_Fadeout()
    {
        LeanTween.alpha(m_objectCoin.gameObject, 0, 0.5f);
    }
    #endregion

    /// <summary>
    /// Each point spawns the next pole, so the course grows one pole per pole passed.
    /// </summary>
    public override void Gamescene_Score()
    {
        SpawnPole();

        int coefColor = 0;
        // One background step every 5 points, capped at the last colour. For example, score 12
        // gives index 2; with four colours, score 23 gives 4, which is capped to 3.
        coefColor = Mathf.FloorToInt(GameScene.instance.GetScore() / 5f);
        if (coefColor >= m_listCameraColors.Count - 1)
        {
            coefColor = m_listCameraColors.Count - 1;
        }

        setBackgroundColor(m_listCameraColors[coefColor]);

        // At scores 10, 20, 30 and so on, shows "LEVEL n" with n = score / 10 + 1 (score 20 shows
        // LEVEL 3). It also plays the success effect on the pole just spawned and raises
        // m_currentLevel, which narrows later gaps.
        if (GameScene.instance.GetScore() > 2 && GameScene.instance.GetScore() % 10 == 0)
        {
            GameScene.instance.ShowMessage("LEVEL " + ((Mathf.FloorToInt(GameScene.instance.GetScore() / 10f)) + 1), 2);
            spawnObject.GetComponent<PoleObject>().EmitSuccess();
            m_currentLevel++;
        }
    }


    /// <summary>
    /// Shows the full-bar colour once the coins reach the current shop price, and the yellow colour
    /// otherwise.
    /// </summary>
    void ScoreRoutine()
    {
        if (GameScene.instance.GetCurrentCoins() >= GameScene.instance.GetCurrentShopPrice())
        {
            this.m_imageFullBar.color = m_colorFullBarFull;
        }
        else
        {
            this.m_imageFullBar.color = m_colorFullBarYellow;
        }
    }

    int m_poleColorRounder = 0;
    /// <summary>
    /// Places one pole and then plans the next position. The pole is spawned at the current
    /// (currentX, m_currentPoleY) and moved to the advanced position further down.
    /// </summary>
    void SpawnPole(bool isHard = false)
    {
        isHard = false;
        spawnObject = ZSingleton<ZObjectMgr>.Instance.Spawn2D(this.m_prefabPoles.name, new Vector2(currentX, m_currentPoleY));
        PoleObject poleScript = spawnObject.GetComponent<PoleObject>();
        LeanTween.cancel(spawnObject);

        poleScript.Reset();

        // Pipe colour rises with pole count: indices 0–9 use 0, 10–19 use 1, and 20 onward use 2.
        int coefColor = Mathf.FloorToInt(currentXIndex / 10f);
        if (coefColor >= 2)
        {
            coefColor = 2;
        }
        poleScript.SetPipeColor(coefColor);
        m_poleColorRounder++;


        int ldirection = 0;
        float randomXMove = UnityEngine.Random.Range(30.0f, 90.0f);
        float moveCoefY = 60;
        int currentSpawnTuning = m_listSpawnTuning[m_currentSpawnTuningCount % m_listSpawnTuning.Count];

        poleScript.Spawn(currentSpawnTuning, currentXIndex);

        bool isSub = false;

        // Range(0,100) > 50 is true for 51–99, so about 49 poles in 100 get a sub-pole, which also
        // adds 30 to the spacing below.
        if (UnityEngine.Random.Range(0, 100) > 50)
        {
            poleScript.SpawnSubs(1);
            isSub = true;
        }
        if (ldirection == 0)
        {
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                ldirection = -1;
            }
            else
            {
                ldirection = 1;
            }
        }
        // Exact equality works because the clamps below set these exact values. At a bound, the
        // direction is forced back toward the middle.
        if (m_currentPoleY == POLE_MAX_HEIGHT)
        {
            ldirection = -1;
        }
        else if (m_currentPoleY == POLE_MIN_HEIGHT)
        {
            ldirection = 1;
        }


        randomXMove = 140;

        if (ldirection == 1)
        {
            // The step size grows with the tuning value, and upward steps are smaller than
            // downward ones. Tuning values outside 0–3 keep the default of 60.
            switch (currentSpawnTuning)
            {
                case 0:
                    {
                        moveCoefY = UnityEngine.Random.Range(0f, 30f);

                    }
                    break;
                case 1:
                    moveCoefY = UnityEngine.Random.Range(30f, 60f);
                    break;
                case 2:
                    moveCoefY = UnityEngine.Random.Range(70f,100f);
                    break;
                case 3:
                    moveCoefY = 120;
                    break;
            }
        }
        else
        {
            switch (currentSpawnTuning)
            {
                case 0:
                    {
                        moveCoefY = UnityEngine.Random.Range(0f, 70f);

                    }
                    break;
                case 1:
                    moveCoefY = UnityEngine.Random.Range(70f, 150f);
                    break;
                case 2:
                    moveCoefY = UnityEngine.Random.Range(150f, 170f);
                    break;
                case 3:
                    moveCoefY = 180;
                    break;
            }
        }

        // Early poles use smaller steps. Indices up to 10 scale by 0.7 and 11–20 by 0.8. For
        // example, tuning 1 upward rolling 50 at index 5 gives 35, so Y moves from 100 to 135.
        if (currentXIndex > 20)
        {
            moveCoefY *= 1;
        }
        else if (currentXIndex > 10)
        {
            moveCoefY *= 0.8f;
        }
        else
        {
            moveCoefY *= 0.7f;
        }



        spawnObject.GetComponent<PoleObject>().m_debugTuning = currentSpawnTuning;

        if (ldirection == 1)
        {
            m_currentPoleY = m_currentPoleY + moveCoefY;

        }
        else
        {
            m_currentPoleY = m_currentPoleY - moveCoefY;
        }

        if (m_currentPoleY >= POLE_MAX_HEIGHT)
        {
            m_currentPoleY = POLE_MAX_HEIGHT;
        }
        if (m_currentPoleY <= POLE_MIN_HEIGHT)
        {
            m_currentPoleY = POLE_MIN_HEIGHT;
        }

        // The first pole of a layout ignores the step and sits at 90 ± 20.
        if (currentXIndex <= 0)
        {
            m_currentPoleY = 90 + UnityEngine.Random.Range(-20.0f, 20.0f);
        }

        // Poles are 140 apart, or 170 when a sub-pole was added.
        currentX = currentX + randomXMove;

        if (isSub)
        {
            currentX += 30;
        }

        currentXIndex++;
        spawnObject.transform.localPosition = new Vector2(currentX, m_currentPoleY);


        int currentTuningTypeTuning = m_listSpawnTuningType[this.m_currentSpawnTuningTypeCount % m_listSpawnTuningType.Count];
        currentTuningTypeTuning = UnityEngine.Random.Range(0, 100) % 4;

        int addCoefDiff = Mathf.FloorToInt((currentXIndex - 1) / 5f);

        addCoefDiff = 5;
        // With addCoefDiff at 5, the default branch runs and picks one of the four gap behaviours
        // at random.
        switch (addCoefDiff)
        {
            case 0:
                spawnObject.GetComponent<PoleObject>().Behavior_GapFixed();
                break;
            case 1:
                spawnObject.GetComponent<PoleObject>().Behavior_GapFixedAnim();
                break;
            case 2:
                spawnObject.GetComponent<PoleObject>().Behavior_GapMoving();
                break;
            case 3:
                 spawnObject.GetComponent<PoleObject>().Behavior_GapClosing();
                break;
            default:
                int defb = UnityEngine.Random.Range(0, 100) % 4;
                if (defb == 0)
                {
                    spawnObject.GetComponent<PoleObject>().Behavior_GapFixed();
                }
                else if (defb == 1)
                {
                    spawnObject.GetComponent<PoleObject>().Behavior_GapFixedAnim();
                }
                else if (defb == 2)
                {
                    spawnObject.GetComponent<PoleObject>().Behavior_GapMoving();
                }
                else
                {
                    spawnObject.GetComponent<PoleObject>().Behavior_GapClosing();
                }
                break;
        }


        // Keeps floor blocks ahead of the new pole. It adds up to three blocks of 100 units each
        // per pole, which covers the 140–170 spacing.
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

        // The base gap shrinks by pole index, from 0.32 (index ≤10) to 0.24 (index >40). It then
        // loses 0.012 per level above 1, with 0.2 as the floor. For example, index 25 at level 4
        // gives 0.28 − 0.036 = 0.244.
        float gapDistance = 0.24f;

        if (currentXIndex > 40)
        {
            gapDistance = 0.24f;
        }
        else if (currentXIndex > 30)
        {
            gapDistance = 0.26f;
        }
        else if (currentXIndex > 20)
        {
            gapDistance = 0.28f;
        }
        else if (currentXIndex > 10)
        {
            gapDistance = 0.30f;
        }
        else
        {
            gapDistance = 0.32f;
        }
        gapDistance = Mathf.Clamp(gapDistance - ((m_currentLevel - 1) * 0.012f), 0.200f,float.PositiveInfinity);
        poleScript.Tuning_SetGapDistance(gapDistance);

        // Both tuning counters wrap to 0 at their list lengths, so the patterns repeat.
        m_currentSpawnTuningTypeCount++;
        if (m_currentSpawnTuningTypeCount >= m_listSpawnTuningType.Count)
        {
            m_currentSpawnTuningTypeCount = 0;
        }

        m_currentSpawnTuningCount++;
        if (m_currentSpawnTuningCount >= m_listSpawnTuning.Count)
        {
            m_currentSpawnTuningCount = 0;
        }
    }


    /// <summary>
    /// Starts a fresh course at x 100 and resets the index, so the first pole gets the 90 ± 20
    /// height and the easiest tuning.
    /// </summary>
    void SpawnLevel()
    {
        currentX = 100.0f;
        currentXIndex = 0;

        for (int i = 0; i < 5; i++)
        {
            SpawnPole();
        }
    }

    float m_previousXblock, m_currentBlockX;
    /// <summary>
    /// Spawns a pooled floor block at m_currentBlockX with a fixed y and z. It records the block's
    /// world x for SpawnPole's look-ahead, then moves the next slot 100 units on.
    /// </summary>
    void SpawnBlock()
    {
        GameObject _object = ZSingleton<ZObjectMgr>.Instance.Spawn2D(this.m_prefabBlock.name, new Vector2(m_currentBlockX, -27.0f));
        _object.transform.localPosition = new Vector3(m_currentBlockX, -25.87f, 137.1f);
        _object.GetComponent<StageBlock>().RefreshStageBlock();

        m_previousXblock = _object.transform.position.x;
        m_currentBlockX += 100f;
    }

    /// <summary>
    /// Fifteen blocks from −137 cover up to x 1263 and leave the next slot at 1363.
    /// </summary>
    void SpawnInitialBlocks()
    {
        m_currentBlockX = -137.0f;
        for (int i = 0; i < 15; i++)
        {
            SpawnBlock();
        }
    }

    /// <summary>
    /// The colour and level reset run every time. A soft reset (hardreset false) then stops if the
    /// mode is already IDLE, so a level that is set up but not started is not rebuilt.
    /// </summary>
    public override void Gamescene_Setuplevel(bool hardreset)
    {
        GameScene.instance.CamBkgColorSetByHexCode("86F5F0FF","FFFFFF");
        m_currentLevel = 1;

        if (hardreset == false)
        {
            if (m_eModeState == MODE_STATE_LEVEL.IDLE)
                return;
        }

        m_spotLight.gameObject.SetActive(false);
        m_directionalLight.gameObject.SetActive(true);

        m_objectMessage.transform.localPosition = new Vector3(-9999, 0, 0);
        setBackgroundColor(m_listCameraColors[0]);

        m_scriptCharacter.Reset();
        m_scriptCharacter.gameObject.transform.position = GameScene.instance.m_objectCharacterRoot.gameObject.transform.position;
        m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        m_scriptCharacter.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        m_scriptCharacter.GetComponent<Rigidbody2D>().angularVelocity = 0;
        // Gravity is set only for types 2, 3 and 10; other types keep the body's existing
        // gravityScale.
        switch (GameScene.instance.m_birdType)
        {
            case 2:
                m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().gravityScale = 90;
                break;
            case 3:
                m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().gravityScale = 95;
                break;
            case 10:
                m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().gravityScale = 74;
                break;
            default:
                break;
        }

        LeanTween.cancel(m_scriptCharacter.gameObject);
        // An idle bob of 8 units, ping-ponging, lasts until Flap cancels tweens on the character.
        LeanTween.moveLocalY(m_scriptCharacter.gameObject, m_scriptCharacter.gameObject.transform.localPosition.y + 8, 1.0f).setLoopPingPong().setEase(LeanTweenType.easeInOutCubic);


        m_currentPoleY = UnityEngine.Random.Range(POLE_MIN_HEIGHT + 40, POLE_MAX_HEIGHT - 40);


        ZCameraMgr.instance.transform.localEulerAngles = new Vector3(10, 7, 0);
        ZCameraMgr.instance.transform.localPosition = new Vector3(m_scriptCharacter.gameObject.transform.localPosition.x - 32, 50.0f, m_scriptCharacter.gameObject.transform.localPosition.z - 300.0f);

        ZCameraMgr.instance.GetComponent<Camera>().orthographicSize = 190;
        UnityEngine.Camera.main.orthographic = true;

        this.gameObject.SetActive(true);

        // Clears pooled objects before the new poles and blocks are spawned.
        ZSingleton<ZObjectMgr>.Instance.ResetAll();
        // Range(0,10) is an int in 0–9, so this gives a multiple of 5 from 0 to 45.
        m_poleColorRounder = Mathf.FloorToInt(UnityEngine.Random.Range(0, 10) * 5f);

        SpawnLevel();

        SpawnInitialBlocks();


        this.transform.localEulerAngles = Vector3.zero;
        this.m_eState = CHAR_STATE.IDLE;
        // IDLE is what lets the first ButtonDown start the run.
        this.m_eModeState = MODE_STATE_LEVEL.IDLE;

        GameScene.instance.m_eState = GAME_STATE.IDLE;

        foreach (Parallex p in m_listParallax)
        {
            p.Reset();
        }

        this.m_currentSpawnTuningCount = 0;
    }

    /// <summary>
    /// Tints the directional light with the given colour. When the colour equals the first list
    /// entry, the camera background uses a fixed parsed colour; otherwise it uses the colour
    /// itself.
    /// </summary>
    void setBackgroundColor(Color _setColor)
    {
        m_directionalLight.color = _setColor;

        Color defaultColor;
        ColorUtility.TryParseHtmlString("#87F8F3FF", out defaultColor);
        UnityEngine.Camera.main.backgroundColor = (_setColor == m_listCameraColors[0] ? defaultColor : _setColor);
    }

    public override void Gamescene_Unloadlevel()
    {
        this.gameObject.SetActive(false);

        Debug.Log("Unload Level");
    }
}
