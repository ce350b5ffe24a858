/*
 * Runs one endless side-scrolling level where the character flaps through poles.
 * Gamescene_Setuplevel resets the character, camera, lights and spawned objects, then lays out
 * five poles and fifteen ground blocks and leaves the level IDLE. The first Gamescene_ButtonDown
 * switches to INGAME and makes the character's body dynamic; from then on Gamescene_Update drives
 * its horizontal speed and moves the camera with it. Each Gamescene_Score spawns one more pole
 * ahead and steps the light colour. SpawnPole advances a shared cursor (currentX, currentXIndex,
 * m_currentPoleY), so each pole's height, behaviour and gap depend on how many poles came before
 * it. Gamescene_Die shows a random message and sets DIE, which blocks updates and input until the
 * next setup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FDGamesceneFlappy : FDGamesceneInstance
{
	public GameObject		m_prefabPoles;
	public GameObject		m_prefabPolesHard;
	public GameObject		m_prefabStaggeredPoles;
	public GameObject		m_prefabTwoHoleStaggeredPoles;

	public GameObject		m_prefabPoleBase;

	public GameObject		m_prefabCoin;
	public GameObject		m_objectCoin;
	public GameObject		m_objectMessage;
	public GameObject		m_objectMessageShadow;
	
	public GameObject		m_spotLight;
	public GameObject		m_prefabBlock;

	public Image 			m_imageFullBar;
	public Color			m_colorFullBarYellow;
	public Color			m_colorFullBarGain;
	public Color			m_colorFullBarFull;

	/// <summary>
	/// Entries are pole types read by SpawnPole at a wrapping cursor. The hard list takes over
	/// after the sixteenth pole of a level. Every list must be non-empty, because SpawnPole indexes
	/// each one modulo its Count.
	/// </summary>
	public List<int>		m_listSpawnTuning;
	public List<int>		m_listSpawnTuningHard;
	public List<int>		m_listSpawnTuningType;
	int 					m_currentSpawnTuningCount;
	int 					m_currentSpawnTuningTypeCount;

	/// <summary>
	/// X of the most recently placed pole. SpawnLevel resets it to 100, and each SpawnPole adds 100
	/// before placing its pole.
	/// </summary>
	float					currentX = 70;
	
	/// <summary>
	/// Height of the last pole. SpawnPole's clamp writes the exact bound constants, which is what
	/// lets its == checks against them match.
	/// </summary>
	float 					m_currentPoleY;
	float					POLE_MIN_HEIGHT = 34.27f;
	float					POLE_MAX_HEIGHT = 193.17f;

	public List<Parallex> 	m_listParallax;
	public List<Color> 		m_listCameraColors;
	public Light 			m_directionalLight;

	// Character 
	CHAR_STATE				m_eState;
	/// <summary>
	/// DIE from Awake until the first setup, IDLE while waiting for the first press, then INGAME
	/// until Gamescene_Die.
	/// </summary>
	MODE_STATE_LEVEL		m_eModeState;

	public GameObject		m_rootSpawnedObjects;

	// Spawning
	int						currentXIndex;
	

	public GameObject		m_objectSky;
	int m_poleColorRounder;

	private void Awake()
	{
		// Pools are keyed by prefab name; SpawnPole and SpawnBlock later request objects by these
		// same names.
		ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_prefabPoles.name, 20, m_rootSpawnedObjects);
		ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_prefabBlock.name, 15, m_rootSpawnedObjects);
		ZSingleton<ZObjectMgr>.Instance.AddNewObject(m_prefabCoin.name, 15, m_rootSpawnedObjects);
		
		m_currentPoleY = UnityEngine.Random.Range(POLE_MIN_HEIGHT, POLE_MAX_HEIGHT);
		// Starting in DIE makes update and input ignore everything until Gamescene_Setuplevel has
		// built a level.
		m_eModeState = MODE_STATE_LEVEL.DIE;

		m_currentSpawnTuningCount = UnityEngine.Random.Range(0, m_listSpawnTuning.Count);
		m_currentSpawnTuningTypeCount = 0;
	}

	/////////////////////////////////////////////////////////////////////////////////////
	///////////////////////	                       LOOP                     /////////////
	/////////////////////////////////////////////////////////////////////////////////////
	public override void Gamescene_Update ()
	{
		if( m_eModeState == MODE_STATE_LEVEL.DIE )
		{
			return;
		}

		if( m_eModeState == MODE_STATE_LEVEL.IDLE )
		{
			return;
		}

		// Sets only the x velocity and keeps gravity's y. Types 0 and 2 move at 63, type 3 at 95,
		// and type 10 at 95 × 1.2 = 114. Type 4 and any other type keep their current x velocity.
		switch (GameScene.instance.m_birdType) {
		case 0:
			m_scriptCharacter.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (63, m_scriptCharacter.gameObject.GetComponent<Rigidbody2D> ().velocity.y);
			break;
		case 2:
			m_scriptCharacter.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (63, m_scriptCharacter.gameObject.GetComponent<Rigidbody2D> ().velocity.y);
			break;
		case 3:
			m_scriptCharacter.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (95, m_scriptCharacter.gameObject.GetComponent<Rigidbody2D> ().velocity.y);
			break;
		case 4:
			break;
		case 10:
			float mod = 1.2f;
			m_scriptCharacter.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (95 * mod, m_scriptCharacter.gameObject.GetComponent<Rigidbody2D> ().velocity.y);
			break;
		}
	


		// The camera keeps a fixed height and depth and trails the character by 5 units, compared
		// with the 42-unit offset set at level setup.
		ZCameraMgr.instance.gameObject.transform.position = new Vector3 (m_scriptCharacter.gameObject.transform.position.x - 5, 36.78f, -254);
	}

	/////////////////////////////////////////////////////////////////////////////////////
	///////////////////////	                     BUTTONS                    /////////////
	/////////////////////////////////////////////////////////////////////////////////////
	public override void Gamescene_ButtonDown()
	{
		if( m_eModeState == MODE_STATE_LEVEL.DIE )
		{
			return;
		}

		// Only the first press of a level starts play. Switching the body from Kinematic to
		// Dynamic lets gravity act on the character and enables the flap below.
		if( m_eModeState == MODE_STATE_LEVEL.IDLE )
		{
			m_eModeState = MODE_STATE_LEVEL.INGAME;
			m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
		}
		
		// Runs on every press, not only the first one.
		foreach( Parallex p in m_listParallax )
			p.StartParallax();
		
		LeanTween.cancel(ZCameraMgr.instance.gameObject);

		if( m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Dynamic )
		{
			m_scriptCharacter.Flap(220);
		}
	}

	public override void Gamescene_ButtonUp()
	{

	}

	public override void Gamescene_Die()
	{
		if( m_eModeState == MODE_STATE_LEVEL.DIE )
		{
			return;
		}
		// Schedules the coin fade. The message tween below calls Coin_Fadeout again when it
		// completes.
		LeanTween.delayedCall(0.2f, Coin_Fadeout);
		
		Vector3 pos = m_scriptCharacter.gameObject.transform.position + new Vector3(25, 0, 0);
		// Caps the message height at 124.6 so a death near the top keeps the text in view.
		if( pos.y >= 124.6f )
		{
			pos = new Vector3(pos.x, 124.6f, pos.z);
		}
		m_objectMessage.transform.position = pos;

		LeanTween.cancel(m_objectCoin);
		Color col = m_objectMessage.GetComponent<Renderer>().material.color;
		m_objectMessage.GetComponent<Renderer>().material.color = new Color(col.r, col.g, col.b, 1f);
		
		LeanTween.move(m_objectMessage.gameObject, m_objectMessage.transform.position + new Vector3(0, 7, 0), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(Coin_Fadeout);
		// Range(0,100) yields 0–99. 81–99 gives Ouch, 61–80 Woops, 41–60 Oh!, 21–40 Noo!, and 0–20
		// Waaa. The shadow text always matches the main text.
		int ran = UnityEngine.Random.Range(0, 100);
		if( ran > 80 )
		{
			m_objectMessage.GetComponent<TextMesh>().text = "Ouch";
			m_objectMessageShadow.GetComponent<TextMesh>().text = "Ouch";
		}
		else if( ran > 60 )
		{
			m_objectMessage.GetComponent<TextMesh>().text = "Woops";
			m_objectMessageShadow.GetComponent<TextMesh>().text = "Woops";
		}
		else if( ran > 40 )
		{
			m_objectMessage.GetComponent<TextMesh>().text = "Oh!";
			m_objectMessageShadow.GetComponent<TextMesh>().text = "Oh!";
		}
		else if( ran > 20 )
		{
			m_objectMessage.GetComponent<TextMesh>().text = "Noo!";
			m_objectMessageShadow.GetComponent<TextMesh>().text = "Noo!";
		}
		else
		{
			m_objectMessage.GetComponent<TextMesh>().text = "Waaa";
			m_objectMessageShadow.GetComponent<TextMesh>().text = "Waaa";
		}

		foreach( Parallex p in m_listParallax )
			p.StopParallax();
		
		m_eModeState = MODE_STATE_LEVEL.DIE;
	}
	
	void Coin_Fadeout()
	{
		LeanTween.alpha(m_objectCoin.gameObject, 0f, 0.5f);
	}

	public override void Gamescene_Score()
	{
		// One pole is added per point, so the course keeps extending ahead of the character.
		SpawnPole();
		
		// One colour step every 5 points, capped at the last entry. With 5 colours, a score of 17
		// gives index 3, which is within the last two entries, so the spot light replaces the
		// directional light. A score of 30 gives 6, which is clamped to 4.
		float lerp = Mathf.FloorToInt((float)(GameScene.instance.GetScore())/5);
		if( lerp >= m_listCameraColors.Count-1 )
		{
			lerp = m_listCameraColors.Count-1;
		}

		if( lerp >= m_listCameraColors.Count-2 )
		{
			m_spotLight.gameObject.SetActive(true);
			m_directionalLight.gameObject.SetActive(false);
		}
		m_directionalLight.color = m_listCameraColors[(int)lerp];
	}

	void ScoreRoutine()
	{

		// Shows the full colour once the coins cover the current shop price; Gamescene_Setuplevel
		// repeats the same test.
		if( GameScene.instance.GetCurrentCoins() >= GameScene.instance.GetCurrentShopPrice() )
		{
			m_imageFullBar.color = m_colorFullBarFull;
		}
		else
		{
			m_imageFullBar.color = m_colorFullBarYellow;
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////
	///////////////////////// 	              POLES SPAWN              /////////////////////
	/////////////////////////////////////////////////////////////////////////////////////
	void SpawnPole( bool isHard = false )
	{
		isHard = false;

		// Spawns the pole at the previous cursor position. It is moved to its final spot only
		// after currentX and m_currentPoleY advance below.
		GameObject pole = ZSingleton<ZObjectMgr>.Instance.Spawn2D(m_prefabPoles.name, new Vector2(currentX, m_currentPoleY));
		LeanTween.cancel(pole);
		pole.GetComponent<PoleObject>().Reset();

		// Poles 0–9 of a level use colour 0, poles 10–19 use colour 1, and later poles use colour
		// 2.
		int colorIndex = Mathf.FloorToInt((float)currentXIndex/10);
		if( colorIndex >= 2 )
		{
			colorIndex = 2;
		}
		pole.GetComponent<PoleObject>().SetPipeColor(colorIndex);
		m_poleColorRounder++;

		int yMoveDirection = 0;

		float xPosDistance = Random.Range(30f, 90f);
		float ypos = 60;

		// Reads the current tuning entry. Past index 15 it reads the hard list at the same cursor.
		int type = m_listSpawnTuning[m_currentSpawnTuningCount%m_listSpawnTuning.Count];
		if( currentXIndex > 15 )
			type = m_listSpawnTuningHard[m_currentSpawnTuningCount%m_listSpawnTuningHard.Count];

		int ran = Random.Range(0, 100);

		// Type 0 means a random pick. 71–99 gives type 3, 41–70 gives type 2, and the rest give
		// type 1, which the next step turns into type 2.
		if( type == 0 )
		{
			if( ran > 70)
				type = 3; 
			else if( ran > 40)
				type = 2;
			else
				type = 1;
		}

		if( type == 1 )
		{
			type=2;
		}
		
		pole.GetComponent<PoleObject>().Spawn(type, currentXIndex);

		if( yMoveDirection == 0 )
		{
			if( Random.Range(0, 100) > 50 )
			{
				yMoveDirection = -1;
			}
			else
			{
				yMoveDirection = 1;
			}
		}
		
		// At either bound, the direction is forced back into the range.
		if( m_currentPoleY == POLE_MAX_HEIGHT )
		{
			yMoveDirection = -1;
		}
		else if( m_currentPoleY == POLE_MIN_HEIGHT )
		{
			yMoveDirection = 1;
		}
		
		ran = Random.Range(0, 100);
		if( ran > 80 )
		{
			xPosDistance = Random.Range(80f, 100f);
		}
		else if( ran > 30 )
		{
			xPosDistance = Random.Range(60f, 80f);
		}
		else
		{
			xPosDistance = Random.Range(27f, 60f);
		}

		// Every pole sits 100 units after the previous one. At this value the case floors below
		// never raise it. Going up, type 2 rises 50–90 and type 3 rises 100, 110 or 120 depending
		// on progress. Going down, type 2 drops 50–70 and type 3 drops 140, 150 or 160. Other
		// types move 60.
		xPosDistance = 100;

		if( yMoveDirection == 1 )
		{
			switch( type )
			{
			case 1:
				ypos = UnityEngine.Random.Range(xPosDistance*0.3f, xPosDistance*0.5f);
				break;
			case 2:
				if( xPosDistance<= 50 )
					xPosDistance = 50;
				
				ypos = UnityEngine.Random.Range(xPosDistance*0.5f, xPosDistance*0.9f);
				break;
			case 3:
				if( xPosDistance<= 70 )
					xPosDistance = 70;

				if( currentXIndex > 30 )
				{
					ypos = xPosDistance * 1.2f;
				}
				else if( currentXIndex > 20 )
				{
					ypos = xPosDistance * 1.1f;
				}
				else
				{
					ypos = xPosDistance * 1.0f;
				}
				break;
			}
		}
		else
		{
			switch( type )
			{
			case 1:
				ypos = UnityEngine.Random.Range(xPosDistance*0.2f, xPosDistance*0.3f);
				break;
			case 2:
				if( xPosDistance<= 50 )
					xPosDistance = 50;

				ypos = UnityEngine.Random.Range(xPosDistance*0.5f, xPosDistance*0.7f);
				break;
			case 3:
				if( xPosDistance<= 80 )
					xPosDistance = 80;

				if( currentXIndex > 30 )
				{
					ypos = xPosDistance * 1.6f;
				}
				else if( currentXIndex > 20 )
				{
					ypos = xPosDistance * 1.5f;
				}
				else
				{
					ypos = xPosDistance * 1.4f;
				}
				break;
			}
		}

		if( yMoveDirection == 1 )
		{
			m_currentPoleY += ypos;
		}
		else
		{
			m_currentPoleY -= ypos;
		}
		
		// Example: a pole at 150 going up with type 3 reaches 250 and is clamped to 193.17. The
		// next pole is then forced downward.
		if( m_currentPoleY >= POLE_MAX_HEIGHT )
		{
			m_currentPoleY = POLE_MAX_HEIGHT;
		}
		if( m_currentPoleY <= POLE_MIN_HEIGHT )
		{
			m_currentPoleY = POLE_MIN_HEIGHT;
		}

		// The first pole of each level always sits at height 90, whatever height was chosen above.
		if( currentXIndex <= 0 )
		{
			m_currentPoleY = 90;
		}
		
		currentX += xPosDistance;
		currentXIndex++;
		
			// SpawnLevel starts currentX at 100, so its five poles land at x 200, 300, 400, 500
			// and 600.
			pole.transform.localPosition = new Vector2(currentX, m_currentPoleY);

		
		int random = m_listSpawnTuningType[m_currentSpawnTuningTypeCount%m_listSpawnTuningType.Count];
		random = UnityEngine.Random.Range(0, 100) % 4;
		// Uses the index after the increment. Poles 0–4 are fixed, 5–9 fixed-animated, 10–14
		// moving and 15–19 closing. From pole 20 on, each pole picks one of the four at random.
		float behaviorStage = (float)(currentXIndex-1) / 5;
		behaviorStage = (Mathf.FloorToInt(behaviorStage));
		
		switch( (int)behaviorStage )
		{
			case 0:
				pole.GetComponent<PoleObject>().Behavior_GapFixed();
				break;
			case 1:
				pole.GetComponent<PoleObject>().Behavior_GapFixedAnim();
				break;
			case 2:
				pole.GetComponent<PoleObject>().Behavior_GapMoving();
				break;
			case 3:
				pole.GetComponent<PoleObject>().Behavior_GapClosing();
				break;
			default:
				int r = UnityEngine.Random.Range(0, 100)%4;
				if( r == 0 )
				{
					pole.GetComponent<PoleObject>().Behavior_GapFixed();
				}
				else if( r == 1 )
				{
					pole.GetComponent<PoleObject>().Behavior_GapFixedAnim();
				}
				else if( r == 2 )
				{
					pole.GetComponent<PoleObject>().Behavior_GapMoving();
				}
				else
				{
					pole.GetComponent<PoleObject>().Behavior_GapClosing();
				}
				break;
		}

		// Each SpawnBlock moves m_previousXblock 100 further. Up to three blocks are added until
		// the ground reaches past this pole.
		if( pole.transform.position.x > m_previousXblock )
		{
			SpawnBlock();
			if( pole.transform.position.x > m_previousXblock )
			{
				SpawnBlock();
				if( pole.transform.position.x > m_previousXblock )
				{
					SpawnBlock();
				}
			}
		}
		
		float gap;
		float diff = 1;
		
		// Beginners get wider gaps. While the best score is under 5, the first five poles use
		// 0.24. While it is under 10, poles up to index 10 use 0.21. Otherwise the gap is 0.21
		// below index 10, 0.2 from 10 and 0.19 from 20. Example: index 12 with best 50 gives 0.2.
		if( currentXIndex <= 5 && GameScene.instance.GetBestScore() < 5 )
			gap = 0.24f * diff;
		else if( currentXIndex <= 10 && GameScene.instance.GetBestScore() < 10 )
			gap = 0.21f * diff;
		else if( currentXIndex >= 20 )
			gap = 0.19f * diff;
		else if( currentXIndex >= 10 )
			gap = 0.2f * diff;
		else
			gap = 0.21f * diff;
		

		pole.GetComponent<PoleObject>().Tuning_SetGapDistance(gap);

		// Both cursors wrap to 0 at their list's Count, so the tuning sequences repeat.
		m_currentSpawnTuningTypeCount++;
		if( m_currentSpawnTuningTypeCount >= m_listSpawnTuningType.Count)
		{
			m_currentSpawnTuningTypeCount = 0;
		}
		
		m_currentSpawnTuningCount++;
		if( m_currentSpawnTuningCount >= m_listSpawnTuning.Count)
		{
			m_currentSpawnTuningCount = 0;
		}
	}

	/// <summary>
	/// Resets the pole cursor so currentXIndex 0 triggers the fixed starting height of 90, then
	/// lays out five poles ahead of the character.
	/// </summary>
	void SpawnLevel()
	{
		currentX = 100;
		currentXIndex = 0;
		for( int i = 0; i < 5; i++ )
		{
			SpawnPole();
		}
	}

	
	/////////////////////////////////////////////////////////////////////////////////////
	///////////////////////// 	              BLOCK SPAWN              /////////////////////
	/////////////////////////////////////////////////////////////////////////////////////
	float m_previousXblock;
	/// <summary>
	/// X where the next ground block goes. m_previousXblock holds the world x of the last block
	/// placed.
	/// </summary>
	float m_currentBlockX;
	void SpawnBlock()
	{
		GameObject gbl;
		// The pooled block is spawned at y -27, then repositioned to its final local y and depth.
		gbl = ZSingleton<ZObjectMgr>.Instance.Spawn2D(m_prefabBlock.name, new Vector2(m_currentBlockX, -27));
		gbl.transform.localPosition = new Vector3( m_currentBlockX, -25.87f, 137.1f);
		gbl.GetComponent<StageBlock>().RefreshStageBlock();

		m_previousXblock = gbl.transform.position.x;
		m_currentBlockX+= 100;
	}
	
	/// <summary>
	/// Fifteen blocks 100 apart, from x -137 through 1263.
	/// </summary>
	void SpawnInitialBlocks()
	{
		m_currentBlockX = -137;
		for( int i = 0; i < 15; i++ )
		{
			SpawnBlock();
		}
	}

	
	/////////////////////////////////////////////////////////////////////////////////////
	///////////////////////// 	         LEVEL RESET / UNLOAD          /////////////////////
	/////////////////////////////////////////////////////////////////////////////////////
	public override void Gamescene_Setuplevel(bool hardreset)
	{
		// A soft reset does nothing while the level is already waiting in IDLE. A hard reset
		// always rebuilds.
		if( hardreset == false )
		{
			if( m_eModeState == MODE_STATE_LEVEL.IDLE )
			{
				return;
			}
		}


		m_spotLight.gameObject.SetActive(false);
		m_directionalLight.gameObject.SetActive(true);

		// Moves the death message far off-screen rather than hiding it.
		m_objectMessage.transform.localPosition = new Vector3(-9999, 0, 0);
		m_directionalLight.color = m_listCameraColors[0];

		if( GameScene.instance.GetCurrentCoins() >= GameScene.instance.GetCurrentShopPrice() )
		{
			m_imageFullBar.color = m_colorFullBarFull;
		}
		else
		{
			m_imageFullBar.color = m_colorFullBarYellow;
		}

		
		m_scriptCharacter.Reset();

		m_scriptCharacter.gameObject.transform.position = GameScene.instance.m_objectCharacterRoot.gameObject.transform.position;
		// Kinematic with zeroed motion keeps the character hovering until the first press makes it
		// dynamic.
		m_scriptCharacter.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		m_scriptCharacter.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		m_scriptCharacter.GetComponent<Rigidbody2D>().angularVelocity = 0;

		// Only bird types 2, 3 and 10 set gravity. Any other type keeps its current gravity scale.
		switch( GameScene.instance.m_birdType )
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
		}

		// Cancelling first stops bob tweens from stacking across repeated setups. The bob then
		// moves 8 units up and back every second.
		LeanTween.cancel(m_scriptCharacter.gameObject);
		LeanTween.moveLocalY(m_scriptCharacter.gameObject, m_scriptCharacter.gameObject.transform.localPosition.y+8, 1).setLoopPingPong().setEase(LeanTweenType.easeInOutCubic);
		
		// POLE Positioning
		m_currentPoleY = UnityEngine.Random.Range(POLE_MIN_HEIGHT+40, POLE_MAX_HEIGHT-40);


		// CAMERA POS
		ZCameraMgr.instance.transform.localEulerAngles = new Vector3(7, 10f, 0);
		ZCameraMgr.instance.gameObject.GetComponent<Camera>().orthographicSize = 140;
		ZCameraMgr.instance.gameObject.transform.position = new Vector3(m_scriptCharacter.gameObject.transform.position.x - 42, 36.78f, -254);
		
		gameObject.SetActive(true);

		// Runs before any spawning for the new level, so the pools are reset before SpawnLevel and
		// SpawnInitialBlocks draw from them.
		ZSingleton<ZObjectMgr>.Instance.ResetAll();

		// POLE COLORS
		m_poleColorRounder = Mathf.FloorToInt(UnityEngine.Random.Range(0, 10) * 5);


		// SpawnLevel runs before SpawnInitialBlocks. The block checks for these five poles
		// therefore use the block cursor left from before, and blocks then restart at -137.
		SpawnLevel();
		SpawnInitialBlocks();
		transform.localEulerAngles = Vector3.zero;
		m_eState = CHAR_STATE.IDLE;
		m_eModeState = MODE_STATE_LEVEL.IDLE;
		// Sets both the local mode and the shared game state to IDLE, which Gamescene_ButtonDown
		// needs in order to start play.
		GameScene.instance.m_eState = GAME_STATE.IDLE;
		foreach( Parallex p in m_listParallax )
			p.Reset();		
	}
	
	public override void Gamescene_Unloadlevel ()
	{
		// Deactivating the scene object is the whole unload; setup reactivates it.
		gameObject.SetActive(false);
		Debug.Log("Unload Level");
	}
}
