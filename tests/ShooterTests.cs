/*
 * Builds a small shooter level in code and drives its player through simulated touches on HUD
 * buttons, checking movement, animation, pickups, shooting and damage. ShooterLevel.Build creates
 * the pools, audio, floor, HUD and player inside one EngineHost.Build call, and an optional
 * callback adds further objects there too. The tests then advance the engine frame by frame with
 * Scene.Run and with the Press, Release and Hold helpers, which touch the screen point that the
 * GUI camera computes for a button. Pooled registers inactive prefabs with the pool manager, and
 * Item and Sound wire pickups to pop-ups and audio clips.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A small shooter level as a scene would hold it: floors on layer 10, walls on layer 11, the HUD under its own GUI
/// camera far to the side, the pools, and the KBotCat player (layer 9, tag "Player") with its controller, input,
/// animation, animation state and laser gun. MechanismTests builds its levels with it too.
/// </summary>
sealed class ShooterLevel
{
	public const int FloorLayer = 10;
	public const int WallLayer = 11;

	public KBotCat Cat;
	public RaycastCharacterController Controller;
	public KShooterInput Input;
	public KBotCatAnimationEvent Animator;
	public Animation Animation;
	public KLaserGun Gun;
	public Camera GuiCamera;
	public KGUISimpleHoldButton Left, Right;
	public KGUISimpleButton Down, Jump;
	public KSelectButton Select;
	public KGUISimpleSlider Fire;
	public TalreLorEntityPoolManager Pools;
	public KLevelAudioManager Audio;

	/// <summary>
	/// Each name becomes an empty clip on the model's Animation, so the tests can ask which one
	/// IsPlaying.
	/// </summary>
	static readonly string[] Clips = { "idle01", "run", "jump", "fall", "walljump", "wallslide", "allshoot", "crouchallshoot",
		"crouchroll", "crouchstart", "crouchidle", "crouchwalk", "pushstart", "pushidle", "push", "pull" };

	public Vector3 Position { get { return Cat.transform.position; } }

	/// <summary>Builds the level around the player standing at (x, 1) on a floor whose top is y 0; extra adds the
	/// scene's other objects inside the same build.</summary>
	public static ShooterLevel Build(float x, System.Action<ShooterLevel> extra = null)
	{
		ShooterLevel level = new ShooterLevel();
		EngineHost.Build(() =>
		{
			level.Pools = new GameObject("Pools").AddComponent<TalreLorEntityPoolManager>();
			level.Audio = new GameObject("LevelAudio").AddComponent<KLevelAudioManager>();
			// The 60-wide, 1-tall box centred at y -0.5 has its top at y 0 and spans x -30 to 30.
			Scene.Box("Floor", FloorLayer, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 1));
			level.BuildHud();
			level.BuildPlayer(new Vector3(x, 1, 0));
			// Pools and Audio already exist at this point, because Pooled and Sound, called from
			// extra, add to them.
			if (extra != null)
				extra(level);
		});
		return level;
	}

	/// <summary>An inactive object standing for a prefab, put in a pool group of its own.</summary>
	public T Pooled<T>(string name, int clones, System.Action<GameObject> setup = null) where T : KPooledGameEntity
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		// setup runs before T is added, so colliders and meshes are already on the object when the
		// entity component arrives.
		if (setup != null)
			setup(go);
		T prefab = go.AddComponent<T>();
		// Each call gets a pool group of its own, named like the prefab.
		KPoolGameEntityGroup group = new KPoolGameEntityGroup { kNameOfPoolGroup = name };
		group.AddEntity(new KPoolGameEntity { kName = name, kNumberOfClone = clones, kPoolGameEntity = prefab });
		Pools.AddGroup(group);
		return prefab;
	}

	/// <summary>A pickup or crate: a trigger box of its own, the score pop-up and the pick sound set.</summary>
	public T Item<T>(GameObject go, KNumberPopup popup, AudioClip pick) where T : KBaseItem
	{
		go.AddComponent<BoxCollider>().isTrigger = true;
		T item = go.AddComponent<T>();
		item.kScorePopUp = popup;
		item.kItemPickAudioClip = pick;
		return item;
	}

	public KNumberPopup Popup()
	{
		return Pooled<KNumberPopup>("ScorePopup", 4, go =>
		{
			go.AddComponent<TextMesh>();
			go.AddComponent<MeshRenderer>();
		});
	}

	public AudioClip Sound(string name)
	{
		// The clip is listed in the level's audio manager, and a test later looks up its
		// AudioSource by this clip.
		AudioClip clip = new AudioClip();
		clip.name = name;
		Audio.kAudioList.Add(new KAudio { kAudioClip = clip });
		return clip;
	}

	void BuildHud()
	{
		// orthographicSize 5 makes the camera show y -5 to 5 around y 0, so buttons at y -3 and 0
		// are on screen; x 1000 keeps the HUD away from the floor, and z -10 puts it in front of
		// the Hud plane.
		GuiCamera = Scene.GuiCamera(new Vector3(1000, 0, -10));
		GameObject cameraObject = GuiCamera.gameObject;
		KGUICameraEvents events = cameraObject.AddComponent<KGUICameraEvents>();

		GameObject hud = new GameObject("Hud");
		hud.transform.position = new Vector3(1000, 0, 0);
		KGUIManager manager = hud.AddComponent<KGUIManager>();
		manager.kInputType = KGUIInputType.K_TOUCH_ONLY;
		manager.kIsFocusOnLoad = true;
		// The camera events object is given the HUD's manager explicitly.
		events.kGUIManager = manager;
		// With 2x2 hit boxes, Left at x -5 and Right at x -3 touch edge to edge without
		// overlapping.
		Left = Scene.Button<KGUISimpleHoldButton>(hud.transform, "Left", 0, new Vector3(-5, -3, 0));
		Right = Scene.Button<KGUISimpleHoldButton>(hud.transform, "Right", 0, new Vector3(-3, -3, 0));
		Down = Scene.Button<KGUISimpleButton>(hud.transform, "Down", 0, new Vector3(3, -3, 0));
		Jump = Scene.Button<KGUISimpleButton>(hud.transform, "Jump", 0, new Vector3(5, -3, 0));
		Select = Scene.Button<KSelectButton>(hud.transform, "Select", 0, new Vector3(5, 0, 0));
		Fire = Scene.Button<KGUISimpleSlider>(hud.transform, "Fire", 0, new Vector3(3, 0, 0));
	}

	/// <summary>Laser shots in a pool: small "Ammo" triggers that fly until they hit something.</summary>
	public KLaserAmmo LaserAmmo(string name, KAmmunitionLayer layer)
	{
		KLaserAmmo ammo = Pooled<KLaserAmmo>(name, 6, go =>
		{
			go.tag = "Ammo";
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(0.2f, 0.2f, 0.2f);
			box.isTrigger = true;
			// Unity reports trigger contacts only when a rigidbody is involved; making it
			// kinematic keeps physics from moving the shot.
			go.AddComponent<Rigidbody>().isKinematic = true;
		});
		ammo.kLayer = layer;
		ammo.kLife = 3;
		return ammo;
	}

	/// <summary>A laser gun whose barrel points along +x (a shot's sign then follows the barrel direction).</summary>
	public static KLaserGun LaserGun(string name, KLaserAmmo ammo, KAmmunitionLayer layer)
	{
		KLaserGun gun = new GameObject(name).AddComponent<KLaserGun>();
		gun.kGunPointA = Scene.Child(gun.transform, "PointA", Vector3.zero).transform;
		gun.kGunPointB = Scene.Child(gun.transform, "PointB", Vector3.up).transform;
		gun.kAmmunition = ammo;
		gun.kLayer = layer;
		gun.kFireOnStart = true;
		gun.kRateOfFire = 0.25f;
		gun.kSpeedOfAmmo = 12;
		return gun;
	}

	void BuildPlayer(Vector3 position)
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.layer = KLayerManager.Player;
		player.transform.position = position;

		GameObject model = Scene.Child(player.transform, "Model");
		MeshRenderer body = model.AddComponent<MeshRenderer>();
		Transform holder = Scene.Child(model.transform, "GunHolder", new Vector3(0, 0.2f, 0.8f)).transform;
		Gun = LaserGun("LaserGun", LaserAmmo("LaserAmmo", KAmmunitionLayer.K_PLAYER), KAmmunitionLayer.K_PLAYER);

		Controller = player.AddComponent<RaycastCharacterController>();
		// From the player's centre at y 1, the 1-long feet rays reach y 0, the floor's top, which
		// is why the tests expect the player to rest at y 1.
		Controller.feetColliders = new[] { Scene.Ray(RC_Direction.DOWN, -0.3f, 0, 1), Scene.Ray(RC_Direction.DOWN, 0.3f, 0, 1) };
		Controller.headColliders = new[] { Scene.Ray(RC_Direction.UP, -0.3f, 0, 1), Scene.Ray(RC_Direction.UP, 0.3f, 0, 1) };
		// Side rays at y ±0.5 reach 0.4 out, matching half of the 0.8 entity width.
		Controller.sides = new[] { Scene.Ray(RC_Direction.LEFT, 0, 0.5f, 0.4f), Scene.Ray(RC_Direction.LEFT, 0, -0.5f, 0.4f),
			Scene.Ray(RC_Direction.RIGHT, 0, 0.5f, 0.4f), Scene.Ray(RC_Direction.RIGHT, 0, -0.5f, 0.4f) };
		// With layers 10 and 11 the mask is 1024 + 2048 = 3072; the player's own layer is left
		// out, so the rays never hit the player.
		int solid = (1 << FloorLayer) | (1 << WallLayer);
		Controller.kFeetColliderLayerMask = solid;
		Controller.kHeadColliderLayerMask = solid;
		Controller.kSideColliderLayerMask = solid;
		Controller.kPlatformLayerMask = solid;

		Input = player.AddComponent<KShooterInput>();
		// Controller and input refer to each other, so both links are set.
		Controller.characterInput = Input;
		Input.controller = Controller;
		Input.kGuiLeftButton = Left;
		Input.kGuiRightButton = Right;
		Input.kGuiDownButton = Down;
		Input.kGuiJumpButton = Jump;
		Input.kGuiSelectButton = Select;
		Input.kSlider = Fire;

		Animation = model.AddComponent<Animation>();
		foreach (string clip in Clips)
		{
			AnimationClip c = new AnimationClip();
			c.name = clip;
			Animation.AddClip(c, clip);
		}
		KAnimation animation = player.AddComponent<KAnimation>();
		animation.kAnimation = Animation;
		animation.kDestroyOnAwake = false;

		Cat = player.AddComponent<KBotCat>();
		Cat.kIsInitOnAwake = true;
		Cat.kHealth = 10;
		Cat.kBoundOfEntity = new KBaseEntityBound { kWidth = 0.8f, kHeight = 2, kDepth = 1 };
		// The full bound spans y -1 to 1 around the centre, and the crouch bound, at height 1 with
		// offset -0.5, spans -1 to 0, so the bottom stays on the floor.
		Cat.kCrouchBound = new KBaseEntityBound { kWidth = 0.8f, kHeight = 1, kDepth = 1, kOffsetY = -0.5f };
		Cat.kBotRendererComponent = body;
		// Index 0 is the normal look and index 1 the hit look; the damage test expects this switch
		// and back.
		Cat.kBotMaterial = new[] { new Material((Shader)null) { name = "body" }, new Material((Shader)null) { name = "hit" } };
		body.material = Cat.kBotMaterial[0];

		Animator = model.AddComponent<KBotCatAnimationEvent>();
		Animator.kName = "shooter";
		Animator.kPlayer = Cat;
		Animator.kStateColliderDetails.Add(Bound(KEnumCharacterColliderState.DEAFULT, Controller, 0));
		// A lower of 0.5 shortens the 1-long head rays to 0.5, the distance the crouch test reads
		// from the controller.
		Animator.kStateColliderDetails.Add(Bound(KEnumCharacterColliderState.CROUCH, Controller, 0.5f));
		KShooterGun guns = model.AddComponent<KShooterGun>();
		guns.kGunHolder = holder;
		guns.AddGun(Gun);
		Cat.kInitState = Animator;
		Input.kShooterAnimator = Animator;
	}

	/// <summary>The ray set of a collider state, on the player's transform as the scene holds it: head rays shortened
	/// by lower (a crouch keeps the feet).</summary>
	static KCharacterStateRayCastColliderBound Bound(KEnumCharacterColliderState state, RaycastCharacterController controller, float lower)
	{
		KCharacterStateRayCastColliderBound bound = new KCharacterStateRayCastColliderBound { state = state };
		bound.AddFeets(controller.feetColliders);
		bound.AddHeads(controller.headColliders);
		bound.AddSides(controller.sides);
		// head is a class instance, so the subtraction changes the ray stored in the bound.
		foreach (RaycastCollider head in bound.kHeadColliders)
			head.distance -= lower;
		foreach (RaycastCollider[] rays in new[] { bound.kFeetColliders, bound.kHeadColliders, bound.kSideColliders })
		{
			foreach (RaycastCollider ray in rays)
				ray.transform = controller.transform;
		}
		return bound;
	}

	#region input
	Vector2 ScreenPoint(KGUIElement element)
	{
		// The Vector3 screen point is narrowed to Vector2, dropping its depth.
		return GuiCamera.WorldToScreenPoint(element.transform.position);
	}

	/// <summary>A finger pressed on the element, kept there for seconds, then lifted.</summary>
	public void Hold(KGUIElement element, float seconds, int finger = 0)
	{
		Press(element, finger);
		Scene.Run(seconds);
		Release(element, finger);
	}

	public void Press(KGUIElement element, int finger = 0)
	{
		// The finger number lets two touches be held at once.
		EngineHost.Touch(finger, ScreenPoint(element), TouchPhase.Began);
		EngineHost.Step(Scene.Frame);
	}

	public void Release(KGUIElement element, int finger = 0)
	{
		EngineHost.Touch(finger, ScreenPoint(element), TouchPhase.Ended);
		EngineHost.Step(Scene.Frame);
	}

	public void Key(KeyCode key)
	{
		EngineHost.Key(key, true);
		EngineHost.Step(Scene.Frame);
		EngineHost.Key(key, false);
		EngineHost.Step(Scene.Frame);
	}
	#endregion
}

public class ShooterTests
{
	[Fact]
	public void TheShooterRunsJumpsAndCrouchesByItsHudButtons()
	{
		Scene.Fresh();
		ShooterLevel level = ShooterLevel.Build(0);
		// A short wait lets the player settle on the floor before the first checks.
		Scene.Run(0.3f);
		Assert.Equal(CharacterState.IDLE, level.Controller.State);
		// The assertion passes when y rounds to 1 at two decimals.
		Assert.Equal(1, level.Position.y, 2);

		level.Press(level.Right);
		Scene.Run(0.6f);
		Assert.True(level.Animation.IsPlaying("run"));
		level.Release(level.Right);
		Assert.True(level.Position.x > 1, "walked right to " + level.Position.x);
		Assert.Equal(1f, level.Animator.GetDirection());

		Scene.Run(0.3f);
		level.Press(level.Jump);
		Scene.Run(0.2f);
		// After 0.2 s in the air the player must be more than half a unit above the resting height
		// of 1.
		Assert.True(level.Position.y > 1.5f, "jumped to " + level.Position.y);
		Assert.True(level.Animation.IsPlaying("jump"));
		level.Release(level.Jump);
		Scene.Run(1.5f);
		// 1.5 s is enough to land back at y 1.
		Assert.Equal(1, level.Position.y, 2);

		// One short press of Down turns crouching on, and the second press at 558 turns it off
		// again.
		level.Hold(level.Down, Scene.Frame);
		Scene.Run(0.2f);
		Assert.True(level.Input.crouch);
		Assert.Equal(KEnumShooterAnimationState.CROUCH, level.Input.kUserState);
		// The crouch bound has height 1 and the standing bound has height 2.
		Assert.Equal(1, level.Cat.GetComponent<BoxCollider>().size.y, 3);
		Assert.Equal(0.5f, level.Controller.headColliders[0].distance, 3);

		level.Hold(level.Down, Scene.Frame);
		Scene.Run(0.2f);
		Assert.False(level.Input.crouch);
		Assert.Equal(2, level.Cat.GetComponent<BoxCollider>().size.y, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheShooterPicksACoinShootsABarrelAndACrateAndPicksTheAmmunitionItDrops()
	{
		Scene.Fresh();
		KCoinItem coin = null;
		KBarrelItem barrel = null;
		KAmmunitionBox crate = null;
		AudioClip pick = null;
		ShooterLevel level = ShooterLevel.Build(0, l =>
		{
			KNumberPopup popup = l.Popup();
			pick = l.Sound("pick");
			// Two clones are enough for the single ammunition item the crate drops.
			KAmmunitionItem ammo = l.Pooled<KAmmunitionItem>("AmmoItem", 2, go => go.AddComponent<BoxCollider>().isTrigger = true);
			ammo.kItemPickAudioClip = pick;
			GameObject coinObject = new GameObject("Coin");
			coinObject.transform.position = new Vector3(-2, 1, 0);
			coin = l.Item<KCoinItem>(coinObject, popup, pick);
			GameObject crateObject = new GameObject("AmmoBox");
			crateObject.transform.position = new Vector3(5, 1, 0);
			// The crate gets no pick sound; only the coin and the dropped ammunition play pick.
			crate = l.Item<KAmmunitionBox>(crateObject, popup, null);
			crate.kAmmoItem = ammo;
			crate.kAmountOfAmmo = 5;
			GameObject barrelObject = new GameObject("Barrel");
			barrelObject.transform.position = new Vector3(-7, 1, 0);
			barrel = l.Item<KBarrelItem>(barrelObject, popup, null);
			// The single explosion clone has a 0.5 s life, which the test waits out at 604.
			barrel.kExplodeParticle = l.Pooled<KBotExplodeEffect>("Explosion", 1);
			barrel.kExplodeParticle.kDuration = 0.5f;
		});
		Scene.Run(0.3f);

		// Walking left from x 0 for a second reaches the coin at x -2.
		level.Hold(level.Left, 1);
		Assert.False(coin.gameObject.activeSelf);
		AudioSource sound = level.Audio.GetAudioSource(pick);
		Assert.True(sound.isPlaying);

		// Still facing left after the walk, half a second of firing reaches the barrel at x -7.
		level.Hold(level.Fire, 0.5f);
		Assert.False(barrel.gameObject.activeSelf);
		KBotExplodeEffect explosion = Object.FindObjectOfType<KBotExplodeEffect>();
		// The explosion appears where the barrel stood.
		Assert.Equal(-7, explosion.transform.position.x, 3);
		Scene.Run(0.5f);
		Assert.False(explosion.gameObject.activeSelf);

		// A short walk right turns the player toward the crate at x 5 before firing.
		level.Hold(level.Right, 0.2f);
		level.Press(level.Fire);
		Assert.True(level.Animation.IsPlaying("allshoot"));
		Scene.Run(1);
		level.Release(level.Fire);
		Assert.False(crate.gameObject.activeSelf);
		KAmmunitionItem dropped = Object.FindObjectOfType<KAmmunitionItem>();
		// The dropped item carries the crate's kAmountOfAmmo of 5.
		Assert.Equal(5f, dropped.kAmountOfAmmo);
		Assert.Equal(5, dropped.transform.position.x, 3);

		// Stopping the shared source means isPlaying at 620 can only be true if the dropped item's
		// pickup played it again.
		sound.Stop();
		level.Hold(level.Right, 3);
		Assert.False(dropped.gameObject.activeSelf);
		Assert.True(sound.isPlaying);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheShooterTakesHitsFromABotGunAndFlickers()
	{
		Scene.Fresh();
		ShooterLevel level = ShooterLevel.Build(0, l =>
		{
			GameObject turret = new GameObject("Turret");
			turret.transform.position = new Vector3(6, 1.2f, 0);
			KGunRotateAddtive rotator = turret.AddComponent<KGunRotateAddtive>();
			rotator.kDuration = 0.1f;
			rotator.kWaitTime = 1;
			KLaserGun gun = ShooterLevel.LaserGun("BotGun", l.LaserAmmo("BotAmmo", KAmmunitionLayer.K_BOT), KAmmunitionLayer.K_BOT);
			gun.transform.parent = turret.transform;
			gun.transform.localPosition = Vector3.zero;
			gun.kDamage = 3;
			rotator.kListOfGunEntity = new KBaseGun[] { gun };
		});
		Renderer body = level.Cat.kBotRendererComponent;

		// At most 60 frames, or two seconds at 1/30 s, are stepped, stopping at the first frame
		// health changes.
		for (int frame = 0; frame < 60 && level.Cat.kHealth == 10; frame++)
			EngineHost.Step(Scene.Frame);
		// One hit with kDamage 3 takes health from 10 to 7.
		Assert.Equal(7f, level.Cat.kHealth);
		Assert.Same(level.Cat.kBotMaterial[1], body.sharedMaterial);
		Scene.Run(0.2f);
		// 0.2 s later the renderer is back on the normal material.
		Assert.Same(level.Cat.kBotMaterial[0], body.sharedMaterial);
		Assert.Empty(EngineHost.Exceptions);
	}
}
