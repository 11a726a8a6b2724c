using UnityEngine;

[AddComponentMenu("Platform/Pushable")]
public class PushablePlatform : Platform {
	
	
	
    public float kPlayerOffset;
	public float kPushForce = 1.0f;
	Vector3 pushDirection = Vector3.zero;
	
	RaycastCharacterController kController;
	KShooterInput kInput;
	KBotCatAnimationEvent kShooterAnimator;
	

	
	bool kLockThePlayer = false;
	
	protected override void DoStart ()
	{
		KBotCat kPlayer=FindObjectOfType(typeof(KBotCat)) as KBotCat;	
			
		if(kPlayer != null){
			kController = kPlayer.GetComponent<RaycastCharacterController>();
			kShooterAnimator = kController.GetComponentInChildren<KBotCatAnimationEvent>();
			kInput = kController.GetComponent<KShooterInput>();					
		}		
		// Starts disabled, so DoUpdate runs only after DoAction enables it for a push.
		enabled = false;
	}
	
    protected override void DoUpdate ()
   	{
	if(kInput.pushdirection !=0){
		// Positive when the box is to the right of the player.
		float distance = myTransform.position.x - kController.transform.position.x;
		if(kLockThePlayer){
			kLockThePlayer = kInput.pushpull; //stays locked if in a push direction while pushing
			
			if(distance >= kPlayerOffset)
				distance = kPlayerOffset;
			if(distance <= -kPlayerOffset)
				distance = -kPlayerOffset;
		  
       		// Keeps the box exactly kPlayerOffset from the player, on the side it was on. With
       		// offset 1, a player at x 5 and the box to the right, the box ends up at x 6.
       		myTransform.position=new Vector3(kController.transform.position.x + Mathf.Sign(distance)*kPlayerOffset,myTransform.position.y,myTransform.position.z);
			
		}else if(distance< kPlayerOffset && distance > -kPlayerOffset){
			//player is locked in and ready to move box
			kLockThePlayer = kInput.pushpull;
			// On lock-in, the player is snapped next to the box rather than the box being moved.
			if(kLockThePlayer)
				kController.transform.position=new Vector3(myTransform.position.x - Mathf.Sign(distance)*kPlayerOffset,kController.transform.position.y,kController.transform.position.z);
		}else{
			//if the box is too far away stop pushing 
			kInput.pushdirection =0;
			enabled = false;
		}
	}
   }
	
	
	public override void DoAction (RaycastCollider rcollider, RaycastCharacterController character)
	{
		// While pushpull is held, new contacts leave the push state unchanged.
		if(kInput.pushpull)// if we are pushing, ignore shooting
			return;
		if(kInput.shoot != 0)
			return;
		// A push starts only when the facing direction (-1 or 1) matches the side that was hit.
		// pushdirection stores that RC_Direction as an int.
		float playerFaceDirection = kShooterAnimator.GetDirection();
		if(((rcollider.direction == RC_Direction.LEFT) 
		  && (playerFaceDirection == -1.0f)) // face left ->box on left, push left
			||((rcollider.direction == RC_Direction.RIGHT) 
		 	&& (playerFaceDirection == 1.0f) )){// face right -> box on right, push right
			//we are facing towards the box  and on the same side as the character, can PUSH
			kInput.pushdirection = (int)rcollider.direction;
			enabled = true;
		}	
		else{
			kInput.pushdirection =0;
			enabled = false;
		}
		
	}		
}
