// Jobs 6, 7, 8, 10, 14, 15, 16, 17 (JOBS.md): poles, scenery blocks, parallax, fireworks, the MT character,
// the airport background, the projectile / headshot checkers and the spinning platform, on the Play scene.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each case builds a Play scene from a seed, or starts from Host.Reset, and drives the pieces by
/// frames, taps and messages sent straight to components.
/// </summary>
public class SceneryTests
{
	// ---- helpers
	static PlayScene Scene(int seed = 1) { PlayScene s = PlayScene.Build(seed); Host.Frame(); return s; }
	/// <summary>
	/// The clip most recently played as a one-shot on the audio manager's AudioSource, used to
	/// check which sound an event played.
	/// </summary>
	static AudioClip Played { get { return ZSingleton<ZAudioMgr>.Instance.GetComponent<AudioSource>().LastOneShot; } }
	/// <summary>
	/// Passes when actual lies within tol of expected, ends included.
	/// </summary>
	static void Near(float expected, float actual, float tol = 0.01f) { Assert.InRange(actual, expected - tol, expected + tol); }
	/// <summary>
	/// The bounds may come in either order and are widened by 0.001.
	/// </summary>
	static void Between(float a, float b, float v) { Assert.InRange(v, Mathf.Min(a, b) - 0.001f, Mathf.Max(a, b) + 0.001f); }
	static GameObject Obj(string name, params System.Type[] comps) { return PlayScene.Make(name, null, comps); }
	/// <summary>
	/// Inactive components are included, so pooled blocks are found too.
	/// </summary>
	static T[] All<T>(PlayScene s) { return s.Spawned.GetComponentsInChildren<T>(true); }

	// A pole of the scene at the given height, given a behaviour and then the gap, as a mode spawns it.
	static PoleObject Pole(PlayScene s, float y, System.Action<PoleObject> behavior, float gap = 0.2f)
	{
		// Sets y first, then the behaviour, then the gap, so the behaviour works from the new
		// height and the gap is applied last.
		PoleObject p = s.NextPole();
		p.transform.position = new Vector3(p.transform.position.x, y, p.transform.position.z);
		behavior(p);
		p.Tuning_SetGapDistance(gap);
		return p;
	}
	/// <summary>
	/// Sends the activation trigger straight to the checker with the given collider, so the tests
	/// can choose who enters.
	/// </summary>
	static void Enter(PoleObject p, Collider2D c) { p.m_objectActivationChecker.SendMessage("OnTriggerEnter2D", c); }
	static float Y(GameObject o) { return o.transform.localPosition.y; }

	// ---- job 6: poles
	[Fact]
	public void PassingAPole_ScoresWithColourParticlesClosingAndSound()
	{
		PlayScene s = Scene();
		s.Tap();
		PoleObject p = s.NextPole();
		// After the pass and 1 s: score 1, all four score objects yellow, 15 to 19 particles in
		// each score system, the second burst at the second score object, the pipes closed to 0.44
		// and -1.77, and the "pole" sound played.
		s.Pass();
		Host.Run(1f);
		Assert.Equal(1, s.Scene.GetScore());
		foreach (GameObject o in new[] { p.m_objectScore1, p.m_objectScore2, p.m_objectScore3, p.m_objectScore4 })
			Assert.Equal(Color.yellow, o.GetComponent<Renderer>().material.color);
		Assert.InRange(s.Scene.m_particleScore1.GetComponent<ParticleSystem>().particleCount, 15, 19);
		Assert.InRange(s.Scene.m_particleScore2.GetComponent<ParticleSystem>().particleCount, 15, 19);
		Assert.Equal(p.m_objectScore2.transform.position, s.Scene.m_particleScore2.transform.position);
		Near(0.44f, Y(p.m_topPipeObject));
		Near(-1.77f, Y(p.m_bottomPipeObject));
		Assert.Equal("pole", Played.name);
		// no fade outside the perspective mode
		Assert.True(p.m_objectScore1.activeSelf);
		Assert.Equal(1f, p.m_topPipeObject.GetComponent<Renderer>().material.color.a);
	}

	[Fact]
	public void PassedPole_FadesInPerspectiveMode()
	{
		PlayScene s = Scene();
		// In mode 1 the passed pole hides its score object and its top pipe fades through the
		// transparent shader to at most half alpha.
		s.Execute("mode 1");
		s.Tap();
		PoleObject p = s.NextPole();
		s.Pass();
		Host.Run(1f);
		Assert.False(p.m_objectScore1.activeSelf);
		Material m = p.m_topPipeObject.GetComponent<Renderer>().material;
		Assert.Same(s.Scene.m_shaderTransparent, m.shader);
		Assert.InRange(m.color.a, 0f, 0.5f);
	}

	[Fact]
	public void SetPipeColor_PicksTextureByIndexModuloCount()
	{
		PlayScene s = Scene();
		PoleObject p = s.NextPole();
		// Index 4 wraps round to entry 1 of m_PipeTextures; all four pipes share that material,
		// and its shader is the scene's diffuse one.
		p.SetPipeColor(4);
		Material expected = ((PipeTexture[])PlayScene.Get(p, "m_PipeTextures"))[1].TexMaterial;
		foreach (GameObject pipe in new[] { p.m_topPipeObject, p.m_bottomPipeObject, p.m_topPipeObject2, p.m_bottomPipeObject2 })
			Assert.Same(expected, pipe.GetComponent<Renderer>().sharedMaterial);
		Assert.Same(s.Scene.m_shaderDiffuse, expected.shader);
	}

	[Fact]
	public void FixedPole_GapSetByTuning_ActivationLeavesItInPlace()
	{
		PlayScene s = Scene();
		// A gap of 0.3 puts the pipes at 0.74 and -2.07, against 0.44 and -1.77 for 0.2, so each
		// 0.1 of gap moves each pipe 0.3 away from the centre.
		PoleObject p = Pole(s, 100, q => q.Behavior_GapFixed(), 0.3f);
		Near(0.74f, Y(p.m_topPipeObject));
		Near(-2.07f, Y(p.m_bottomPipeObject));
		// For a fixed pole, the bird's activation changes neither the height nor the pipes.
		Enter(p, s.Bird.GetComponent<BoxCollider2D>());
		Host.Run(1f);
		Near(100, p.transform.position.y);
		Near(0.74f, Y(p.m_topPipeObject));
	}

	/// <summary>
	/// A moving pole waits 50 away from its y and a fixed-anim pole 15 away, below its y at 100 and
	/// above it at 60; for example, moving at 60 waits at 110.
	/// </summary>
	[Theory]
	[InlineData(true, 100f, 50f)]
	[InlineData(true, 60f, 110f)]
	[InlineData(false, 100f, 85f)]
	[InlineData(false, 60f, 75f)]
	public void MovingAndFixedAnimPoles_WaitAwayFromTheirY(bool moving, float y, float waiting)
	{
		PlayScene s = Scene();
		PoleObject p = Pole(s, y, q => { if (moving) q.Behavior_GapMoving(); else q.Behavior_GapFixedAnim(); });
		Near(waiting, p.transform.position.y);
	}

	[Fact]
	public void MovingPole_StartsByThePlayerOnly_PingPongsToItsY_Once()
	{
		PlayScene s = Scene();
		PoleObject p = Pole(s, 100, q => q.Behavior_GapMoving());
		// A pipe collider is not the player, so it does not start the pole, which stays waiting at
		// 50.
		Enter(p, p.m_topPipeObject.GetComponent<BoxCollider2D>()); // not the player
		Host.Run(1f);
		Near(50, p.transform.position.y);
		Collider2D bird = s.Bird.GetComponent<BoxCollider2D>();
		// The bird starts it: the gap opens to 0.655 and -1.985, and the pole climbs at 25 a
		// second, reaching 75 after 1 s.
		Enter(p, bird);
		Near(0.655f, Y(p.m_topPipeObject));
		Near(-1.985f, Y(p.m_bottomPipeObject));
		Host.Run(1f);
		Near(75, p.transform.position.y, 0.5f);
		// A second activation changes nothing: the pole reaches 100 at 2 s and is back down at 50
		// two seconds later.
		Enter(p, bird); // a second activation changes nothing
		Host.Run(1f);
		Near(100, p.transform.position.y, 0.1f);
		Host.Run(2f);
		Near(50, p.transform.position.y, 0.1f);
	}

	[Fact]
	public void FixedAnimPole_MovesBackToItsExactY()
	{
		PlayScene s = Scene();
		// A fixed-anim pole ends 0.75 s after activation exactly on its y, with the checker at
		// local x 1.17.
		PoleObject p = Pole(s, 60, q => q.Behavior_GapFixedAnim());
		Enter(p, s.Bird.GetComponent<BoxCollider2D>());
		Host.Run(0.75f);
		Near(60, p.transform.position.y);
		Near(1.17f, p.m_objectActivationChecker.transform.localPosition.x);
	}

	[Fact]
	public void ClosingPole_OpensWiderThenClosesOnActivation()
	{
		PlayScene s = Scene();
		// A closing pole waits wide open at 1.14 and -2.47; after activation the top pipe drops
		// about 0.2 a second, so 0.79 at 1.75 s and 0.44 at 3.55 s.
		PoleObject p = Pole(s, 100, q => q.Behavior_GapClosing());
		Near(100, p.transform.position.y);
		Near(1.14f, Y(p.m_topPipeObject));
		Near(-2.47f, Y(p.m_bottomPipeObject));
		Enter(p, s.Bird.GetComponent<BoxCollider2D>());
		Host.Run(1.75f);
		Near(0.79f, Y(p.m_topPipeObject), 0.03f);
		Host.Run(1.8f);
		Near(0.44f, Y(p.m_topPipeObject));
		Near(-1.77f, Y(p.m_bottomPipeObject));
	}

	[Fact]
	public void LevelMode_PolesShowPositionsAndTheLastCarriesTheFlagAndItsSound()
	{
		PlayScene s = Scene();
		// A saved level of 2 gives three poles; the first two show the pipes left after them, "2"
		// and "1", and the last shows the flag instead.
		PlayerPrefs.SetInt("best2", 2);
		s.Execute("mode 2");
		PoleObject[] poles = s.Poles.Where(p => p.gameObject.activeInHierarchy).OrderBy(p => p.transform.position.x).ToArray();
		Assert.Equal(3, poles.Length);
		for (int i = 0; i < 3; i++)
		{
			UnityEngine.UI.Text text = ((UnityEngine.UI.Text[])PlayScene.Get(poles[i], "m_PositionTexts"))[0];
			GameObject flag = ((GameObject[])PlayScene.Get(poles[i], "m_flagObjects"))[0];
			Assert.Equal(i < 2, text.gameObject.activeSelf);
			Assert.Equal(i == 2, flag.activeSelf);
			if (i < 2)
				Assert.Equal((2 - i).ToString(), text.text);
		}
		// The flag pole's collider is shifted 0.15 to the left.
		Assert.Equal(new Vector2(-0.15f, 0), ((BoxCollider2D)PlayScene.Get(poles[2], "m_ColliderComponent")).offset);
		s.Tap();
		// The first two passes play "pole" and the flag pole plays "poleflag".
		for (int i = 0; i < 3; i++)
		{
			s.Pass();
			Assert.Equal(i < 2 ? "pole" : "poleflag", Played.name);
		}
	}

	// ---- job 7: scenery blocks
	static void Placed(Transform t, float x, float houseZ = 0)
	{
		Near(x, t.localPosition.x);
		Near(-42, t.localPosition.y);
		Between(houseZ - 30, -92, t.localPosition.z);
	}

	[Fact]
	public void SpawningABlock_RePlacesItsScenery()
	{
		PlayScene s = Scene();
		StageBlock_Generic b = All<StageBlock_Generic>(s).First(x => x.gameObject.activeSelf);
		Transform[] objs = (Transform[])PlayScene.Get(b, "m_BlockObjects");
		Renderer house = (Renderer)PlayScene.Get(b, "m_HouseObjectRenderer");
		// With positions zeroed and the material cleared, switching the block back on must place
		// its objects again and give the house a material.
		b.gameObject.SetActive(false);
		foreach (Transform t in objs)
			t.localPosition = Vector3.zero;
		house.sharedMaterial = null;
		b.gameObject.SetActive(true);
		Placed(objs[0], 38.2f);
		Placed(objs[1], -32.2f);
		Placed(objs[2], 19.2f);
		Assert.Contains(house.sharedMaterial, b.HouseMaterials);
	}

	[Fact]
	public void GenericBlock_EachRefreshPicksNewPlacesAndHouseMaterials()
	{
		// Over twelve refreshes the bush keeps x 38.2 but takes more than six distinct z values,
		// and the house shows more than one of its materials.
		PlayScene s = Scene(3);
		StageBlock_Generic b = All<StageBlock_Generic>(s)[0];
		Transform bush = ((Transform[])PlayScene.Get(b, "m_BlockObjects"))[0];
		Renderer house = (Renderer)PlayScene.Get(b, "m_HouseObjectRenderer");
		HashSet<float> zs = new HashSet<float>();
		HashSet<Material> mats = new HashSet<Material>();
		for (int i = 0; i < 12; i++)
		{
			b.RefreshStageBlock();
			Placed(bush, 38.2f);
			zs.Add(bush.localPosition.z);
			mats.Add(house.sharedMaterial);
		}
		Assert.True(zs.Count > 6);
		Assert.True(mats.Count > 1 && mats.All(m => b.HouseMaterials.Contains(m)));
	}

	[Fact]
	public void LevelBlock_ShowsOnePersonAtRandom()
	{
		// Every refresh shows exactly one person; across twelve refreshes more than one person and
		// more than one house material appear.
		PlayScene s = Scene(4);
		StageBlock_Level b = All<StageBlock_Level>(s)[0];
		GameObject[] persons = (GameObject[])PlayScene.Get(b, "m_PersonObjects");
		Transform[] bushes = (Transform[])PlayScene.Get(b, "m_BlockObjects");
		Renderer house = (Renderer)PlayScene.Get(b, "m_HouseObjectRenderer");
		HashSet<Object> shown = new HashSet<Object>();
		for (int i = 0; i < 12; i++)
		{
			b.RefreshStageBlock();
			Placed(bushes[1], -32.2f);
			Assert.Single(persons, p => p.activeSelf);
			shown.Add(persons.First(p => p.activeSelf));
			shown.Add(house.sharedMaterial);
		}
		Assert.True(shown.Count(o => o is GameObject) > 1 && shown.Count(o => o is Material) > 1);
		Assert.All(shown.OfType<Material>(), m => Assert.Contains(m, b.HouseMaterials));
	}

	[Fact]
	public void FpsBlock_BuildingsCarsTrashAndLampsWithinTheirRanges()
	{
		// Over thirty refreshes the building z stays in its range, active cars stay in x -40 to
		// 40, and the lamp z stays in -89.3 to -69.1.
		PlayScene s = Scene(5);
		StageBlock_FPS b = All<StageBlock_FPS>(s)[0];
		buildingStruct[] buildings = (buildingStruct[])PlayScene.Get(b, "m_Buildings");
		Renderer[] cars = (Renderer[])PlayScene.Get(b, "m_Cars");
		Transform trash = (Transform)PlayScene.Get(b, "m_TrashCan");
		Transform lamp = ((adjustableObject[])PlayScene.Get(b, "m_adjustableObjects"))[0].Object;
		Texture[] textures = ((Sprite[])PlayScene.Get(b, "m_carSprites")).Select(x => (Texture)x.texture).ToArray();
		HashSet<string> seen = new HashSet<string>();
		for (int i = 0; i < 30; i++)
		{
			b.RefreshStageBlock();
			foreach (buildingStruct bs in buildings)
			{
				Between(bs.RandomZpos.x, bs.RandomZpos.y, bs.BuildingRenderer.transform.localPosition.z);
				seen.Add("building " + bs.BuildingRenderer.gameObject.activeSelf);
			}
			foreach (Renderer car in cars.Where(c => c.gameObject.activeSelf))
			{
				Between(-40, 40, car.transform.localPosition.x);
				Assert.Contains(car.material.mainTexture, textures);
				seen.Add("texture " + System.Array.IndexOf(textures, car.material.mainTexture));
			}
			seen.Add("car " + cars[0].gameObject.activeSelf);
			if (trash.gameObject.activeSelf)
				seen.Add("trash " + trash.localPosition.x + " " + trash.localPosition.z);
			Between(-80 - 9.3f, -80 + 10.9f, lamp.localPosition.z);
		}
		// The seen set must match exactly: buildings and the first car both shown and hidden, the
		// trash only at its two places, and both car textures used.
		Assert.Equal(new HashSet<string> { "building True", "building False", "car True", "car False", "trash -31.7 -212", "trash 25.9 -59.4", "texture 0", "texture 1" }, seen);
	}

	[Fact]
	public void BirdTreeBlock_PaintsHousesByChanceAndPlacesBushes()
	{
		PlayScene s = Scene();
		Block b = All<Block>(s)[0];
		HashSet<int> picked = new HashSet<int>();
		for (int seed = 0; seed < 30; seed++)
		{
			// The seed is reset so that Reset draws the same r; Range(0, 100) yields 0 to 99, so
			// 41 to 99 gives material 0, 31 to 40 gives 2, and 0 to 30 gives 1.
			Random.InitState(seed);
			int r = Random.Range(0, 100);
			Random.InitState(seed);
			b.Reset();
			int expected = r > 40 ? 0 : r > 30 ? 2 : 1;
			picked.Add(expected);
			Assert.Same(b.m_listHouseMaterials[expected], b.m_objectHouse.GetComponent<Renderer>().sharedMaterial);
			Assert.Same(b.m_listHouseMaterials[expected], b.m_objectHouseGreen.GetComponent<Renderer>().sharedMaterial);
			// The bird-tree bushes and trash use houseZ -60, so their z falls between -92 and -90.
			Placed(b.m_objectTrash.transform, 19.2f, -60);
			Placed(b.m_objectBushLeft.transform, -32.2f, -60);
			Placed(b.m_objectBushRight.transform, 38.2f, -60);
		}
		Assert.Equal(3, picked.Count);
	}

	// ---- job 8: parallax
	[Fact]
	public void Parallax_MovesWhilePlaying_StopsOnDeath_ResetsOnNewRound()
	{
		PlayScene s = Scene();
		s.Tap();
		float[] x0 = s.Parallax.Select(p => p.transform.localPosition.x).ToArray();
		// While playing, each layer moves left by its parallaxSpeed.x in 1 s; after a death they
		// stay still.
		Host.Run(1f);
		for (int i = 0; i < 3; i++)
			Near(x0[i] - s.Parallax[i].parallaxSpeed.x, s.Parallax[i].transform.localPosition.x, 0.001f);
		s.Execute("hit");
		float[] x1 = s.Parallax.Select(p => p.transform.localPosition.x).ToArray();
		Host.Run(1f);
		Assert.Equal(x1, s.Parallax.Select(p => p.transform.localPosition.x).ToArray());
		s.Tap();
		// A new round puts layer i at (0, 20i, 300 - 100i), so layer 2 goes to (0, 40, 100), all
		// with the same angles.
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(new Vector3(0, 20 * i, 300 - 100 * i), s.Parallax[i].transform.localPosition);
			Assert.Equal(new Vector3(-6.65f, -11.032f, 1f), s.Parallax[i].transform.localEulerAngles);
		}
	}

	[Fact]
	public void Parallax_LevelModeResetsToItsOwnAngles()
	{
		PlayScene s = Scene();
		s.Execute("mode 2");
		// Level mode gives every layer its own angles of (0, -6, 0).
		Assert.All(s.Parallax, p => Assert.Equal(new Vector3(0, -6, 0), p.transform.localEulerAngles));
	}

	[Fact]
	public void PerspectiveClouds_DriftWhilePlayingOnly()
	{
		PlayScene s = Scene();
		s.Execute("mode 1");
		// The clouds stay still while idle, drift 8 left per second in play, and stop again after
		// the hit.
		float x = s.Clouds.transform.localPosition.x;
		Host.Run(1f);
		Assert.Equal(x, s.Clouds.transform.localPosition.x);
		s.Tap();
		x = s.Clouds.transform.localPosition.x;
		Host.Run(1f);
		Near(x - 8, s.Clouds.transform.localPosition.x, 0.001f);
		s.Execute("hit");
		x = s.Clouds.transform.localPosition.x;
		Host.Run(1f);
		Assert.Equal(x, s.Clouds.transform.localPosition.x);
	}

	// ---- job 10: fireworks
	[Fact]
	public void Firework_TakesARandomChoiceColour_AndIsGoneAfterItsDuration()
	{
		PlayScene s = Scene();
		Color[] choices = { Color.red, Color.yellow, Color.green, Color.blue };
		HashSet<Color> used = new HashSet<Color>();
		// Each seed's firework has its max colour from the four choices and its min colour the
		// same with alpha 0.35; it is still active at 1.4 s and gone by 1.55 s.
		for (int seed = 0; seed < 8; seed++)
		{
			Random.InitState(seed);
			GameObject f = ZSingleton<ZObjectMgr>.Instance.Spawn2D(s.FireworkPrefab.name, new Vector2(10, 10));
			ParticleSystem.MinMaxGradient g = f.GetComponent<ParticleSystem>().main.startColor;
			Assert.Contains(g.colorMax, choices);
			Assert.Equal(new Color(g.colorMax.r, g.colorMax.g, g.colorMax.b, 0.35f), g.colorMin);
			used.Add(g.colorMax);
			Host.Run(1.4f);
			Assert.True(f.activeSelf);
			Host.Run(0.15f);
			Assert.False(f.activeSelf);
		}
		Assert.True(used.Count > 1);
	}

	// ---- job 14: MT character
	static MTCharacter MT(PlayScene s, float y = 4)
	{
		// The poop prefab starts with its collider off and a kinematic body, so Poop has to enable
		// both.
		GameObject poop = Host.Prefab(new GameObject("Poop", typeof(BoxCollider2D), typeof(Rigidbody2D)));
		poop.GetComponent<BoxCollider2D>().enabled = false;
		poop.GetComponent<Rigidbody2D>().isKinematic = true;
		Transform r = s.Root.transform;
		GameObject go = PlayScene.Make("MT", r, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(MTCharacter));
		go.transform.localPosition = new Vector3(0, y, 0);
		// Gravity is 0 so the character does not fall before it runs or swoops.
		go.GetComponent<Rigidbody2D>().gravityScale = 0;
		MTCharacter mt = go.GetComponent<MTCharacter>();
		mt.m_spriteObject = PlayScene.Make("Sprite", go.transform, typeof(Animator));
		mt.m_objectHairRoot = PlayScene.Make("Hair", go.transform);
		mt.m_objectHairRoot.transform.localPosition = new Vector3(0, 1, 0);
		mt.m_rootParticle = PlayScene.Make("ParticleRoot", go.transform);
		mt.m_objectParticle = PlayScene.Make("HitParticle", r, typeof(ParticleSystem));
		mt.m_objectParticleChar = PlayScene.Make("DieParticle", r, typeof(ParticleSystem));
		// Both particle objects start switched off so the tests can see which one an event turns
		// on.
		mt.m_objectParticle.SetActive(false);
		mt.m_objectParticleChar.SetActive(false);
		mt.m_audioSwoosh = new AudioClip("swoosh");
		mt.m_prefabPoop = poop;
		mt.m_rootPoop = PlayScene.Make("Poops", r);
		mt.m_sfxPoopSpawn = new SFXHandler { m_listAudio = new List<AudioClip> { new AudioClip("poop0"), new AudioClip("poop1"), new AudioClip("poop2") } };
		mt.m_sfxPoopDie = new SFXHandler { m_listAudio = new List<AudioClip> { new AudioClip("splat") } };
		// The frame runs the character's set-up; after it the poop root holds 20 copies.
		Host.Frame();
		return mt;
	}
	static void Touch(MTCharacter mt, GameObject other) { mt.SendMessage("OnCollisionEnter2D", new Collision2D(other)); }
	static GameObject Tagged(string tag, float x, float dir = 0)
	{
		GameObject go = Obj(tag, typeof(MTEnemy));
		go.tag = tag;
		go.transform.position = new Vector3(x, 0, 0);
		// m_moveDirection decides which side of the enemy counts as its front.
		go.GetComponent<MTEnemy>().m_moveDirection = dir;
		return go;
	}

	[Fact]
	public void MT_RunsBetweenTheEdgesAndTurns()
	{
		PlayScene s = Scene();
		MTCharacter mt = MT(s);
		mt.Run();
		float minX = 0, maxX = 0, minY = 4, maxY = 4;
		// 600 frames, which is 10 s at 60 a frame: the sprite always faces its x motion, x turns
		// at about ±5.7, y stays between -1 and 9, and by frame 71 the left-edge turn has played
		// its swoosh.
		for (int i = 0; i < 600; i++)
		{
			Host.Frame();
			Vector3 p = mt.transform.localPosition;
			minX = Mathf.Min(minX, p.x); maxX = Mathf.Max(maxX, p.x);
			minY = Mathf.Min(minY, p.y); maxY = Mathf.Max(maxY, p.y);
			Assert.True(mt.transform.localScale.x * mt.GetComponent<Rigidbody2D>().velocity.x > 0);
			if (i == 71) // turned at the left edge, before any turn up or down
				Assert.Equal("swoosh", Played?.name);
		}
		Assert.InRange(minX, -5.85f, -5.6f);
		Assert.InRange(maxX, 5.6f, 5.85f);
		Assert.InRange(minY, -1.1f, -1f);
		Assert.InRange(maxY, 9f, 9.1f);
	}

	[Fact]
	public void MT_SwoopGoesDown()
	{
		PlayScene s = Scene();
		MTCharacter mt = MT(s);
		// After 0.5 s of swooping, the character is turned to -90 and about 11 below its start of
		// 4.
		mt.Swoop();
		Host.Run(0.5f);
		Assert.Equal(MTCHAR_STATES.SWOOP, mt.m_currentState);
		Near(-90, mt.transform.localEulerAngles.z);
		Near(4 - 11, mt.transform.localPosition.y, 0.5f);
		Assert.Equal("swoosh", Played.name);
	}

	/// <summary>
	/// The enemy sits at 0 moving in dir; when the character lies on the side it moves towards, the
	/// hit scores 2, otherwise 1.
	/// </summary>
	[Theory]
	[InlineData(1f, 0.2f, 2)]   // moving right, hit at its front
	[InlineData(-1f, -0.2f, 2)] // moving left, hit at its front
	[InlineData(1f, -0.2f, 1)]  // elsewhere
	public void MT_HittingAnEnemy_SwoopsUpAndScores(float dir, float dx, int points)
	{
		PlayScene s = Scene();
		MTCharacter mt = MT(s, 0);
		mt.transform.position = new Vector3(dx, 0, 0);
		mt.GetComponent<Rigidbody2D>().gravityScale = 1;
		Touch(mt, Tagged("Enemy", 0, dir));
		// The hit zeroes gravity, plays the hit particle and swoops up; after 1 s it runs straight
		// again above m_maxFlight.
		Assert.Equal(0, mt.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Equal(points, s.Scene.GetScore());
		Assert.Equal(MTCHAR_STATES.SWOOPUP, mt.m_currentState);
		Assert.True(mt.m_objectParticle.activeSelf && mt.m_objectParticle.GetComponent<ParticleSystem>().isPlaying);
		Host.Run(1f);
		Assert.Equal(MTCHAR_STATES.RUNSTRAIGHT, mt.m_currentState);
		Assert.True(mt.transform.localPosition.y > (float)PlayScene.Get(mt, "m_maxFlight"));
	}

	[Fact]
	public void MT_HittingDie_EndsTheRound_ThenContactsDoNothing()
	{
		PlayScene s = Scene();
		MTCharacter mt = MT(s);
		// A "Die" contact ends the round even at x 50; later enemy contacts neither score nor
		// swoop.
		Touch(mt, Tagged("Die", 50));
		Assert.Equal(GAME_STATE.RESULTS, s.Scene.m_eState);
		Touch(mt, Tagged("Enemy", mt.transform.position.x, 1));
		Assert.Equal(0, s.Scene.GetScore());
		Assert.NotEqual(MTCHAR_STATES.SWOOPUP, mt.m_currentState);
	}

	[Fact]
	public void MT_Die_StopsItAndShowsTheDeathParticle_ThenNoSwoopOrPoop()
	{
		PlayScene s = Scene();
		MTCharacter mt = MT(s);
		// Die makes the body kinematic, turns off the collider, puts the animator into playback
		// and plays the death particle at the particle root.
		mt.Die();
		Assert.True(mt.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(mt.GetComponent<CircleCollider2D>().enabled);
		Assert.True(mt.m_spriteObject.GetComponent<Animator>().isPlayback);
		Assert.True(mt.m_objectParticleChar.activeSelf && mt.m_objectParticleChar.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(mt.m_rootParticle.transform.position, mt.m_objectParticleChar.transform.position);
		// After death, Swoop and Poop do nothing: the state stays DIE and no poop is active.
		mt.Swoop();
		mt.Poop();
		Assert.Equal(MTCHAR_STATES.DIE, mt.m_currentState);
		Assert.DoesNotContain(mt.m_rootPoop.GetComponentsInChildren<BoxCollider2D>(true), c => c.gameObject.activeSelf);
	}

	[Fact]
	public void MT_PoopsFromItsPoolWithARandomSoundOfItsList()
	{
		PlayScene s = Scene(7);
		MTCharacter mt = MT(s);
		Assert.Equal(20, mt.m_rootPoop.transform.childCount);
		HashSet<string> sounds = new HashSet<string>();
		// Each Poop activates one more pooled copy under the root, at the hair root, at scale 0.7,
		// with physics on, and GameScene.m_objectBall points at it.
		for (int i = 1; i <= 8; i++)
		{
			mt.Poop();
			GameObject p = s.Scene.m_objectBall;
			Assert.Same(mt.m_rootPoop.transform, p.transform.parent);
			Assert.Equal(mt.m_objectHairRoot.transform.position, p.transform.position);
			Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), p.transform.localScale);
			Assert.True(p.GetComponent<BoxCollider2D>().enabled);
			Assert.False(p.GetComponent<Rigidbody2D>().isKinematic);
			Assert.Contains(Played, mt.m_sfxPoopSpawn.m_listAudio);
			sounds.Add(Played.name);
			Assert.Equal(i, mt.m_rootPoop.GetComponentsInChildren<BoxCollider2D>(true).Count(c => c.gameObject.activeSelf));
		}
		// The root still has 20 children after eight poops, so the copies come from the pool.
		Assert.Equal(20, mt.m_rootPoop.transform.childCount);
		Assert.True(sounds.Count > 1);
	}

	// ---- job 15: airport background
	[Fact]
	public void AirportBackground_PlacesCitiesAheadOfTheBottle()
	{
		Host.Reset();
		ParallaxBg bg = Obj("Background", typeof(ParallaxBg)).GetComponent<ParallaxBg>();
		bg.m_cityModels = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			GameObject city = PlayScene.Make("City" + i, bg.transform, typeof(BoxCollider2D));
			city.GetComponent<BoxCollider2D>().size = new Vector2(20, 10); // extents.x 10
			city.transform.localPosition = new Vector3(0, 3, 7);
			city.SetActive(false);
			bg.m_cityModels.Add(city);
		}
		List<GameObject> c = bg.m_cityModels;
		// Cities are 20 wide, twice the extents of 10, so each next city goes 20 past the current
		// one: 5, then 25, then 45.
		bg.InitBackground(5);
		Assert.True(c[0].activeSelf);
		Assert.Equal(new Vector3(5, 3, 7), c[0].transform.position);
		bg.UpdateBackground(-1); // before the city's middle: nothing yet
		Assert.Null(bg.m_nextCity);
		bg.UpdateBackground(1);
		Assert.Same(c[1], bg.m_nextCity);
		Assert.Equal(new Vector3(25, 3, 7), c[1].transform.position);
		// The next city is already placed, so c[2] is not used.
		bg.UpdateBackground(20); // next one already placed
		Assert.False(c[2].activeSelf);
		bg.UpdateBackground(26); // past the current city: it is put away
		Assert.False(c[0].activeSelf);
		Assert.Same(c[1], bg.m_currentCity);
		Assert.Null(bg.m_nextCity);
		// The following call places the put-away c[0] next at 45, while c[2] stays unused.
		bg.UpdateBackground(26);
		Assert.Same(c[0], bg.m_nextCity);
		Assert.Equal(new Vector3(45, 3, 7), c[0].transform.position);
	}

	// ---- job 16: projectile and headshot checkers
	static GameObject Projectile()
	{
		// The "Arrow" tag marks this object as a projectile.
		GameObject p = Obj("Arrow", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ProjectileChecker));
		p.tag = "Arrow";
		return p;
	}

	[Fact]
	public void Projectile_HittingDie_EndsTheRoundAndStopsIt()
	{
		PlayScene s = Scene();
		GameObject p = Projectile();
		// An "Enemy" contact does nothing; a "Die" contact ends the round, turns off the collider
		// and makes the body kinematic.
		p.SendMessage("OnCollisionEnter2D", new Collision2D(Tagged("Enemy", 0)));
		Assert.NotEqual(GAME_STATE.RESULTS, s.Scene.m_eState);
		Assert.True(p.GetComponent<BoxCollider2D>().enabled);
		p.SendMessage("OnCollisionEnter2D", new Collision2D(Tagged("Die", 0)));
		Assert.Equal(GAME_STATE.RESULTS, s.Scene.m_eState);
		Assert.False(p.GetComponent<BoxCollider2D>().enabled);
		Assert.True(p.GetComponent<Rigidbody2D>().isKinematic);
	}

	[Fact]
	public void Projectile_DoesNothingOnResults()
	{
		PlayScene s = Scene();
		s.Execute("hit");
		GameObject p = Projectile();
		// On the results screen a "Die" contact leaves the projectile as it was.
		p.SendMessage("OnCollisionEnter2D", new Collision2D(Tagged("Die", 0)));
		Assert.True(p.GetComponent<BoxCollider2D>().enabled);
		Assert.False(p.GetComponent<Rigidbody2D>().isKinematic);
	}

	[Fact]
	public void Headshot_LogsItsTrigger()
	{
		Host.Reset();
		GameObject head = Obj("Head", typeof(BoxCollider2D), typeof(HeadshotChecker));
		// Console.Out is swapped for a StringWriter, and the finally restores it even if
		// SendMessage throws.
		TextWriter was = System.Console.Out;
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		try { head.SendMessage("OnTriggerEnter2D", Projectile().GetComponent<BoxCollider2D>()); }
		finally { System.Console.SetOut(was); }
		Assert.Equal("Error: Trigger Enter", log.ToString().Trim());
	}

	// ---- job 17: spinning platform
	[Fact]
	public void Platform_SpinsTo180_Waits_SpinsTo360_Waits_AndAgain()
	{
		Host.Reset();
		PlatformSpinning p = Obj("Platform", typeof(PlatformSpinning)).GetComponent<PlatformSpinning>();
		p.m_objectToSpin = Obj("Target");
		p.MakeSpin();
		// Readings every half second, within 0.5°: 90° per half second up to 180, a one-second
		// hold, up to 360, another hold, then 270 and 180 as it turns back to 180.
		float[] expected = { 90, 180, 180, 180, 270, 360, 360, 360, 270, 180, 180 };
		foreach (float z in expected)
		{
			Host.Run(0.5f);
			Near(z, p.m_objectToSpin.transform.localEulerAngles.z, 0.5f);
		}
	}
}
