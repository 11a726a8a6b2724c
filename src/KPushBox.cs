/*
 * A platform box the player pushes or pulls along x. DoAction receives the character's contact and
 * enables the box, storing the contact side in KShooterInput.pushdirection, when the player faces
 * the box from that side and is not already pushing or shooting. DoUpdate then keeps the box
 * kPlayerOffset from the player while pushpull holds. Once the player is out of range without a
 * lock, it clears pushdirection and disables itself. DoStart must find a KBotCat, because later
 * methods use its components directly.
 */
using UnityEngine;

public class KPushBox : Platform {
	
	public float kPushForce = 1.0f;
	public float kPlayerOffset;
	
	protected KGUISimpleButton 	kGuiSelectButton;

	private bool 	kLockThePlayer;
	
	private RaycastCharacterController 	kController;
	private KShooterInput 				kInput;
	private KBotCatAnimationEvent 		kShooterAnimator;
	
	private Vector3 pushDirection = Vector3.zero;
	
	protected override void DoStart ()
	{
		KBotCat	playerController = FindObjectOfType(typeof(KBotCat)) as KBotCat;
		
		if(playerController != null)
		{
			kController	 	= playerController.GetComponent<RaycastCharacterController>();
			kShooterAnimator= kController.GetComponentInChildren<KBotCatAnimationEvent>();
			kInput			= kController.GetComponent<KShooterInput>();
		}
		
		kGuiSelectButton = FindObjectOfType(typeof(KSelectButton)) as KSelectButton;
		
		enabled = false;
	}
	
	protected override void  DoUpdate ()
	{
		// Nothing happens while pushdirection is 0.
		if(kInput.pushdirection != 0)
		{
			float distance = myTransform.position.x - kController.transform.position.x;

			if(kLockThePlayer)
			{
				// Re-reading pushpull every frame releases the lock as soon as the input clears
				// it.
				kLockThePlayer = kInput.pushpull;

				if(distance >= kPlayerOffset)
					distance = kPlayerOffset;
				if(distance <= -kPlayerOffset)
					distance = -kPlayerOffset;

				// The box stays exactly kPlayerOffset from the player on the side of
				// Mathf.Sign(distance); e.g. player at x 2, offset 1, box to the right gives box x
				// 3, and a distance of 0 counts as right.
				myTransform.position = new Vector3(kController.transform.position.x + Mathf.Sign(distance) * kPlayerOffset, myTransform.position.y, myTransform.position.z);
			}
			else
			{
				// The lock can begin only strictly inside the offset; the player is then snapped
				// to kPlayerOffset from the box, on the side they were on.
				if(distance < kPlayerOffset && distance > -kPlayerOffset)
				{
					kLockThePlayer = kInput.pushpull;
					
					if(kLockThePlayer)
					{
						kController.transform.position = new Vector3(myTransform.position.x - Mathf.Sign(distance) * kPlayerOffset, kController.transform.position.y, kController.transform.position.z);
					}
				}
				else
				{
					// Out of range with no lock, the push is cancelled and updates stop.
					kInput.pushdirection = 0;
					enabled = false;
				}
			}
		}
	}
	
	public override void DoAction (RaycastCollider rcollider, RaycastCharacterController character)
	{
		// Returns early while already pushing or shooting, so the current push direction is kept.
		if(kInput.pushpull || kInput.shoot != 0)
			return;

		float direction 	= kShooterAnimator.GetDirection();

		// A left contact requires facing -1 and a right contact facing +1; pushdirection then
		// takes the enum's integer value.
		if(rcollider.direction == RC_Direction.LEFT && direction == -1
		   || rcollider.direction == RC_Direction.RIGHT && direction == 1)
		{
			kInput.pushdirection 	= (int)rcollider.direction;

			enabled					= true;
		}
		else
		{
			kInput.pushdirection = 0;

			enabled				 = false;
		}
	}
}
