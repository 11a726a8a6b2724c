/*
 * Tests build a spy level in code and play it through the engine host. PlayLevel boots the
 * program, writes the saved values the level reads, and registers a scene loader that builds the
 * level whenever a "Level1_" scene loads. It then loads the scene for the chosen sub-level. Tests
 * hold touches on HUD button positions, which the GUI camera turns into screen points, run
 * simulated time, and check the spy's controller state, the saved level info, the dialogs and the
 * sounds. The last test builds its own small physics scene to check the jump limits of
 * KSimpleSpyController.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A spy level scene as the scene file holds it (floor and wall, the spawner with its spy prefabs, the level
/// events, the HUD with its buttons and dialogs on a GUI camera, the pickups, a hazard and the end trigger), played by
/// touches on the HUD buttons.
/// </summary>
public class SpyLevelTests
{
	/// <summary>
	/// Aliases for the layer numbers. The spy's rays at the masks below hit only Floor and Wall.
	/// </summary>
	const int Floor = KLayerManager.Floor, Wall = KLayerManager.Wall, Player = KLayerManager.Player;
	/// <summary>
	/// The HUD sits at x = 100. Every button position is stored in world space and built at its
	/// offset from Hud, so a touch at, for example, LeftButton lands on the button placed at
	/// LeftButton - Hud.
	/// </summary>
	static readonly Vector3 Hud = new Vector3(100, 0, 0);
	static readonly Vector3 LeftButton = Hud + new Vector3(-5, -3.5f, 0), RightButton = Hud + new Vector3(-3, -3.5f, 0);
	static readonly Vector3 DownButton = Hud + new Vector3(3, -3.5f, 0), JumpButton = Hud + new Vector3(5, -3.5f, 0);
	static readonly Vector3 PauseButton = Hud + new Vector3(-5, 3.5f, 0);
	/// <summary>Where the HUD shows a dialog, and the dialog's three buttons there.</summary>
	static readonly Vector3 Shown = Hud + new Vector3(0, 0, -1);
	/// <summary>
	/// Index i matches button id i in each dialog. For example, DialogButton[2] = Shown + (3, 0, 0)
	/// is the pause dialog's Button2 and the finished dialog's "_next".
	/// </summary>
	static readonly Vector3[] DialogButton = { Shown + new Vector3(-3, 0, 0), Shown, Shown + new Vector3(3, 0, 0) };

	/// <summary>Where this level's hazard and end trigger stand (x), as each test's scene holds them.</summary>
	static float s_HazardX, s_EndX;

	#region scene
	/// <summary>A fresh start of the program, the saved level state the test needs, then the level scene loaded as the
	/// level select loads it.</summary>
	static KApplication PlayLevel(int subLevel, int characterId, float hazardX, float endX)
	{
		KApplication app = Scene.Boot();
		Scene.Run(0.1f);
		// These must be set before the scene loads, because the loader calls BuildLevel later from
		// inside LoadScene and reads them then.
		s_HazardX = hazardX;
		s_EndX = endX;
		// The first scene name builds the start scene, any name beginning "Level1_" builds this
		// level, and any other name builds nothing.
		EngineHost.RegisterSceneLoader(FirstScene.SceneNames, name =>
		{
			if (name == FirstScene.SceneNames[0])
				FirstScene.Build();
			else if (name.StartsWith("Level1_"))
				BuildLevel();
		});
		// Written before LoadScene so the level finds them when it starts. CharacterID picks the
		// entry in the spawner's spy list.
		app.GetEnvironment().SetInteger("MainLevel", 0);
		app.GetEnvironment().SetInteger("SubLevel", subLevel);
		app.GetEnvironment().SetInteger("CharacterID", characterId);
		app.GetEnvironment().SetInteger("fromWhat", 2);
		app.LoadScene(FirstScene.FirstLevelScene + subLevel);
		// Running 0.2 s lets the loaded level spawn its spy before the test reads the scene.
		Scene.Run(0.2f);
		return app;
	}

	/// <summary>
	/// The prefab hangs under the inactive Prefabs root and is registered with three clones. The
	/// hazard test finds a clone as "PlayerExplode0", so clones are named from the entry name plus
	/// an index.
	/// </summary>
	static T Pooled<T>(string name, Transform prefabs, KPoolGameEntityGroup group) where T : KPooledGameEntity
	{
		GameObject go = new GameObject(name);
		go.transform.parent = prefabs;
		T entity = go.AddComponent<T>();
		group.AddEntity(new KPoolGameEntity { kName = name, kNumberOfClone = 3, kPoolGameEntity = entity });
		return entity;
	}

	static AnimationClip Clip(string name, WrapMode wrap)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.wrapMode = wrap;
		return clip;
	}

	/// <summary>A spy prefab: controller with its rays, mobile input, animation states and the model's clips.</summary>
	static KSimpleSpy Spy(string name, Transform prefabs, KSimpleSpyFootStep footStep, KExplodeBot explode)
	{
		// The spy box is 0.8 wide and 2 tall on the Player layer. Its rigidbody is kinematic with
		// no gravity, so only the raycast controller moves it.
		GameObject go = Scene.Box(name, Player, Vector3.zero, new Vector3(0.8f, 2, 1), false, prefabs);
		go.tag = "Player";
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		KSimpleSpy spy = go.AddComponent<KSimpleSpy>();
		spy.kIsInitOnAwake = true;
		spy.kIsChilds = true;
		RaycastCharacterController controller = go.AddComponent<RaycastCharacterController>();
		// Two foot rays, two head rays and four side rays, all cast against Floor and Wall only.
		controller.feetColliders = new[] { Scene.Ray(RC_Direction.DOWN, -0.3f, 0, 1), Scene.Ray(RC_Direction.DOWN, 0.3f, 0, 1) };
		controller.headColliders = new[] { Scene.Ray(RC_Direction.UP, -0.3f, 0, 1), Scene.Ray(RC_Direction.UP, 0.3f, 0, 1) };
		controller.sides = new[] { Scene.Ray(RC_Direction.LEFT, 0, 0.5f, 0.4f), Scene.Ray(RC_Direction.LEFT, 0, -0.5f, 0.4f), Scene.Ray(RC_Direction.RIGHT, 0, 0.5f, 0.4f), Scene.Ray(RC_Direction.RIGHT, 0, -0.5f, 0.4f) };
		controller.kFeetColliderLayerMask = controller.kHeadColliderLayerMask = controller.kSideColliderLayerMask = (1 << Floor) | (1 << Wall);
		// Wall slide and a wall jump velocity of 4 are what the footsteps test drives against the
		// wall.
		controller.walldetails.allowWallSlide = true;
		controller.walldetails.wallJumpVelocity = 4;
		go.AddComponent<KSimpleSpyInput>();

		GameObject model = new GameObject("Model");
		model.transform.parent = go.transform;
		Animation animation = model.AddComponent<Animation>();
		animation.wrapMode = WrapMode.Loop;
		foreach (string clip in new[] { "idle", "run", "duck", "roll", "jump", "fall", "wallhold" })
			animation.AddClip(Clip(clip, clip == "run" || clip == "idle" ? WrapMode.Loop : WrapMode.ClampForever), clip);
		model.AddComponent<KSimpleSpyAnimationEvent>().kFootParticleAsset = footStep;

		KAnimation kAnimation = go.AddComponent<KAnimation>();
		kAnimation.kAnimation = animation;
		kAnimation.kDestroyOnAwake = false;
		KSimpleSpyAnimation animate = go.AddComponent<KSimpleSpyAnimation>();
		animate.kName = "animation";
		// The spy starts in the animation state. The death state is named "death", which the
		// hazard test checks through GetState.
		spy.kInitState = animate;
		KSimpleSpyDeath death = go.AddComponent<KSimpleSpyDeath>();
		death.kName = "death";
		death.kPlayerExplodeAsset = explode;
		return spy;
	}

	static TextMesh Text(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<TextMesh>();
	}

	static KGUIManager Manager<T>(GameObject go, int uniqueId) where T : KGUIManager
	{
		KGUIManager manager = go.AddComponent<T>();
		manager.UniqueManagerId = uniqueId;
		manager.kInputType = KGUIInputType.K_TOUCH_ONLY;
		return manager;
	}

	/// <summary>A HUD dialog: hidden above the view until the HUD shows it at its own position.</summary>
	static GameObject Dialog<TEvents>(string name, int uniqueId) where TEvents : KGUIEvents
	{
		GameObject go = new GameObject(name);
		// Until the HUD shows the dialog, it sits 40 units above the HUD and out of the GUI
		// camera's sight.
		go.transform.position = Hud + new Vector3(0, 40, 0);
		Manager<KGUIDialog>(go, uniqueId);
		go.AddComponent<TEvents>();
		return go;
	}

	static void BuildLevel()
	{
		Transform prefabs = new GameObject("Prefabs").transform;
		// The prefab root is inactive, so its spies and pooled prefabs stay dormant. Spy() then
		// finds only the spawned, active copy.
		prefabs.gameObject.SetActive(false);

		KPoolGameEntityGroup group = new KPoolGameEntityGroup { kNameOfPoolGroup = "effects" };
		KSimpleSpyFootStep footStep = Pooled<KSimpleSpyFootStep>("FootStep", prefabs, group);
		KKeyParticleEntity keyParticle = Pooled<KKeyParticleEntity>("KeyParticle", prefabs, group);
		KExplodeBot explode = Pooled<KExplodeBot>("PlayerExplode", prefabs, group);
		explode.kDebris = new KBotsDebris[0];
		new GameObject("EntityPool").AddComponent<TalreLorEntityPoolManager>().AddGroup(group);

		KAudioManager fx = new GameObject("FX").AddComponent<KAudioManager>();
		fx.kUniqueName = "fx";
		foreach (string sound in new[] { "footstep", "land", "death", "exit", "card" })
			fx.kAudioList.Add(new KAudio { kAudioClip = new AudioClip(sound, 2.0f), kIsLoop = sound == "footstep" });

		new GameObject("LevelEvents").AddComponent<KSimpleSpyLevelEvent>();

		// The floor spans x -10 to 40 with its top at y = 0. The wall spans x -4 to -3 and y 0 to
		// 6.
		Scene.Box("Floor", Floor, new Vector3(15, -0.5f, 0), new Vector3(50, 1, 1), false);
		Scene.Box("Wall", Wall, new Vector3(-3.5f, 3, 0), new Vector3(1, 6, 1), false);

		// The memory card (x 3) and the suicide point (x 5) are triggers on the run to the right.
		// Spikes at x -30 lie off the floor, and an exit at x 30 stays out of reach, for tests
		// that must not meet them.
		GameObject card = Scene.Box("MemoryCard", 0, new Vector3(3, 1, 0), new Vector3(0.5f, 0.5f, 1), true);
		card.AddComponent<KMemoryCard>().kKeyParticleAsset = keyParticle;
		Scene.Box("SuicidePoint", 0, new Vector3(5, 1, 0), new Vector3(0.5f, 2, 1), true).AddComponent<KSuicidePoint>();
		Scene.Box("Spikes", 0, new Vector3(s_HazardX, 0.25f, 0), new Vector3(1, 0.5f, 1), true).AddComponent<KEntity>();
		GameObject end = Scene.Box("ExitPoint", 0, new Vector3(s_EndX, 1, 0), new Vector3(1, 2, 1), true);
		end.AddComponent<KLevelEndTrigger>();
		GameObject beam = new GameObject("PlayerEnterParticle");
		beam.transform.parent = end.transform;
		beam.AddComponent<KBeam>().kParticles = new ParticleSystem[0];

		GameObject spawn = new GameObject("SpawnPlayer");
		// Spawning at y = 1 puts the bottom of the 2-tall spy on the floor top.
		spawn.transform.position = new Vector3(0, 1, 0);
		KSpawnPlayer spawner = spawn.AddComponent<KSpawnPlayer>();
		// CharacterID 1 selects "Agent2", as the first test asserts.
		spawner.kListOfSpys = new[] { Spy("Agent", prefabs, footStep, explode), Spy("Agent2", prefabs, footStep, explode) };

		GameObject guiCamera = Scene.GuiCamera(Hud + new Vector3(0, 0, -10)).gameObject;

		GameObject hud = new GameObject("HUD");
		hud.transform.position = Hud;
		// Manager ids: the HUD is -1, the pause, finished and failed dialogs are 0, 1 and 2, and
		// the achievement toast is 3.
		KGUIManager hudManager = Manager<KGUIManager>(hud, -1);
		hudManager.kIsFocusOnLoad = true;
		hud.AddComponent<KGUIHudEvent>();
		guiCamera.AddComponent<KGUICameraEvents>().kGUIManager = hudManager;
		Scene.Button<KGUISimpleButton>(hud.transform, "Pause", 0, PauseButton - Hud);
		// Each movement button carries a tag as well as an id (10 to 13).
		Scene.Button<KGUISimpleButton>(hud.transform, "Left", 10, LeftButton - Hud).gameObject.tag = "LEFTBUTTON";
		Scene.Button<KGUISimpleButton>(hud.transform, "Right", 11, RightButton - Hud).gameObject.tag = "RIGHTBUTTON";
		Scene.Button<KGUISimpleButton>(hud.transform, "Down", 12, DownButton - Hud).gameObject.tag = "DOWNBUTTON";
		Scene.Button<KGUISimpleButton>(hud.transform, "Jump", 13, JumpButton - Hud).gameObject.tag = "JUMPBUTTON";
		Scene.Widget<KGUIHudTime>(hud.transform, "Time", "_text");

		Transform pause = Dialog<TalreLorHudPauseEvent>("PauseDialog", 0).transform;
		for (int i = 0; i < 3; i++)
			Scene.Button<KGUISimpleButton>(pause, "Button" + i, i, DialogButton[i] - Shown);

		Transform finished = Dialog<TalreLorHudFinishedEvent>("FinishedDialog", 1).transform;
		string[] finishedButtons = { "Mainmenu", "Restart", "_next" };
		for (int i = 0; i < 3; i++)
			Scene.Button<KGUIButton>(finished, finishedButtons[i], i, DialogButton[i] - Shown);
		Scene.Widget<KGUIHudTime>(finished, "Time", "_text");
		Scene.Widget<KGUIHudBestTime>(finished, "BestTime", "_text");
		Scene.Widget<KGUIHudRank>(finished, "Rank", "_text");
		// The tries widget has two text children, and the first test reads "_try".
		Scene.Widget<KGUIHudTries>(finished, "Tries", "_try_text", "_try");
		KGUIHudStar stars = Scene.Widget<KGUIHudStar>(finished, "Stars");
		// Both star lists are empty, so the widget has no stars to show.
		stars.kStarGameObjects = stars.kStarOutLineGameObjects = new GameObject[0];

		Transform failed = Dialog<TalreLorHudFailedEvent>("FailedDialog", 2).transform;
		string[] failedButtons = { "Retry", "NextButton", "Exit" };
		for (int i = 0; i < 3; i++)
			Scene.Button<KGUISimpleButton>(failed, failedButtons[i], i, DialogButton[i] - Shown);
		Text("_message_text", failed);

		GameObject toast = new GameObject("AchievementToast");
		// The toast waits 40 units below the HUD, out of view.
		toast.transform.position = Hud + new Vector3(0, -40, 0);
		Manager<KGUIMessageDialog>(toast, 3);
	}
	#endregion

	#region input
	/// <summary>A finger held on a HUD button (by finger id) until Release.</summary>
	static void Press(int finger, Vector3 button)
	{
		// The finger id lets two buttons be held at once, such as Right with finger 0 and Jump
		// with finger 1.
		EngineHost.Touch(finger, Scene.FindGuiCamera().WorldToScreenPoint(button), TouchPhase.Began);
	}

	static void Release(int finger, Vector3 button)
	{
		EngineHost.Touch(finger, Scene.FindGuiCamera().WorldToScreenPoint(button), TouchPhase.Ended);
	}

	static KSimpleSpy Spy()
	{
		// FindObjectOfType skips inactive objects, so this returns the spawned spy and not a
		// prefab. After a reload it returns the new spy.
		return Object.FindObjectOfType<KSimpleSpy>();
	}

	static KLevelSaveGameInfo Info(KApplication app, int subLevel)
	{
		// Main level 0 at the given sub-level.
		return app.GetLevelInfo().GetGameInfo(0, subLevel);
	}
	#endregion

	[Fact]
	public void SpyRunsToTheExitWithTheCardAndCompletesTheLevel()
	{
		// Sub-level 2 with character 1. The spikes are off the floor and the exit is at x 8.
		KApplication app = PlayLevel(2, 1, -30, 8);
		// With a calculated time of 5 and a finish between 1.5 and 3 s, the level later reports
		// rank 0, shown as "A".
		Info(app, 2).SetCalculatedTime(5);
		Assert.Equal("Level1_3", Application.loadedLevelName);
		Assert.StartsWith("Agent2", Spy().name);
		// The first load of the level counts one try.
		Assert.Equal(1, Info(app, 2).GetTries());

		// Holding Right runs the spy through the card at x 3 to the exit at x 8. A jump 0.4 s in
		// must lift it above y 1.3.
		Press(0, RightButton);
		Scene.Run(0.4f);
		Press(1, JumpButton);
		Scene.Run(0.1f);
		Release(1, JumpButton);
		Assert.True(Spy().transform.position.y > 1.3f);
		Scene.Run(1.5f);
		Release(0, RightButton);
		Scene.Run(2.0f);

		KLevelSaveGameInfo info = Info(app, 2);
		Assert.Equal(KEnumLevelSaveGameState.K_COMPLETED, info.GetState());
		Assert.InRange(info.GetTime(), 1.5f, 3.0f);
		Assert.Equal(info.GetTime(), info.GetBestTime());
		Assert.Equal(0, info.GetRank());
		// Both level items and one key are recorded, and the test expects them after the run
		// through the card.
		Assert.Equal(1, info.GetLevelItem(0));
		Assert.Equal(1, info.GetLevelItem(1));
		Assert.Equal(1, app.GetEnvironment().GetInterger("Keys"));
		// Completing sub-level 2 leaves sub-levels 3 to 5 unlocked and sub-level 6 locked.
		for (int s = 3; s < 6; s++)
			Assert.Equal(KEnumLevelSaveGameState.K_UNLOCKED, Info(app, s).GetState());
		Assert.Equal(KEnumLevelSaveGameState.K_LOCKED, Info(app, 6).GetState());

		GameObject finished = GameObject.Find("FinishedDialog");
		Assert.True(finished.GetComponent<KGUIDialog>().IsShown);
		Assert.Equal("A", GameObject.Find("Rank").transform.FindChild("_text").GetComponent<TextMesh>().text);
		Assert.Equal("1", GameObject.Find("Tries").transform.FindChild("_try").GetComponent<TextMesh>().text);

		// DialogButton[2] is the finished dialog's "_next". It loads Level1_4 and stores SubLevel
		// 3.
		Scene.Tap(Scene.FindGuiCamera(), DialogButton[2]);
		Scene.Run(1.5f);
		Assert.Equal("Level1_4", Application.loadedLevelName);
		Assert.Equal(3, app.GetEnvironment().GetInterger("SubLevel"));

		// After a restart, completion, best time, rank, unlocks and keys are all read back from
		// the saved state.
		app = Scene.Restart();
		Assert.Equal(KEnumLevelSaveGameState.K_COMPLETED, Info(app, 2).GetState());
		Assert.Equal(info.GetTime(), Info(app, 2).GetBestTime());
		Assert.Equal(0, Info(app, 2).GetRank());
		Assert.Equal(KEnumLevelSaveGameState.K_UNLOCKED, Info(app, 5).GetState());
		Assert.Equal(1, app.GetEnvironment().GetInterger("Keys"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void HazardKillsTheSpyAndTheLevelRestartsWithAnotherTry()
	{
		// The spikes are at x 2, ahead of the card, so running right reaches them first. The exit
		// at x 30 stays out of reach.
		KApplication app = PlayLevel(0, 0, 2, 30);
		KSimpleSpy spy = Spy();

		Press(0, RightButton);
		Scene.Run(1.0f);
		Release(0, RightButton);
		// One frame after release, the spy is dead.
		EngineHost.Step(Scene.Frame);

		Assert.False(spy.gameObject.activeSelf);
		Assert.Equal("death", spy.GetState().kName);
		Assert.True(GameObject.Find("PlayerExplode0").activeSelf);
		// Index 2 is the "death" sound.
		Assert.True(GameObject.Find("FX").GetComponents<AudioSource>()[2].isPlaying);
		Assert.Equal(4, app.GetEnvironment().GetInterger("fromWhat"));
		// After death the level timer stops, so the time read here is unchanged 0.5 s later.
		float time = KLevelEvents.kInstance.GetLevelTime();
		Scene.Run(0.5f);
		Assert.Equal(time, KLevelEvents.kInstance.GetLevelTime());

		Scene.Run(1.0f);
		Assert.Equal("Level1_1", Application.loadedLevelName);
		// The reload destroyed the old spy, and Unity's == reports a destroyed object as null.
		Assert.True(spy == null);
		Assert.True(Spy().gameObject.activeSelf);
		// The reload counts a second try and keeps the level in the playing state.
		Assert.Equal(2, Info(app, 0).GetTries());
		Assert.Equal(KEnumLevelSaveGameState.K_PLAYING, Info(app, 0).GetState());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PauseResumeRestartAndExitFromThePauseDialog()
	{
		KApplication app = PlayLevel(0, 0, -30, 30);
		KGUIDialog pause = GameObject.Find("PauseDialog").GetComponent<KGUIDialog>();

		// Pausing sets timeScale to 0, so a simulated second adds no level time.
		Scene.Tap(Scene.FindGuiCamera(), PauseButton);
		Assert.True(pause.IsShown);
		Assert.Equal(0.0f, Time.timeScale);
		float time = KLevelEvents.kInstance.GetLevelTime();
		Scene.Run(1.0f);
		Assert.Equal(time, KLevelEvents.kInstance.GetLevelTime());

		// Button 0 resumes: the dialog hides, timeScale returns to 1, and the timer runs again.
		Scene.Tap(Scene.FindGuiCamera(), DialogButton[0]);
		Assert.False(pause.IsShown);
		Assert.Equal(1.0f, Time.timeScale);
		Scene.Run(0.5f);
		Assert.True(KLevelEvents.kInstance.GetLevelTime() > time + 0.3f);

		// Escape opens the same pause dialog.
		EngineHost.Key(KeyCode.Escape, true);
		EngineHost.Step(Scene.Frame);
		EngineHost.Key(KeyCode.Escape, false);
		Assert.True(pause.IsShown);
		// Button 1 reloads the level, destroying the dialog, and counts a second try.
		Scene.Tap(Scene.FindGuiCamera(), DialogButton[1]);
		Scene.Run(0.2f);
		Assert.True(pause == null);
		Assert.Equal(2, Info(app, 0).GetTries());

		Scene.Tap(Scene.FindGuiCamera(), PauseButton);
		// Button 2 restores timeScale to 1 at once, then loads the scene named "GameLevelScene".
		Scene.Tap(Scene.FindGuiCamera(), DialogButton[2]);
		Assert.Equal(1.0f, Time.timeScale);
		Scene.Run(1.2f);
		Assert.Equal("GameLevelScene", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SpyRunsWithFootstepsWallJumpsAndDucks()
	{
		PlayLevel(0, 0, -30, 30);
		KSimpleSpy spy = Spy();
		RaycastCharacterController controller = spy.GetComponent<RaycastCharacterController>();
		Animation animation = spy.GetComponentInChildren<Animation>();
		AudioSource[] sounds = GameObject.Find("FX").GetComponents<AudioSource>();

		// Holding Left runs toward the wall, which spans x -4 to -3.
		Press(0, LeftButton);
		Scene.Run(0.5f);
		Assert.Equal(CharacterState.RUNNING, controller.State);
		Assert.True(animation.IsPlaying("run"));
		Assert.True(sounds[0].isPlaying);
		Assert.Contains(Object.FindObjectsOfType<KSimpleSpyFootStep>(), f => f.kIsSpawned);
		// The model's z scale is -1 while the spy faces left and 1 after it turns right.
		Assert.Equal(-1.0f, animation.transform.localScale.z);

		Scene.Run(0.5f);
		// The spy stops with its 0.4 half-width against the wall's right face: -3 + 0.4 = -2.6.
		Assert.Equal(-2.6f, spy.transform.position.x, 1);
		Press(1, JumpButton);
		Scene.Run(0.1f);
		Release(1, JumpButton);
		// The looping footstep sound has stopped by the time the jump button is released.
		Assert.False(sounds[0].isPlaying);
		Scene.Run(0.8f);
		Assert.Equal(CharacterState.WALL_SLIDING, controller.State);
		Release(0, LeftButton);
		// Left is released and jump pressed while the spy is sliding down the wall, which turns it
		// into a wall jump facing right.
		Press(1, JumpButton);
		EngineHost.Step(Scene.Frame);
		Release(1, JumpButton);
		EngineHost.Step(Scene.Frame);
		Assert.Equal(CharacterState.WALL_JUMPING, controller.State);
		Assert.Equal(1.0f, animation.transform.localScale.z);
		Scene.Run(1.5f);
		Assert.True(spy.transform.position.x > -2.0f);
		// Landed: the spy's center is at y 1, half its height of 2 above the floor top, and the
		// land sound (index 1) is playing.
		Assert.Equal(1.0f, spy.transform.position.y, 2);
		Assert.True(sounds[1].isPlaying);

		Scene.Run(1.0f);
		// Down held on the ground ducks the spy and plays "duck".
		Press(0, DownButton);
		Scene.Run(0.2f);
		Assert.Equal(CharacterState.DUCKING, controller.State);
		Assert.True(animation.IsPlaying("duck"));
		Release(0, DownButton);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>The physics spy controller's input, set by the test as a device sets it.</summary>
	class HeldInput : KBaseCharacterControllerInput
	{
		/// <summary>
		/// Writes straight into the base input's fields that the controller reads each step.
		/// </summary>
		public void Set(float horizontal, bool jump) { x = horizontal; jumpButtonDown = jump; }
	}

	[Fact]
	public void PhysicsSpyJumpsBesideAWallAndOnceMoreInTheAirButNoMore()
	{
		Scene.Fresh();
		Rigidbody body = null;
		HeldInput input = null;
		EngineHost.Build(() =>
		{
			// The floor's top is at y 0.5 and the wall's left face at x 0.5. The unit spy at
			// (0.05, 0.95) overlaps each by 0.05, so it starts touching both.
			Scene.Box("Floor", Floor, new Vector3(0, 0, 0), new Vector3(20, 1, 1));
			Scene.Box("Wall", Wall, new Vector3(1, 1, 0), new Vector3(1, 4, 1));
			GameObject go = Scene.Box("Spy", Player, new Vector3(0.05f, 0.95f, 0), Vector3.one);
			body = go.AddComponent<Rigidbody>();
			input = go.AddComponent<HeldInput>();
			KSimpleSpyController spy = go.AddComponent<KSimpleSpyController>();
			spy.kMovementDetails = new KBaseCharacterMovementDetails();
			spy.kJumpDetails = new KBaseCharacterJumpDetails { kCanJump = true, kCanDoubleJump = true, kJumpHeight = 5, kDoubleJumpHeight = 4 };
			spy.kWallDetails = new KBaseCharacterWallDetails();
		});
		float step = Time.fixedDeltaTime;
		// One fixed step lets the body settle before input.
		EngineHost.Step(step);

		// Held against the wall, the jump keeps rising instead of turning into the wall slide.
		input.Set(1, true);
		EngineHost.Step(step);
		// Jump height 5 is the starting upward speed, less one step of gravity. With a 0.02 step
		// that is 5 - 0.1962 = 4.80.
		Assert.Equal(5 - 9.81f * step, body.velocity.y, 2);

		input.Set(1, false);
		EngineHost.Run(0.2f, step);
		// A fresh press in the air gives the double jump: 4 less one step of gravity.
		input.Set(1, true);
		EngineHost.Step(step);
		Assert.Equal(4 - 9.81f * step, body.velocity.y, 2);

		input.Set(1, false);
		EngineHost.Step(step);
		// A third press adds nothing. Across the three steps since the double jump, gravity has
		// taken 3 × 9.81 × step from the 4.
		input.Set(1, true);
		EngineHost.Step(step);
		Assert.Equal(4 - 3 * 9.81f * step, body.velocity.y, 2);
		Assert.Empty(EngineHost.Exceptions);
	}
}
