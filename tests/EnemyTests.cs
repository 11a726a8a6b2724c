/*
 * xUnit tests that build small level scenes inside EngineHost.Build and then step or run the
 * engine, checking bots, a turret, a laser, a homing missile and a beam against the spy or the
 * cat. Each test calls Boot first, then Level, which returns the pool group that Pooled, Popup and
 * Debris register their prefabs into. Spy, Bot, Cat, Gun and Beam then assemble the actors on top
 * of that level. The helpers share no state beyond the scene they write into. Order inside a build
 * lambda matters only where one object is handed to another, such as the group before its pooled
 * prefabs or the path before its bot.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Enemies and hazards on a floor, as a level scene holds them, acting on the spy (moved by the keyboard
/// input) or on the shooter's cat.
/// </summary>
public class EnemyTests
{
	/// <summary>
	/// Layer indices are kept as consts so they can be passed to Scene.Box and shifted into masks
	/// such as (1 &lt;&lt; Floor) | (1 &lt;&lt; Wall).
	/// </summary>
	const int Floor = KLayerManager.Floor, Wall = KLayerManager.Wall, Player = KLayerManager.Player, Ammo = KLayerManager.Ammo;

	#region scene
	/// <summary>A fresh start of the program; the level objects are then built into the scene it has moved on to.</summary>
	static void Boot()
	{
		Scene.Boot();
		Scene.Run(0.1f);
	}

	/// <summary>The level's common part: level events, the floor and the entity pool with its prefabs (kept under an
	/// inactive holder, as assets outside the scene).</summary>
	static KPoolGameEntityGroup Level(out Transform prefabs)
	{
		new GameObject("LevelEvents").AddComponent<KSimpleSpyLevelEvent>();
		// Placed at y=-0.5 with a height of 1, the floor's top lies at y=0, which is where the
		// dynamic beam test expects its end point. It spans x from -20 to 40, so the Spy(-30) used
		// by some tests stands outside it.
		Scene.Box("Floor", Floor, new Vector3(10, -0.5f, 0), new Vector3(60, 1, 1), false);
		prefabs = new GameObject("Prefabs").transform;
		// The holder is deactivated before anything is parented to it, so every prefab built under
		// it by Pooled or Cat is inactive in the hierarchy.
		prefabs.gameObject.SetActive(false);
		KPoolGameEntityGroup group = new KPoolGameEntityGroup { kNameOfPoolGroup = "enemies" };
		// The same group object is returned, so entries added to it later by Pooled go into the
		// group the pool manager already holds.
		new GameObject("EntityPool").AddComponent<TalreLorEntityPoolManager>().AddGroup(group);
		return group;
	}

	/// <summary>
	/// Builds a 0.2 by 0.2 box prefab under the inactive holder with the given layer and tag, and
	/// adds T to it. The entity is registered in the group with four clones, and the prefab
	/// component is returned so the caller can still set fields such as kLife or kLayer.
	/// </summary>
	static T Pooled<T>(string name, Transform prefabs, KPoolGameEntityGroup group, int layer = 0, string tag = "Untagged") where T : KPooledGameEntity
	{
		GameObject go = Scene.Box(name, layer, Vector3.zero, new Vector3(0.2f, 0.2f, 1), true, prefabs);
		go.tag = tag;
		T entity = go.AddComponent<T>();
		// The tests find the first clones by name, as Debris0 and ScorePopup0.
		group.AddEntity(new KPoolGameEntity { kName = name, kNumberOfClone = 4, kPoolGameEntity = entity });
		return entity;
	}

	/// <summary>The spy on the floor at x, moved by the keyboard, with its death state.</summary>
	static KSimpleSpy Spy(float x)
	{
		// A 0.8 by 2 box centred at y=1 puts the spy's feet on the floor top at y=0.
		GameObject go = Scene.Box("Agent", Player, new Vector3(x, 1, 0), new Vector3(0.8f, 2, 1), false);
		go.tag = "Player";
		Rigidbody body = go.AddComponent<Rigidbody>();
		// With a kinematic body, physics forces do not move the spy; its motion comes from the
		// raycast controller and the keyboard input added below.
		body.isKinematic = true;
		KSimpleSpy spy = go.AddComponent<KSimpleSpy>();
		// The entity bound is 0.7 wide, a little narrower than the 0.8 box.
		spy.kBoundOfEntity = new KBaseEntityBound { kWidth = 0.7f, kHeight = 2 };
		spy.kIsInitOnAwake = true;
		spy.kIsChilds = true;
		RaycastCharacterController controller = go.AddComponent<RaycastCharacterController>();
		controller.feetColliders = new[] { Scene.Ray(RC_Direction.DOWN, -0.3f, 0, 1), Scene.Ray(RC_Direction.DOWN, 0.3f, 0, 1) };
		controller.sides = new[] { Scene.Ray(RC_Direction.LEFT, 0, 0.5f, 0.4f), Scene.Ray(RC_Direction.RIGHT, 0, 0.5f, 0.4f) };
		// The chained assignment gives the feet rays and the side rays the same mask, so they hit
		// only the floor and wall layers.
		controller.kFeetColliderLayerMask = controller.kSideColliderLayerMask = (1 << Floor) | (1 << Wall);
		go.AddComponent<SimpleCharacterInput>();
		// The first test reads this name back through spy.GetState().kName after the spy is shot.
		go.AddComponent<KSimpleSpyDeath>().kName = "death";
		return spy;
	}

	/// <summary>
	/// Each name gets an empty clip, so the clip names the states use as kAnimationName exist on
	/// the model. Called with no names, as Cat does, it only yields a bare model transform.
	/// </summary>
	static Animation Model(string name, Transform parent, params string[] clips)
	{
		Animation animation = Scene.Child(parent, name, Vector3.zero).AddComponent<Animation>();
		foreach (string clip in clips)
		{
			AnimationClip c = new AnimationClip();
			c.name = clip;
			animation.AddClip(c, clip);
		}
		return animation;
	}

	/// <summary>A gun firing along -z of its parent model (the way the model faces), from point A, with pooled ammunition.</summary>
	static T Gun<T>(Transform model, KAmmunition ammunition) where T : KBaseGun
	{
		GameObject go = Scene.Child(model, "Gun", new Vector3(0, 0, -0.3f));
		T gun = go.AddComponent<T>();
		gun.kGunPointA = Scene.Child(model, "A", new Vector3(0, 0, -1)).transform;
		gun.kGunPointB = Scene.Child(model, "B", new Vector3(0, 0.5f, -1)).transform;
		gun.kAmmunition = ammunition;
		// One shot every 0.5 s, at ammunition speed 8.
		gun.kRateOfFire = 0.5f;
		gun.kSpeedOfAmmo = 8;
		return gun;
	}

	static KNumberPopup Popup(Transform prefabs, KPoolGameEntityGroup group)
	{
		KNumberPopup popup = Pooled<KNumberPopup>("ScorePopup", prefabs, group);
		popup.gameObject.AddComponent<TextMesh>();
		return popup;
	}

	static KExplodeBot Debris(Transform prefabs, KPoolGameEntityGroup group)
	{
		KExplodeBot debris = Pooled<KExplodeBot>("Debris", prefabs, group);
		// An empty debris array gives a debris entity with no pieces.
		debris.kDebris = new KBotsDebris[0];
		return debris;
	}

	/// <summary>
	/// Via points are created at y=1 in the order given. Path(12, 4) therefore lists x=12 first, to
	/// the right of a bot standing at x=10.
	/// </summary>
	static FenviViaPointManager Path(params float[] xs)
	{
		FenviViaPointManager path = new GameObject("PatrolPath").AddComponent<FenviViaPointManager>();
		foreach (float x in xs)
			path.fenviViaPoints.Add(Scene.Child(path.transform, "ViaPoint", new Vector3(x, 1, 0)).AddComponent<FenviViaPoint>());
		return path;
	}

	/// <summary>A bot at x on the floor, facing right, patrolling the path and dying into debris with a score popup.</summary>
	static KBaseBot Bot(string name, float x, FenviViaPointManager path, KNumberPopup popup, KExplodeBot debris)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 1, 0);
		Animation model = Model("Model", go.transform, "walk", "run", "shoot");
		KBaseBot bot = go.AddComponent<KBaseBot>();
		bot.kBot = model.transform;
		bot.kIsInitOnAwake = true;
		bot.kScorePopUp = popup;
		bot.kDefaultProperty = new KBotDefaultProperty { kTurnRight = true };
		bot.kMovementProperty = new KBotMovementProperty { kRunSpeed = 3, kGroundDamping = 10 };
		// The target, chase and attack properties start as defaults; the shoot-bot test replaces
		// chase and attack with ranged ones.
		bot.kTargetProperty = new KBotTargetProperty();
		bot.kChaseProperty = new KBotChaseProperty();
		bot.kAttackProperty = new KBotAttackProperty();
		KPatrolBotState patrol = go.AddComponent<KPatrolBotState>();
		patrol.kName = "patrol";
		patrol.kAnimationName = "walk";
		patrol.kPatrolPath = path;
		patrol.kMinimumStateTime = 0.5f;
		// Patrol is both the bot's starting state and its only state until a test adds chase or
		// attack states.
		bot.kInitState = patrol;
		KDeathBotState death = go.AddComponent<KDeathBotState>();
		death.kName = "death";
		death.kBotDebris = debris;
		return bot;
	}

	/// <summary>The shooter's cat on the floor at x, moved by the keyboard, facing right with a photon gun.</summary>
	static KBotCat Cat(float x, Transform prefabs)
	{
		GameObject go = new GameObject("Cat");
		go.layer = Player;
		go.transform.position = new Vector3(x, 1, 0);
		KBotCat cat = go.AddComponent<KBotCat>();
		cat.kIsInitOnAwake = true;
		// The tests compare the cat's health against this starting 10.
		cat.kHealth = 10;
		cat.kBoundOfEntity = new KBaseEntityBound { kWidth = 0.8f, kHeight = 1.6f };
		cat.kCrouchBound = new KBaseEntityBound();
		cat.kBotRendererComponent = go.AddComponent<MeshRenderer>();
		cat.kBotMaterial = new[] { new Material((Shader)null), new Material((Shader)null) };
		RaycastCharacterController controller = go.AddComponent<RaycastCharacterController>();
		controller.feetColliders = new[] { Scene.Ray(RC_Direction.DOWN, -0.3f, 0, 1), Scene.Ray(RC_Direction.DOWN, 0.3f, 0, 1) };
		// Only a floor mask is set and the cat has no side rays, unlike the spy.
		controller.kFeetColliderLayerMask = 1 << Floor;
		go.AddComponent<SimpleCharacterInput>();
		Transform model = Model("Model", go.transform).transform;
		// A yaw of 270 turns the model's +z into world -x, so its -z, the gun's barrel direction,
		// points along world +x. The cat therefore fires to the right.
		model.eulerAngles = new Vector3(0, 270, 0);
		GameObject photon = Scene.Box("Photon", Ammo, Vector3.zero, new Vector3(0.2f, 0.2f, 1), true, prefabs);
		photon.tag = "Ammo";
		KPhotonAmmo ammo = photon.AddComponent<KPhotonAmmo>();
		// The photon ammunition is marked as the player's.
		ammo.kLayer = KAmmunitionLayer.K_PLAYER;
		ammo.kLife = 3;
		Gun<KPhotonGun>(model, ammo).kDirectionOfTheBarrel = KEnumBaseGunBarrelDirection.K_RIGHT;
		return cat;
	}

	/// <summary>A beam hanging from (x, top), on the red layer that beam rays ignore: body and head along its local up,
	/// turned to point down.</summary>
	static T Beam<T>(string name, float x, float top) where T : KStaticBeamEntity
	{
		GameObject go = new GameObject(name);
		go.layer = KLayerManager.IgnoreRayRed;
		go.transform.position = new Vector3(x, top, 0);
		// Rolling the beam 180 degrees about z maps its local up (0,1,0) to world (0,-1,0), so
		// body and head extend downward.
		go.transform.eulerAngles = new Vector3(0, 0, 180);
		T beam = go.AddComponent<T>();
		beam.kBeam = Scene.Child(go.transform, "Body", Vector3.zero).transform;
		beam.kBeamHead = Scene.Child(go.transform, "Head", Vector3.zero).transform;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		// A trigger box is used as the beam's own collider.
		beam.kColliderOfTheEntity = box;
		return beam;
	}
	#endregion

	[Fact]
	public void PatrollingShootBotChasesTheSpyAndShootsIt()
	{
		Boot();
		KSimpleSpy spy = null;
		KBaseBot bot = null;
		EngineHost.Build(() =>
		{
			Transform prefabs;
			KPoolGameEntityGroup group = Level(out prefabs);
			KBulletEntity bullet = Pooled<KBulletEntity>("Bullet", prefabs, group, Ammo, "Ammo");
			bullet.kLife = 3;
			KNumberPopup popup = Popup(prefabs, group);
			KExplodeBot debris = Debris(prefabs, group);
			spy = Spy(0);
			// The bot starts 10 units from the spy at x=0, outside the chase range of 7 set next,
			// so it patrols first.
			bot = Bot("ShootBot", 10, Path(12, 4), popup, debris);
			bot.kChaseProperty = new KBotChaseProperty { kChaseRange = 7, kChaseHeight = 2 };
			bot.kAttackProperty = new KBotAttackProperty { kAttackRange = 5, kNonAttackRange = 1, kWhenToAttack = KEnumWhenToAttack.K_IF_IN_ATTACK_RANGE };
			bot.GetComponent<KPatrolBotState>().kWhenToChase = KEnumWhenToChase.K_IF_IN_CHASE_RANGE;
			KChaseBotState chase = bot.gameObject.AddComponent<KChaseBotState>();
			chase.kName = "chase";
			chase.kAnimationName = "run";
			KShootBotAttackState attack = bot.gameObject.AddComponent<KShootBotAttackState>();
			attack.kName = "attack";
			attack.kAnimationName = "shoot";
			attack.kMinShootAngle = -45;
			attack.kMaxShootAngle = 45;
			// The chained assignment sets both the shoot wait time and the shoot time to 0.2 s.
			attack.kShootWaitTime = attack.kShootTime = 0.2f;
			attack.kGunOfTheBot = Gun<KNonAutoShootGunEntity>(bot.kBot, bullet);
		});

		List<KEnumBaseBotState> states = new List<KEnumBaseBotState>();
		float farthest = 0;
		// Runs at most 6 s and stops early once the spy's object has been deactivated.
		for (float t = 0; t < 6.0f && spy.gameObject.activeSelf; t += Scene.Frame)
		{
			EngineHost.Step(Scene.Frame);
			KEnumBaseBotState state = ((KBaseBotState)bot.GetState()).GetState();
			// Only a change of state is appended, so the list holds the sequence of distinct
			// consecutive states.
			if (states.Count == 0 || states[states.Count - 1] != state)
				states.Add(state);
			farthest = Mathf.Max(farthest, bot.transform.position.x);
		}

		// The expected trace is: patrol out to the first via point at x=12, then chase once the
		// spy is within 7, then attack within 5.
		Assert.Equal(new[] { KEnumBaseBotState.WANDER, KEnumBaseBotState.CHASE, KEnumBaseBotState.ATTACK }, states);
		// A precision of 0 compares after rounding to whole numbers, so any farthest x that rounds
		// to 12 passes.
		Assert.Equal(12.0f, farthest, 0);
		// The bot must end between 1 and 5, that is, between kNonAttackRange 1 and kAttackRange 5
		// of the spy at x=0.
		Assert.InRange(bot.transform.position.x, 1.0f, 5.0f);
		Assert.False(spy.gameObject.activeSelf);
		Assert.Equal("death", spy.GetState().kName);
		// The test expects the spy's death to have left 4 under fromWhat in the environment.
		Assert.Equal(4, KApplication.kInstance.GetEnvironment().GetInterger("fromWhat"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PatrollingBotTurnsAtAnObstacleAndMovesOnOnceClearOfIt()
	{
		Boot();
		KBaseBot bot = null;
		EngineHost.Build(() =>
		{
			Transform prefabs;
			KPoolGameEntityGroup group = Level(out prefabs);
			Spy(-30);
			// The spy stands far to the left at -30, so the bot has no target and only patrols.
			bot = Bot("Bot", 4, Path(2, 16), Popup(prefabs, group), Debris(prefabs, group));
			bot.kObstacleLayers = 1 << Wall;
			// The crate, 1 wide at x=8, has its left face at x=7.5. The bot must stop short of it,
			// between 6.9 and 7.5, turn left and end between 2.5 and 5 after 2 s.
			Scene.Box("Crate", Wall, new Vector3(8, 1, 0), new Vector3(1, 2, 1), false).tag = "Obstacle";
		});
		KBaseBotState patrol = bot.GetComponent<KPatrolBotState>();

		float farthest = 0;
		for (float t = 0; t < 2.0f; t += Scene.Frame)
		{
			EngineHost.Step(Scene.Frame);
			farthest = Mathf.Max(farthest, bot.transform.position.x);
		}

		Assert.InRange(farthest, 6.9f, 7.5f);
		Assert.InRange(bot.transform.position.x, 2.5f, 5.0f);
		Assert.Equal(Vector3.left, bot.KForward);
		Assert.Same(patrol, bot.GetState());
		// After turning, the patrol state must report that it can move on.
		Assert.True(patrol.CanMoveFurther());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BotSeesTheSpyByRayAndLineUntilAWallStandsBetween()
	{
		Boot();
		KSimpleSpy spy = null;
		KBaseBot bot = null;
		EngineHost.Build(() =>
		{
			Transform prefabs;
			KPoolGameEntityGroup group = Level(out prefabs);
			spy = Spy(0);
			// A single via point at the bot's own x keeps the bot in place, 6 units to the right
			// of the spy.
			bot = Bot("Bot", 6, Path(6), Popup(prefabs, group), Debris(prefabs, group));
		});
		EngineHost.Step(Scene.Frame);
		Assert.True(bot.RayCastTarget(spy));
		Assert.True(bot.LineCastTarget(spy));

		// The crate stands between them at x=3. Both casts are checked again without a further
		// step, against the collider just created.
		Scene.Box("Crate", Wall, new Vector3(3, 1, 0), new Vector3(1, 2, 1), false);
		Assert.False(bot.RayCastTarget(spy));
		Assert.False(bot.LineCastTarget(spy));
	}

	[Fact]
	public void AmmunitionKillsTheBotWhichBreaksIntoDebrisWithItsScore()
	{
		Boot();
		KBaseBot bot = null;
		KPhotonGun gun = null;
		EngineHost.Build(() =>
		{
			Transform prefabs;
			KPoolGameEntityGroup group = Level(out prefabs);
			Spy(-30);
			bot = Bot("Bot", 6, Path(5, 7), Popup(prefabs, group), Debris(prefabs, group));
			gun = Cat(0, prefabs).GetComponentInChildren<KPhotonGun>();
		});
		// One short run lets the built scene settle before the cat fires.
		Scene.Run(0.1f);

		// The cat fires at the bot.
		gun.Shoot();
		// At speed 8 the photon covers the 6 units to the bot in about 0.75 s, which falls within
		// this 1 s run.
		Scene.Run(1.0f);

		// Unity's overloaded == reports a destroyed object as null.
		Assert.True(bot == null);
		Assert.True(GameObject.Find("Debris0").activeSelf);
		Assert.Equal("+1000", GameObject.Find("ScorePopup0").GetComponent<TextMesh>().text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TurretWakesWhenTheCatComesNearShootsItAndIsDestroyedByItsShot()
	{
		Boot();
		KBotCat cat = null;
		KBaseTurret turret = null;
		EngineHost.Build(() =>
		{
			Transform prefabs;
			KPoolGameEntityGroup group = Level(out prefabs);
			KBulletEntity bullet = Pooled<KBulletEntity>("Bullet", prefabs, group, Ammo, "Ammo");
			// Bullets from this pool are marked as the bots', so they can hurt the cat.
			bullet.kLayer = KAmmunitionLayer.K_BOT;
			bullet.kLife = 3;
			cat = Cat(-10, prefabs);

			GameObject go = Scene.Box("Turret", 0, new Vector3(5, 1, 0), Vector3.one, false);
			Transform model = Model("Model", go.transform, "shoot").transform;
			Transform holder = Scene.Child(model, "GunHolder", Vector3.zero).transform;
			turret = go.AddComponent<KBaseTurret>();
			turret.kIsInitOnAwake = true;
			turret.kTurret = model;
			turret.kScorePopUp = Popup(prefabs, group);
			turret.kProperties = new KTurretProperties { kWakeRange = 8, kShootRange = 8, kAutoTurn = true, kAutoTrack = true, kGunTrackTransform = holder, kMinShootAngle = -45, kMaxShootAngle = 45 };
			turret.kGunOfTheTurret = Gun<KNonAutoShootGunEntity>(holder, bullet);
			KTurretSleepState sleep = go.AddComponent<KTurretSleepState>();
			sleep.kName = "sleep";
			sleep.kWhenToState = KEnumWhenToTurretState.K_WAKE_IF_IN_RAGNE;
			turret.kInitState = sleep;
			KTurretWakeState wake = go.AddComponent<KTurretWakeState>();
			wake.kName = "wake";
			wake.kMinimumStateTime = 0.5f;
			wake.kWhenToState = KEnumWhenToTurretState.K_SHOOT_AFTER_WAITTIME;
			KTurretShootState shoot = go.AddComponent<KTurretShootState>();
			shoot.kName = "shoot";
			shoot.kAnimationName = "shoot";
			shoot.kShootImmediatelyOnStart = true;
			shoot.kShootTime = 0.1f;
			shoot.kRateOfFire = 0.3f;
			KTurretDestroyState destroy = go.AddComponent<KTurretDestroyState>();
			destroy.kName = "destroy";
			destroy.kDebris = Debris(prefabs, group);
		});

		// The cat starts 15 units from the turret at x=5, beyond its wake range of 8, so the
		// turret must still be asleep.
		Scene.Run(1.0f);
		Assert.Equal("sleep", turret.GetState().kName);
		EngineHost.Key(KeyCode.RightArrow, true);
		Scene.Run(1.8f);
		EngineHost.Key(KeyCode.RightArrow, false);
		Assert.Equal("wake", turret.GetState().kName);
		// The cat is approaching from the left, so a woken turret that auto-turns faces -x.
		Assert.Equal(Vector3.left, turret.KForward);
		Scene.Run(2.0f);
		Assert.Equal("shoot", turret.GetState().kName);
		// After 2 s in the shoot state, the cat's health must have dropped below its starting 10.
		Assert.True(cat.kHealth < 10);

		cat.GetComponentInChildren<KPhotonGun>().Shoot();
		Scene.Run(1.5f);
		Assert.Equal("destroy", turret.GetState().kName);
		Assert.False(turret.enabled);
		// The turret model is expected to be destroyed, which reads as null through Unity's
		// overloaded ==.
		Assert.True(turret.kTurret == null);
		Assert.True(GameObject.Find("Debris0").activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TimedBlueLaserHitsTheCatOnlyWhileItsBeamIsOn()
	{
		Boot();
		KBotCat cat = null;
		GameObject beam = null;
		EngineHost.Build(() =>
		{
			Transform prefabs;
			Level(out prefabs);
			cat = Cat(0, prefabs);
			// The laser box is 4 high, centred at y=2, so it covers y from 0 to 4 above the cat at
			// x=0.
			GameObject laser = Scene.Box("BlueLaser", 0, new Vector3(0, 2, 0), new Vector3(0.5f, 4, 1), true);
			KBlueLaserBeam blue = laser.AddComponent<KBlueLaserBeam>();
			blue.kStartTime = 0.5f;
			blue.kDuration = 1.0f;
			blue.kPauseTime = 1.0f;
			blue.kBeamHitTime = 0.3f;
			blue.kParticles = new ParticleSystem[0];
			beam = Scene.Child(laser.transform, "Beam", Vector3.zero);
			beam.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		});

		// Timeline with start 0.5, duration 1 and pause 1: at 0.4 s the beam has not started and
		// the cat is untouched.
		Scene.Run(0.4f);
		Assert.False(beam.activeSelf);
		Assert.Equal(10, cat.kHealth);

		// At 1.4 s the beam has been on since 0.5 s. The test expects a few hits, at 0.3 s apart,
		// to leave health between 6 and 8.
		Scene.Run(1.0f);
		Assert.True(beam.activeSelf);
		Assert.InRange(cat.kHealth, 6, 8);

		// At 1.7 s the beam has been off since 1.5 s. Health is recorded here, and at 2.4 s, still
		// inside the pause that lasts until 2.5 s, it must be unchanged.
		Scene.Run(0.3f);
		float health = cat.kHealth;
		Scene.Run(0.7f);
		Assert.False(beam.activeSelf);
		Assert.Equal(health, cat.kHealth);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void HomingMissileTurnsTowardTheCat()
	{
		Boot();
		KHomingMissile missile = null;
		EngineHost.Build(() =>
		{
			Transform prefabs;
			KPoolGameEntityGroup group = Level(out prefabs);
			Cat(0, prefabs);
			missile = Pooled<KHomingMissile>("Missile", prefabs, group, Ammo, "Ammo");
		});

		// Launched from the pool above the cat, as a rocket turret would.
		KHomingMissile launched = KPooledGameEntity.Instantiate(missile, new Vector3(8, 6, 0), Quaternion.identity) as KHomingMissile;
		launched.SetSpeed(new Vector3(0, -1, 0));
		Scene.Run(2.0f);

		// The vector runs from the missile to the cat's centre at (0,1,0). After 2 s the missile's
		// forward must lie within 20 degrees of it, and the missile must have dropped below y=5.5.
		Vector3 toCat = new Vector3(0, 1, 0) - launched.transform.position;
		Assert.InRange(Vector3.Angle(launched.transform.forward, toCat), 0, 20);
		Assert.True(launched.transform.position.y < 5.5f);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void DynamicBeamEndsOnTheFloorAndKillsTheSpyWalkingIntoIt()
	{
		Boot();
		KSimpleSpy spy = null;
		KDynamicBeamEntity beam = null;
		EngineHost.Build(() =>
		{
			Level(out _);
			spy = Spy(2);
			beam = Beam<KDynamicBeamEntity>("DynamicBeam", 5, 4);
			// The beam is dynamic, and its end point comes from a ray rather than a fixed
			// transform.
			beam.kIsStatic = false;
			beam.kIsEndPointIsRay = true;
			beam.kStartPoint = Scene.Child(null, "Start", new Vector3(5, 4, 0)).transform;
			beam.kStartPointOffset = Scene.Child(null, "Offset", new Vector3(4, 4, 0)).transform;
			beam.kEndPoint = Scene.Child(null, "End", Vector3.zero).transform;
		});
		Scene.Run(0.2f);
		// The ray runs down from (5,4) and must stop on the floor top, which puts the end point at
		// (5,0,0).
		Assert.Equal(new Vector3(5, 0, 0), beam.kEndPoint.position);
		Assert.Equal(31.0f, beam.kBeam.localScale.y, 3);
		Assert.True(spy.gameObject.activeSelf);

		EngineHost.Key(KeyCode.RightArrow, true);
		Scene.Run(1.5f);
		EngineHost.Key(KeyCode.RightArrow, false);
		Assert.False(spy.gameObject.activeSelf);
		// The spy walks right from x=2 and must die on reaching the beam, before passing x=5.
		Assert.InRange(spy.transform.position.x, 4.0f, 5.0f);
		Assert.Empty(EngineHost.Exceptions);
	}
}
