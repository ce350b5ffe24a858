/*
 * Runs a round for whichever mode is current: only the entry at m_currentMode in m_listGamescenes
 * gets the button, update, score, death, set-up and unload calls from here. A tap in RESULTS
 * restarts the level; any other tap goes to the mode, and a tap from IDLE also starts play. Once
 * the round is in RESULTS, Score and Die do nothing. Die stores a new best for the mode in
 * PlayerPrefs, and coins are kept there too, with the score, best and coin texts kept in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameScene : MonoBehaviour
{
	public static GameScene instance;

	// index = mode: 0 classic, 1 perspective, 2 level, 3 extreme
	public List<FDGamesceneInstance> m_listGamescenes;
	public int m_currentMode;
	public int m_birdType;
	public GameObject m_objectCharacterRoot;
	public List<Color> m_listTextMultiplierColor;

	public GameObject m_particleScore1;
	public GameObject m_particleScore2;

	public Text m_textScore;
	public Text m_textBest;
	public Text m_textMessage;
	public Text m_textCoins;
	public GameObject m_objectScorePanel;
	public Image m_imageBackground;

	public Shader m_shaderDiffuse;
	public Shader m_shaderTransparent;

	public List<ShopBird> m_listShopBirds;
	public int m_currentShopBird;
	public int m_currentShopPrice;

	public GAME_STATE m_eState;
	public GameObject m_objectBall;
	public int currentScore;

	Color m_cameraColor;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		m_cameraColor = Camera.main.backgroundColor;
		// Every mode except the current one is unloaded first. AddCoins(0, false) only refreshes
		// the coin text and does not save.
		for (int i = 0; i < m_listGamescenes.Count; i++)
		{
			if (i != m_currentMode)
			{
				m_listGamescenes[i].Gamescene_Unloadlevel();
			}
		}
		AddCoins(0, false);
		SetupMode();
	}

	void Update()
	{
		FDGamesceneInstance mode = m_listGamescenes[m_currentMode];
		if (Input.GetMouseButtonDown(0))
		{
			if (m_eState == GAME_STATE.RESULTS)
			{
				SetupLevel();
			}
			else
			{
				// The mode gets the press while the state is still IDLE, and only then does play
				// begin.
				mode.Gamescene_ButtonDown();
				if (m_eState == GAME_STATE.IDLE)
				{
					m_eState = GAME_STATE.INGAME;
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			mode.Gamescene_ButtonUp();
		}
		mode.Gamescene_Update();
	}

	/////////////////////////////////////////////////////////////////////////////////////
	///////////////////////	                    ROUND                       /////////////
	/////////////////////////////////////////////////////////////////////////////////////
	public void Score(int p_score)
	{
		if (m_eState == GAME_STATE.RESULTS)
		{
			return;
		}
		currentScore += p_score;
		setScoreText(currentScore);
		m_listGamescenes[m_currentMode].Gamescene_Score();
	}

	public void Die()
	{
		if (m_eState == GAME_STATE.RESULTS)
		{
			return;
		}
		// The state changes before the mode's death handling and the best check run, so a Die that
		// arrives while they run returns at once.
		m_eState = GAME_STATE.RESULTS;
		m_listGamescenes[m_currentMode].Gamescene_Die();
		trySetHighScore();
	}

	public void SetupLevel()
	{
		ResetScore();
		m_listGamescenes[m_currentMode].Gamescene_Setuplevel(false);
	}

	public void ChangeMode(int p_mode)
	{
		// The old mode is unloaded under the old index. p_mode is not checked and must be a valid
		// index into m_listGamescenes.
		m_listGamescenes[m_currentMode].Gamescene_Unloadlevel();
		m_currentMode = p_mode;
		SetupMode();
	}

	void SetupMode()
	{
		ResetScore();
		m_listGamescenes[m_currentMode].Gamescene_Setuplevel(true);
	}

	void ResetScore()
	{
		currentScore = 0;
		setScoreText(0);
		m_textBest.text = "BEST " + GetBestScore();
	}

	public void trySetHighScore()
	{
		// Bests are kept per mode under keys such as best2 for mode 2. A missing key reads as 0,
		// so any positive first score becomes the best.
		if (currentScore > GetBestScore())
		{
			PlayerPrefs.SetInt("best" + m_currentMode, currentScore);
		}
		m_textBest.text = "BEST " + GetBestScore();
	}

	public int GetScore()
	{
		return currentScore;
	}

	public int GetLevel()
	{
		return currentScore;
	}

	public int GetBestScore()
	{
		return PlayerPrefs.GetInt("best" + m_currentMode);
	}

	public int GetMode()
	{
		return m_currentMode;
	}

	public int GetCurrentMode()
	{
		return m_currentMode;
	}

	public int LevelMode_GetPipesLeft
	{
		// The entry at KIDS_MODE (index 2) must be an FDGamesceneLevelMode, or the cast yields
		// null.
		get { return (m_listGamescenes[(int)GAMEMODE.KIDS_MODE] as FDGamesceneLevelMode).PipesLeft; }
	}

	/////////////////////////////////////////////////////////////////////////////////////
	///////////////////////	                 COINS / SHOP                   /////////////
	/////////////////////////////////////////////////////////////////////////////////////
	public void AddCoins(int p_coins, bool p_saveNow)
	{
		// The new total is stored at once but written to disk only when p_saveNow is set. A
		// negative p_coins spends coins.
		PlayerPrefs.SetInt("coins", GetCurrentCoins() + p_coins);
		if (p_saveNow)
		{
			PlayerPrefs.Save();
		}
		m_textCoins.text = "" + GetCurrentCoins();
	}

	public int GetCurrentCoins()
	{
		return PlayerPrefs.GetInt("coins");
	}

	public ShopBird GetCurrentShopBird()
	{
		return m_listShopBirds[m_currentShopBird];
	}

	public int GetCurrentShopPrice()
	{
		return m_currentShopPrice;
	}

	/////////////////////////////////////////////////////////////////////////////////////
	///////////////////////	                    DISPLAY                     /////////////
	/////////////////////////////////////////////////////////////////////////////////////
	public void setScoreText(int p_score)
	{
		m_textScore.text = "" + p_score;
	}

	public GameObject getScorePanelRect
	{
		get { return m_objectScorePanel; }
	}

	public void ShowMessage(string p_message, int p_seconds)
	{
		// Stopping every coroutine on this behaviour cancels an earlier HideMessage, so an old
		// timer cannot hide the new text early.
		StopAllCoroutines();
		m_textMessage.text = p_message;
		m_textMessage.gameObject.SetActive(true);
		StartCoroutine(HideMessage(p_seconds));
	}

	IEnumerator HideMessage(float p_seconds)
	{
		yield return new WaitForSeconds(p_seconds);
		m_textMessage.gameObject.SetActive(false);
	}

	public void LevelMode_ShowSuccess()
	{
		Vector3 pos = m_listGamescenes[m_currentMode].m_scriptCharacter.transform.position;
		foreach (GameObject particle in new GameObject[] { m_particleScore1, m_particleScore2 })
		{
			particle.transform.position = pos;
			particle.SetActive(true);
			// Random.Range with ints excludes its top, so each particle system emits 55 to 79
			// particles.
			particle.GetComponent<ParticleSystem>().Emit(Random.Range(55, 80));
		}
		ShowMessage("SUCCESS", 2);
	}

	// Hex codes without '#'; an empty camera code restores the camera's own colour.
	public void CamBkgColorSetByHexCode(string p_camera, string p_background)
	{
		Color color;
		// A camera code that does not parse falls back to the colour saved in Start. A bad
		// background code leaves the background as it was.
		Camera.main.backgroundColor = ColorUtility.TryParseHtmlString("#" + p_camera, out color) ? color : m_cameraColor;
		if (ColorUtility.TryParseHtmlString("#" + p_background, out color))
		{
			m_imageBackground.color = color;
		}
	}

	public Shader getShader(ShaderEnum p_shader)
	{
		return p_shader == ShaderEnum.Transparent ? m_shaderTransparent : m_shaderDiffuse;
	}
}
