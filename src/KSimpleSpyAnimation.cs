/*
 * Drives the spy's animation, audio, collider shape and facing from the character controller's
 * state changes. OnStart caches the KAnimation, its transform and the controller, and subscribes
 * CharacterAnimationEvent to the controller. That handler cross-fades a clip for the new state,
 * with timing chosen by the previous state; it also plays or stops audio clip 0, triggers a
 * landing effect after a fall, and swaps collider setups. Each loop, outside the excluded states,
 * facing is set by writing the sign of x velocity or input into the animation transform's local z
 * scale.
 */
using UnityEngine;

public class KSimpleSpyAnimation : TalreLorEntityState {
	protected RaycastCharacterController kController;
	protected KAnimation kAnimation;
	
	/// <summary>
	/// Optional; when unassigned, every change to this component is skipped.
	/// </summary>
	public TalreLorEntityColliderState kColliderStateComponent;	
	
	/// <summary>
	/// When true, facing follows the controller's x velocity; when false, it follows the horizontal
	/// input.
	/// </summary>
	public bool kDirectionChangeByVelocity = true;
	/// <summary>
	/// Last direction used for facing; it is not refreshed while rolling, so the facing holds
	/// through a roll.
	/// </summary>
	protected float kDirectionOfMotion = 1;
	
	/// <summary>
	/// Transform of the animation object; its local z scale stores the facing.
	/// </summary>
	private Transform kTransform;
	private KSimpleSpyAnimationEvent kSimpleSpyAnimationEvent;
	private KAudioManager kAudioManager;
	
	[HideInInspector]
	public KDynamicCharacterStateCollider kStateColliderDetails = new KDynamicCharacterStateCollider();
	
	private float VelocityX {
		get {
			return kController.Velocity.x;
		}
	}
	
	/// <summary>
	/// Positive when moving the way the character faces, negative when moving backward; e.g.
	/// velocity -3 while facing -1 gives 1, and Mathf.Sign returns 1 for zero.
	/// </summary>
	private float DirectionOfAnimationSpeed {
		get {
			return Mathf.Sign(VelocityX) * GetDirection();
		}
	}
	
	public override void OnCreate (TalreLorEntity entity) {
		// Audio manager looked up by the "fx" key; it may be null, and every play or stop checks
		// for that.
		kAudioManager = KAudioManager.GetAudioManager("fx");
	}

	public override void OnStart (TalreLorEntity entity) {
		// The state handlers and facing code use kAnimation and kTransform directly, so they need
		// this component to have been found here.
		kAnimation = GetComponent<KAnimation>();
		if(kAnimation != null) { 
			kTransform = kAnimation.kAnimation.transform;
			RegisterAnimationEvents();
			// Zero fade time snaps straight to idle, stopping every other clip.
			kAnimation.CrossFade("idle", 0f, PlayMode.StopAll);
		}
		
		kController = GetComponent<RaycastCharacterController>();
		if(kController != null) {
			// From here on the controller calls CharacterAnimationEvent with each new state and
			// the previous one.
			kController.CharacterAnimationEvent += CharacterAnimationEvent;
		}
		
		kSimpleSpyAnimationEvent = GetComponentInChildren<KSimpleSpyAnimationEvent>();
	}
	
	public override void OnLoop (TalreLorEntity entity) {
		if(!IsExcludedDirectionState()) {			
			UpdateDirectionOfMotion(CalcuatedDirectionToMotion());
		}	
	}
	
	public override void OnEnd (TalreLorEntity entity) {		
	}
	
	/// <summary>
	/// Registers the OnFoot event name on the run clip at positions 4 and 12, matching the OnFoot
	/// method of KSimpleSpyAnimationEvent.
	/// </summary>
	public void RegisterAnimationEvents () {
		kAnimation.AddEvent("run", "OnFoot", 4);
		kAnimation.AddEvent("run", "OnFoot", 12);
	}
	
	public void CharacterAnimationEvent (CharacterState state, CharacterState previousState) {
		// DOUBLE_JUMPING reuses OnJump; states without a case, such as climbing or rope states,
		// start no new clip here.
		switch(state) {
			case CharacterState.IDLE:
				OnIdle(previousState);
				break;
			case CharacterState.DUCKING:
				OnDuck(previousState);
				break;
			case CharacterState.SLIDING:
				OnSlide(previousState);
				break;
			case CharacterState.WALKING:
				OnWalk(previousState);
				break;
			case CharacterState.RUNNING:
				OnRun(previousState);
				break;
			case CharacterState.ROLLING:
				OnRoll(previousState);
				break;
			case CharacterState.JUMPING:
				OnJump(previousState);
				break;
			case CharacterState.FALLING:
				OnFall(previousState);
				break;
			case CharacterState.DOUBLE_JUMPING:
				OnJump(previousState);
				break;
			case CharacterState.WALL_JUMPING:
				OnWallJump(previousState);
				break;
			case CharacterState.WALL_SLIDING:
				OnWallSlide(previousState);
				break;
		}
		
		// Audio clip 0 is played whenever the new state is walking or running, and stopped on
		// every other state.
		if(state == CharacterState.RUNNING || 
		   state == CharacterState.WALKING) { 
			if(kAudioManager != null)  {
				kAudioManager.Play2D(0);
			}
		}
		else if(kAudioManager != null) {
			kAudioManager.Stop(0);
		}
		
		// A fall ending in idle, sliding, walking or running plays clip 1 and spawns the landing
		// effect; both are skipped when the event child is missing.
		if(previousState == CharacterState.FALLING) { 
			if(state == CharacterState.IDLE || 
			   state == CharacterState.SLIDING ||
			   state == CharacterState.WALKING || 
			   state == CharacterState.RUNNING) {
				if(kSimpleSpyAnimationEvent != null) {
					if(kAudioManager != null) {
						kAudioManager.Play2D(1);
					}
					kSimpleSpyAnimationEvent.OnLand();
				}
			}
		}
		
		//Apply The Changes to collider
		if(state == CharacterState.DUCKING || state == CharacterState.ROLLING) {
			// Ducking and rolling both use the crouch shape and the Roll pose; wall sliding
			// updates only the optional component and leaves kStateColliderDetails as it was.
			kStateColliderDetails.Apply(kController, KEnumCharacterColliderState.CROUCH);
			if(kColliderStateComponent) {
				kColliderStateComponent.Apply(KEnumGameEntityColliderState.Roll);
			}
		}
		else if(state == CharacterState.WALL_SLIDING) { 
			if(kColliderStateComponent) {
				kColliderStateComponent.Apply(KEnumGameEntityColliderState.WallSlide);
			}
		}
		else {
			// Every other state, including jumping and climbing, restores both default colliders.
			kStateColliderDetails.ApplyDefault(kController);
			if(kColliderStateComponent) { 
				kColliderStateComponent.ApplyDefault();
			}
		}
	}
	
	/// <summary>
	/// Fade time depends on the previous state: 0.5 s from walking, running or sliding, 0.01 from
	/// ducking, rolling or wall sliding, 0.05 from falling and 0.02 from airborne; e.g. RUNNING to
	/// IDLE fades over 0.5. Any other previous state, such as JUMPING, starts no cross-fade.
	/// </summary>
	protected void OnIdle(CharacterState previousState) { 
		float delay = 0f;
		switch(previousState) { 
			case CharacterState.WALKING:
			case CharacterState.RUNNING:
			case CharacterState.SLIDING:
				delay = 0.5f;
				kAnimation.CrossFade("idle", delay, PlayMode.StopAll);
				break;
			case CharacterState.DUCKING:
			case CharacterState.ROLLING:
				delay = 0.01f;
				kAnimation.CrossFade("idle", delay, PlayMode.StopAll);
				break;
			case CharacterState.WALL_SLIDING:
				delay = 0.01f;
				kAnimation.CrossFade("idle", delay, PlayMode.StopAll);
				break;
			case CharacterState.FALLING:
				delay = 0.05f;
				kAnimation.CrossFade("idle", delay, PlayMode.StopAll);
				break;			
			case CharacterState.AIRBORNE:
				delay = 0.02f;
				kAnimation.CrossFade("idle", delay, PlayMode.StopAll);
				break;				
		}
	}
	
	protected void OnDuck(CharacterState previousState) {
		// A fixed 0.05 s fade into the duck clip, whatever the previous state.
		float delay = 0.05f;
		kAnimation.CrossFade("duck", delay, PlayMode.StopAll);
	}
	
	protected void OnSlide(CharacterState previousState) {
		// Sliding shows the idle clip: from the air it fades over 0.1 s, otherwise OnIdle picks
		// the timing, so from DUCKING it fades over 0.01 and from IDLE nothing starts.
		if(previousState == CharacterState.AIRBORNE) {
			float delay = 0.1f;
			kAnimation.CrossFade("idle", delay, PlayMode.StopAll);		
		}
		else {
			OnIdle(previousState);
		}
	}
	
	/// <summary>
	/// Walking and running both snap to the run clip with no fade, whatever the previous state.
	/// </summary>
	protected void OnWalk(CharacterState previousState) { 
		float delay = 0f;
		if(previousState == CharacterState.IDLE || 
			previousState == CharacterState.SLIDING) {
			kAnimation.CrossFade("run", delay, PlayMode.StopAll);
		}
		else {
			kAnimation.CrossFade("run", delay, PlayMode.StopAll);
		}
	}
	
	protected void OnRun(CharacterState previousState) { 
		OnWalk(previousState);
	}
	
	protected void OnRoll(CharacterState previousState) {
		float delay = 0f;
		kAnimation.CrossFade("roll", delay, PlayMode.StopAll);
	}
	
	/// <summary>
	/// From rolling or ducking every clip is stopped; otherwise only clips on the jump clip's layer
	/// are replaced, so clips on other layers keep playing.
	/// </summary>
	protected void OnJump(CharacterState previousState) { 
		if(previousState == CharacterState.FALLING) {
			kAnimation.CrossFade("jump", 0f, PlayMode.StopSameLayer);
		}
		else if(previousState == CharacterState.ROLLING 
			|| previousState == CharacterState.DUCKING) {
			kAnimation.CrossFade("jump", 0f, PlayMode.StopAll);
		}
		else {
			kAnimation.CrossFade("jump", 0f, PlayMode.StopSameLayer);	
		}
	}
	
	/// <summary>
	/// From walking or running the fall clip blends in over 0.1 s on its own layer; from wall
	/// jumping, wall sliding or airborne it blends over 0.1 s and stops every clip; from any other
	/// state, such as JUMPING, the jump clip snaps in instead.
	/// </summary>
	protected void OnFall(CharacterState previousState) {
		float delay = 0f;
		if(previousState == CharacterState.RUNNING 
			|| previousState == CharacterState.WALKING) {
			delay = 0.1f;
			kAnimation.CrossFade("fall", delay, PlayMode.StopSameLayer);
		}
		else if(previousState == CharacterState.WALL_JUMPING
				|| previousState == CharacterState.WALL_SLIDING
				|| previousState == CharacterState.AIRBORNE) {
			delay = 0.1f;
			kAnimation.CrossFade("fall", delay, PlayMode.StopAll);
		}
		else {
			delay = 0f;
			kAnimation.CrossFade("jump", delay, PlayMode.StopSameLayer);
		}
	}
	
	protected void OnWallSlide(CharacterState previousState) {
		float delay = 0.15f;
		kAnimation.CrossFade("wallhold", delay, PlayMode.StopSameLayer);
		// Faces away from the wall jump direction; e.g. a wallJumpDirection of 1 sets the z scale
		// to -1.
		ChangeDirection(-1f*kController.walldetails.wallJumpDirection);
	}
	
	protected void OnWallJump(CharacterState previousState) {
		float delay = 0f;
		kAnimation.CrossFade("jump", delay, PlayMode.StopAll);
		// Faces along the wall jump direction, the opposite of the wall slide facing.
		ChangeDirection(kController.walldetails.wallJumpDirection);
	}
	
	/// <summary>
	/// True while the controller is wall sliding or wall jumping, or cannot go airborne; OnLoop
	/// then leaves the facing as the wall handlers set it.
	/// </summary>
	private bool IsExcludedDirectionState() {
		if(kController.State == CharacterState.WALL_SLIDING || 
			kController.State == CharacterState.WALL_JUMPING ||
			kController.walldetails.isWallJumping || 
			!kController.jump.canAirBorne) {
			return true;
		}
		
		return false;
	}
	
	#region Character Transform
	/// <summary>
	/// Returns the stored direction, refreshed from velocity or input unless rolling; only its sign
	/// is used later, so 2.4 and 0.1 both set the facing to +1.
	/// </summary>
	private float CalcuatedDirectionToMotion() {
		if(!kController.movement.isRolling) {
			kDirectionOfMotion = kDirectionChangeByVelocity ? VelocityX : kController.characterInput.x;
		}
	
		return kDirectionOfMotion;
	}
	
	/// <summary>
	/// Zero leaves the facing unchanged, so coming to a stop keeps the last direction.
	/// </summary>
	private void UpdateDirectionOfMotion(float velocity) {
		if(velocity > 0) {
			ChangeDirection(1f);	
		}
		else if(velocity < 0) { 
			ChangeDirection(-1f);
		}
	}
	
	/// <summary>
	/// Writes the direction into the local z scale, assigning the transform only when the value
	/// differs; zero changes nothing and returns false.
	/// </summary>
	private bool ChangeDirection(float direction = 1f) {
		if(direction == 0) { 
			return false;
		}
		
		Vector3 scale = kTransform.localScale;
		if(scale.z != direction) { 
			scale.z = direction;
			kTransform.localScale = scale;
		}
		
		return true;
	}
	
	public float GetDirection() {
		return kTransform.localScale.z;
	}
	#endregion
}
