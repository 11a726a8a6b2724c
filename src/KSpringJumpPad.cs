/*
 * Platform that dips when landed on from above, springs back, then launches a character still
 * parented to it. DoAction starts PushThePad only while isActive; the coroutine clears that flag
 * until it finishes, so repeated landings during a bounce are ignored.
 */
using UnityEngine;
using System.Collections;

public class KSpringJumpPad : Platform {
	private bool kIsTouched;
	
	public float kForce = 1f;
	public float kVelocity = -1f;
	public float kDeceleration = 12f;
	
	private bool isActive = true;
	
	public override void DoAction (RaycastCollider collider, RaycastCharacterController character) {
		if(isActive && collider.direction == RC_Direction.DOWN) { 
			StartCoroutine(PushThePad(character));
		}
	}
	
	private IEnumerator PushThePad(RaycastCharacterController character) {
		isActive = false;
		kIsTouched = false;
		
		// The first step runs before the loop because at the start height the loop condition would
		// already be false.
		Vector3 pos = myTransform.position;
		float velocity = kVelocity;		
		myTransform.Translate(0f, velocity * Time.deltaTime, 0f);
		velocity += kDeceleration * Time.deltaTime;
		yield return null;
		
		// Moves at kVelocity, gaining kDeceleration per second, until back at the start height;
		// e.g. -1 and 12 turn upward after about 0.08 s and return after about 0.17 s.
		while(myTransform.position.y - pos.y < 0) {
			if(velocity >= 0f && !kIsTouched) {
				kIsTouched = true;	
			}			
			
			myTransform.Translate(0f, velocity * Time.deltaTime, 0f);
			velocity += kDeceleration * Time.deltaTime;
			yield return null;
		}
		
		// Launches only if the character is still parented to the pad.
		if(character.transform.parent == myTransform) {
			ApplyForce(character);
		}
		
		// Snaps back to the exact start height, removing any overshoot from the last frame step.
		myTransform.position = pos;
		isActive = true;
	}
	
	private void ApplyForce(RaycastCharacterController character) {
		character.ExternalJump(kForce);		
	}	
	
	public override Transform ParentOnStand(RaycastCharacterController character) { 	
		return myTransform;
	}
}
