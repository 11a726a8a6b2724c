/*
 * When a character's downward collider touches this platform while vertical input is negative,
 * this sets the controller's FallThroughTimer to fallThroughTime.
 */
using UnityEngine;

[AddComponentMenu("Platform/Passthrough")]
public class PassthroughPlatform : Platform
{
		public float fallThroughTime = 1.5f;

		public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
		{
				if (collider.direction == RC_Direction.DOWN && character.characterInput.y < 0) {
						character.FallThroughTimer = fallThroughTime;
				}
		}
}
