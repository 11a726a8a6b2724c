/*
 * Builds a small ShooterLevel for each level mechanism, adding the mechanism inside the Build
 * callback, then drives the player through held HUD buttons, key presses and stepped frames. The
 * tests check positions, layers, materials and input state. Each test starts from Scene.Fresh so
 * no engine state carries over. Part, Colour, PlayerAbove and TwoPartDoor are the shared builders.
 * Every test except the last ends by asserting EngineHost.Exceptions is empty, so a script that
 * throws during a frame fails the test even when positions look right.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The level mechanisms, each in a small shooter level (ShooterLevel) as a scene would hold it, driven by the
/// player through the HUD buttons and the frames that follow.
/// </summary>
public class MechanismTests
{
	/// <summary>
	/// Scene.Box is given no parent, so the box first stands at world zero. It is then reparented
	/// and given localPosition, which makes localPosition count from parent.
	/// </summary>
	static Transform Part(Transform parent, string name, int layer, Vector3 localPosition, Vector3 size)
	{
		GameObject go = Scene.Box(name, layer, Vector3.zero, size);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go.transform;
	}

	/// <summary>
	/// The shader is null because only the name is ever read. The tests compare sharedMaterial.name
	/// against "green" and "red".
	/// </summary>
	static Material Colour(string name)
	{
		return new Material((Shader)null) { name = name };
	}

	/// <summary>A fresh level with a 2 by 0.2 platform at y 2.9 holding T, set up inside the build, and the player put
	/// above it at y 4.</summary>
	static ShooterLevel PlayerAbove<T>(string name, out T platform, System.Action<T> setup = null) where T : Component
	{
		// The platform is 0.2 high at y 2.9, so its top surface is at y 3 and the player starts
		// one unit above it.
		Scene.Fresh();
		// Build runs the callback, so the component is caught in this local and only copied to the
		// out parameter once Build has returned.
		T added = null;
		ShooterLevel level = ShooterLevel.Build(0, l =>
		{
			added = Scene.Box(name, ShooterLevel.FloorLayer, new Vector3(0, 2.9f, 0), new Vector3(2, 0.2f, 1)).AddComponent<T>();
			if (setup != null)
				setup(added);
		});
		// Set after Build, so this last write replaces wherever the level first put Cat.
		level.Cat.transform.position = new Vector3(0, 4, 0);
		platform = added;
		return level;
	}

	[Fact]
	public void TheDoorTriggerOpensTheDoorAndLetsThePlayerThrough()
	{
		Scene.Fresh();
		KBaseDoor door = null;
		ShooterLevel level = ShooterLevel.Build(0, l =>
		{
			// The door stands at x 4 and the trigger at x 2, so the player walking right meets the
			// trigger before the door.
			door = TwoPartDoor<KSimpleDoor>(4);
			GameObject trigger = Scene.Box("DoorTrigger", KLayer.K_TRIGGER, new Vector3(2, 1, 0), new Vector3(1, 2, 1), true);
			trigger.AddComponent<KDoorTriggerEvent>().kDoor = door;
		});
		// With no one in the trigger, the lower part is still at its closed local y of 0.75.
		Scene.Run(0.2f);
		Assert.Equal(0.75f, door.kInfoOfTheDoors[0].kDoorTransform.localPosition.y, 3);

		// Three seconds of walking is long enough at speed 4 to reach both open positions and
		// carry the player past x 5.
		level.Hold(level.Right, 3);
		Assert.Equal(-1, door.kInfoOfTheDoors[0].kDoorTransform.localPosition.y, 3);
		Assert.Equal(4, door.kInfoOfTheDoors[1].kDoorTransform.localPosition.y, 3);
		Assert.True(level.Position.x > 5, "went through the door to " + level.Position.x);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Both 1.5-high parts start at local zero. Their closed centres, 0.75 and 2.25, stack them
	/// from 0 to 1.5 and from 1.5 to 3. Open, the lower part spans -1.75 to -0.25 and the upper
	/// 3.25 to 4.75, which leaves the gap from 0 to 3 clear.
	/// </summary>
	static KBaseDoor TwoPartDoor<T>(float x) where T : KBaseDoor
	{
		GameObject doorObject = new GameObject("Door");
		doorObject.transform.position = new Vector3(x, 0, 0);
		Transform lower = Part(doorObject.transform, "Lower", ShooterLevel.WallLayer, Vector3.zero, new Vector3(0.4f, 1.5f, 1));
		Transform upper = Part(doorObject.transform, "Upper", ShooterLevel.WallLayer, Vector3.zero, new Vector3(0.4f, 1.5f, 1));
		T door = doorObject.AddComponent<T>();
		door.kSpeedOfTheDoor = 4;
		door.kInfoOfTheDoors = new[] {
			new KBaseDoorInfo { kDoorTransform = lower, kClosePosition = new Vector3(0, 0.75f, 0), kOpenPosiiton = new Vector3(0, -1, 0) },
			new KBaseDoorInfo { kDoorTransform = upper, kClosePosition = new Vector3(0, 2.25f, 0), kOpenPosiiton = new Vector3(0, 4, 0) } };
		return door;
	}

	[Fact]
	public void TheKeyOpensAControllableDoorWhileThePlayerStandsAtIt()
	{
		Scene.Fresh();
		KBaseDoor door = null;
		ShooterLevel level = ShooterLevel.Build(0, l =>
		{
			door = TwoPartDoor<KControllableDoor>(4);
			// This trigger area is centred at local x -1, which is world x 3. Being 1.5 wide, it
			// covers x 2.25 to 3.75, in front of the door.
			BoxCollider area = door.gameObject.AddComponent<BoxCollider>();
			area.isTrigger = true;
			area.center = new Vector3(-1, 1.05f, 0);
			area.size = new Vector3(1.5f, 1.9f, 1);
		});
		Scene.Run(0.2f);
		// Pressing A at the spawn point, outside the area, must leave the door closed.
		level.Key(KeyCode.A);
		Scene.Run(0.5f);
		Assert.Equal(0.75f, door.kInfoOfTheDoors[0].kDoorTransform.localPosition.y, 3);

		// After one second of walking right the player is inside the area, and the same key now
		// opens the door.
		level.Hold(level.Right, 1);
		level.Key(KeyCode.A);
		Scene.Run(0.6f);
		Assert.Equal(-1, door.kInfoOfTheDoors[0].kDoorTransform.localPosition.y, 3);
		level.Hold(level.Right, 1.5f);
		Assert.True(level.Position.x > 5, "went through the door to " + level.Position.x);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void APowerButtonRunsThePistonItSwitchesUntilItRisesAgain()
	{
		Scene.Fresh();
		KPowerSwitchEntity power = null;
		Transform piston = null;
		Renderer indicator = null;
		ShooterLevel level = ShooterLevel.Build(2, l =>
		{
			GameObject pistonObject = new GameObject("Piston");
			pistonObject.transform.position = new Vector3(8, 0, 0);
			KPistonEntity pistonEntity = pistonObject.AddComponent<KPistonEntity>();
			// Top and Bottom are the two targets the head moves between, at y 3 and y 1 under the
			// piston at x 8.
			Transform top = Scene.Child(pistonObject.transform, "Top", new Vector3(0, 3, 0)).transform;
			Transform bottom = Scene.Child(pistonObject.transform, "Bottom", new Vector3(0, 1, 0)).transform;
			piston = Part(pistonObject.transform, "Head", ShooterLevel.WallLayer, Vector3.zero, Vector3.one);
			KPistonEntityTranslate mover = piston.gameObject.AddComponent<KPistonEntityTranslate>();
			mover.kIsLoop = true;
			mover.kPistonEntity = pistonEntity;
			// Each leg takes 0.3 seconds, and kIsLoop keeps the head going back and forth while
			// power is on.
			mover.kTranslateObjectList = new[] {
				new KTraslateGameObjectInfo { kTransform = top, kDuration = 0.3f },
				new KTraslateGameObjectInfo { kTransform = bottom, kDuration = 0.3f } };

			GameObject switchObject = new GameObject("PowerSwitch");
			GameObject lamp = new GameObject("Indicator");
			lamp.transform.parent = switchObject.transform;
			indicator = lamp.AddComponent<MeshRenderer>();
			KEntityChange change = lamp.AddComponent<KEntityChange>();
			change.kEntityRenderer = new[] { indicator };
			change.kGreenMaterial = Colour("green");
			change.kRedMaterial = Colour("red");
			// The button is under the switch object at the origin, so it sits at world x 4 on the
			// floor layer, where the walking player steps onto it.
			Transform button = Part(switchObject.transform, "Button", ShooterLevel.FloorLayer, new Vector3(4, 0.1f, 0), new Vector3(1, 0.2f, 1));
			KPowerButton powerButton = button.gameObject.AddComponent<KPowerButton>();
			powerButton.kWaitTime = 1;
			power = switchObject.AddComponent<KPowerSwitchEntity>();
			power.kPowerSwitch = change;
			power.kListOfEnitiy = new KEntity[] { pistonEntity };
			powerButton.kPowerSwitchEntity = power;
		});
		// Before the button is touched, the indicator is red and the head rests at y 1.
		Scene.Run(0.2f);
		Assert.Equal("red", indicator.sharedMaterial.name);
		Assert.Equal(1, piston.position.y, 3);

		// Within 0.6 seconds of walking the player has reached the button, and 0.3 seconds later
		// the indicator is green and the head has climbed past 1.2.
		level.Hold(level.Right, 0.6f);
		Scene.Run(0.3f);
		Assert.True(power.GetComponentInChildren<KPowerButton>().kIsPowerOn);
		Assert.Equal("green", indicator.sharedMaterial.name);
		Assert.True(piston.position.y > 1.2f, "piston at " + piston.position.y);

		// With kWaitTime at 1, power is off again two seconds later. The extra second lets the
		// head settle back at y 1 within one decimal.
		Scene.Run(2);
		Assert.False(power.GetComponentInChildren<KPowerButton>().kIsPowerOn);
		Assert.Equal("red", indicator.sharedMaterial.name);
		Scene.Run(1);
		Assert.Equal(1, piston.position.y, 1);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheLiftConsoleSendsTheLiftUpAndBackDown()
	{
		Scene.Fresh();
		KControllableLift lift = null;
		ShooterLevel level = ShooterLevel.Build(0, l =>
		{
			// The lift is 0.2 high centred at y -0.1, so its top is level with the ground at y 0.
			// kMinHeight matches that start.
			GameObject liftObject = Scene.Box("Lift", ShooterLevel.FloorLayer, new Vector3(6, -0.1f, 0), new Vector3(2, 0.2f, 1));
			lift = liftObject.AddComponent<KControllableLift>();
			lift.kSpeed = 2;
			lift.kMinHeight = -0.1f;
			lift.kMaxHeight = 3;
			lift.kLiftStateOnAwake = KEnumLiftState.K_BOTTOM;
			GameObject consoleObject = Scene.Box("Console", KLayer.K_TRIGGER, new Vector3(3, 1.05f, 0), new Vector3(1, 1.9f, 1), true);
			KLiftConsole console = consoleObject.AddComponent<KLiftConsole>();
			console.kLiftEntity = lift;
			console.kLiftStateTo = KEnumLiftState.K_TOP;
		});
		Scene.Run(0.2f);
		// Select held for one frame at the spawn point, away from the console at x 3, must not
		// move the lift.
		level.Hold(level.Select, Scene.Frame);
		Scene.Run(0.5f);
		Assert.Equal(-0.1f, lift.transform.position.y, 3);

		level.Hold(level.Right, 1);
		// Inside the console, Select sends the lift up 3.1 units at speed 2, about 1.55 seconds,
		// which fits in the two-second run. The next Select brings it back down.
		level.Hold(level.Select, Scene.Frame);
		Scene.Run(2);
		Assert.Equal(3, lift.transform.position.y, 3);
		level.Hold(level.Select, Scene.Frame);
		Scene.Run(2);
		Assert.Equal(-0.1f, lift.transform.position.y, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AJumpPadLaunchesThePlayerWalkingOntoIt()
	{
		Scene.Fresh();
		ShooterLevel level = ShooterLevel.Build(0, l =>
		{
			GameObject pad = Scene.Box("JumpPad", ShooterLevel.FloorLayer, new Vector3(3, 0.1f, 0), new Vector3(1, 0.2f, 1));
			pad.AddComponent<KJumpPad>().kForce = 12;
		});
		Scene.Run(0.2f);
		float highest = 0;
		// Right stays pressed while frames are stepped one by one, 45 frames or 1.5 seconds, so
		// the peak height can be sampled every frame.
		level.Press(level.Right);
		for (int frame = 0; frame < 45; frame++)
		{
			EngineHost.Step(Scene.Frame);
			highest = Mathf.Max(highest, level.Position.y);
		}
		level.Release(level.Right);
		Assert.True(highest > 5, "rose to " + highest);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ASpringPlatformDipsAndBouncesUnderThePlayerLandingOnIt()
	{
		SpringMovePlatform platform;
		PlayerAbove("Spring", out platform);
		Transform spring = platform.transform;
		float lowest = spring.position.y, highest = lowest;
		// 90 frames is three seconds. The spring starts at 2.9 and must dip below 2.8 under the
		// landing player without ever passing 3.0.
		for (int frame = 0; frame < 90; frame++)
		{
			EngineHost.Step(Scene.Frame);
			lowest = Mathf.Min(lowest, spring.position.y);
			highest = Mathf.Max(highest, spring.position.y);
		}
		Assert.True(lowest < 2.8f, "dipped to " + lowest);
		Assert.True(highest < 3.0f, "rose to " + highest);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AMovingPlatformCarriesThePlayerStandingOnIt()
	{
		KMovingPlatform platform;
		// At one unit a second the platform moves about two units in the two-second run. The
		// player's x must track it while y stays at 4.
		ShooterLevel level = PlayerAbove("Platform", out platform, p => p.velocity = new Vector3(1, 0, 0));
		Scene.Run(2);
		Assert.Equal(platform.transform.position.x, level.Position.x, 1);
		Assert.True(level.Position.x > 1.8f, "carried to " + level.Position.x);
		Assert.Equal(4, level.Position.y, 2);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ATimedEntityChangeTurnsRedUnderThePlayerAndDropsIt()
	{
		KEntityChange change;
		ShooterLevel level = PlayerAbove("Timed", out change, c =>
		{
			MeshRenderer renderer = c.gameObject.AddComponent<MeshRenderer>();
			c.kEnabled = true;
			// The entity starts enabled and green. At 0.8 seconds the player still stands on it;
			// by 2.0 seconds it is red and the player has dropped to y 1; by 3.2 seconds it is
			// green again on the platform layer.
			c.kDuration = 1;
			c.kWaitTime = 2;
			c.kEntityTypeOnEnable = KEnumEntityChangeType.Green;
			c.kEntityTypeOnDisable = KEnumEntityChangeType.Red;
			c.kColliderOfTheEntity = c.GetComponent<Collider>();
			c.kEntityRenderer = new Renderer[] { renderer };
			c.kGreenMaterial = Colour("green");
			c.kRedMaterial = Colour("red");
		});
		Scene.Run(0.8f);
		Assert.Equal(4, level.Position.y, 2);

		Scene.Run(1.2f);
		Assert.Equal(KLayer.K_ENTITIES_RED, change.gameObject.layer);
		Assert.Equal("red", change.GetComponent<Renderer>().sharedMaterial.name);
		Assert.Equal(1, level.Position.y, 2);
		Scene.Run(1.2f);
		Assert.Equal(KLayer.K_PLATFORM, change.gameObject.layer);
		Assert.Equal("green", change.GetComponent<Renderer>().sharedMaterial.name);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ThePlayerLocksOnADraggableBoxThenPushesAndPullsIt()
	{
		Scene.Fresh();
		KDraggableBox box = null;
		ShooterLevel level = ShooterLevel.Build(0, l =>
		{
			// The trigger is 3 wide, covering x 1.5 to 4.5, and holds a solid part 1 wide from x
			// 2.5 to 3.5. The player enters the trigger before being stopped by the wall.
			GameObject go = Scene.Box("Box", KLayer.K_TRIGGER, new Vector3(3, 1, 0), new Vector3(3, 2, 1), true);
			Part(go.transform, "Solid", ShooterLevel.WallLayer, Vector3.zero, new Vector3(1, 2, 1));
			box = go.AddComponent<KDraggableBox>();
			box.kWidthOfTheDragObject = 1;
		});
		Scene.Run(0.2f);
		level.Hold(level.Right, 1);
		Assert.True(level.Position.x < 2.2f, "stopped by the box at " + level.Position.x);

		// Locking sets pushpull and places the player at x 2, one unit from the box centre.
		// Pushing then keeps that one-unit gap.
		level.Hold(level.Select, Scene.Frame);
		Assert.True(level.Input.pushpull);
		Assert.Equal(2, level.Position.x, 3);

		level.Press(level.Right);
		Scene.Run(1);
		Assert.Equal(KEnumShooterAnimationState.PUSH, level.Input.kUserState);
		Assert.True(level.Animation.IsPlaying("push"));
		level.Release(level.Right);
		Assert.True(box.transform.position.x > 3.2f, "pushed to " + box.transform.position.x);
		Assert.Equal(1, box.transform.position.x - level.Position.x, 1);

		float pushed = box.transform.position.x;
		level.Press(level.Left);
		Scene.Run(1);
		Assert.Equal(KEnumShooterAnimationState.PULL, level.Input.kUserState);
		level.Release(level.Left);
		Assert.True(box.transform.position.x < pushed - 0.2f, "pulled to " + box.transform.position.x);
		// After pulling to the left, the animator direction is still 1.
		Assert.Equal(1f, level.Animator.GetDirection());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ABuiltPlatformAddsMiddlePiecesWhenItGrowsAndTrimsThemWhenItShrinks()
	{
		Scene.Fresh();
		GameObject piece = new GameObject("Middle");
		// The duplicated piece gets a mesh with unit bounds.
		piece.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, Vector3.one) };
		KBaseMiddlePlatform middle = new KBaseMiddlePlatform { kTransform = piece.transform, kTypeOfCreation = KEnumPlatformCrationType.Duplicate };
		KBasePlatform platform = new GameObject("Platform").AddComponent<KBasePlatform>();
		platform.kMidPlatforms = new[] { middle };
		// An empty collider array is given so OnChangeInLength has something to walk over.
		platform.kCollidersOfThePlatform = new Collider[0];

		// No frames run here; OnChangeInLength is called directly. Growing to length 4 by 3 adds
		// three duplicates, and shrinking to length 2 by 2 leaves one.
		platform.kLength = 4;
		platform.OnChangeInLength(3);
		Assert.Equal(3, middle.kDuplicatePlaftormList.Count);

		platform.kLength = 2;
		platform.OnChangeInLength(-2);
		Assert.Single(middle.kDuplicatePlaftormList);
	}
}
