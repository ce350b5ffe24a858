/*
 * Runs the level mode of a side-scrolling flapping game. Each level has a fixed number of poles,
 * set to the best score plus one. Gamescene_Setuplevel resets the bird, camera and object pools,
 * then calls SpawnLevel to lay ground blocks and the first few poles. Each score lowers
 * m_PipesLeft and asks CreatePipeOrTree for the next pole, until every pole exists; the landing
 * tree is then placed past the last pole. The mode state goes DIE (from Awake until setup), then
 * IDLE (after setup), INGAME (first tap) and DIE (on death), and Gamescene_Update does nothing in
 * DIE or IDLE. Reaching the tree starts a coroutine that plays the finish ceremony and sets up the
 * next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Overrides the FDGamesceneInstance hooks, and all per-frame work happens in Gamescene_Update.
/// Pole and ground spawning share the cursors currentX, m_currentPoleY and m_currentBlockX, which
/// SpawnLevel resets.
/// </summary>
public class FDGamesceneLevelMode : FDGamesceneInstance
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


    /// <summary>
    /// Entries are read as tuning options 0 to 3, which pick the vertical step ranges in SpawnPole.
    /// The list is indexed modulo its Count, so it must not be empty.
    /// </summary>
    public List<int> m_listSpawnTuning;
    public List<int> m_listSpawnTuningHard;
    public List<int> m_listSpawnTuningType;
    private int m_currentSpawnTuningCount;
    private int m_currentSpawnTuningTypeCount;

    /// <summary>
    /// Vertical cursor for the next pole. After each step it is clamped to [POLE_MIN_HEIGHT,
    /// POLE_MAX_HEIGHT].
    /// </summary>
    private float m_currentPoleY;
    private float POLE_MIN_HEIGHT = 34.27f;
    private float POLE_MAX_HEIGHT = 193.17f;
    /// <summary>
    /// Poles spawned this level. Its Count against m_CurrentLevel decides between a pole and the
    /// tree, and its last entry anchors the tree's X.
    /// </summary>
    private List<GameObject> m_currentPoles = new List<GameObject>();

    public List<Parallex> m_listParallax;
    public List<Color> m_listCameraColors;
    public Light m_directionalLight;

    private CHAR_STATE m_eState = CHAR_STATE.IDLE;
    /// <summary>
    /// DIE blocks input and updates. IDLE waits for the first tap, and INGAME is normal play.
    /// </summary>
    private MODE_STATE_LEVEL m_eModeState = MODE_STATE_LEVEL.IDLE;

    public GameObject m_rootSpawnedObjects;

    // -----------------------------------------------------

    [Header("Exclusive Variables")]
    [SerializeField] GameObject m_FireworkObject;

    /// <summary>
    /// Poles the bird still has to pass. Each score lowers it, and below 1 the tree-landing check
    /// starts.
    /// </summary>
    private int m_PipesLeft;
    /// <summary>
    /// Total poles in this level, equal to best score + 1. It is also the target count for
    /// m_currentPoles and the level number shown at the finish.
    /// </summary>
    private int m_CurrentLevel;
    /// <summary>
    /// X cursor for the next pole. SpawnPole advances it by 140, or by 170 when side objects are
    /// spawned.
    /// </summary>
    float currentX = 70f;

    [SerializeField] GameObject m_referenceBirdTree;
    [SerializeField] AudioClip m_LevelManipSound;
    [SerializeField] AudioClip m_BirdToTreeSound;
    /// <summary>
    /// Instanced once in Awake and reused every level. SpawnLevel and Gamescene_Unloadlevel hide
    /// it, and CreatePipeOrTree shows it after the last pole.
    /// </summary>
    Transform m_BirdTreeToLand;
    Vector3 m_BirdLandPos;
    Rigidbody2D m_BirdRigidBody2D;

    /// <summary>
    /// Set when the finish triggers. It switches the camera to smoothing and stops
    /// LevelModeFinished from running again.
    /// </summary>
    bool m_isComplete;
    bool m_canLerpToMiddle;

    public int PipesLeft
    {
        get { return m_PipesLeft; }
    }

    /// <summary>
    /// Orthographic sizes, indexed by level / 5 and clamped to the last entry.
    /// </summary>
    [SerializeField] float[] m_cameraViewTuning;

    /// <summary>
    /// Number of poles spawned this level. It drives the pole colour, the step scaling and the
    /// gap-width bands.
    /// </summary>
    int currentXIndex;

    public GameObject m_objectSky;

    bool m_blocksForTreeCreated = false;
    private int m_poleColorRounder;

    /// <summary>
    /// Pole most recently spawned by SpawnPole.
    /// </summary>
    GameObject spawnObject;

    /// <summary>
    /// Registers pools under m_rootSpawnedObjects, keyed by prefab name, with sizes 20, 15, 15 and
    /// 10. Later Spawn2D calls use these same names.
    /// </summary>
    private void Awake()
    {
        m_BirdRigidBody2D = m_scriptCharacter.GetComponent<Rigidbody2D>();
        ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_prefabPoles.name, 20, m_rootSpawnedObjects);
        ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_prefabBlock.name, 15, m_rootSpawnedObjects);
        ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_prefabCoin.name, 15, m_rootSpawnedObjects);
        ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_FireworkObject.name, 10, m_rootSpawnedObjects);
        m_currentPoleY = Random.Range(POLE_MIN_HEIGHT, POLE_MAX_HEIGHT);

        // SET BIRD TO DIE UNTIL THIS SCENE ACTIVE
        m_eModeState = MODE_STATE_LEVEL.DIE;

        // Random starting offset into the tuning list, so each session starts the option cycle at
        // a different point.
        m_currentSpawnTuningCount = Random.Range(0, m_listSpawnTuning.Count);
        m_currentSpawnTuningTypeCount = 0;

        // Instantiated directly instead of from a pool. Later levels only reposition and toggle
        // it.
        GameObject _addTree = GameObject.Instantiate(m_referenceBirdTree, m_rootSpawnedObjects.transform);
        m_BirdTreeToLand = _addTree.transform;
    }

    // Update is called once per frame
    public override void Gamescene_Update()
    {
        // Before the first tap and after death, the bird is neither driven nor followed by the
        // camera.
        if (m_eModeState == MODE_STATE_LEVEL.DIE || m_eModeState == MODE_STATE_LEVEL.IDLE)
        {
            return;
        }

        float velocityX = 90f;

        // Horizontal speed is only forced while poles remain. Bird types 0 and 2 use 90, type 3
        // uses 122, and type 10 uses 90 + 32 × 1.2 = 128.4. Other types keep whatever X velocity
        // physics gives them.
        if (m_PipesLeft > 0)
        {
            switch (GameScene.instance.m_birdType)
            {
                case 0:
                    m_BirdRigidBody2D.velocity = new Vector2(velocityX, m_BirdRigidBody2D.velocity.y);
                    break;
                case 2:
                    m_BirdRigidBody2D.velocity = new Vector2(velocityX, m_BirdRigidBody2D.velocity.y);
                    break;
                case 3:
                    m_BirdRigidBody2D.velocity = new Vector2(velocityX + 32f, m_BirdRigidBody2D.velocity.y);
                    break;
                case 10:
                    float multiSpeed = 1.2f;
                    m_BirdRigidBody2D.velocity = new Vector2(velocityX + (32f * multiSpeed), m_BirdRigidBody2D.velocity.y);
                    break;
            }
        }

        Vector3 velocity = Vector3.zero;
        // During play the camera snaps to bird X − 5 at a fixed Y and Z. After completion it
        // SmoothDamps toward bird X − 39.75 with smooth time 4 × deltaTime, starting from a zero
        // velocity every frame.
        Vector3 _setCameraPos = !m_isComplete ? new Vector3(m_BirdRigidBody2D.transform.position.x-5f, 36.78f, -254f) : Vector3.SmoothDamp(Camera.main.transform.position, new Vector3(m_BirdRigidBody2D.transform.position.x - 39.75f, 36.78f, -254f), ref velocity, (Time.deltaTime * 4f));
        Camera.main.transform.position = _setCameraPos;

        // Once no poles remain, finishing starts when the tree's local X is within 150 of the
        // bird's. Example: bird at 1000 and tree at 1140 triggers it, since 1140 < 1150.
        // m_isComplete stops it from firing twice.
        if (m_PipesLeft < 1 && !m_isComplete)
        {
            // LEVEL FINISHED
            if (m_BirdTreeToLand.localPosition.x < m_BirdRigidBody2D.transform.localPosition.x + 150f)
            {
                LevelModeFinished();
            }
        }

    }

    public override void Gamescene_ButtonDown()
    {
        // Taps are ignored while dead.
        if (m_eModeState == MODE_STATE_LEVEL.DIE)
        {
            return;
        }

        // The first tap starts the run. The bird turns Dynamic (setup left it Static), the
        // remaining pole count is shown, and the parallax layers begin scrolling.
        if (m_eModeState == MODE_STATE_LEVEL.IDLE)
        {
            m_eModeState = MODE_STATE_LEVEL.INGAME;
            m_BirdRigidBody2D.bodyType = RigidbodyType2D.Dynamic;

            GameScene.instance.setScoreText(m_PipesLeft);

            foreach (Parallex script in m_listParallax)
            {
                script.StartParallax();
            }
        }

        LeanTween.cancel(ZCameraMgr.instance.gameObject);

        // Flapping needs a Dynamic body. After LevelFinishedSequence makes the bird kinematic,
        // taps no longer flap.
        if (m_BirdRigidBody2D.bodyType == RigidbodyType2D.Dynamic)
        {
            m_scriptCharacter.Flap(210f);
        }
    }

    public override void Gamescene_ButtonUp()
    {
    }

    public override void Gamescene_Die()
    {
        // Death is handled only once per run.
        if (m_eModeState == MODE_STATE_LEVEL.DIE)
        {
            return;
        }

        LeanTween.delayedCall(0.2f, Coin_Fadeout);


        // The popup sits 25 units right of the bird, with Y capped at 124.6 so it stays below that
        // height.
        Vector3 _setPos = m_scriptCharacter.gameObject.transform.position + new Vector3(25f, 0f, 0f);
        if (_setPos.y >= 124.6f)
        {
            _setPos = new Vector3(_setPos.x, 124.6f, _setPos.z);
        }

        m_objectMessage.transform.position = _setPos;
        LeanTween.cancel(m_objectCoin);
        // The popup's material alpha is forced to 1 so the message is fully visible before it
        // rises.
        Color _setColor = m_objectMessage.GetComponent<Renderer>().material.color;
        m_objectMessage.GetComponent<Renderer>().material.color = new Color(_setColor.r, _setColor.g, _setColor.b, 1f);


        // Rises 7 units over 0.5 s, then fades the coin through Coin_Fadeout.
        LeanTween.move(m_objectMessage.gameObject, m_objectMessage.transform.position + new Vector3(0f, 7f, 0f), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(Coin_Fadeout);

        // The roll is 0–99. 81–99 gives "Ouch", 61–80 "Woops", 41–60 "Oh!", 21–40 "Noo!", and 0–20
        // "Waaa". The shadow text is kept identical.
        int _roll = Random.Range(0, 100);

        if (_roll > 80)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Ouch";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Ouch";
        }
        else if (_roll > 60)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Woops";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Woops";
        }
        else if (_roll > 40)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Oh!";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Oh!";
        }
        else if (_roll > 20)
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Noo!";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Noo!";
        }

        else
        {
            m_objectMessage.GetComponent<TextMesh>().text = "Waaa";
            m_objectMessageShadow.GetComponent<TextMesh>().text = "Waaa";
        }

        foreach (Parallex script in m_listParallax)
        {
            script.StopParallax();
        }

        // Set last, which blocks further Update, input and Die handling.
        m_eModeState = MODE_STATE_LEVEL.DIE;
    }

    void Coin_Fadeout()
    {
        LeanTween.alpha(m_objectCoin.gameObject, 0f, 0.5f);

    }

    /// <summary>
    /// Each passed pole lowers the count, extends the ground by one block and, while poles remain,
    /// requests the next pole. Once every pole exists and the tree is placed, that request does
    /// nothing.
    /// </summary>
    public override void Gamescene_Score()
    {
        m_PipesLeft -= 1;
        GameScene.instance.setScoreText(m_PipesLeft);

        SpawnBlock();

        if (m_PipesLeft > 0)
        {
            CreatePipeOrTree();
        }
    }

    /// <summary>
    /// Spawns a pole until m_CurrentLevel poles exist. The next call shows the tree 200 units past
    /// the last pole at a fixed Y of −41.8, and later calls do nothing because the tree is already
    /// active.
    /// </summary>
    void CreatePipeOrTree()
    {
        if (m_currentPoles.Count < m_CurrentLevel)
        {
            SpawnPole();
        }
        else if (!m_BirdTreeToLand.gameObject.activeInHierarchy)
        {
            m_BirdTreeToLand.gameObject.SetActive(true);
            Vector3 _landTreeLocation = m_BirdRigidBody2D.transform.position;
            _landTreeLocation.x = m_currentPoles[m_currentPoles.Count - 1].transform.position.x + 200f;
            m_BirdTreeToLand.position = new Vector3(_landTreeLocation.x, -41.8f, 0.7f); // Set Bird Tree To
        }
    }

    /// <summary>
    /// The landing target is 50 units above the tree. One more block is laid so the ground reaches
    /// the finish.
    /// </summary>
    void LevelModeFinished()
    {
        m_isComplete = true;
        m_BirdLandPos = m_BirdTreeToLand.position;
        m_BirdLandPos.y += 50f;

        SpawnBlock();
        StartCoroutine(LevelFinishedSequence());
    }

    IEnumerator LevelFinishedSequence()
    {
        // The finished level number is submitted as the score for the high-score check.
        GameScene.instance.currentScore = m_CurrentLevel;
        GameScene.instance.trySetHighScore();

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_BirdToTreeSound);
        // Kinematic with zero velocity, so gravity and collisions don't fight the tweens that
        // follow.
        m_BirdRigidBody2D.isKinematic = true;
        m_BirdRigidBody2D.velocity = Vector2.zero;

        bool _isSwooshAnimationDone = false;
        GameObject _setObject = m_BirdRigidBody2D.gameObject;
        LeanTween.cancel(_setObject);

        float _setTime = 0.5f;
        // Four spins of 0.125 s each add up to 0.5 s, matching the duration of the move to the
        // landing point.
        LeanTween.rotateAroundLocal(m_BirdRigidBody2D.gameObject, Vector3.forward, 360f, _setTime/ 4f).setRepeat(4).setEase(LeanTweenType.easeInOutQuad);
        LeanTween.move(_setObject, m_BirdLandPos, _setTime).setEase(LeanTweenType.linear).setOnComplete(() => { _isSwooshAnimationDone = true; });

        // Polls every frame until the move's completion callback sets the flag.
        while (!_isSwooshAnimationDone)
        {
            yield return new WaitForEndOfFrame();
        }

        m_canLerpToMiddle = true;
        Vector3 _toBounceBirdPos = _setObject.transform.position;
        _toBounceBirdPos.y += 50f;
        LeanTween.cancel(_setObject);
        // Bounces 50 units up and back four times after a 0.15 s delay, while spinning twice at 1
        // s per turn.
        LeanTween.move(_setObject, _toBounceBirdPos, 0.5f).setDelay(0.15f).setRepeat(4).setLoopPingPong().setEase(LeanTweenType.easeOutCubic).setOnCompleteOnRepeat(true);
        LeanTween.rotateAround(_setObject, Vector3.forward, 360f, 1f).setDelay(0.15f).setRepeat(2).setEase(LeanTweenType.easeInOutSine);


        GameScene.instance.LevelMode_ShowSuccess();

        // Ten rounds 0.2 s apart, two fireworks each, so 20 in total. Each is placed 95–230 right
        // and 150–250 above the world point of the screen's bottom-left corner.
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.2f);


            for (int j = 0; j < 2; j++)
            {
                Vector2 _set = Camera.main.ScreenToWorldPoint(Vector2.zero);

                Vector2 _setPos = new Vector2(_set.x + Random.Range(95f, 230f), _set.y + Random.Range(150f, 250f));

                ZSingleton<ZObjectMgr>.Instance.Spawn2D(m_FireworkObject.name, _setPos);
            }


            yield return new WaitForEndOfFrame();
        }

        LeanTween.rotateZ(_setObject, 0f, 0.5f).setEase(LeanTweenType.easeInOutSine);


        yield return new WaitForSeconds(1f);

        // NEXT LEVEL CEREMONY

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_LevelManipSound);

        // Reuses the best-score label to read "LEVEL". It shows the finished level number with a
        // 1.2× pulse, then the next level number, before the next level is built.
        Text _getText = GameScene.instance.m_textBest;
        GameObject _getScoreRect = GameScene.instance.getScorePanelRect;
        _getText.gameObject.SetActive(true);
        _getText.text = "LEVEL";

        GameScene.instance.setScoreText(m_CurrentLevel);
        LeanTween.scale(_getScoreRect, new Vector2(1.2f, 1.2f), 0.5f).setEase(LeanTweenType.easeOutQuint);

        yield return new WaitForSeconds(0.75f);

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_LevelManipSound);
        GameScene.instance.setScoreText(m_CurrentLevel+1);
        LeanTween.scale(_getScoreRect, Vector2.one, 0.5f).setDelay(1f).setEase(LeanTweenType.easeOutQuint);

        yield return new WaitForSeconds(1.075f);

        GameScene.instance.SetupLevel();

    }

    /// <summary>
    /// Sets the bar to the full colour when coins cover the current shop price, otherwise to
    /// yellow. Gamescene_Setuplevel applies the same rule.
    /// </summary>
    void ScoreRoutine()
    {
        if (GameScene.instance.GetCurrentCoins() >= GameScene.instance.GetCurrentShopPrice())
        { // CAN BUY SHOP ITEM
            m_imageFullBar.color = m_colorFullBarFull;
        }
        else
        { // BAR IS YELLOW
            m_imageFullBar.color = m_colorFullBarYellow;
        }

    }

    void SpawnPole(bool isHard = false)
    {
        isHard = false;
        // A pooled pole is placed at the cursor, and its tweens are cancelled and reset so state
        // from an earlier use doesn't carry over.
        spawnObject = ZSingleton<ZObjectMgr>.Instance.Spawn2D(m_prefabPoles.name, new Vector2(currentX, m_currentPoleY));
        LeanTween.cancel(spawnObject);
        PoleObject poleObject = spawnObject.GetComponent<PoleObject>();
        poleObject.Reset();

        // Poles 0–9 use colour 0, poles 10–19 use 1, and all later poles use 2.
        int colorVersion = Mathf.FloorToInt(currentXIndex / 10f);
        if (colorVersion >= 2)
        {
            colorVersion = 2;
        }

        poleObject.SetPipeColor(colorVersion);
        m_poleColorRounder++;

        int yMoveDirection = 0;
        float pipeSpawnDistance = Random.Range(30f, 90f);
        float yMoveDistance = 60f;

        int chosenTuningOption = m_listSpawnTuning[m_currentSpawnTuningCount % m_listSpawnTuning.Count];

        poleObject.Spawn(chosenTuningOption, currentXIndex);

        // true for rolls 51–99, which is 49 out of 100.
        bool _shouldSpawnSubs = Random.Range(0, 100) > 50;

        // yMoveDirection starts at 0, so this always picks up or down at random.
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

        // At an exact bound the step is forced inward. This works because the clamps below write
        // the bound values exactly.
        if (m_currentPoleY == POLE_MAX_HEIGHT)
        {
            yMoveDirection = -1;
        }
        else if (m_currentPoleY == POLE_MIN_HEIGHT)
        {
            yMoveDirection = 1;
        }

        pipeSpawnDistance = 140f;


        // Upward steps are smaller than downward ones for the same option. Option 3 is fixed at
        // 120 up or 180 down, and any option outside 0–3 keeps the default of 60.
        if (yMoveDirection == 1)
        {
            switch (chosenTuningOption)
            {
                case 0:
                    yMoveDistance = Random.Range(0f, 30f); 
                    break;
                case 1:
                    yMoveDistance = Random.Range(30f, 60f); 
                    break;
                case 2:
                    yMoveDistance = Random.Range(70f, 100f);
                    break;
                case 3:
                    yMoveDistance = 120f;
                    break;
            }
        }
        else
        {
            switch (chosenTuningOption)
            {
                case 0:
                    yMoveDistance = Random.Range(0f, 70f);
                    break;
                case 1:
                    yMoveDistance = Random.Range(70f, 150f);
                    break;              
                case 2:
                    yMoveDistance = Random.Range(150f, 170f);
                    break;
                case 3:
                    yMoveDistance = 180f;
                    break;
            }
        }

        //  TESTING GAP RESTRICTIONS

        if (currentXIndex > 20)
        {
            yMoveDistance *= 1f;
        }
        else if(currentXIndex > 10)
        {
            yMoveDistance *= 0.8f;
        }
        else
        {
            yMoveDistance *= 0.7f;
        }

        poleObject.m_debugTuning =  chosenTuningOption;

        if (yMoveDirection == 1)
        {
            m_currentPoleY += yMoveDistance;
        }
        else
        {
            m_currentPoleY -= yMoveDistance;

        }


        // Example: Y 150 stepping up by 60 reaches 210 and is clamped to 193.17.
        if (m_currentPoleY >= POLE_MAX_HEIGHT)
        {
            m_currentPoleY = POLE_MAX_HEIGHT;
        }

        if (m_currentPoleY <= POLE_MIN_HEIGHT)
        {
            m_currentPoleY = POLE_MIN_HEIGHT;
        }

        // The first pole of a level ignores the step and sits at 70–110.
        if (currentXIndex <= 0)
        {
            m_currentPoleY = 90f + Random.Range(-20f, 20f);
        }

        // The pole is placed after the cursor advances. With SpawnLevel's start of 125, the first
        // pole lands at X 265, or 295 with side objects.
        currentX += pipeSpawnDistance;

        if (_shouldSpawnSubs)
        {
            currentX += 30f;
        }

        currentXIndex++;
        spawnObject.transform.localPosition = new Vector2(currentX, m_currentPoleY);

        int _chosenTypeTuning = m_listSpawnTuningType[m_currentSpawnTuningTypeCount % m_listSpawnTuningType.Count];
        _chosenTypeTuning = Random.Range(0, 100) % 4;


        m_currentSpawnTuningTypeCount++;

        if(m_currentSpawnTuningTypeCount >= m_listSpawnTuningType.Count)
        {
            m_currentSpawnTuningTypeCount = 0;
        }

        m_currentSpawnTuningCount++;

        if (m_currentSpawnTuningCount >= m_listSpawnTuning.Count)
        {
            m_currentSpawnTuningCount = 0;
        }



        // This resolves to 5, taking the random behaviour branch below, except for the flag pole,
        // which takes 0.
        int _debugCurrentRandom = Mathf.FloorToInt((currentXIndex - 1) / 5f);
        _debugCurrentRandom = 5;

        m_currentPoles.Add(spawnObject);

        // Poles still to come after this one. Example, level 3: the poles are labelled 2 and 1,
        // and the third becomes the flag pole.
        int _polesLeftAfter = m_CurrentLevel - m_currentPoles.Count;
        if (_polesLeftAfter > 0)
        {
            poleObject.setPosText(_polesLeftAfter, true);
        }
        else
        {
            _debugCurrentRandom = 0;
            poleObject.setFlagPole();
        }

        // CREATE SUBS ONLY IF DIFFERENCE IS MORE THAN ZERO
        if(_shouldSpawnSubs && _polesLeftAfter > 0)
        {
            poleObject.SpawnSubs(1);
        }

        // From level 5, gaps narrow in bands from 0.26 down to 0.18 as the pole count grows. The
        // last non-flag poles (1 or 2 left) get 0.02 less, floored at 0.18, and the flag gets
        // 0.1825–0.225. Below level 5 the bands run from 0.32 down to 0.24.
        float _setGapDist = 0f;

        if (m_CurrentLevel >= 5)
        {
            if (_polesLeftAfter == 0)
            { // IS FLAG
                _setGapDist = Random.Range(0.1825f, 0.225f);
            }
            else
            {
                _setGapDist = currentXIndex > 40 ? 0.18f : currentXIndex > 30 ? 0.20f : currentXIndex > 20 ? 0.22f: currentXIndex > 10 ? 0.24f : 0.26f;

                if (_polesLeftAfter < 3)
                {// LAKWATSERO MODE
                    _setGapDist = Mathf.Clamp(_setGapDist - 0.02f, 0.18f, float.PositiveInfinity);
                }
            }
        }
        else
        {
            _setGapDist = currentXIndex > 40 ? 0.24f : currentXIndex > 30 ? 0.26f : currentXIndex > 20 ? 0.28f : currentXIndex > 10 ? 0.3f : 0.32f;
        }


        poleObject.Tuning_SetGapDistance(_setGapDist);
        poleObject.LevelMode_RefreshActivationPos();

        // XPOS CHECKER
        for (int i = 0; i < 3; i++) // Minimize number of iterations
        {
            if (spawnObject.transform.localPosition.x > m_previousXblock)
            {
                SpawnBlock();
            }
        }

        switch (_debugCurrentRandom)
        {
            case 0:
                {
                    poleObject.Behavior_GapFixed();
                }
                break;
            case 1:
                {
                    poleObject.Behavior_GapFixedAnim();
                }
                break;
            case 2:
                {
                    poleObject.Behavior_GapMoving();
                }
                break;
            case 3:
                {
                    poleObject.Behavior_GapClosing();
                }
                break;

            // Rolls 0–99 modulo 4 are spread evenly, so fixed and animated each get 25% and moving
            // gets 50%.
            default:
                {
                    int _choice = Random.Range(0, 100) % 4;

                    if (_choice == 0)
                    {
                        poleObject.Behavior_GapFixed();
                    }
                    else if (_choice == 1)
                    {
                        poleObject.Behavior_GapFixedAnim();
                    }
                    else
                    {
                        poleObject.Behavior_GapMoving();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Resets the cursors, then lays 8 blocks from X −150 to 550. Example: best score 2 gives level
    /// 3, and 4 calls to CreatePipeOrTree produce 3 poles and then the tree. With best 10, 5 calls
    /// give 5 poles, and the rest follow one per score.
    /// </summary>
    void SpawnLevel()
    {
        m_BirdTreeToLand.gameObject.SetActive(false); // DEACTIVATE

        currentX = 125f;
        m_currentBlockX = -150f;
        currentXIndex = 0;

        m_currentPoles.Clear();
        int _setBest = GameScene.instance.GetBestScore()+1;

        m_PipesLeft = _setBest;
        m_CurrentLevel = m_PipesLeft;

        for (int i = 0; i < 8; i++)
        {
            SpawnBlock();
        }

        for (int i = 0; i < Mathf.Clamp(_setBest+1, 0, 5); i++)
        {
            CreatePipeOrTree();
        }
    }

    /// <summary>
    /// X of the most recently laid block.
    /// </summary>
    float m_previousXblock;

    /// <summary>
    /// X for the next block, which moves forward 100 per block.
    /// </summary>
    float m_currentBlockX;
    void SpawnBlock()
    {

        GameObject _setObj = ZSingleton<ZObjectMgr>.Instance.Spawn2D(m_prefabBlock.name, new Vector2(m_currentBlockX, -27));
        // Overrides the spawn position with the ground's fixed Y and depth.
        _setObj.transform.localPosition = new Vector3(m_currentBlockX, -25.87f, 137.1f);
        _setObj.GetComponent<StageBlock>().RefreshStageBlock();

        m_previousXblock = _setObj.transform.localPosition.x;
        m_currentBlockX += 100f;
    }

    /// <summary>
    /// Background colours are applied on every call. Without a hard reset, an already idle level is
    /// left as it is.
    /// </summary>
    public override void Gamescene_Setuplevel(bool hardreset)
    {
        GameScene.instance.CamBkgColorSetByHexCode("7185E3FF", "9CAAECFF");

        if (!hardreset && (m_eModeState == MODE_STATE_LEVEL.IDLE))
        {
            return;
        }

        m_blocksForTreeCreated = false;

        m_isComplete = false;
        m_canLerpToMiddle = false;
        m_spotLight.gameObject.SetActive(false);
        m_directionalLight.gameObject.SetActive(true);

        m_objectMessage.transform.localPosition = new Vector3(-9999f, 0f, 0f);
        m_directionalLight.color = m_listCameraColors[0];

        if (GameScene.instance.GetCurrentCoins() >= GameScene.instance.GetCurrentShopPrice())
        { // CAN BUY SHOP ITEM
            m_imageFullBar.color = m_colorFullBarFull;
        }
        else
        { // BAR IS YELLOW
            m_imageFullBar.color = m_colorFullBarYellow;
        }

        // BIRD IS ALIVE AGAIN AT THIS STAGE
        m_scriptCharacter.Reset();

        m_scriptCharacter.gameObject.transform.position = GameScene.instance.m_objectCharacterRoot.gameObject.transform.position;
        // Held Static so the bird doesn't fall before the first tap. Gamescene_ButtonDown switches
        // it to Dynamic.
        m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        m_scriptCharacter.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        m_scriptCharacter.GetComponent<Rigidbody2D>().angularVelocity = 0f;

        // Only bird types 2, 3 and 10 set their own gravity. Other types keep the body's current
        // gravityScale.
        switch (GameScene.instance.m_birdType)
        {
            case 2:
                {
                    m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().gravityScale = 90;
                }
                break;
            case 3:
                {
                    m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().gravityScale = 95;
                }
                break;
            case 10:
                {
                    m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().gravityScale = 74;
                }
                break;
        }

        LeanTween.cancel(m_scriptCharacter.gameObject);
        // Idle hover of 8 units up and down, cancelled again by the finish sequence.
        LeanTween.moveLocalY(m_scriptCharacter.gameObject, m_scriptCharacter.gameObject.transform.localPosition.y + 8f, 1).setLoopPingPong().setEase(LeanTweenType.easeInOutCubic);
        // The starting height stays 40 inside each bound, 74.27–153.17.
        m_currentPoleY = Random.Range(POLE_MIN_HEIGHT + 40f, POLE_MAX_HEIGHT - 40f);

        gameObject.SetActive(true);
        // Pooled objects are reset before SpawnLevel draws new poles and blocks from the pools.
        ZSingleton<ZObjectMgr>.Instance.ResetAll();

        m_poleColorRounder = Mathf.FloorToInt(Random.Range(0, 10) * 5f);

        SpawnLevel();

        transform.localEulerAngles = Vector3.zero;
        m_eState = CHAR_STATE.IDLE;
        // Returns the mode to IDLE so the first tap starts play.
        m_eModeState = MODE_STATE_LEVEL.IDLE;

        GameScene.instance.m_eState = GAME_STATE.IDLE;

        foreach (Parallex script in m_listParallax)
        {
            script.Reset();
        }

        Camera _camera = Camera.main;
        _camera.transform.localEulerAngles = new Vector3(7f, 10f, 0f);
        _camera.orthographic = true;

        _camera.transform.position = new Vector3(m_scriptCharacter.gameObject.transform.position.x - 42f, 36.78f, -254f);

        // Levels 0–4 use entry 0 and 5–9 use entry 1. Example: level 12 uses entry 2 when it
        // exists, otherwise the last entry.
        int _checkerLevel = m_CurrentLevel / 5;
        _checkerLevel = Mathf.Clamp(_checkerLevel, 0, m_cameraViewTuning.Length - 1);
        _camera.orthographicSize = m_cameraViewTuning[_checkerLevel];

        // Every pole's activation position is recomputed once more after the camera has been
        // placed and sized.
        foreach (GameObject _objectPole in m_currentPoles)
        {
            _objectPole.GetComponent<PoleObject>().LevelMode_RefreshActivationPos();
        }
    }

    /// <summary>
    /// Hides the tree and this mode object. Pooled objects and cursors are left for the next
    /// Gamescene_Setuplevel.
    /// </summary>
    public override void Gamescene_Unloadlevel()
    {
        m_BirdTreeToLand.gameObject.SetActive(false); // DEACTIVATE
        gameObject.SetActive(false);
        Debug.Log("Unload Level");
    }

}
