/*
 * Makes a character whose downward-facing collider touches the pad jump with strength kForce.
 */
using UnityEngine;

public class KJumpPad : Platform 
{
	public float kForce = 1;

	#region implemented abstract members of Platform

	public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
	{
		if (collider.direction == RC_Direction.DOWN)
			character.ExternalJump(kForce);
	}

	#endregion
}
