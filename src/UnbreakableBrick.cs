/*
 * When hit from below, the brick bumps: it rises at an initial upward velocity, slows under
 * Physics.gravity, then snaps back to its start.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Platform/UnBreakableBrick/UnBreakableBrick")]
public class UnBreakableBrick : Platform {

	bool isActive = true;

	public override void DoAction(RaycastCollider collider, RaycastCharacterController character)   {
		if(isActive)
		{
			if(collider.direction == RC_Direction.UP) {
				StartCoroutine(DoHit());
			}
		}
	}

	IEnumerator DoHit()    {
		// While false, DoAction ignores hits, so bumps cannot overlap and stack offsets.
		isActive = false;

		// bumping action animation
		Vector3 startingPos = myTransform.position;
		float velocity = 2f;
		// This first step runs before the loop, so the brick is already above its start when the
		// while condition is first checked.
		myTransform.Translate(0f, velocity * Time.deltaTime, 0f);
		velocity = velocity + Physics.gravity.y * Time.deltaTime;
		yield return null;
		while(myTransform.position.y - startingPos.y > 0) {
			myTransform.Translate(0f, velocity * Time.deltaTime, 0f);
			velocity = velocity + Physics.gravity.y * Time.deltaTime;
			yield return null;
		}

		// Snapping back removes whatever the last step overshot below the start.
		myTransform.position = startingPos;
			
		isActive = true;
	}
}
