/*
 * Scales a character's horizontal velocity by force when it hits either side, once between
 * DoUpdate calls.
 */
using UnityEngine;

[AddComponentMenu("Platform/Spring")]
public class SpringPlatform : Platform
{
		bool alreadyAdded = false;

		public float force= -3.0f;

		protected override void DoUpdate ()
		{
				alreadyAdded = false;
		}

		public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
		{
				if (!alreadyAdded) {
						if (collider.direction == RC_Direction.RIGHT || collider.direction == RC_Direction.LEFT){
								// With the default force of -3, an x velocity of 2 becomes -6, so
								// it is reversed and tripled while y is kept.
								character.Velocity = new Vector2(character.Velocity.x*force,character.Velocity.y);
								alreadyAdded = true;
						}
				}
		}
}
