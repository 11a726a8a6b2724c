/*
 * Adds speed to the velocity of a character standing on this platform, at most once between
 * DoUpdate calls.
 */
using UnityEngine;

[AddComponentMenu("Platform/Sliding")]
public class SlidingPlatform : Platform
{
		bool alreadyAdded = false;

	    public Vector2 speed;

		protected override void DoUpdate ()
		{
				// Clearing the flag lets the next downward hit add speed again, while extra hits
				// before that are ignored.
				alreadyAdded = false;
		}

		public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
		{
				if (!alreadyAdded && collider.direction == RC_Direction.DOWN) {
						character.Velocity += speed;
						alreadyAdded = true;
				}
		}
}
