/*
 * Drives a raycast character with keyboard input over a solid floor and a thin passthrough ledge.
 * A jump should carry it up through the ledge to stand on top, and holding Down should drop it
 * back to the floor.
 */
using UnityEngine;
using Xunit;

public class ControllerTests
{
	[Fact]
	public void PassthroughPlatformLetsTheCharacterJumpUpThroughItAndDropThroughWhenDownIsHeld()
	{
		Scene.Fresh();
		RaycastCharacterController controller = null;
		EngineHost.Build(() =>
		{
			Scene.Box("Floor", 10, new Vector3(0, -0.5f, 0), new Vector3(40, 1, 1));
			// The ledge sits on layer 13, the layer given to passThroughLayer and
			// kPlatformLayerMask, while the feet and head masks set below take only the floor's
			// layer 10.
			Scene.Box("Ledge", 13, new Vector3(0, 1.4f, 0), new Vector3(40, 0.2f, 1)).AddComponent<PassthroughPlatform>();

			GameObject player = new GameObject("Player");
			player.layer = 9;
			player.transform.position = new Vector3(0, 1, 0);
			player.AddComponent<SimpleCharacterInput>();
			controller = player.AddComponent<RaycastCharacterController>();
			controller.feetColliders = new[] { Scene.Ray(RC_Direction.DOWN, -0.3f, 0, 1), Scene.Ray(RC_Direction.DOWN, 0.3f, 0, 1) };
			controller.headColliders = new[] { Scene.Ray(RC_Direction.UP, -0.3f, 0, 1), Scene.Ray(RC_Direction.UP, 0.3f, 0, 1) };
			controller.kFeetColliderLayerMask = controller.kHeadColliderLayerMask = 1 << 10;
			controller.passThroughLayer = 13;
			controller.kPlatformLayerMask = 1 << 13;
		});
		Transform body = controller.transform;
		Scene.Run(0.5f);
		Assert.Equal(1.0f, body.position.y, 2);

		// Up through the ledge from below, then standing on it.
		EngineHost.Key(KeyCode.Space, true);
		Scene.Run(0.3f);
		EngineHost.Key(KeyCode.Space, false);
		Scene.Run(1.5f);
		// The asserted heights put the body 1 unit above the surface it stands on: floor top 0
		// gives 1.0, and ledge top 1.4 + 0.1 = 1.5 gives 2.5.
		Assert.Equal(2.5f, body.position.y, 2);
		Scene.Run(1.0f);
		Assert.Equal(2.5f, body.position.y, 2);

		// Down held drops the character through it to the floor.
		EngineHost.Key(KeyCode.DownArrow, true);
		Scene.Run(1.0f);
		EngineHost.Key(KeyCode.DownArrow, false);
		Assert.Equal(1.0f, body.position.y, 2);
		Assert.Empty(EngineHost.Exceptions);
	}
}
