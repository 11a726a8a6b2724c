/*
 * Drives a character's animation, facing and collider shape from events. OnCreate subscribes to
 * the RaycastCharacterController's movement-state events, the KShooterInput's user-state and
 * direction events, and the KDynamicCharacterStateCollider's change event. Each event dispatches
 * to a handler that cross-fades clips on the KAnimation and applies collider states. OnLoop runs
 * each tick to turn the model toward its motion, fire the active gun and set the shoot clip's
 * time. LateUpdate copies the controller's tilt onto the model. Facing is held only as the model's
 * local Y rotation, 90 for right and 270 for left, and read back by GetDirection.
 */
using UnityEngine;

public class KBotCatAnimationEvent : TalreLorEntityState
{ 
    #region -public variables-

    public KBotCat kPlayer;

	/// <summary>
	/// Clip time used for the shoot pose when the clamped shoot value is exactly 0.5; see OnLoop.
	/// </summary>
	public float kShootTimeForAllShoot;
	
	public float kShootTimeForCrouchAllShoot;
    #endregion

    #region -editor only variables-

    [HideInInspector]
    public float kDirectionOfMotion = 1f;

    [HideInInspector]
    public float kDirectionOfMotionAfterShoot = 1f;
    
    [HideInInspector]
    public float kShootAngleFactor;
    
    [HideInInspector]
    public KAnimation kAnimation;
    
    [HideInInspector]
    public KShooterGun kShooterGun;
	
    [HideInInspector]
	public RaycastCharacterController controller;

    [HideInInspector]
    public KDynamicCharacterStateCollider kStateColliderDetails = new KDynamicCharacterStateCollider();
    #endregion
    #region -private variables-
    KShooterInput input;

    private Transform kTransform;

    private float kShootAnimationLength;

    private float kCrouchShootAnimationLength;

    private Transform kControllerTransform;

    /// <summary>
    /// Controller tilt rounded to 0.1 degree, written by LateUpdate.
    /// </summary>
    private float kLastAngleOfTilt;

    /// <summary>
    /// State the controller left on its latest transition; CalcuatedDirectionToMotion checks it for
    /// wall states.
    /// </summary>
    private CharacterState kPreviousState = CharacterState.NONE;

    /// <summary>
    /// Facing held when a wall slide or wall jump began while shooting. It is restored afterwards,
    /// so the kept facing survives the forced turn away from the wall.
    /// </summary>
    private float kDirectionBeforeWallAction = 1f;

    private AnimationState kShootAnimationState;

    private AnimationState kCrouchShootAnimationState;

    private AnimationState kCrouchRollAnimationState;
    #endregion
    #region -public methods-
    /// <summary>
    /// Order matters: components are fetched before controller.transform is read, and animation
    /// states are looked up last. The controller's characterInput must be a KShooterInput, because
    /// the cast result is used without a check.
    /// </summary>
    public override void OnCreate (TalreLorEntity entity)
	{
		kTransform = transform;  

		InitComponents();

        kControllerTransform = controller.transform;

        // Starts facing right, which GetDirection reads as 1.
        kTransform.localRotation = Quaternion.Euler(0, 90, 0);
		
		controller.CharacterAnimationEvent += new RaycastCharacterController.CharacterControllerEventDelegate(CharacterControllerEvent);
		input = controller.characterInput as KShooterInput;
        input.UserStateEvent += new KShooterInput.UserStateEventDelegate(UserStateEvent);
        input.kChangeInDirectionOfMotion += new KShooterInput.ChangeInDirectionOfMotionDelegate(OnChangeInDirectionOfMotion);

        kStateColliderDetails.kControllerStateColliderEvent += new KDynamicCharacterStateCollider.ControllerStateColliderDelegate(OnControllerStateColliderEvent);
        // Equips the first gun in the KShooterGun list, so the list needs at least one entry here.
        kShooterGun.ChangeGun(0);

        AnimationStateInitialization();
        RegisterAnimationEvents();
	}

    private void InitComponents()
    {
        kAnimation = kPlayer.GetComponent<KAnimation>();

        kShooterGun = GetComponent<KShooterGun>();

        controller = kPlayer.GetComponent<RaycastCharacterController>();
    }

    private void AnimationStateInitialization()
    {
        kShootAnimationLength = kAnimation.GetLength("allshoot");

        kShootAnimationState = kAnimation.GetState("allshoot");
        
        kCrouchShootAnimationLength = kAnimation.GetLength("crouchallshoot");

        kCrouchShootAnimationState = kAnimation.GetState("crouchallshoot");

        kCrouchRollAnimationState = kAnimation.GetState("crouchroll");
    }
    
    public void RegisterAnimationEvents()
    {
        // The walljump clip calls OnWallJumpEnd, which hands control back to the controller;
        // OnWallJump also schedules a timed fallback.
        kAnimation.AddEvent("walljump", "OnWallJumpEnd", 2, 33 * 10);
    }
  
	
	public override void OnStart (TalreLorEntity entity)
	{
	
	}
        
    public override void OnLoop (TalreLorEntity entity)
    {
        // While sliding on or jumping from a wall, facing is left to OnWallSlide and OnWallJump.
        if (!IsExcludedDirectionState())
        {
            UpdateDirectionOfMotion(CalcuatedDirectionToMotion());

            //-reduce crouchroll speed on the basis direction of motion-
            if (input.kUserState == KEnumShooterAnimationState.CROUCH_ROLL)
            {
                // DirectionOfAnimationSpeed is 1 when moving the way the model faces and -1 when
                // moving backwards, so a shooting roll toward the rear plays in reverse. Without
                // shooting the speed goes back to 1.
                if (VelocityX != 0f && kCrouchRollAnimationState.speed != DirectionOfAnimationSpeed)
                {
                    kCrouchRollAnimationState.speed = input.shoot != 0 ? DirectionOfAnimationSpeed : 1f;
                }
            }
        }
        
        //-set z axis of the gun as per the direction of the shoot-
        kShooterGun.SetDepthAsPerDirection(GetDirection(), 0.1f);
        
        //-shoot effect-
        if(input.shoot != 0 && IsVaildShootState() && !kCrouchRollAnimationState.enabled)
        {
            // Against a wall, the gun fires only when the facing matches wallJumpDirection.
            if(!controller.walldetails.isCollideWithWall || controller.walldetails.wallJumpDirection == GetDirection())
            {
                kShooterGun.Shoot(GetDirection());
                
                // Adds 0.5 to shootvalue and clamps to 0..1. For example, -0.2 gives 0.3, placing
                // the shoot clip at 30 percent of its length. Exactly 0.5 uses the configured time
                // instead of the midpoint.
                float value = input.shootvalue + 0.5f;
                
                if(value >= 1f) value = 1f;

                if (value <= 0f) value = 0f;
                
                if(input.crouch) kCrouchShootAnimationState.time = (value == 0.5f) ? kShootTimeForCrouchAllShoot : Mathf.Lerp(0f, kCrouchShootAnimationLength, value);
                
                else kShootAnimationState.time = (value == 0.5f) ? kShootTimeForAllShoot : Mathf.Lerp(0f, kShootAnimationLength, value);
            }
        }
        
    }
    public override void OnEnd (TalreLorEntity entity)
	{
	
	}

    public void OnControllerStateColliderEvent(KEnumCharacterColliderState state)
    {
        kPlayer.OnControllerStateColliderEvent(state);
    }
    
    /// <summary>
    /// While shooting, direction input is ignored and the current facing is kept, so the character
    /// can move backwards while firing.
    /// </summary>
    public void OnChangeInDirectionOfMotion(int direction)
    {
        if(input.shoot == 0)
        {
            kDirectionOfMotion = direction;
            
        } else kDirectionOfMotion = GetDirection();
    }
    
    
    public void UserStateEvent(KEnumShooterAnimationState state, KEnumShooterAnimationState previousState)
	{
		// User states not listed here are ignored.
		switch(state)
		{
            case KEnumShooterAnimationState.NORMAL:
                OnNormalState(previousState);
                break;
            case KEnumShooterAnimationState.CROUCH:
                OnCrouch(previousState);
                break;
            case KEnumShooterAnimationState.CROUCH_ROLL:
                OnCrouchRoll(previousState);
                break;
            case KEnumShooterAnimationState.SHOOT_IDEL:
            case KEnumShooterAnimationState.SHOOT_RUN:
            case KEnumShooterAnimationState.SHOOT_INAIR:
            case KEnumShooterAnimationState.SHOOT_CROUCH:
            case KEnumShooterAnimationState.SHOOT_CROUCH_WALK:
                OnShoot(state, previousState);
                break;
            case KEnumShooterAnimationState.PUSH_IDLE:
            case KEnumShooterAnimationState.PUSH:
            case KEnumShooterAnimationState.PULL:
                OnPushPull(state, previousState);
                break;
		}
	}
	
	public void CharacterControllerEvent(CharacterState state, CharacterState previousState)
	{
        // Stored before dispatch, so CalcuatedDirectionToMotion sees the transition even for
        // states that have no handler.
        kPreviousState = previousState;

        switch (state)
        {
            case CharacterState.IDLE:
                OnIdle(previousState);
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
            case CharacterState.JUMPING:
                OnJump(previousState);
                break;
            case CharacterState.FALLING:
                OnFall(previousState);
                break;
            // Double jumps reuse the single-jump handler.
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
    }

    public void OnNormalState(KEnumShooterAnimationState previousState)
    {
        float blendTime = 0.2f;

        // Layer 3 is stopped whenever a shoot state is left, and layer 2 whenever a crouch state
        // is left. OnShoot, OnCrouch and OnCrouchRoll follow the same convention.
        if (IsShoot(previousState))
        {
            kAnimation.Stop(3);
            
            kAnimation.SetSpeed("run", 1f);
        }

        if (IsCrouch(previousState))
        {
            SetDefaultCollider();
            kAnimation.Stop(2);
            kAnimation.SetSpeed("run", input.shoot != 0 ? DirectionOfAnimationSpeed : 1f);
        }

        // In the air no clip is started here; OnJump and OnFall start those from controller
        // events.
        if (IsGrounded())
        {
            if (VelocityX == 0f)
            {
                kAnimation.CrossFade("idle01", blendTime, PlayMode.StopSameLayer);
            }
            else
            {
                kAnimation.CrossFade("run", blendTime, PlayMode.StopSameLayer);
            }
        }
    }

    public void OnShootStart(string name)
    {
        // Sets the named clip's speed to the active gun's rate of fire, which is 1 when the active
        // slot is empty.
        kAnimation.SetSpeed(name, kShooterGun.GetRateOfFire());
    }

    public void OnPushPull(KEnumShooterAnimationState state, KEnumShooterAnimationState previousState)
    {
        float blendTime = 0f;

        switch (state)
        {
            case KEnumShooterAnimationState.PUSH_IDLE:
                // Entering from any non-push state plays pushstart once and queues pushidle after
                // it. Moving between push states cross-fades directly over 0.2 s.
                if (IsFirstPush(previousState))
                {
                    kAnimation.CrossFade("pushstart", blendTime, PlayMode.StopSameLayer);

                    kAnimation.CrossFadeQueued("pushidle", blendTime, QueueMode.CompleteOthers);
                }
                else kAnimation.CrossFade("pushidle", blendTime = 0.2f, PlayMode.StopAll);
                break;
            case KEnumShooterAnimationState.PUSH:

                kAnimation.CrossFade("push", blendTime = 0.2f, PlayMode.StopAll); 

                break;
            case KEnumShooterAnimationState.PULL:

                kAnimation.CrossFade("pull", blendTime = 0.2f, PlayMode.StopAll); 
                break;

        }
    }

    public void OnShoot(KEnumShooterAnimationState state, KEnumShooterAnimationState previousState)
    {
        float blendTime = 0f;

        switch (state)
        {
            case KEnumShooterAnimationState.SHOOT_IDEL:
            case KEnumShooterAnimationState.SHOOT_INAIR:
                
                blendTime = 0f;

                // When leaving a crouch, a standing shot puts idle01 back first. The crouch layer
                // is then stopped and the standing collider restored before the shoot clip starts.
                if (IsCrouch(previousState))
                {
                    if (state == KEnumShooterAnimationState.SHOOT_IDEL)
                    {
                        kAnimation.CrossFade("idle01", blendTime, PlayMode.StopSameLayer);
                    }
                    
                    kAnimation.Stop(2);

                    SetDefaultCollider();

                }
               
                kAnimation.CrossFade("allshoot", blendTime, PlayMode.StopAll); 
                
                break;
                
            case KEnumShooterAnimationState.SHOOT_RUN:
                
                blendTime = 0f;  

                // Run plays backwards when moving opposite to the facing while shooting.
                kAnimation.SetSpeed("run", input.shoot != 0 ? DirectionOfAnimationSpeed : 1f);
                
                kAnimation.CrossFade("run", blendTime, PlayMode.StopSameLayer);
                 
                if (IsCrouch(previousState))
                {
                    SetDefaultCollider();

                    kAnimation.Stop(2);
                }
                   
                kAnimation.CrossFade("allshoot", blendTime, PlayMode.StopAll);  
                
                break;
                
            case KEnumShooterAnimationState.SHOOT_CROUCH:
                
                blendTime = 0f;  

                // Entering from a non-crouch state plays crouchstart before crouchidle; from
                // another crouch state the idle starts at once.
                if (IsFirstCrouch(previousState))
                {
                    kAnimation.CrossFade("crouchstart", blendTime, PlayMode.StopSameLayer);

                    kAnimation.CrossFadeQueued("crouchidle", blendTime, QueueMode.CompleteOthers);

                }
                else kAnimation.CrossFade("crouchidle", blendTime, PlayMode.StopAll);

                kAnimation.CrossFade("crouchallshoot", blendTime, PlayMode.StopAll);
			
				// to make sure after we reach crouch state it will remain in crouch, even user press crouch key more than once
				if(kStateColliderDetails.GetState() != KEnumCharacterColliderState.CROUCH)
                {
					kStateColliderDetails.Apply(controller, KEnumCharacterColliderState.CROUCH);
				}
                break;
            case KEnumShooterAnimationState.SHOOT_CROUCH_WALK:
                
                blendTime = 0f;  

                // crouchstart plays only when the crouch begins from standing still; when already
                // moving, the walk starts at once.
                if (IsFirstCrouch(previousState) && controller.Velocity.x == 0)
                {
                    kAnimation.CrossFade("crouchstart", blendTime, PlayMode.StopSameLayer);
                    kAnimation.CrossFadeQueued("crouchwalk", blendTime, QueueMode.CompleteOthers);
                }
                else kAnimation.CrossFade("crouchwalk", blendTime, PlayMode.StopAll);

                kAnimation.CrossFade("crouchallshoot", blendTime, PlayMode.StopAll);
			
				// to make sure after we reach crouch state it will remain in crouch, even user press crouch key more than once
				if(kStateColliderDetails.GetState() != KEnumCharacterColliderState.CROUCH)
                {
					kStateColliderDetails.Apply(controller, KEnumCharacterColliderState.CROUCH);
				}
                break;

        }
    }

   public void OnCrouch(KEnumShooterAnimationState previousState)
   { 
        float blendTime = 0f;


        // to make sure after we reach crouch state it will remain in crouch, even user press crouch key more than once
        if (kStateColliderDetails.GetState() != KEnumCharacterColliderState.CROUCH)
        {
            kStateColliderDetails.Apply(controller, KEnumCharacterColliderState.CROUCH);
        }

        if (IsShoot(previousState))
        {
            kAnimation.Stop(3);
        }

        if (IsFirstCrouch(previousState))
        {
            kAnimation.CrossFade("crouchstart", blendTime, PlayMode.StopSameLayer);
            
            kAnimation.CrossFadeQueued("crouchidle", blendTime, QueueMode.CompleteOthers);

        } else kAnimation.CrossFade("crouchidle", blendTime, PlayMode.StopAll);
 
    }
    public void OnCrouchWalk(KEnumShooterAnimationState previousState)
   {
        float blendTime = 0f;

        // Freezes user-state updates. OnRunShootlEnd and OnCrouchRollEnd set the flag back to
        // true.
        input.kEnableStateUpdate = false;

        // to make sure after we reach crouch state it will remain in crouch, even user press crouch key more than once
		if(kStateColliderDetails.GetState() != KEnumCharacterColliderState.CROUCH)
		{
			kStateColliderDetails.Apply(controller, KEnumCharacterColliderState.CROUCH);
		}

        if (IsShoot(previousState))
        {
            kAnimation.Stop(3);
        }

        kCrouchRollAnimationState.speed = input.shoot != 0 ? DirectionOfAnimationSpeed : 1f;

        // Coming from a stationary crouch stops only the same layer; from any other state every
        // clip is stopped.
        if (IsFirstCrouchRoll(previousState))
        {
            kAnimation.CrossFade("crouchwalk", blendTime, PlayMode.StopSameLayer);
            
        }
        else kAnimation.CrossFade("crouchwalk", blendTime, PlayMode.StopAll);
    }
    public void OnCrouchRoll(KEnumShooterAnimationState previousState)
   {
        float blendTime = 0f;

        // User-state changes stay frozen for the roll; the Invoke below unfreezes them 0.5 s
        // later.
        input.kEnableStateUpdate = false;

        // to make sure after we reach crouch state it will remain in crouch, even user press crouch key more than once
		if(kStateColliderDetails.GetState() != KEnumCharacterColliderState.CROUCH)
		{
            kStateColliderDetails.Apply(controller, KEnumCharacterColliderState.CROUCH);
		}

        if (IsShoot(previousState))
        {
            kAnimation.Stop(3);
        }

        kCrouchRollAnimationState.speed = input.shoot != 0 ? DirectionOfAnimationSpeed : 1f;

        if (IsFirstCrouchRoll(previousState))
        {
            kAnimation.CrossFade("crouchroll", blendTime, PlayMode.StopSameLayer);

        }
        else kAnimation.CrossFade("crouchroll", blendTime, PlayMode.StopAll);

        // Invoke finds the method by name, so renaming OnCrouchRollEnd breaks this without a
        // compile error.
        Invoke("OnCrouchRollEnd", 0.5f);
    }

    public void OnRunShootlEnd()
    {
        input.kEnableStateUpdate = true;
    }

    public void OnCrouchRollEnd()
    {
        input.kEnableStateUpdate = true;
    }

    //use for to play a reset animation requirement
    private bool IsFirstCrouch(KEnumShooterAnimationState state)
    {
        // True when the previous state is none of the four crouch states, which is when the
        // crouch-start clip is needed.
        if(state != KEnumShooterAnimationState.CROUCH && state != KEnumShooterAnimationState.CROUCH_ROLL &&
            state != KEnumShooterAnimationState.SHOOT_CROUCH && state != KEnumShooterAnimationState.SHOOT_CROUCH_WALK)
        return true;

        else return false;

    }
    
    //use for to play a reset animation requirement
    private bool IsCrouch(KEnumShooterAnimationState state)
    {
        if(state == KEnumShooterAnimationState.CROUCH || state == KEnumShooterAnimationState.CROUCH_ROLL
            ||  state == KEnumShooterAnimationState.SHOOT_CROUCH || state == KEnumShooterAnimationState.SHOOT_CROUCH_WALK)
        return true;

        else return false;

    }
    //use for to play a reset animation requirement
    private bool IsFirstPush(KEnumShooterAnimationState state)
    {
        if (state != KEnumShooterAnimationState.PUSH_IDLE && state != KEnumShooterAnimationState.PUSH && state != KEnumShooterAnimationState.PULL)
            return true;

        else return false;

    }
    //use for to play a reset animation requirement
    private bool IsFirstCrouchRoll(KEnumShooterAnimationState state)
    {
        // True only for the two stationary crouch states, so a roll started from crouch walking or
        // from another roll counts as a repeat.
        if(state == KEnumShooterAnimationState.CROUCH || state == KEnumShooterAnimationState.SHOOT_CROUCH)
        return true;

        else return false;

    }

    private bool IsGrounded()
    {
        // Unity's bool conversion also treats a destroyed controller as absent. Only the four
        // ground states count; jumping, falling and wall states return false.
        if ((bool)controller)
        {
            if ((controller.State == CharacterState.RUNNING || controller.State == CharacterState.WALKING || controller.State == CharacterState.SLIDING || controller.State == CharacterState.IDLE))
                return true;
        }
        return false;
    }
    
    private bool IsShootRun(KEnumShooterAnimationState state)
    {
        switch(state)
        {
            case KEnumShooterAnimationState.SHOOT_RUN:
            return true;
        }
        
        return false;
    }
    
    private bool IsShoot(KEnumShooterAnimationState state)
    {
        switch(state)
        {
            case KEnumShooterAnimationState.SHOOT_IDEL:
            case KEnumShooterAnimationState.SHOOT_INAIR:
            case KEnumShooterAnimationState.SHOOT_RUN:
            case KEnumShooterAnimationState.SHOOT_CROUCH:
            case KEnumShooterAnimationState.SHOOT_CROUCH_WALK:
            return true;
        }

        return false;
    }

    /// <summary>
    /// shoot is valid when we want to shooter mode is enabled if we are not in shoot mode then it is a invalid state
    /// </summary>
    /// <returns>true only when when we want to shoot,if not means invalid state</returns>
    public bool IsVaildShootState()
    {
        return IsShoot(input.kUserState);
    }


    public void OnIdle(CharacterState previousState)
    {
        // Crouch and push/pull keep their own clips, so a return to IDLE leaves them alone.
        if (input.crouch || input.pushpull) return;

        SetDefaultCollider();


        float blendTime = 0f;

        // Blends 0.5 s from ground movement and 0.05 s after a wall slide or a fall. Any other
        // previous state, such as a jump, gets no blend.
        if (previousState == CharacterState.SLIDING || previousState == CharacterState.RUNNING || previousState == CharacterState.WALKING)
        {
            blendTime = 0.5f;
        }
        else if (previousState == CharacterState.WALL_SLIDING)
        {
            blendTime = 0.05f;
        }
        else if (previousState == CharacterState.FALLING)
        {
            blendTime = 0.05f;
        }

        if (input.shoot == 0)
        {
            kAnimation.CrossFade("idle01", blendTime, PlayMode.StopSameLayer);
        }
        else
        {
            kAnimation.CrossFade("idle01", blendTime, PlayMode.StopSameLayer);
            blendTime = 0f;
            kAnimation.CrossFade("allshoot", blendTime, PlayMode.StopAll);
        }
    }
	public void OnSlide(CharacterState previousState)
	{
        OnIdle(previousState);

	}
	
	public void OnWalk(CharacterState previousState)
	{

        // Crouching, shooting and push/pull are animated by the UserStateEvent handlers instead.
        if (input.crouch || input.shoot != 0 || input.pushpull) return;

        SetDefaultCollider();

        float blendTime = 0f;

        if (previousState == CharacterState.IDLE || previousState == CharacterState.SLIDING)
        {
            kAnimation.CrossFade("run", blendTime, PlayMode.StopAll);
        }
        else
        {
            kAnimation.CrossFade("run", blendTime, PlayMode.StopSameLayer);
        }
        
		kAnimation.SetSpeed("run", input.shoot != 0 ? DirectionOfAnimationSpeed : 1f);

        if (input.shoot != 0)
        {

            blendTime = 0f;

            kAnimation.CrossFade("allshoot", blendTime, PlayMode.StopAll);
        }

    }

	public void OnRun(CharacterState previousState)
	{
        OnWalk(previousState);
        
    }

	public void OnJump(CharacterState previousState)
	{
        // Leaving the ground cancels any crouch.
        input.SetCrouch(false);

        if (previousState == CharacterState.FALLING)
        {
            kAnimation.CrossFade("jump", 0f, PlayMode.StopAll);
        }
        else
        {
            kAnimation.CrossFade("jump", 0f, PlayMode.StopAll);
        }

    }

	public void OnFall(CharacterState previousState)
	{
        // Read before SetCrouch clears it, so a fall that began crouched uses StopSameLayer
        // instead of StopAll.
        bool crouch   = input.crouch;

        input.SetCrouch(false);

        // After a wall slide, the wall collider is kept while falling.
        if (previousState != CharacterState.WALL_SLIDING)
        {
            SetDefaultCollider();
        }

        if (previousState == CharacterState.RUNNING)
        {
            // With shoot exactly 1 the fall clip starts at once; otherwise it blends over 0.5 s.
            float blendTime = input.shoot == 1 ? 0f : 0.5f;
            kAnimation.CrossFade("fall", blendTime, crouch ? PlayMode.StopSameLayer : PlayMode.StopAll);
        }
        else if (previousState == CharacterState.WALL_JUMPING || previousState == CharacterState.AIRBORNE)
        {
            float blendTime = input.shoot == 1 ? 0f : 0.5f;
            kAnimation.CrossFade("fall", blendTime, crouch ? PlayMode.StopSameLayer : PlayMode.StopAll);
        }
        else
        {
            // Other previous states, such as a jump, play the jump clip with no blend.
            float blendTime = input.shoot == 1 ? 0f : 0f;
            kAnimation.CrossFade("jump", blendTime, crouch ? PlayMode.StopSameLayer : PlayMode.StopAll);
        }

    }

	public void OnWallSlide(CharacterState previousState)
	{
        input.SetCrouch(false);

        kAnimation.CrossFade("wallslide",0f, PlayMode.StopAll);
  
        // Saves the kept shooting facing so it can be restored once the wall action ends.
        if(input.shoot != 0) kDirectionBeforeWallAction = kDirectionOfMotion;

        SetWallCollider(controller.walldetails.wallJumpDirection);
        // Turns the model opposite to wallJumpDirection.
        ChangeDirection(-1f * controller.walldetails.wallJumpDirection);
    }

    public void OnWallJump(CharacterState previousState)
    {
        input.SetCrouch(false);

        float blendTime = 0f;

        kAnimation.CrossFade("walljump", blendTime, PlayMode.StopAll);
      
        if (input.shoot != 0) kDirectionBeforeWallAction = kDirectionOfMotion;
        
        ChangeDirection(-1f * controller.walldetails.wallJumpDirection);
			
		// The controller stays off until the walljump clip's OnWallJumpEnd event fires, or until
		// the clip's length has passed if another clip cuts it short.
		controller.controllerActive = false;
		// Cancelling first stops a restore left over from an earlier wall jump from re-enabling
		// the controller partway through this one.
		CancelInvoke("RestoreControllerAfterWallJump");
		Invoke("RestoreControllerAfterWallJump", kAnimation.GetLength("walljump"));
    }

    public void OnWallJumpEnd(CharacterState previousState)
    {
        float blendTime = 0f;

        kAnimation.CrossFade("fall", blendTime, PlayMode.StopAll);
        
        // The fallback Invoke may still fire later; it only sets the same flag again.
        controller.controllerActive = true;
    }
    #endregion

    #region -private methods-
    private void RestoreControllerAfterWallJump()
    {
        controller.controllerActive = true;
    }

    /// <summary>
    /// Runs after the controller has moved this frame. The controller's Z roll is copied to the
    /// model's local X and flipped by facing: facing left with a 10 degree roll gives x = -10.
    /// </summary>
    void LateUpdate()
    {
        float angles   = Mathf.Round(kControllerTransform.eulerAngles.z * 10f) / 10f;
        
        Vector3 rotate = kTransform.localEulerAngles;
        rotate.x = GetDirection() * kControllerTransform.eulerAngles.z;
        rotate.z = 0f;
        kLastAngleOfTilt = angles;
        kTransform.localEulerAngles = rotate;
    }
    
    private float CalcuatedDirectionToMotion()
    {
        // While shooting, the stored direction is kept, unless the last transition left a wall
        // state; then the pre-wall facing returns. Otherwise the sign of the velocity drives
        // facing, except during push/pull, which keeps the current facing.
        if (input.shoot != 0)
        {
            //make smoothing as per our requirement in while foating in air with direction change
            if (kPreviousState == CharacterState.WALL_SLIDING || kPreviousState == CharacterState.WALL_JUMPING)
            {
                kDirectionOfMotion = kDirectionBeforeWallAction;
            }
        }
        else
        {
            kDirectionOfMotion = VelocityX;

            if (input.pushpull)
            {
                kDirectionOfMotion = GetDirection();
            }
        }
        
        return kDirectionOfMotion;
    }
    
    private bool IsExcludedDirectionState()
    {
        switch (controller.State)
        {
            case CharacterState.WALL_SLIDING:
            case CharacterState.WALL_JUMPING:
            return true;
        }
        
        return false;
    }

    private void SetDefaultCollider()
    {
        // if character is awake it has different collider then in crouch state
        if(kStateColliderDetails.GetState() != KEnumCharacterColliderState.DEAFULT)
        {
            kStateColliderDetails.Apply(controller, KEnumCharacterColliderState.DEAFULT);
        }
    }

    private void SetWallCollider(float walldirection)
    {
        if(walldirection == 1f)
        {
            if (kStateColliderDetails.GetState() != KEnumCharacterColliderState.WALL_SIDE_RIGHT)
            {
                kStateColliderDetails.Apply(controller, KEnumCharacterColliderState.WALL_SIDE_RIGHT);
            }
            
        }
        else if(walldirection == -1f)
        {
            if (kStateColliderDetails.GetState() != KEnumCharacterColliderState.WALL_SIDE_LEFT)
            {
                kStateColliderDetails.Apply(controller, KEnumCharacterColliderState.WALL_SIDE_LEFT);
            }
        }
    }
    
    private void UpdateDirectionOfMotion(float velocity)
    {
        // Zero velocity leaves the facing unchanged.
        if(velocity > 0)
        {
            ChangeDirection(1f);
            
        } else if(velocity < 0)
        {
            ChangeDirection(-1f);
        }
    }
    
    private bool ChangeDirection(float direction = 1f)
    {
        // Any value other than -1 turns the model to the right.
        float abc = direction == -1f ? 270f : 90f;

        Vector3 rotate = kTransform.localEulerAngles;
        
        kTransform.localEulerAngles = new Vector3(rotate.x, abc, rotate.z);
        
        return true;
    }
    
    private float VelocityX
    {
        get 
        {
            return controller.Velocity.x;
        }
    }
    
    public float GetPlayerDirection()
    {
        // Rounding to 0.1 degree absorbs float drift: 269.99 becomes 270 and reads as -1. Every
        // other angle reads as 1.
        float angle = Mathf.Round(kTransform.localEulerAngles.y * 10f) / 10f;
        return angle == 270f ? -1f : 1f;
    }
    
    public float GetDirection()
    {
        float angle = Mathf.Round(kTransform.localEulerAngles.y * 10f) / 10f;
        return angle == 270f ? -1f : 1f;
    }

    private float DirectionOfAnimationSpeed
    {
        get
        {
            // Mathf.Sign returns 1 for zero, so a standing character gets its facing.
            return Mathf.Sign(VelocityX) * GetDirection();
        }
    }

    #endregion
}
