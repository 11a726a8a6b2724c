/*
 * Platform that takes a downward velocity when a character lands on it from above. DoAction sets
 * it to half the character's vertical speed, capped at kMaxAllowedForce; e.g. falling at -6 gives
 * -3, and at -20 gives -5. Once the character is no longer parented to it, DoUpdate reduces the
 * downward speed by kDeceleration per second until it reaches zero, then disables the component
 * again.
 */
using UnityEngine;

public class KTouchMovePlatform : Platform {
	private bool isActive;
	private RaycastCharacterController kCharacter;

	public float kMaxAllowedForce = -5f;
	public float kDeceleration = 1f;	
	
	private float kForceFactor = 0.5f;
	
	protected override void DoStart () {
		// Starts disabled until a downward landing enables it.
		enabled = false;
		kCharacter = null;
	}
	
	protected override void DoUpdate () {
		if(kCharacter != null && kCharacter.MyParent != this) {
			if(velocity.y < 0f) {
				//Deacceleration
				velocity += kDeceleration * Vector3.up * Time.deltaTime;				
			}
			else {
				velocity = Vector3.zero;				
				enabled = false;
			}
		}	
	} 
	
	public override void DoAction (RaycastCollider collider, RaycastCharacterController character) {
		float force = character.Velocity.y * kForceFactor;
		force = force <= kMaxAllowedForce ? kMaxAllowedForce: force;
		// Only a downward contact with a negative force starts the motion; rising or side contacts
		// change nothing.
		if(force < 0f && collider.direction == RC_Direction.DOWN) { 					
			enabled = true;	
			kCharacter = character;
			Vector3 vel = velocity;
			vel.y = force;
			velocity = vel;
		} 
	}
	
	public override Transform ParentOnStand(RaycastCharacterController character) { 	
		return myTransform;
	}
}
