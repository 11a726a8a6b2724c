/*
 * Passes drag to SetDrag on a character standing on this platform, once between DoUpdate calls,
 * however many downward colliders report contact.
 */
using UnityEngine;

[AddComponentMenu("Platform/Slippery")]
public class SlipperyPlatform : Platform
{

	    bool alreadyAdded = false;
	    public float drag;

		protected override void DoUpdate ()
		{
				// Clearing the flag lets the next downward hit set drag again.
				alreadyAdded = false;
		}

		public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
		{
				if (!alreadyAdded && collider.direction == RC_Direction.DOWN) {
		       character.SetDrag(drag);	
		       alreadyAdded = true;	
				}
		}
}
