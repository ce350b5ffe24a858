// The four modes, the bird and the mode select screen, played through the Play host's scene (JOBS.md 1-5, 9),
// then the rules they rest on: one end per round, the best per mode, level mode's levels, the object pools, taps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ModeTests
{
	/// <summary>
	/// Any one of these messages is accepted as the death text, so the assertions do not depend on
	/// which one a death shows.
	/// </summary>
	static readonly string[] DeathWords = { "Ouch", "Woops", "Oh!", "Noo!", "Waaa" };
	/// <summary>
	/// Read through the getter on every access, so it always returns the GameScene instance as it
	/// stands at that moment.
	/// </summary>
	static GameScene G { get { return GameScene.instance; } }

	/// <summary>The host's scene after its first frame, in the given mode.</summary>
	static PlayScene Open(int mode = 0, int seed = 1)
	{
		// One frame runs before PickMode, so a mode switch acts on a scene that has already been
		// through a frame; mode 0 is never picked and stays as Build left it.
		PlayScene s = PlayScene.Build(seed);
		Host.Frame();
		if (mode != 0)
			s.PickMode(mode);
		return s;
	}

	/// <summary>
	/// Poles keeps inactive entries too, so only those active in the hierarchy count as on screen.
	/// </summary>
	static PoleObject[] Live(PlayScene s) { return s.Poles.Where(p => p.gameObject.activeInHierarchy).ToArray(); }
	/// <summary>
	/// Searches inactive children as well and then counts only the active objects, so pooled copies
	/// that are switched off are left out of the count.
	/// </summary>
	static int Active<T>(PlayScene s) where T : Component { return s.Spawned.GetComponentsInChildren<T>(true).Count(c => c.gameObject.activeInHierarchy); }
	/// <summary>
	/// The largest x among live poles; if it grows after a Pass, a new pole was placed beyond the
	/// others.
	/// </summary>
	static float FarX(PlayScene s) { return Live(s).Max(p => p.transform.position.x); }
	/// <summary>
	/// The live pole with the greatest x, which the tests treat as the most recently spawned.
	/// </summary>
	static PoleObject Newest(PlayScene s) { return Live(s).OrderBy(p => p.transform.position.x).Last(); }
	static Color ScoreColor(PoleObject p) { return p.m_objectScore1.GetComponent<Renderer>().material.color; }
	/// <summary>
	/// Reads the current mode's m_objectMessage by name, since the message object belongs to the
	/// mode and not to GameScene.
	/// </summary>
	static string DeathText(PlayScene s) { return ((GameObject)PlayScene.Get(s.CurrentMode, "m_objectMessage")).GetComponent<TextMesh>().text; }
	/// <summary>
	/// Compared before and after an event, the particle count of the first score system measures
	/// the size of a burst.
	/// </summary>
	static int Emitted() { return G.m_particleScore1.GetComponent<ParticleSystem>().particleCount; }
	/// <summary>
	/// Each Pass must report success, so a pass that fails stops the test at that step.
	/// </summary>
	static void PassMany(PlayScene s, int n) { for (int i = 0; i < n; i++) Assert.True(s.Pass()); }

	/// <summary>
	/// Runs up to seconds × 60 frames and stops early once done is true; for example, 3 seconds
	/// gives at most 180 frames. The final done() check also counts a condition met on the last
	/// frame.
	/// </summary>
	static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int i = Mathf.RoundToInt(seconds * 60); i > 0 && !done(); i--)
			Host.Frame();
		return done();
	}

	// ---- the jobs

	[Fact]
	public void ClassicRound_StartsScoresSpawnsEndsAndRestarts()
	{
		PlayScene s = Open(0);
		// A classic round starts with five poles, and the scenery has blocks at x = -137 + 100k
		// for k from 0 to 14, so from -137 to 1263, each within 0.01.
		Assert.Equal(5, Live(s).Length);
		float[] blocks = s.Spawned.GetComponentsInChildren<StageBlock_Generic>().Select(b => b.transform.position.x).ToArray();
		Assert.All(Enumerable.Range(0, 15), k => Assert.Contains(blocks, x => Mathf.Abs(x - (-137 + 100 * k)) < 0.01f));
		// The light is fetched before play so its colour can be checked after five points.
		Light light = (Light)PlayScene.Get(s.CurrentMode, "m_directionalLight");
		float x0 = s.Bird.transform.position.x;

		s.Tap();
		// After 0.3 s the tap has started the round and the bird has moved right of where it
		// started.
		Host.Run(0.3f);
		Assert.Equal(GAME_STATE.INGAME, G.m_eState);
		Assert.True(s.Bird.transform.position.x > x0);
		// Each pass raises the score and its text by one and places a pole beyond the current
		// farthest one.
		for (int i = 1; i <= 5; i++)
		{
			float far = FarX(s);
			s.Pass();
			Assert.Equal(i, G.GetScore());
			Assert.Equal(i.ToString(), G.m_textScore.text);
			Assert.True(FarX(s) > far);
		}
		List<Color> colors = (List<Color>)PlayScene.Get(s.CurrentMode, "m_listCameraColors");
		// After five points the light has taken the second entry of the mode's camera colour list.
		Assert.Equal(colors[1], light.color);

		s.Execute("hit");
		Assert.Equal(GAME_STATE.RESULTS, G.m_eState);
		Assert.Contains(DeathText(s), DeathWords);
		// The round's 5 becomes the best, and a tap on the results screen returns to IDLE with
		// score 0 and five fresh poles.
		Assert.Equal(5, G.GetBestScore());
		Assert.Equal("BEST 5", G.m_textBest.text);

		s.Tap();
		Assert.Equal(GAME_STATE.IDLE, G.m_eState);
		Assert.Equal(0, G.GetScore());
		Assert.Equal(5, Live(s).Length);
	}

	[Fact]
	public void PerspectiveRound_HighlightsNextPipeShowsLevelsAndFadesPassedPipes()
	{
		PlayScene s = Open(1);
		// Perspective mode uses generic blocks only; none of the FPS blocks is active.
		Assert.Equal(0, Active<StageBlock_FPS>(s));
		Assert.True(Active<StageBlock_Generic>(s) >= 15);
		PoleObject[] poles = Live(s).OrderBy(p => p.transform.position.x).ToArray();
		// Only the next pole to pass has a white score object, and after a pass the white moves on
		// to the following pole.
		Assert.Equal(Color.white, ScoreColor(poles[0]));
		Assert.NotEqual(Color.white, ScoreColor(poles[1]));

		s.Tap();
		s.Pass();
		Assert.Equal(Color.white, ScoreColor(poles[1]));
		Assert.NotEqual(Color.white, ScoreColor(poles[2]));
		// Half a second after the pass, the passed pole's top pipe uses the transparent shader at
		// under half alpha, while the next pole stays fully opaque.
		Host.Run(0.5f);
		Renderer pipe = poles[0].m_topPipeObject.GetComponent<Renderer>();
		Assert.Equal(G.m_shaderTransparent, pipe.material.shader);
		Assert.True(pipe.material.color.a < 0.5f);
		Assert.Equal(1f, poles[1].m_topPipeObject.GetComponent<Renderer>().material.color.a);
		Host.Run(2f); // the fade is over: a pole set up again stays opaque
		// After the fade has run out, a respawned pole must come back opaque, so a fade that is
		// over must not go on acting on a reused pole.
		poles[0].Spawn(0, 0);
		Host.Frame();
		Assert.Equal(1f, pipe.material.color.a);

		// One pass plus eight makes nine with no level message; the tenth pass shows "LEVEL 2".
		PassMany(s, 8);
		Assert.False(G.m_textMessage.gameObject.activeInHierarchy && G.m_textMessage.text.StartsWith("LEVEL"));
		s.Pass();
		Assert.True(G.m_textMessage.gameObject.activeInHierarchy);
		Assert.Equal("LEVEL 2", G.m_textMessage.text);
	}

	[Fact]
	public void LevelMode_CountsDownFlagsLastPoleAndLandsOnTheTreeForTheNextLevel()
	{
		// With nothing saved for level mode, the level has one pipe, and that single pole carries
		// the flag.
		PlayScene s = Open(2);
		FDGamesceneLevelMode level = (FDGamesceneLevelMode)s.CurrentMode;
		Assert.Equal(1, level.PipesLeft);
		PoleObject last = Live(s).Single();
		GameObject flag = ((GameObject[])PlayScene.Get(last, "m_flagObjects"))[0];
		Assert.True(flag.activeSelf);

		s.Tap();
		// In level mode the score text counts the pipes left, going from 1 to 0 after the pass.
		Assert.Equal("1", G.m_textScore.text);
		s.Pass();
		Assert.Equal("0", G.m_textScore.text);
		Assert.Equal(0, G.LevelMode_GetPipesLeft);

		// The success message comes within 3 s with a burst of at least 55 particles, followed by
		// fireworks.
		int before = Emitted();
		Assert.True(RunUntil(() => G.m_textMessage.gameObject.activeInHierarchy && G.m_textMessage.text == "SUCCESS", 3));
		Assert.True(Emitted() - before >= 55);
		Assert.True(RunUntil(() => Active<LevelFireworkParticle>(s) > 0, 1));
		// The best text turns into "LEVEL", and the score text moves from the finished level 1 to
		// 2.
		Assert.True(RunUntil(() => G.m_textBest.text == "LEVEL", 5));
		Assert.Equal("1", G.m_textScore.text);
		Assert.True(RunUntil(() => G.m_textScore.text == "2", 2));
		// Back in IDLE, level 1 is stored as the best and the next level is built with two pipes
		// and two poles.
		Assert.True(RunUntil(() => G.m_eState == GAME_STATE.IDLE, 3));
		Assert.Equal(1, G.GetBestScore());
		Assert.Equal(2, level.PipesLeft);
		Assert.Equal(2, Live(s).Length);
	}

	[Fact]
	public void ExtremeMode_LevelsUpEveryTenWithABurstNarrowerGapsAndSubPipes()
	{
		PlayScene s = Open(3);
		s.Tap();
		// Nine passes leave no level message; the gap of the newest pole is read just before the
		// tenth.
		PassMany(s, 9);
		Assert.NotEqual("LEVEL 2", G.m_textMessage.text);
		float gapBefore = (float)PlayScene.Get(Newest(s), "m_gapDistanceTuning");
		int before = Emitted();

		s.Pass();
		Assert.Equal("LEVEL 2", G.m_textMessage.text);
		// The tenth pass emits at least 15 + 55 = 70 particles.
		Assert.True(Emitted() - before >= 15 + 55);
		// The pole spawned on the level-up pass still has the old gap; the one after it is 0.012
		// narrower, compared to four decimal places.
		float gapLevel1 = (float)PlayScene.Get(Newest(s), "m_gapDistanceTuning");
		s.Pass();
		float gapLevel2 = (float)PlayScene.Get(Newest(s), "m_gapDistanceTuning");
		Assert.Equal(gapLevel1 - 0.012f, gapLevel2, 4);
		Assert.Equal(gapBefore, gapLevel1, 4);

		// Only some poles have the second top pipe active, so sub pipes appear but not on every
		// pole.
		PoleObject[] poles = Live(s);
		Assert.Contains(poles, p => p.m_topPipeObject2.activeSelf);
		Assert.Contains(poles, p => !p.m_topPipeObject2.activeSelf);
	}

	[Fact]
	public void SpawnTuning_EveryEntryOfTheListComesRound()
	{
		foreach (int mode in new[] { 1, 3 })
		{
			PlayScene s = Open(mode);
			// The tuning list is replaced with four entries, and twelve passes must reach the last
			// entry, 3, at least twice, which shows the list is cycled rather than left after one
			// pass through it.
			PlayScene.Set(s.CurrentMode, "m_listSpawnTuning", new List<int> { 0, 1, 2, 3 });
			s.Tap();
			int lastEntry = 0;
			for (int i = 0; i < 12; i++)
			{
				s.Pass();
				if ((int)PlayScene.Get(Newest(s), "m_tuningDifficulty") == 3)
					lastEntry++;
			}
			Assert.True(lastEntry >= 2, "mode " + mode);
		}
	}

	[Fact]
	public void Bird_FlapsByTypeFlipsDiesFlattenedCollectsCoinsAndLands()
	{
		PlayScene s = Open(0);
		Rigidbody2D body = s.Bird.GetComponent<Rigidbody2D>();
		s.Tap();
		// Bird type 2 flaps to (0, 170) and type 1 to (100, 250) from the same Flap(220) call.
		G.m_birdType = 2;
		s.Bird.Flap(220);
		Assert.Equal(new Vector2(0, 170), body.velocity);
		G.m_birdType = 1;
		s.Bird.Flap(220);
		Assert.Equal(new Vector2(100, 250), body.velocity);

		G.m_birdType = 3; // keeps the shop bird's own animation: FLAPPY tips up to 39, then dips down
		s.Bird.Flap(220);
		Host.Run(0.15f);
		Assert.Equal(39f, s.Bird.transform.localEulerAngles.z, 0);
		// The bird type goes back to 0 so the later steps use the default bird.
		G.m_birdType = 0;

		// Landing scores a point and stops the bird dead.
		s.Bird.Land();
		Assert.Equal(1, G.GetScore());
		Assert.Equal(Vector2.zero, body.velocity);

		// The coin is spawned on top of the bird, and its target is corner 2 of the coin bar,
		// which is the top-right corner in GetWorldCorners order, mapped to world space.
		GameObject coin = ZSingleton<ZObjectMgr>.Instance.Spawn2D(s.CoinPrefab.name, s.Bird.transform.position);
		Vector3[] bar = new Vector3[4];
		s.CoinBar.GetComponent<RectTransform>().GetWorldCorners(bar);
		Vector3 target = Camera.main.ScreenToWorldPoint(bar[2]);
		// The trigger message is sent straight to the bird, so no physics contact is needed.
		s.Bird.SendMessage("OnTriggerEnter2D", coin.GetComponent<BoxCollider2D>());
		// Within 0.5 s the coin is counted, its text shows "1", and the coin has flown to the bar
		// corner and been switched off.
		Host.Run(0.5f);
		Assert.Equal(1, G.GetCurrentCoins());
		Assert.Equal("1", G.m_textCoins.text);
		Assert.False(coin.activeSelf);
		Assert.True(Vector3.Distance(target, coin.transform.position) < 0.01f);

		// Dying on the floor ends the round and squashes the bird to between 0.3 and 0.5 of its
		// height.
		s.Contact(s.Floor);
		Assert.Equal(GAME_STATE.RESULTS, G.m_eState);
		Assert.InRange(s.Bird.transform.localScale.y, 0.3f, 0.5f);

		// Two taps go from results to idle and then into play; after the hit that follows, the y
		// scale is 1, so the floor squash does not carry over.
		s.Tap();
		s.Tap();
		s.Execute("hit");
		Assert.Equal(GAME_STATE.RESULTS, G.m_eState);
		Assert.Equal(1f, s.Bird.transform.localScale.y);
	}

	[Fact]
	public void ModeSelect_ShowsBestsHighlightsAndPulsesCurrentColoursNewModesAndSwitches()
	{
		PlayScene s = Open(2);
		// Each of the four modes gets a saved best of 10i + 3, so the bests are 3, 13, 23 and 33.
		for (int i = 0; i < 4; i++)
			PlayerPrefs.SetInt(s.Entries[i].m_strSaveFile, 10 * i + 3);
		// Twelve extra entries, indexed 4 to 15, are added, each with its own save key, best text
		// and image.
		for (int i = 4; i < 16; i++)
		{
			ModesEntry e = PlayScene.Make("Extra" + i, s.ModeSelect.transform, typeof(ModesEntry)).GetComponent<ModesEntry>();
			e.m_strSaveFile = "extra" + i;
			e.m_textBestScore = PlayScene.Make("Best", e.transform, typeof(Text)).GetComponent<Text>();
			e.m_objectImage = PlayScene.Make("Image", e.transform, typeof(Image));
			s.ModeSelectScreen.m_listOfModeEntries.Add(e);
		}
		List<ModesEntry> entries = s.ModeSelectScreen.m_listOfModeEntries;
		Func<int, Color> lit = i => entries[i].m_objectImage.GetComponent<Image>().color;

		s.OpenModes();
		// Waits 0.35 s so the pulse on the current entry has begun.
		Host.Run(0.35f);
		for (int i = 0; i < 4; i++)
			Assert.Equal("BEST " + (10 * i + 3), entries[i].m_textBestScore.text);
		// The current mode's entry, 2, has the selected colour; entry 13 keeps the default colour,
		// while 14 and 15, the last two, get the new-mode colour.
		Assert.Equal(s.ModeSelectScreen.m_selcetedColor, lit(2));
		Assert.Equal(s.ModeSelectScreen.m_defaultColor, lit(0));
		Assert.Equal(s.ModeSelectScreen.m_defaultColor, lit(13));
		Assert.Equal(s.ModeSelectScreen.m_newModeDefaultColor, lit(14));
		Assert.Equal(s.ModeSelectScreen.m_newModeDefaultColor, lit(15));
		// Only the current entry pulses above a scale of 1.005; the others stay at 1.
		Assert.True(entries[2].transform.localScale.x > 1.005f);
		Assert.Equal(1f, entries[0].transform.localScale.x);

		// Picking mode 1 switches its object on and mode 2's off, and shows mode 1's saved 13 as
		// the best; reopening the screen moves the highlight to entry 1.
		s.PickMode(1);
		Assert.Equal(1, G.GetCurrentMode());
		Assert.True(s.Modes[1].gameObject.activeSelf);
		Assert.False(s.Modes[2].gameObject.activeSelf);
		Assert.Equal("BEST 13", G.m_textBest.text);
		s.OpenModes();
		Assert.Equal(s.ModeSelectScreen.m_selcetedColor, lit(1));
		Assert.Equal(s.ModeSelectScreen.m_defaultColor, lit(2));
	}

	// ---- the rules under them

	[Fact]
	public void GameScene_EndsARoundOnce()
	{
		PlayScene s = Open(0);
		s.Tap();
		s.Pass();
		s.Execute("hit");
		string said = DeathText(s);
		int poles = Live(s).Length;

		// A second Die and a late Score(1) after the round has ended change nothing: the state,
		// the message, the score, the poles and the best all stay as they were.
		G.Die();
		G.Score(1);
		Host.Frame();
		Assert.Equal(GAME_STATE.RESULTS, G.m_eState);
		Assert.Equal(said, DeathText(s));
		Assert.Equal(1, G.GetScore());
		Assert.Equal("1", G.m_textScore.text);
		Assert.Equal(poles, Live(s).Length);
		Assert.Equal(1, G.GetBestScore());
	}

	[Fact]
	public void GameScene_KeepsTheBestPerModeOnlyWhenBeaten()
	{
		PlayScene s = Open(0);
		s.Tap();
		// A round of 2 and then a round of 1 leave the best, and mode 0's save, at 2.
		PassMany(s, 2);
		s.Execute("hit");
		s.Tap();
		s.Tap();
		s.Pass();
		s.Execute("hit");
		Assert.Equal(2, G.GetBestScore());
		Assert.Equal("BEST 2", G.m_textBest.text);
		Assert.Equal(2, PlayerPrefs.GetInt(s.Entries[0].m_strSaveFile));

		// Mode 3 has its own best, starting at 0, and its 1 is saved without touching mode 0's 2.
		s.PickMode(3);
		Assert.Equal(0, G.GetBestScore());
		Assert.Equal("BEST 0", G.m_textBest.text);
		s.Tap();
		s.Pass();
		s.Execute("hit");
		Assert.Equal(1, PlayerPrefs.GetInt(s.Entries[3].m_strSaveFile));
		Assert.Equal(2, PlayerPrefs.GetInt(s.Entries[0].m_strSaveFile));
	}

	[Fact]
	public void LevelMode_DeathReplaysTheLevelWithPositionTextsAndOneFlag()
	{
		PlayScene s = Open(0);
		// A saved level of 2 gives three pipes and three poles; only the last pole carries the
		// flag, and the two before it show "2" and "1".
		PlayerPrefs.SetInt(s.Entries[2].m_strSaveFile, 2);
		s.PickMode(2);
		FDGamesceneLevelMode level = (FDGamesceneLevelMode)s.CurrentMode;
		Assert.Equal(3, level.PipesLeft);
		PoleObject[] poles = Live(s).OrderBy(p => p.transform.position.x).ToArray();
		Assert.Equal(3, poles.Length);
		Func<PoleObject, bool> flagged = p => ((GameObject[])PlayScene.Get(p, "m_flagObjects"))[0].activeSelf;
		Func<PoleObject, Text> posText = p => ((Text[])PlayScene.Get(p, "m_PositionTexts"))[0];
		Assert.Equal(new[] { false, false, true }, poles.Select(flagged));
		Assert.Equal("2", posText(poles[0]).text);
		Assert.Equal("1", posText(poles[1]).text);
		Assert.False(posText(poles[2]).gameObject.activeSelf);

		s.Tap();
		// After two passes the score text is "1" and one pipe is left; the hit that follows keeps
		// the saved level 2 as the best.
		PassMany(s, 2);
		Assert.Equal("1", G.m_textScore.text);
		Assert.Equal(1, level.PipesLeft);
		s.Execute("hit");
		Assert.Equal(2, G.GetBestScore());

		// The tap back to idle rebuilds the level with three pipes, and the next tap shows "3".
		s.Tap();
		Assert.Equal(3, level.PipesLeft);
		s.Tap();
		Assert.Equal("3", G.m_textScore.text);
	}

	[Fact]
	public void ObjectMgr_ReusesFreeCopiesAndGrowsWhenNoneIsFreeOrNoPoolExists()
	{
		PlayScene s = Open(0);
		ZObjectMgr mgr = ZSingleton<ZObjectMgr>.Instance;
		// Pooled coin copies are the colliders tagged "Cat" that sit directly under Spawned.
		Func<int> coins = () => s.Spawned.GetComponentsInChildren<BoxCollider2D>(true).Count(c => c.gameObject.tag == "Cat" && c.transform.parent == s.Spawned.transform);
		int pooled = coins();

		// A spawned copy is placed at the given position; once deactivated, the very same object
		// is handed out again without the pool growing.
		GameObject first = mgr.Spawn2D(s.CoinPrefab.name, new Vector2(5, 6));
		Assert.True(first.activeSelf);
		Assert.Equal(new Vector2(5, 6), (Vector2)first.transform.position);
		first.SetActive(false);
		Assert.Same(first, mgr.Spawn2D(s.CoinPrefab.name, Vector2.zero));
		Assert.Equal(pooled, coins());

		// The first spawn already took one copy, so pooled - 1 more spawns use every copy without
		// growing the pool; one more after that adds a new copy.
		for (int i = 1; i < pooled; i++)
			mgr.Spawn2D(s.CoinPrefab.name, Vector2.zero);
		Assert.Equal(pooled, coins());
		GameObject extra = mgr.Spawn2D(s.CoinPrefab.name, Vector2.zero);
		Assert.True(extra.activeSelf);
		Assert.Equal(pooled + 1, coins());

		// A prefab with no pool still spawns, and each call gives a separate active object at its
		// own position.
		Host.Prefab(new GameObject("Unpooled"));
		GameObject a = mgr.Spawn2D("Unpooled", new Vector2(1, 2));
		GameObject b = mgr.Spawn2D("Unpooled", new Vector2(3, 4));
		Assert.NotSame(a, b);
		Assert.True(a.activeSelf && b.activeSelf);
		Assert.Equal(new Vector2(3, 4), (Vector2)b.transform.position);

		// ResetAll switches off both the copy added to the pool and the unpooled objects.
		mgr.ResetAll();
		Assert.False(extra.activeSelf || a.activeSelf);
	}

	[Fact]
	public void Tap_StartsPlayWhenIdleAndANewRoundOnTheResults()
	{
		PlayScene s = Open(0);
		Rigidbody2D body = s.Bird.GetComponent<Rigidbody2D>();
		Vector3 root = s.CharacterRoot.transform.position;
		// A real press, read in a frame, starts play with a dynamic body moving up at 220.
		Host.Press();
		Host.Frame();
		Assert.Equal(GAME_STATE.INGAME, G.m_eState);
		Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
		Assert.Equal(220f, body.velocity.y);
		// The release is needed so the press on the results screen counts as a new press.
		Host.Release();
		Host.Frame();

		s.Pass();
		s.Execute("hit");
		// On results, a press returns the bird to idle as a still kinematic body at the character
		// root's x, with the score back to 0.
		Host.Run(0.5f);
		Host.Press();
		Host.Frame();
		Assert.Equal(GAME_STATE.IDLE, G.m_eState);
		Assert.Equal(0, G.GetScore());
		Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
		Assert.Equal(Vector2.zero, body.velocity);
		Assert.Equal(root.x, s.Bird.transform.position.x);
	}
}
