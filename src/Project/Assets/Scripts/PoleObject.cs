/*
 * Controls one pipe-pair obstacle through a spawn, tune, activate and score cycle. Spawn resets
 * the visuals and, on its first call, builds the score and pipe renderer lists that SetPipeColor,
 * isNextPipe and the fade coroutine rely on, so Spawn must run before those. A Behavior_ method
 * stores the pole type, then Tuning_SetGapDistance spreads the pipes and lets SetActivatedPos
 * offset the pole for that type, recording its resting height. When the player enters the
 * activation checker, Activate plays that type's motion once; Score later tints, bursts particles,
 * closes the pipes and plays a sound.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Kakera;

/// <summary>
/// Inspector pair of a pipe material and a color; SetPipeColor selects one, and its color tints the
/// score objects whenever isNextPipe is set false.
/// </summary>
[Serializable]
public struct PipeTexture { 
    [SerializeField] Material m_TexMaterial;
    [SerializeField] Color m_PipeColor;

    public Material TexMaterial { get { return m_TexMaterial; } }
    public Color PipeColor { get { return m_PipeColor; } }
}

public class PoleObject : MonoBehaviour
{
    public GameObject m_objectScore1;
    public GameObject m_objectScore2;
    public GameObject m_objectScore3;
    public GameObject m_objectScore4;
    public GameObject m_topPipeObject;
    public GameObject m_bottomPipeObject;
    public GameObject m_topPipeObject2;
    public GameObject m_bottomPipeObject2;
    public Vector3 m_topPipePosition;
    public Vector3 m_bottomPipePosition;
    public Vector2 m_difficultyChange;
    public TextMesh m_textMultiplier;

    [SerializeField] PipeTexture[] m_PipeTextures;
    /// <summary>
    /// Stays at its default until SetPipeColor runs, so isNextPipe false before that applies a
    /// default Color.
    /// </summary>
    PipeTexture m_currentPipeTexture = default(PipeTexture); 

    public GameObject m_objectCoin;
    public GameObject m_objectSubCoin;
    public GameObject m_objectActivationChecker;

    /// <summary>
    /// Filled once on the first Spawn from the four score objects and the four pipe objects; empty
    /// before that, so loops over them do nothing.
    /// </summary>
    List<Renderer> m_ScoreRenderers = new List<Renderer>();
    List<Renderer> m_PipeRenderers = new List<Renderer>();

    public int m_debugTuning;

    int m_tuningDifficulty;
    int m_currentIndex;
    float m_gapDistanceTuning;

    /// <summary>
    /// Written only by the Behavior_ methods; SetActivatedPos and Activate branch on it.
    /// </summary>
    POLE_STATE m_poleType;

    /// <summary>
    /// Starts true, so Activate does nothing until a Behavior_ method for a moving, closing or
    /// fixed-anim pole clears it; Activate sets it again, so the motion plays once per clearing.
    /// </summary>
    private bool isActivate = true;
    public bool isHit = true;

    [SerializeField] Renderer[] m_RendererComponents = default(Renderer[]);
    [SerializeField] Text[] m_PositionTexts = default(Text[]);
    [SerializeField] BoxCollider2D m_ColliderComponent;
    [SerializeField] GameObject[] m_flagObjects = default(GameObject[]);

    [SerializeField] AudioClip[] m_poleEnteredSounds = default(AudioClip[]); 

    /// <summary>
    /// Guards the one-time building of the renderer lists in Spawn.
    /// </summary>
    private bool m_isInit = false; 

    /// <summary>
    /// Write-only toggle for all flag objects; Spawn hides them and setFlagPole shows them.
    /// </summary>
    bool setFlagVisible
    {
        set
        {
            foreach (var flagObject in m_flagObjects)
            {
                flagObject.SetActive(value); 
            }
        }
    }

    /// <summary>
    /// Write-only; reading renderer.material gives each renderer its own material instance, so only
    /// that instance's alpha changes.
    /// </summary>
    float setRenderersAlpha
    {
        set
        {
            foreach(var renderer in m_RendererComponents)
            {
                var color = renderer.material.color;
                color.a = value;
                renderer.material.color = color;
            }
        }
    }

    bool setScoreObjectsVisible
    {
        set
        {
            foreach(var renderer in m_ScoreRenderers)
            {
                renderer.gameObject.SetActive(value); 
            }
        }
    }

    /// <summary>
    /// True paints the score objects white; false paints them with the current pipe texture's
    /// color.
    /// </summary>
    public bool isNextPipe
    {
        set
        {
            foreach(var renderer in m_ScoreRenderers)
            {
                renderer.material.color = value ? Color.white : m_currentPipeTexture.PipeColor;
            }
        }
    }

    public bool setPosTextsVisible
    {
        set
        {
            foreach(var text in m_PositionTexts)
            {
                text.gameObject.SetActive(value); 
            }
        }
    }

    /// <summary>
    /// The number is written only when the texts are shown, so hiding keeps whatever text was there
    /// before.
    /// </summary>
    public void setPosText(int _getPos = 0, bool _setVisible = true)
    {
        setPosTextsVisible = _setVisible;

        if (_setVisible)
        {
            foreach(var text in m_PositionTexts)
            {
                text.text = _getPos.ToString(); 
            }
        }
    }

    public void Spawn(int tuningDifficulty, int currentIndex)   
    {
        // Runs on the first Spawn only; later spawns reuse the lists.
        if (m_isInit == false)
        {
            m_ScoreRenderers.Clear();
            foreach (var _Obj in new object[] { m_objectScore1, m_objectScore2, m_objectScore3, m_objectScore4 })
                m_ScoreRenderers.Add((_Obj as GameObject).GetComponent<Renderer>());

            m_PipeRenderers.Clear();
            foreach (var _Obj in new object[] { m_topPipeObject, m_bottomPipeObject, m_topPipeObject2, m_bottomPipeObject2 })
                m_PipeRenderers.Add((_Obj as GameObject).GetComponent<Renderer>());

            m_isInit = true;
        }

        // Initialize.
        setFlagVisible = false;

        // Undo setFlagPole's collider shift and hide the position texts so a pole spawned again
        // starts plain.
        m_ColliderComponent.offset = Vector2.zero; 
        setPosText(0, false); 
        isNextPipe = true;

        setRenderersAlpha = 1f;

        setScoreObjectsVisible = true;

        m_tuningDifficulty = tuningDifficulty;
        m_currentIndex = currentIndex;

        // Tier is floor((index+1)/10)+1, capped at 5, then lowered by one. Example: index 24 gives
        // floor(2.5)=2, plus one is 3, minus one is 2, which picks color 1.
        int tempMultiplier = Mathf.FloorToInt((currentIndex + 1) / 10f) + 1;

        if (tempMultiplier >= 5)
            tempMultiplier = 5;

        tempMultiplier--;

        // Only the text color is chosen below; the text itself stays empty.
        m_textMultiplier.text = string.Empty;

        // Indices 0 to 18 end at tier 0 or 1 and take color 0; index 39 and above reach tier 4 and
        // take color 3.
        switch (tempMultiplier)
        {
            case 2: m_textMultiplier.color = GameScene.instance.m_listTextMultiplierColor[1]; break;
            case 3: m_textMultiplier.color = GameScene.instance.m_listTextMultiplierColor[2]; break;
            case 4: m_textMultiplier.color = GameScene.instance.m_listTextMultiplierColor[3]; break;
            case 5: m_textMultiplier.color = GameScene.instance.m_listTextMultiplierColor[4]; break;
            default:
                m_textMultiplier.color = GameScene.instance.m_listTextMultiplierColor[0];
                break;
        }


        //Spawn coin
        if (currentIndex > 20)
        {
            SpawnCoin();
        }
        else if (currentIndex > 15)
        {
            if (UnityEngine.Random.Range(0, 100) > 20)
            {
                SpawnCoin();
            }
            else
            {
            }
        }
        else if (currentIndex > 10)
        {
            if (UnityEngine.Random.Range(0, 100) > 40)
            {
                SpawnCoin();
            }
            else
            {
            }
        }
        else if (currentIndex > 5)
        {
            if (UnityEngine.Random.Range(0, 100) > 60)
            {
                SpawnCoin();
            }
            else
            {
            }
        }
        else if (currentIndex > 1)
        {
            if (UnityEngine.Random.Range(0, 100) > 70)
            {
                SpawnCoin();
            }
            else
            {
            }
        }
        else
        {
        }


        // Random.Range with int bounds returns 0 to 99, so 61 to 99 pass: a 39 percent chance to
        // show the main coin at a fixed local position.
        if (UnityEngine.Random.Range(0, 100) > 60)
        {
            m_objectCoin.SetActive(true);
            m_objectCoin.transform.localPosition = new Vector3(0, -0.665f, 0);
        }

        // Activation checker x offset per mode; any other mode leaves it at 0. The checker's
        // trigger calls Activate when the player reaches it.
        float localPosX = 0f;
        switch (GameScene.instance.GetMode())
        {
            case (int)GAMEMODE.EASY_MODE: localPosX = 2.17f; break;
            case (int)GAMEMODE.NORMAL_MODE: localPosX = 2.5f; break;
            case (int)GAMEMODE.KIDS_MODE: localPosX = 2.17f; break;
        }

        m_objectActivationChecker.transform.localPosition = new Vector3(localPosX, 0, 0);


        // The second pipe pair stays hidden unless SpawnSubs turns it on.
        m_topPipeObject2.gameObject.SetActive(false);
        m_bottomPipeObject2.gameObject.SetActive(false);
    }

    public void LevelMode_RefreshActivationPos()
    {
        // Scales the checker offset with the camera's orthographic size; a size of 191.5 puts it
        // at x 2.0.
        m_objectActivationChecker.transform.localPosition = new Vector3(Camera.main.orthographicSize / 95.75f, 0, 0);
    }

    void SpawnCoin()
    {
    }

    public void FlyCoin()
    {
    }

    public void SetPipeColor(int index)
    {
        // Cycles through the textures: index 7 with three textures picks entry 1. The array must
        // be non-empty and the index non-negative, since C# % keeps the sign of the left operand.
        m_currentPipeTexture = m_PipeTextures[index % m_PipeTextures.Length];
        Material pipeMaterial = m_currentPipeTexture.TexMaterial;
        // Changes the shader on the texture's own material, then assigns that same material to
        // every pipe renderer and every extra renderer.
        pipeMaterial.shader = GameScene.instance.getShader(ShaderEnum.Diffuse); 

        foreach (var renderer in m_PipeRenderers)
            renderer.material = pipeMaterial;

        foreach(var renderer in m_RendererComponents)
            renderer.material = pipeMaterial;
    }

    public void Tuning_SetGapDistance(float gapDistance)
    {
        // Stop running pipe tweens first so they do not overwrite the positions set below.
        LeanTween.cancel(m_bottomPipeObject);
        LeanTween.cancel(m_topPipeObject);

        m_gapDistanceTuning = UnityEngine.Random.Range(m_difficultyChange.x, m_difficultyChange.y);

        int bestScore = GameScene.instance.GetBestScore();
        int bestModifier = Mathf.FloorToInt((float)bestScore / 10f);

        if (m_currentIndex > 50 - bestScore)
        {
            m_gapDistanceTuning = UnityEngine.Random.Range(-0.025f, -0.020f);
        }
        else if (m_currentIndex > 40 - bestScore)
        {
            m_gapDistanceTuning = UnityEngine.Random.Range(-0.020f, -0.010f);
        }
        else if (m_currentIndex > 30 - bestScore)
        {
            m_gapDistanceTuning = UnityEngine.Random.Range(0.000f, -0.010f);
        }
        else if (m_currentIndex > 20 - bestScore)
        {
            m_gapDistanceTuning = UnityEngine.Random.Range(0.000f, 0.020f);
        }
        else if (m_currentIndex > 10 - bestScore)
        {
            m_gapDistanceTuning = UnityEngine.Random.Range(0.000f, 0.035f);
        }
        else if (m_currentIndex > 7 - bestScore)
        {
            m_gapDistanceTuning = UnityEngine.Random.Range(0.035f, 0.040f);
        }
        else if (m_currentIndex > 5 - bestScore)
        {
            m_gapDistanceTuning = UnityEngine.Random.Range(0.035f, 0.050f);
        }
        else
        {
            m_gapDistanceTuning = UnityEngine.Random.Range(0.050f, 0.060f);
        }

        float bestModifyingRatio = 1.0f;

        if (m_currentIndex <= 5 && GameScene.instance.GetBestScore() < 5)
        {
            m_gapDistanceTuning = 0.240f * bestModifyingRatio;
        }
        else if (m_currentIndex <= 10 && GameScene.instance.GetBestScore() < 10)
        {
            m_gapDistanceTuning = 0.210f * bestModifyingRatio;
        }
        else if (m_currentIndex >= 20)
        {
            m_gapDistanceTuning = 0.190f * bestModifyingRatio;
        }
        else if (m_currentIndex >= 10)
        {
            m_gapDistanceTuning = 0.200f * bestModifyingRatio;
        }
        else
        {
            m_gapDistanceTuning = 0.210f * bestModifyingRatio;
        }

        // m_gapDistanceTuning ends as the caller's gapDistance; SetActivatedPos and MovePole also
        // widen from it.
        m_gapDistanceTuning = gapDistance;

        // Top pipe rises and bottom pipe drops by the gap from their base positions, so a gap of
        // 0.2 widens the opening by 0.4 overall.
        m_topPipeObject.transform.localPosition = m_topPipePosition + new Vector3(0f, m_gapDistanceTuning, 0);
        m_bottomPipeObject.transform.localPosition = m_bottomPipePosition - new Vector3(0f, m_gapDistanceTuning, 0);
        
        // Must follow the placement: for closing poles it re-places the pipes further apart, and
        // for every type it records the pole's resting height.
        SetActivatedPos();
    }

    /// <summary>
    /// World y of the pole before SetActivatedPos shifts it; MovePole and MoveFixedAnimPole tween
    /// back toward it.
    /// </summary>
    private float exactYPosition;

    void SetActivatedPos()
    {
        GameObject targetPole = gameObject;

        exactYPosition = targetPole.transform.position.y;

        // Moving poles are pushed 50 units away from y 87: a pole at y 100 drops to 50, one at y
        // 60 rises to 110; Activate later brings them back.
        if (m_poleType == POLE_STATE.GAPMOVING)
        {
            if (targetPole.transform.position.y > 87f)
                targetPole.transform.position = new Vector3(targetPole.transform.position.x, targetPole.transform.position.y - 50, targetPole.transform.position.z);
            else
                targetPole.transform.position = new Vector3(targetPole.transform.position.x, targetPole.transform.position.y + 50, targetPole.transform.position.z);
        }
        else if (m_poleType == POLE_STATE.GAPCLOSING)
        {
            LeanTween.cancel(m_bottomPipeObject);
            LeanTween.cancel(m_topPipeObject);

            // Closing poles start wider by _changeDistance on each side, 0.3 or 0.5 in easy and
            // infinity modes; ForceClose later tweens them shut.
            float _changeDistance = 0.3f;
            float _duration = 2.7f;

            switch (GameScene.instance.GetMode())
            {
                case (int)GAMEMODE.EASY_MODE:
                    _changeDistance = 0.5f;
                    _duration = 3.5f;
                    break;
                case (int)GAMEMODE.INFINITY_MODE:
                    _changeDistance = 0.5f;
                    _duration = 3f;
                    break;
            }

            m_topPipeObject.transform.localPosition = m_topPipePosition + new Vector3(0f, m_gapDistanceTuning + _changeDistance, 0);
            m_bottomPipeObject.transform.localPosition = m_bottomPipePosition - new Vector3(0f, m_gapDistanceTuning + _changeDistance, 0);
        }
        else if (m_poleType == POLE_STATE.GAPFIXEDANIM)
        {
            // Fixed-anim poles get the same treatment with a 15 unit shift, undone by
            // MoveFixedAnimPole in 0.7 seconds; other types stay where they are.
            if (targetPole.transform.position.y > 87f)
                targetPole.transform.position = new Vector3(targetPole.transform.position.x, targetPole.transform.position.y - 15, targetPole.transform.position.z);
            else
                targetPole.transform.position = new Vector3(targetPole.transform.position.x, targetPole.transform.position.y + 15, targetPole.transform.position.z);
        }
    }

    public void IntroAnim_Fixed()
    {
    }
    public void IntroAnim_ClawIn()
    {
    }
    public void IntroAnim_MoveIn()
    {
    }

    /// <summary>
    /// Fixed, change-pos and chomping types only record the type; Activate has no case for them and
    /// isActivate is left as it is.
    /// </summary>
    public void Behavior_GapFixed()
    {
        m_poleType = POLE_STATE.GAPFIXED;
    }

    /// <summary>
    /// Clearing isActivate arms Activate for one run of this type's motion.
    /// </summary>
    public void Behavior_GapMoving()
    {
        isActivate = false;
        m_poleType = POLE_STATE.GAPMOVING;
    }

    public void Behavior_GapClosing()
    {
        isActivate = false;
        m_poleType = POLE_STATE.GAPCLOSING;
    }

    public void Behavior_GapChangePos()
    {
        m_poleType = POLE_STATE.GAPCHANGEPOS;
    }

    public void Behavior_Chomping()
    {
        m_poleType = POLE_STATE.GAPCHOMPING;
    }

    public void Behavior_GapFixedAnim()
    {
        isActivate = false;
        m_poleType = POLE_STATE.GAPFIXEDANIM;
    }

    /// <summary>
    /// Returns the pole to its recorded height in 0.7 s; in easy mode also pulls the activation
    /// checker in to x 1.17.
    /// </summary>
    public void MoveFixedAnimPole()
    {
        GameObject targetPole = gameObject;

        LeanTween.moveY(targetPole, exactYPosition, 0.7f);

        switch (GameScene.instance.GetMode())
        {
            case (int)GAMEMODE.EASY_MODE:
                m_objectActivationChecker.transform.localPosition = new Vector3(1.17f, 0, 0);
                break;
        }
    }

    /// <summary>
    /// Stops tweens on the two main pipes and on the pole itself; the second pipe pair is not
    /// touched.
    /// </summary>
    public void CancelAnims()
    {
        LeanTween.cancel(m_topPipeObject);
        LeanTween.cancel(m_bottomPipeObject);
        LeanTween.cancel(gameObject);
    }

    /// <summary>
    /// Ping-pongs the pole between its shifted height and exactYPosition, two seconds per leg,
    /// until cancelled, and opens each pipe a further 0.015.
    /// </summary>
    public void MovePole()
    {
        GameObject targetPole = gameObject;
        float _duration = UnityEngine.Random.Range(1.8f, 2.6f);

        _duration = 2.0f;

        LeanTween.moveY(targetPole, exactYPosition, _duration).setLoopPingPong();

        m_topPipeObject.transform.localPosition = m_topPipePosition + new Vector3(0f, m_gapDistanceTuning + 0.015f, 0);
        m_bottomPipeObject.transform.localPosition = m_bottomPipePosition - new Vector3(0f, m_gapDistanceTuning + 0.015f, 0);
    }

    /// <summary>
    /// Tweens the pipes from their wide positions to fixed local heights 0.44 and -1.77; the
    /// duration is 2.7 s, 3.5 s in easy and 3 s in infinity mode.
    /// </summary>
    public void ForceClose()
    {
        float _durationTime = 2.7f;
        switch (GameScene.instance.GetMode())
        {
            case (int)GAMEMODE.EASY_MODE:
                _durationTime = 3.5f;
                break;
            case (int)GAMEMODE.INFINITY_MODE:
                _durationTime = 3f;
                break;
        }

        LeanTween.moveLocalY(m_topPipeObject, 0.44f, _durationTime);
        LeanTween.moveLocalY(m_bottomPipeObject, -1.77f, _durationTime);
    }

    /// <summary>
    /// Same closed heights as ForceClose, but always in one second, starting from wherever the
    /// pipes are.
    /// </summary>
    void CloseFromCurrentPos()
    {
        float _durationTime = 1f;

        LeanTween.moveLocalY(m_topPipeObject, 0.44f, _durationTime);
        LeanTween.moveLocalY(m_bottomPipeObject, -1.77f, _durationTime);
    }

    void CloseIn()
    {
        LeanTween.cancel(gameObject);
        LeanTween.cancel(m_bottomPipeObject);
        LeanTween.cancel(m_topPipeObject);

        float _closeSpeed = UnityEngine.Random.Range(2.0f, 2.8f);
        float _changeDistance = UnityEngine.Random.Range(0.3f, 0.5f);

        LeanTween.moveLocal(m_topPipeObject, m_topPipePosition + new Vector3(0f, -_changeDistance, 0), _closeSpeed);
        LeanTween.moveLocal(m_bottomPipeObject, m_bottomPipePosition - new Vector3(0f, -_changeDistance, 0), _closeSpeed);
    }

    /// <summary>
    /// Called from the activation checker trigger; returns at once unless a Behavior_ method
    /// cleared isActivate, and does nothing for types without a case.
    /// </summary>
    public void Activate()
    {
        if (isActivate)
            return;
        
        isActivate = true;

        switch (m_poleType)
        {
            case POLE_STATE.GAPMOVING:
                MovePole();
                break;

            case POLE_STATE.GAPCLOSING:
                ForceClose();
                break;

            case POLE_STATE.GAPFIXEDANIM:
                MoveFixedAnimPole();
                break;
        }
    }

    public Color m_colorScore;

    /// <summary>
    /// Marks the pole hit, tints the four score objects over 0.2 s, and bursts 15 to 19 particles
    /// (the int Range excludes 20) from the two shared systems placed at score objects 1 and 2.
    /// </summary>
    public void Score(bool _isFlag = false)
    {
        isHit = true;

        LeanTween.color(m_objectScore1, m_colorScore, 0.2f);
        LeanTween.color(m_objectScore2, m_colorScore, 0.2f);
        LeanTween.color(m_objectScore3, m_colorScore, 0.2f);
        LeanTween.color(m_objectScore4, m_colorScore, 0.2f);

        GameScene.instance.m_particleScore1.transform.position = m_objectScore1.transform.position;
        GameScene.instance.m_particleScore2.transform.position = m_objectScore2.transform.position;

        GameScene.instance.m_particleScore1.gameObject.SetActive(true);
        GameScene.instance.m_particleScore2.gameObject.SetActive(true);

        GameScene.instance.m_particleScore1.gameObject.GetComponent<ParticleSystem>().startSpeed = 50f;
        GameScene.instance.m_particleScore2.gameObject.GetComponent<ParticleSystem>().startSpeed = 50f;

        GameScene.instance.m_particleScore1.gameObject.GetComponent<ParticleSystem>().Emit(UnityEngine.Random.Range(15, 20));
        GameScene.instance.m_particleScore2.gameObject.GetComponent<ParticleSystem>().Emit(UnityEngine.Random.Range(15, 20));


        // Cancel pipe tweens so a running ForceClose tween does not fight the closing tween below.
        LeanTween.cancel(m_topPipeObject);
        LeanTween.cancel(m_bottomPipeObject);

        // Modes not listed skip closing; normal mode also hides the score objects and fades the
        // renderers out.
        switch (GameScene.instance.GetMode())
        {
            case (int)GAMEMODE.EASY_MODE:
            case (int)GAMEMODE.INFINITY_MODE:
            case (int)GAMEMODE.KIDS_MODE:
                CloseFromCurrentPos();
                break;

            case (int)GAMEMODE.NORMAL_MODE:
                CloseFromCurrentPos();

                setScoreObjectsVisible = false; 
                StartCoroutine(renderAlphaAnim());

                break;
        }

        // Clip 1 for a flag pole, clip 0 otherwise, so scoring a flag needs at least two clips.
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_poleEnteredSounds[_isFlag == true ? 1 : 0]); 
    }

    /// <summary>
    /// Switches pipe shaders to transparent, then each frame moves t toward 1 at 0.75 per second
    /// and sets alpha to Lerp(alpha, 0, t) on m_RendererComponents. Because alpha is lerped from
    /// its own last value, it falls faster than linearly; at 50 fps the first frame gives t 0.015
    /// and alpha 0.985, and after about 1.33 s t reaches exactly 1, which makes alpha 0 and ends
    /// the loop.
    /// </summary>
    IEnumerator renderAlphaAnim()
    {
        foreach (var renderer in m_PipeRenderers)
            renderer.material.shader = GameScene.instance.getShader(ShaderEnum.Transparent); 

        float _currentTime = 0;
        float _currentAlpha = 1;
        while (_currentTime != 1)
        {
            yield return new WaitForEndOfFrame();

            _currentTime = Mathf.MoveTowards(_currentTime, 1, Time.deltaTime * 0.75f);
            _currentAlpha = Mathf.Lerp(_currentAlpha, 0, _currentTime);

            setRenderersAlpha = _currentAlpha;
        }
    }

    /// <summary>
    /// Larger burst of 55 to 79 particles at speed 100 from wherever Score last placed the shared
    /// systems.
    /// </summary>
    public void EmitSuccess()
    {
        GameScene.instance.m_particleScore1.gameObject.GetComponent<ParticleSystem>().startSpeed = 100f;
        GameScene.instance.m_particleScore2.gameObject.GetComponent<ParticleSystem>().startSpeed = 100f;

        GameScene.instance.m_particleScore1.gameObject.GetComponent<ParticleSystem>().Emit(UnityEngine.Random.Range(55, 80));
        GameScene.instance.m_particleScore2.gameObject.GetComponent<ParticleSystem>().Emit(UnityEngine.Random.Range(55, 80));
    }

    /// <summary>
    /// Clears the hit flag and whitens the score objects; the fade and score visibility are reset
    /// by Spawn, not here.
    /// </summary>
    public void Reset()
    {
        isHit = false;

        m_objectScore1.GetComponent<Renderer>().material.color = Color.white;
        m_objectScore2.GetComponent<Renderer>().material.color = Color.white;
        m_objectScore3.GetComponent<Renderer>().material.color = Color.white;
        m_objectScore4.GetComponent<Renderer>().material.color = Color.white;
    }

    /// <summary>
    /// Shows the second pipe pair that Spawn hides.
    /// </summary>
    public void SpawnSubs(int count)
    {
        m_topPipeObject2.gameObject.SetActive(true);
        m_bottomPipeObject2.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shifts the collider 0.15 left and shows the flags; the next Spawn restores both.
    /// </summary>
    public void setFlagPole()
    {
        m_ColliderComponent.offset = new Vector2(-0.15f, 0);

        setFlagVisible = true;
    }
}
