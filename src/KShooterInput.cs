using UnityEngine;

/// <summary>
/// This class is for buttons and keyboard user input
///  with CCD Raycast Character Controller and CCD Raycast character animator as core components
///  
///  This will drive the CCD Raycast character so he can attack, crouch and jump etc...
/// </summary>
public class KShooterInput : RaycastCharacterInput {

    #region CUSTOM DELEGATES
    /// <summary>
    /// Listeners get the new state first, then the one it replaced; the event is raised only when
    /// the state really changes and the new one is not NONE.
    /// </summary>
    public delegate void UserStateEventDelegate(KEnumShooterAnimationState state,KEnumShooterAnimationState previousState);
    /// <summary>
    /// Receives only -1, 0 or 1, the sign of the new x input, never its size.
    /// </summary>
    public delegate void ChangeInDirectionOfMotionDelegate(int direction);
    #endregion

    #region PUBLIC EVENTS
    public event UserStateEventDelegate UserStateEvent;
    /// <summary>
    /// Notify when the user input for the x-axis changes it's direction.
    /// 
    /// Values we get are -1, 0, 1.
    /// -1 to the left
    /// 1 to the right
    /// 0 idle/stop
    /// </summary>
    public event ChangeInDirectionOfMotionDelegate kChangeInDirectionOfMotion;
    #endregion

    #region PRIVATE VARIABLES
    // Current x-Axis Input 
    private float _x = 0;

    // Current state
    private KEnumShooterAnimationState kCurrentUserState;
    
    //Right key, key pressed value
    private float rightbutton;

    //Left key, key pressed value
    private float leftbutton;

    //Up key, key pressed value
    private float upbutton;

    //Down key, key pressed value
    private float downbutton;

    //Middle key, crouch/uncrouch
    private int crouchright = 0;

    //Wait for sometime until the character moves after it has crouched
    private float waitforsometime = 0.0f;

    //Tap speed for the CCD Raycast hero
    private int tapCount;

    //Right gui button, button pressed value
    private float rightguibutton;

    //Left gui button, button pressed value
    private float leftguibutton;
    #endregion

    #region PUBLIC VARIABLES
    //The core controller and physics for CCD Raycast character
    public RaycastCharacterController controller;
    
    //The animation controller of the CCD Raycast character(our hero :3)
    public KBotCatAnimationEvent kShooterAnimator;
    
    //Speed of the character when in crouch state
    public float kCrouchRollSpeed = 1.0f;
    
    //Speed of the character when in crouch walk
    public float kCrouchWalkSpeed = 1.0f;

    //Character will change state if we press the right key for less then some time.
    public KGUISimpleHoldButton kGuiRightButton;

    //Character will change state if we press the left key for less then some time.
    public KGUISimpleHoldButton kGuiLeftButton;

    //button up responds the character to jump and button down responds the character to crouch.
    public KGUISimpleButton kGuiDownButton;

    //button up responds the character to jump and button down responds the character to jump.
    public KGUISimpleButton kGuiJumpButton;

    //Select button.
    public KGUISimpleButton kGuiSelectButton;

    //To see how much time the shoot button has been held.
    public KGUISimpleSlider kSlider;

    //Left key, button registration in order to see how long it was held down.
    public KSimpleHoldButton kLeftButton = new KSimpleHoldButton("left");

    //Right key, button registration in order to see how long it was held down.
    public KSimpleHoldButton kRightButton = new KSimpleHoldButton("right");

    //down key, button registration in order to see how long it was held down.
    public KSimpleButtonTimer kDownButton = new KSimpleButtonTimer("down");
    #endregion

    #region GETTERS/SETTERS
    
    /**
     *  Get/Set x-Axis Input exefcute state.
     */
    public override float x {
        // Reads back the base value, so the value just written is what is returned, and _x holds
        // the value of the last write.
        get {
            return base.x;
        }
        protected set {
            // The direction event is raised only when the new value differs from the previous one,
            // so the reset to 0 at the start of each frame, followed by 0.5, raises 0 and then 1
            // every frame while a button is held.
            if(value != _x) {
                if(kChangeInDirectionOfMotion != null) {
                    /*
                     * Notify the change in x-axis. Values we get are -1, 0, 1.
                     * -1 to the left
                     * 1 to the right
                     * 0 idle/stop
                     */
                    if(value == 0) {
                        kChangeInDirectionOfMotion(0);
                    }
                    else if(value > 0) {
                        kChangeInDirectionOfMotion(1);
                    }
                    else if(value < 0) {
                        kChangeInDirectionOfMotion(-1);
                    }
                }            
            }
            // _x keeps the value just written, so the comparison in the next write tests against
            // the previous value.
            _x = value;
            base.x = value;
        }
    }

    /**
     *  Get/Set the user shoot value.
     */
    public int shoot {
        get;
        protected set;
    }

    /**
     *  Get the value user is pressing the shoot button.
     */
    public float shootvalue {
        get {
			// Only the slider's y component counts as the shoot value; with no slider this is
			// always 0.
			if (kSlider != null)
            	return kSlider.GetVaule().y;
				
			return 0.0f;
        }
    }

    /**
	 * Get the crouch state of the character.(changes from user input)
	 */
	public bool crouch {
	    get;
	    protected set;
	}

    /**
     *  Get an external crouch state from an external game script.
     */
    public bool crouchexternal {
        get;
        set;
    }

    /**
     *  Get/Set push pull animation state for the character.
     */
    public bool pushpull {
        get;
        set;
    }

    /**
     *  The direction the character is pushing or pulling.
     */
    public int pushdirection {
        get;
        set;
    }

    /**
	 * Get the jump button state : pressed or not
	 */
	public bool up {
	    get;
	    protected set;
	}

    /**
     *  When crouching the character can move right, left or be idle, we keep the opposite direction he was being faced at.
     */
    public int kCrouchDirection {
        get;
        protected set;
    }

    /**
     *  Enable/Disable this script update while crouching.
     */
    public bool kEnableStateUpdate {
        get;
        set;
    }

    /**
     *  The current user state reflects the users input keys and the character animation state we should play according to the user input.
     * 
     *  There is also a delegate called UserStateEvnet and can be accessed if you wish to listen for event. Other classes usually use this functionality in 
     *  order to play an associate sound to a state.
     */
    public KEnumShooterAnimationState kUserState {
        get { 
            return kCurrentUserState;  
        }
        private set {
            if(value != kCurrentUserState) {
                // The previous state is kept even when the event is not raised, so kLastUserState
                // stays correct after a switch to NONE.
                previousUserState = kCurrentUserState;
                kCurrentUserState = value;
                
                if(UserStateEvent != null && kCurrentUserState != KEnumShooterAnimationState.NONE) {
                    UserStateEvent(kCurrentUserState, previousUserState);    
                }
            }
        }
    }
    
    private KEnumShooterAnimationState previousUserState = KEnumShooterAnimationState.NONE;
    public KEnumShooterAnimationState kLastUserState {
        get {
            return previousUserState;
        }
    }
    #endregion

    /// <summary>
    /// Subscribing here means OnChangeInDirection runs every time x changes sign, including during
    /// the crouch roll speed changes in Update.
    /// </summary>
    private void Awake() {
        /**
         *  Using more power for a betterframerate.
         */
        Application.targetFrameRate = -1;
        
        /**
         *  Setup variables to there inital conditions.
         */
        crouch                  = false;
        crouchexternal          = false;
        pushpull                = false;
        pushdirection           = 0;
        kEnableStateUpdate      = true;
        kCrouchDirection        = 0;
        
        /**
         *  To track when the user changes direction while crouching. 
         *  Since keeping track of x values are used for other purposes and can't be contoled directly.
         */        
        kChangeInDirectionOfMotion += OnChangeInDirection;
    }
    
    /**
     *  Notifier for when the users x-axis inut changes it's direction.
     */
    private void OnChangeInDirection(int direction) {
        /**
         *  When crouching the character can move right, left or be idle, we keep the opposite direction he was being faced at.
         */
        if(direction != 0) {
            // A zero direction is ignored, so kCrouchDirection keeps the last nonzero direction
            // after the input is released.
            kCrouchDirection        = direction;
        }
    }
    
    /** 
     *  Here we decide what to do when the shoot button is pressed.
     */
    public int GetShoot() {
        if(IsVaildShootState()) {
            /**
             *  Button down for the characters weapon or the keyboard key.
             */
            if(Input.GetKey(KeyCode.X) || kSlider.GetState() == KGUIState.K_GUI_DOWN) {
              return 1;
            }
            else {
              return 0;
            }
        }
        return 0;
    }

    /**
     *  Cache our results each frame update.
     */
    void Update() {
        // The mobile path is always used; input must be read first because the crouch adjustments
        // below scale the x it sets.
        OnMobileUpdate();
        
        /**
         *  This is for the crouch state and determining the x-axis value according to the user's input.
         */
        if(crouch) {
            /**
             *  if the character is in crouch roll state.
             */
            if(kUserState == KEnumShooterAnimationState.CROUCH_ROLL) {
                if(!kEnableStateUpdate) {
                    /**
                     *  If the character velocity along the x-axis!=0, meaning the character is moving left or right
                     * while crouching because we have passed in the x-axis input.
                     */
                    if(controller.Velocity.x != 0) {
                        // direction is +1 when the roll velocity has the same sign as the
                        // animator's facing and -1 when it is opposite.
                        float direction = ((Mathf.Sign(controller.Velocity.x)) * kShooterAnimator.GetDirection());
                        // Example: moving right while facing right gives 0.35 and facing left
                        // gives 0.25; moving left while facing left gives -0.25, otherwise -0.35.
                        x =  controller.Velocity.x > 0 ? 0.25f + (direction == 1 ? 0.1f : 0.0f) : -0.25f - (direction == -1 ? 0.0f : 0.1f);
                        
                        // Scaling happens after the base value is picked, so kCrouchRollSpeed 2
                        // turns 0.35 into 0.7.
                        x *= kCrouchRollSpeed;
                    }
                }
            }
            /**
             * If the character is crouching while shooting
             */
            else if(kUserState == KEnumShooterAnimationState.SHOOT_CROUCH_WALK) {
                x  *=  kCrouchWalkSpeed;
            }
        }
        
        /**
         *  If we are ok to update the state for the character don't stop the functionality.
         * 
         */
        if(kEnableStateUpdate) {
            // A zero controller velocity passes 0 so a blocked character picks an idle state even
            // while input is held.
            UpdateUserState(controller.Velocity.x == 0 ? 0: x);
        }
    }
    
    /**
     *  Nmae speaks for itself.
     */
    private void OnMobileUpdate() 
    {
        /**
         *  Default values for the character.
         */
        jumpButtonHeld = false;
        jumpButtonDown = false;
        // Every input value is cleared at the start of the frame, so a control that is not pressed
        // this frame contributes nothing.
        x = 0;
        y = 0;
        shoot = 0;
        
        /**
         *  Get button value for the right and the left key..
         */
        rightguibutton = kGuiRightButton.GetValue();
        leftguibutton = kGuiLeftButton.GetValue();
        
        /**
         *  Act according to the user input when the character is crouching
         */
        if(crouch) {
            /**
             *  If we want him to shoot or not.
             */
            shoot = GetShoot();
            
            // Crouched movement is handled separately so a press in the facing direction can turn
            // without moving at once.
            UpdateCrouchMoveMobile(kShooterAnimator.GetDirection());
        }
        else { 
            /**
             *  If we want him to shoot or not.
             */
            shoot = GetShoot();
        
            if(kGuiRightButton.IsPressed()) {
                // If we want him to shoot or not.
                if(shoot != 0) {
                    /*
                     *  From how long the right key is held
                     */
                    if(rightguibutton > 0.0f) {
                        // While shooting, movement needs a positive hold value from the button;
                        // otherwise any press moves.
                        x = .5f;
                    }
                }
                else {
                    x = .5f;
                }
            }
            else if(kGuiLeftButton.IsPressed()) {
                // If we want him to shoot or not.
                if(shoot != 0) {
                    /*
                     *  From how long the left key is held
                     */
                    if(leftguibutton > 0.0f) {
                        x = -.5f;
                    }
                }
                else {
                    x = -0.5f;
                }
            }
        }
        
        /**
         *  If we can handle our key input over here.
         */
        if(kGuiDownButton.IsPressed() && !crouchexternal) {
            if(kEnableStateUpdate) {
                /**
                 *  y-axis
                 */
                y = -1;
                /**
                 *  If the character is on ground and the down key is pressed.
                 *  we can toggle crouching state.
                 */
                if(kGuiDownButton.IsDown() && IsGrounded()) {
                    // Each fresh press on the ground toggles crouch, so it must see IsDown rather
                    // than IsPressed or it would flip every frame.
                    crouch = !crouch;
                }
            }
        }
        
        /**
         *  Jump key.
         */
        if(kGuiJumpButton.IsPressed()) {
            // Jumping always cancels crouch and push/pull, and that clearing runs after the
            // down-button toggle so jump wins in the same frame.
            jumpButtonHeld = true;
        
            // Can't crouch or push pull while jumping.
            crouch = false;
            pushpull = false;
        
            if(kGuiJumpButton.IsDown()) {
                jumpButtonDown = true;
                crouch = false;
                pushpull = false;
            }
            else {
                jumpButtonDown = false;
            }
        }
        else {
            jumpButtonDown = false;
        }
    }
    
    /**
     *  Name speaks for itselt
     */
    private void OnStandaloneUpdate() {
        
        /**
         *  Default values for the character.
         */
        jumpButtonHeld = false;
        jumpButtonDown = false;
        x = 0;
        y = 0;
        shoot = 0;
        
        /**
         *  Get button value for the right and the left key..
         */
        rightbutton = kRightButton.GetValue();
        leftbutton = kLeftButton.GetValue();
        
        /**
         *  Act according to the user input when the character is crouching
         */
        if(crouch) {
            /**
             *  If we want him to shoot or not.
             */
            shoot = GetShoot();
            
            UpdateCrouchMove(kShooterAnimator.GetDirection());
        }
        else {
            /**
             *  If we want him to shoot or not.
             */
            shoot = GetShoot();
        
            if(Input.GetKey("right")) {
                // If we want him to shoot or not.
                if(shoot != 0) {
                    /*
                     *  From how long the right key is held
                     */
                    if(rightbutton > 0.0f) {
                        x = 0.5f;
                    }
                }
                else {
                    x = 0.5f;
                }
            }
            else if(Input.GetKey("left")) {
                // If we want him to shoot or not.
                if(shoot != 0) {
                    /*
                     *  From how long the left key is held
                     */
                    if(leftbutton > 0.0f) {
                        x = -0.5f;
                    }
                }
                else {
                    x = -0.5f;
                }
            }
        }
        
        /**
         *  If we can handle our key input over here.
         */
        if(!crouchexternal) {
            if(kEnableStateUpdate) {
                /**
                 *  y-axis
                 */
                if(Input.GetKey("up")) {
                    y = 1;
                    /**
                     *  If the character is on ground and the up arrow key is pressed.
                     *  we can leave the crouching state.
                     */
                    if(Input.GetKeyDown("up") && IsGrounded()) {
                        if(crouch) {
                            crouch = false;
                        }
                    } 
                }
                else if(Input.GetKey("down")) {
                    y = -1;
                }
                
                // The down timer toggles crouch on its own, separate from the y value set just
                // above.
                if(kDownButton.GetState() && IsGrounded()) {
                    crouch = !crouch;
                }
            }
        }
        
        /**
         *  Jump key.
         */
        if(Input.GetKey(KeyCode.Space)) {
            jumpButtonHeld = true;
        
            // Can't crouch or push pull while jumping.
            crouch = false;
            pushpull = false;
        
            if(Input.GetKeyDown(KeyCode.Space)) {
                jumpButtonDown = true;
                crouch = false;
                pushpull = false;
            }
            else {
                jumpButtonDown = false;
            }
        }
        else {
            jumpButtonDown = false;
        }
    }

    /**
     *  When crouching you don't want to play the walk/run animation of the character, however he should be
     *  able to change direction of motion while crouching.
     */
    private void UpdateCrouchMoveMobile(float direction) 
    {
        /**
         * Right key is pressed for the character crouching.
         */
        if(kGuiRightButton.IsPressed()) {
            // The delay is chosen only on the frame the button goes down and then kept for the
            // rest of the hold.
            if(kGuiRightButton.IsDown()) {

                /*
                 * x Axis
                 */
                x = .5f;
                /*
                 * If the shooter was crouching while moving in the right direction
                 */
                if(direction == 1) {
                    // A press toward the current facing gives no movement on the first frame; with
                    // waitforsometime 0 it moves from the next held frame.
                    x = 0;
                    
                    /*
                     *  waitforsometime is a variable which needs to be modified when the button
                     * is pressed and held for sometime.
                     * 
                     * Can see this check downside in the same method.
                     */
                    waitforsometime = 0.0f;
                }
                else {
                    /*
                     *  If the character is shooting and he wants to crouch walk..
                     * Don't allow him to move and change state to shoot while crouching.
                     */
                    waitforsometime = shoot == 0 ? 0.5f : 0.0f;
                }
            }
            
            /**
             * If we can actually move the character now.i.e waitingforsometine has
             * elapsed.
             */
            if(rightguibutton >= waitforsometime) {
                x = .5f;
            }
        }
        /**
         * Left key is pressed for the character crouching.
         */
        else if(kGuiLeftButton.IsPressed()) {
            if(kGuiLeftButton.IsDown()) {

                /*
                 * x Axis
                 */
                x = -.5f;
                /*
                 * If the shooter was crouching while moving in the left direction
                 */
                if(direction == -1) {
                    x = 0;
                    
                    /*
                     * waitforsometime is a variable which needs to be modified when the button
                     * is pressed and held for sometime.
                     * 
                     * Can see this check downside in the same method.
                     */
                    waitforsometime = 0.0f;
                }
                else {
                    /**
                     *  If the character is shooting and he wants to crouch walk..
                     * Don't allow him to move and change state to shoot while crouching.
                     */
                    waitforsometime = shoot == 0 ? 0.5f : 0.0f;
                }
            }
            
            /**
             * If we can actually move the character now.i.e waitingforsometine has
             * elapsed.
             */
            if(leftguibutton >= waitforsometime) {
                x = -0.5f;
            }
        }
    }

    /**
     *  When crouching you don't want to play the walk/run animation of the character, however he should be
     *  able to change direction of motion while crouching.
     */
    private void UpdateCrouchMove(float direction) 
    {
        
        /**
         * Right key is pressed for the character crouching.
         */
        if(Input.GetKey("right")) {
            if(Input.GetKeyDown("right")) {

                /*
                 * x Axis
                 */
                x = .5f;
                /*
                 * If the shooter was crouching while moving in the right direction
                 */
                if(direction == 1) {
                    x = 0;
                    
                    /*
                     *  waitforsometime is a variable which needs to be modified when the button
                     * is pressed and held for sometime.
                     * 
                     * Can see this check downside in the same method.
                     */
                    waitforsometime = 0.0f;
                }
                else {
                    /*
                     *  If the character is shooting and he wants to crouch walk..
                     * Don't allow him to move and change state to shoot while crouching.
                     */
                    waitforsometime = shoot == 0 ? 0.5f : 0.0f;
                }
            }
            
            /**
             * If we can actually move the character now.i.e waitingforsometine has
             * elapsed.
             */
            if(rightbutton >= waitforsometime) {
                x = .5f;
            }
        }
        /**
         * Left key is pressed for the character crouching.
         */
        else if(Input.GetKey("left")) {
            if(Input.GetKeyDown("left")) {

                /*
                 * x Axis
                 */
                x = -.5f;
                /*
                 * If the shooter was crouching while moving in the left direction
                 */
                if(direction == -1) {
                    x = 0;
                    
                    /*
                     * waitforsometime is a variable which needs to be modified when the button
                     * is pressed and held for sometime.
                     * 
                     * Can see this check downside in the same method.
                     */
                    waitforsometime = 0.0f;
                }
                else {
                    /**
                     *  If the character is shooting and he wants to crouch walk..
                     * Don't allow him to move and change state to shoot while crouching.
                     */
                    waitforsometime = shoot == 0 ? 0.5f : 0.0f;
                }
            }
            
            /**
             * If we can actually move the character now.i.e waitingforsometine has
             * elapsed.
             */
            if(leftbutton >= waitforsometime) {
                x = -0.5f;
            }
        }
    }
    
    /// <summary>
    /// velocity is the x input, or 0 when the controller is not moving; push/pull takes priority
    /// over all shooting and crouch states.
    /// </summary>
    private void UpdateUserState(float velocity) 
    {
        /**
         *  If the user has invoked the push pull animation state.
         */
        if(pushpull) {
            /*
             * x Axis
             */
            x *= .25f;
            
            if(velocity == 0) {
                kUserState = KEnumShooterAnimationState.PUSH_IDLE;
                return ;
            }
            
            if(velocity > 0) {
                // With pushdirection -1, moving right means pulling, so the meaning of the sign
                // flips with the push side.
                if(pushdirection == -1) {
                    kUserState = KEnumShooterAnimationState.PULL;
                }
                else {
                    kUserState = KEnumShooterAnimationState.PUSH;
                }
            }
            else if(velocity < 0) {
                if(pushdirection == -1) {
                    kUserState = KEnumShooterAnimationState.PUSH;
                }
                else {
                    kUserState = KEnumShooterAnimationState.PULL;
                }
            }
            return ;
        }

        if(shoot == 1) {
            if(crouch) {
                if(velocity == 0) {
                    kUserState = KEnumShooterAnimationState.SHOOT_CROUCH;
                }
                else {
                    kUserState = KEnumShooterAnimationState.SHOOT_CROUCH_WALK;
                }
            }
            else {
                if(velocity == 0) {
                    // Grounded or airborne depends only on controller.State, so a missing
                    // controller always reads as in air.
                    if(IsGrounded()) {
                        kUserState = KEnumShooterAnimationState.SHOOT_IDEL;
                    }
                    else {
                        kUserState = KEnumShooterAnimationState.SHOOT_INAIR;
                    }
                }
                else {
                    if(IsGrounded()) {
                        kUserState = KEnumShooterAnimationState.SHOOT_RUN;
                    }
                    else  {
                        kUserState = KEnumShooterAnimationState.SHOOT_INAIR;
                    }
                }
            }
        }
        else {
            if(crouch) {
                if(velocity == 0) {
                    kUserState = KEnumShooterAnimationState.CROUCH;
                }
                else {
                    kUserState = KEnumShooterAnimationState.CROUCH_ROLL;
                }
            }
            else {
                kUserState = KEnumShooterAnimationState.NORMAL;
            }
        }
    }

    /**
     *  Check character is air or not.
     */
    private bool IsGrounded() {
        if(controller != null) {
            if(controller.State == CharacterState.RUNNING ||
                controller.State == CharacterState.WALKING ||
                controller.State == CharacterState.SLIDING || 
                controller.State == CharacterState.IDLE) {
                    return true;
            }
        }
        return false;
    }
    /**
     *  when can the player shoot or not?
     */
    private bool IsVaildShootState() {
        // Shooting is blocked only during the two wall states; with no controller it is always
        // blocked.
        if(controller != null) {
            if(controller.State != CharacterState.WALL_JUMPING &&
                controller.State != CharacterState.WALL_SLIDING) {
                return true;
            }
        }
        return false;
    }
    
    #region PUBLIC METHODS
    public void SetCrouch(bool state) {
        // Only the flag is changed; the next frame's input can toggle it again.
        crouch = state;
    }
    public void SetPush(bool state) {
        pushpull = state;
    }
    #endregion
}
