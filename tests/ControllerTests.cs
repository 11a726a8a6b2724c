using UnityEngine;
using Xunit;

public class ControllerTests
{
	[Fact]
	public void CharacterWalksJumpsAndLandsOnAPassthroughPlatform()
	{
		Scene.Fresh();
		RaycastCharacterController controller = null;
		EngineHost.Build(() =>
		{
			GameObject floor = new GameObject("Floor");
			floor.layer = 13;
			floor.transform.position = new Vector3(0, -0.5f, 0);
			floor.AddComponent<BoxCollider>().size = new Vector3(40, 1, 1);
			floor.AddComponent<PassthroughPlatform>();

			GameObject player = new GameObject("Player");
			player.layer = 9;
			player.transform.position = new Vector3(0, 2, 0);
			player.AddComponent<SimpleCharacterInput>();
			controller = player.AddComponent<RaycastCharacterController>();
			controller.feetColliders = new[] { Scene.Ray(RC_Direction.DOWN, -0.3f, 0, 1), Scene.Ray(RC_Direction.DOWN, 0.3f, 0, 1) };
			controller.headColliders = new[] { Scene.Ray(RC_Direction.UP, -0.3f, 0, 1), Scene.Ray(RC_Direction.UP, 0.3f, 0, 1) };
			controller.sides = new[] { Scene.Ray(RC_Direction.LEFT, 0, 0.5f, 0.4f), Scene.Ray(RC_Direction.RIGHT, 0, 0.5f, 0.4f) };
			controller.kFeetColliderLayerMask = 1 << 10;
			controller.kHeadColliderLayerMask = 1 << 10;
			controller.kSideColliderLayerMask = 1 << 10;
			controller.passThroughLayer = 13;
			controller.kPlatformLayerMask = 1 << 13;
		});
		Transform body = controller.transform;

		Scene.Run(1.0f);
		Assert.Equal(1.0f, body.position.y, 2);
		Assert.Equal(CharacterState.IDLE, controller.State);

		EngineHost.Key(KeyCode.RightArrow, true);
		Scene.Run(0.5f);
		EngineHost.Key(KeyCode.RightArrow, false);
		Assert.True(body.position.x > 1.0f);

		EngineHost.Key(KeyCode.Space, true);
		Scene.Run(0.2f);
		EngineHost.Key(KeyCode.Space, false);
		Assert.True(body.position.y > 1.5f);

		Scene.Run(2.0f);
		Assert.Equal(1.0f, body.position.y, 2);
		Assert.Empty(EngineHost.Exceptions);
	}
}
