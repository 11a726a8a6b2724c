using UnityEngine;
using Xunit;

/// <summary>The camera follows the player, bounded by the level grid, and camera triggers shift the grid.</summary>
public class CameraTests
{
	/// <summary>The player as a level holds it: a spy on the player layer with a collider of its bounds.</summary>
	static KSimpleSpy Player(Vector3 position)
	{
		GameObject go = new GameObject("Player");
		go.layer = 9;
		go.transform.position = position;
		go.AddComponent<BoxCollider>();
		KSimpleSpy spy = go.AddComponent<KSimpleSpy>();
		spy.kIsInitOnAwake = true;
		return spy;
	}

	/// <summary>An orthographic camera of half-height 5 (13.33 x 10 units on the 1024x768 screen) with KCamera.</summary>
	static KCamera Camera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5;
		go.transform.position = new Vector3(0, 0, -10);
		KCamera kcamera = go.AddComponent<KCamera>();
		kcamera.kInitOnAwake = true;
		return kcamera;
	}

	[Fact]
	public void TheCameraFollowsThePlayerWithinTheLevelGridAndATriggerShiftsTheGrid()
	{
		Scene.Fresh();
		KSimpleSpy player = null;
		KCamera camera = null;
		KCameraGrid grid = null;
		EngineHost.Build(() =>
		{
			// A level 40 wide in two rows of 10, from the origin.
			grid = new GameObject("LevelGrid").AddComponent<KCameraGrid>();
			grid.kWidthOfTheGridArea = 40;
			grid.kHeightOfTheGridArea = 20;
			grid.kRowGridList.Add(new KGridObject { kOffset = new Vector3(0, 10, 0) });
			grid.kRowGridList.Add(new KGridObject { kOffset = new Vector3(0, 20, 0) });

			player = Player(new Vector3(2, 2, 0));
			camera = Camera();
			KCameraBoundFollow follow = camera.gameObject.AddComponent<KCameraBoundFollow>();
			follow.kEnabled = true;
			follow.kLevelBound = grid;
			follow.kTargetToFollow = player;
			follow.kSmoothingFactor = 5;
			follow.kBoundDetails.kVirtualBoundSize = new Vector2(2, 2);
			follow.kBoundDetails.kDepth = -10;
			camera.kInitBehaviour = follow;

			GameObject trigger = new GameObject("CameraTrigger");
			trigger.transform.position = new Vector3(30, 2, 0);
			trigger.AddComponent<BoxCollider>().isTrigger = true;
			KLevelCameraTrigger shift = trigger.AddComponent<KLevelCameraTrigger>();
			shift.kLevelGrid = grid;
			shift.kVerticalShift = 10;
		});
		Transform cam = camera.transform;

		// At the level's left end the camera stops at the grid's corner.
		Scene.Run(1.0f);
		Assert.Equal(40 / 6.0f, cam.position.x, 2);
		Assert.Equal(5, cam.position.y, 2);
		Assert.Equal(-10, cam.position.z, 2);

		player.kPosition = new Vector3(20, 2, 0);
		Scene.Run(2.0f);
		Assert.Equal(20, cam.position.x, 1);
		Assert.Equal(5, cam.position.y, 2);

		// Running through the trigger lifts the grid by 10: the camera rises to the new bounds.
		player.kPosition = new Vector3(30, 2, 0);
		Scene.Run(2.0f);
		Assert.Equal(10, grid.transform.position.y, 3);
		Assert.Equal(30, cam.position.x, 1);
		Assert.Equal(15, cam.position.y, 1);

		// At the level's right end the camera stops at the grid's edge.
		player.kPosition = new Vector3(39, 12, 0);
		Scene.Run(2.0f);
		Assert.Equal(40 - 40 / 6.0f, cam.position.x, 2);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ThePlainFollowKeepsThePlayerAtTheLeftOfTheViewAndStopsWithoutATarget()
	{
		Scene.Fresh();
		KSimpleSpy player = null;
		KCamera camera = null;
		KCameraFollow follow = null;
		EngineHost.Build(() =>
		{
			player = Player(new Vector3(0, 0, 0));
			camera = Camera();
			follow = camera.gameObject.AddComponent<KCameraFollow>();
			follow.kEnabled = true;
			follow.kCameraFollowAxis = KEnumCameraFollowAxis.X;
			follow.kTargetToFollow = player.transform;
			camera.kInitBehaviour = follow;
		});
		Transform cam = camera.transform;

		Scene.Run(1.0f);
		player.kPosition = new Vector3(10, 3, 0);
		EngineHost.Step(Scene.Frame);
		Assert.Equal(0.1f, camera.kCamera.WorldToViewportPoint(player.kPosition).x, 3);
		Assert.Equal(10 + 0.8f * 20 / 3.0f, cam.position.x, 3);
		Assert.Equal(0, cam.position.y, 3);

		Object.Destroy(player.gameObject);
		Scene.Run(0.5f);
		Assert.Equal(10 + 0.8f * 20 / 3.0f, cam.position.x, 3);
		Assert.Empty(EngineHost.Exceptions);
	}
}
