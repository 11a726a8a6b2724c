using UnityEngine;

/// <summary>
/// Turret.
/// </summary>
public class KBaseTurret : KStateGameEntity {
    
    #region PUBLIC VARIABLES
    /// <summary>
    /// Must be assigned: Awake and the update methods read it without null checks.
    /// </summary>
    public KTurretProperties kProperties;
    public KBaseGun kGunOfTheTurret;
    public Transform kTurret;
    public KNumberPopup kScorePopUp;
    [HideInInspector]
    public bool kIsShootState;
    public float kHealth = 1.0f;
    public int kScoreWhenDestroyed = 500;
    public Color kScorePopUpColor = Color.white;	
    
    /**
     *  Some times turrets are not active they need a specific event to start them.
     *  One of situation is the cannon shot.
     */
    public bool kDisableGunOnStart;
    #endregion
    #region PROTECTED VARIABLES
    /// <summary>
    /// Filled once in Awake with the first KBotCat found; may stay null if none exists.
    /// </summary>
    private TalreLorEntity	pTarget;
    /*
     * Direction of the turret.
     */
    private Vector3	pForward = Vector3.right;
    /*
     * Second turning
     */
    private Vector3	kAutoRotate = Vector3.zero;
    private Vector3	kLastAutoRotate = Vector3.zero;
    private TalreLorEntityTriggerEvent[] kTriggerObjects;
    #endregion
    
    #region PRIVATE VARIABLES
    //Pause the automatic tracking for a specfic time
    private bool kPauseAutoTrack;
    private KPoolGameEntityKeyPair kScorePopUpIDs;
    #endregion
    #region GETTERS/SETTERS
    /*
     * Get the current target.
     */
    public TalreLorEntity kTarget{
        get {
            return pTarget;
        }
        protected set {
            pTarget = value;
        }
    }
    /*
     * Get the current direction of the turret, use KForward.x == 1 to turn right.
     */
    public Vector3 KForward {
        get {
            return pForward;
        }
        protected set {
            pForward = value;
            if(kTurret != null) {
                Vector3 euler = kTurret.eulerAngles;
                // Only x == 1 counts as right; any other forward, including a zero vector, turns
                // the model to 90.
                euler.y 	= 	pForward.x == 1 ? 270 : 90;
                kTurret.eulerAngles = euler;
            }
        }
    }
    #endregion
    #region IMPLEMENTATION
    /**
     * Set the target of the turret.
     */
    public void SetTarget(TalreLorEntity target) {
        kTarget	=	target;
    }
    /**
     * When the CCD Raycast character jumps and hits the turret the turret should face the enemey.
     */
    public void TurnRight() {
        KForward	=	Vector3.right;
    }
    public void TurnLeft() {
        KForward	=	Vector3.left;
    }
    /// <summary>
    /// Pauses the auto tracking so the character CCD Raycast can smooth punch the nuts.
    /// </summary>
    /// <param name="state">If set to <c>true</c> state.</param>
    public void PauseAutoTrack(bool state = false) {
        // When kPauseAutoTrackOnShoot is false, pause requests are ignored and tracking never
        // stops.
        if(kProperties.kPauseAutoTrackOnShoot) {
            kPauseAutoTrack = state;
        }
    }
    #endregion
    
    #region UNITY
    /// <summary>
    /// Cache CCD Raycast bot components and setup primary values.
    /// </summary>
    public override void Awake() {
        // kTurret is used here without a null check, though KForward allows it to be null.
        kAnimationComponent = kTurret.GetComponent<Animation>();		
        kTriggerObjects	=	GetComponentsInChildren<TalreLorEntityTriggerEvent>();
        // TurnRight or TurnLeft below sets the model's rotation, so the facing comes from the
        // properties, not from the scene.
        SetTarget(FindObjectOfType(typeof(KBotCat)) as KBotCat);
        /**
         * Setup turret direction.
         */
        if(kProperties.kTurnRight) {
            TurnRight();
        }
        else {
            TurnLeft();
        }
        
        /*
         * Automatic tracking is not paused at the start.
         */
        kPauseAutoTrack	=	false;
		
		if(kScorePopUp != null) {
			// IDs are looked up once; with no popup assigned OnHit still runs, using the default
			// IDs.
			kScorePopUpIDs = KPooledGameEntity.FindIDs(kScorePopUp);
		}	
        base.Awake();
    }
    public override void Start () {
		/**
		 * When begin we don't want the gun to shoot until the turret is in shoot state.
		 */
		if(kDisableGunOnStart) {
			// kGunOfTheTurret must be set when kDisableGunOnStart is on, as it is used without a
			// check.
			kGunOfTheTurret.kActive	=	false;
		}
				
		base.Start();
	}
    /* 
     * Update is called once per tick.
     */
    public override void Update () {
        // Turning happens in Update and aiming in LateUpdate, so the aim angle is worked out from
        // this frame's facing.
        if(kIsShootState && kProperties.kAutoTurn) {
            TurnIt();
        }
        
        base.Update();
    }
    /* 
     * Late Update is called once per tick after the Update function was called.
     */
    public void LateUpdate() {
        /**
         * Track the target when in shoot state.
         */
        if(kIsShootState && kProperties.kAutoTrack) {
            /*
             * If we don't want to track the target, be static.(for a reason.)
             */
            if(kPauseAutoTrack) {
                // While paused the gun keeps the last angle that was worked out instead of
                // following the target.
                kProperties.kGunTrackTransform.localEulerAngles = kAutoRotate;
            }
            else {
                // With neither auto turn nor sight of the target, the aim goes back to 0.
                kAutoRotate.z 			= 	0;
                if(kProperties.kAutoTurn) {
                    kAutoRotate.z 		= 	Mathf.Clamp(CalculateTurnAngle(), 
                        kProperties.kMinShootAngle,
                        kProperties.kMaxShootAngle);
                }
                else {
                    /*
                     * If the target is in front of the turret or not.
                     */
                    if(CanSeeTheTarget()) {
                        kAutoRotate.z 		= 	Mathf.Clamp(CalculateTurnAngle(), 
                            kProperties.kMinShootAngle,
                            kProperties.kMaxShootAngle);
                    }
                }
                Vector3 velocity 					=	Vector3.zero;
                // velocity starts at zero each call, so the damping has no memory between frames.
                kAutoRotate							=	Vector3.SmoothDamp(kAutoRotate, kProperties.kGunTrackTransform.localEulerAngles	, ref 	velocity, 3.0f);
                kProperties.kGunTrackTransform.localEulerAngles 	=	kAutoRotate;
            }
        }
    }
    /*
     * Hit by an object colliders.
     */
    public override void OnTriggerEnter(Collider collider) {
        if(collider != null && collider.CompareTag("Ammo")) {                
            KAmmunition ammunition	=	collider.GetComponent<KAmmunition>();
            if(ammunition != null) {
                OnHit(ammunition.kDamage);
            }
        }
    }
    
    /*
     * Exit of intterupted an event of trigger.
     */
    public override void OnTriggerExit(Collider collider) {
        
    }
    /*
     * This turret is visible by an any camera.
     */
    public override void OnBecameVisible () {
        KBaseTurretstate state	=	GetState<KTurretShootState>();
        if(state != null) {
            state.kEnabled	=	true;
        }
    }
    
    public override void OnBecameInvisible () {
        KBaseTurretstate state	=	GetState<KTurretShootState>();
        if(state != null) {	
            state.kEnabled	=	false;
            
        }
    }
    #endregion
    
    #region PROTECTED METHODS
    /**
     *  If the turret has been shot at.
     */
    public virtual void OnHit(float damage) {
        // Damage can push health below zero; the destroy state and popup come on every hit while
        // health is at or under zero.
        kHealth	-= damage;
        if(kHealth <= 0) {
            ChangeState(GetState<KTurretDestroyState>());
            // The popup is spawned at the turret's position from its pool; a failed cast is
            // skipped.
            KNumberPopup p = KPooledGameEntity.Instantiate(kScorePopUpIDs.kGroupID, kScorePopUpIDs.kEntityID, kPosition, Quaternion.identity) as KNumberPopup;
			if(p != null) {
            	p.Show(kScoreWhenDestroyed, kScorePopUpColor);
			}
        }
    }
    /*
     * The angle the gun should point towards the target.
     */
    private float CalculateTurnAngle() 
    {
        /*
         * Calculate what angle the turret should point towards.
         */
        float targetAngle 	= 	Mathf.Atan2((kTarget.kPosition - kProperties.kGunTrackTransform.position).y, 
                                            (kTarget.kPosition - kProperties.kGunTrackTransform.position).x * KForward.x) * Mathf.Rad2Deg;
        /*
         * Round it a bit so it doesn't jitter too much.
         */
        targetAngle = Mathf.Round(targetAngle * 10) / 10.0f;
        
        return targetAngle;
    }
    
    #endregion
    
    #region PUBLIC METHODS
    /**
     *  Shoot at the target.
     */
    public virtual bool Shoot() {
        if(kGunOfTheTurret != null) {
            if(kGunOfTheTurret.Shoot()) {
                return true;
            }
        }
        return false;
    }

    /**
     *  If the target is in front of the turret or not.
     */
    public bool CanSeeTheTarget() {
        // kTarget is used without a null check, unlike the range and height tests.
        Vector3 toother 	= 	(kTarget.kTransform.position - kTransform.position).normalized;
        float dot 			= 	Vector3.Dot(toother, KForward);

        /**
         *  If dot>0, he is in front of the turret, if it's valus is <0 he is behind the turret
         */
        if(dot > 0) {
            return true;
        }
        return false;
    }
    /**
     *  If the target is in front of the turret or not.
     */
    public bool CanSeeTheTarget(Vector3 forward) {
        float dot 			= 	Vector3.Dot((kTarget.kTransform.position - kTransform.position).normalized, forward);
        /*
         *  If dot>0, he is in front of the turret, if it's valus is <0 he is behind the turret
         */
        if(dot > 0) {
            return true;
        }
        return false;
    }

    /**
     *  Check if the target is in the shoot/wake range.
     */
    public bool IsTargetInRange(float range) 
    {
        if(kTarget == null) {
            return false;
        }
        float dx = kTarget.kPosition.x - kTransform.position.x;
        // Only horizontal distance counts; the range test is strict, so a target exactly at the
        // range is out.
        if(Mathf.Abs(dx) < range){
            return true;
        }
        return false;
    }
    
    /*
     *  Which way should the turret be towards when switching to another state.
     */
    public void TurnIt() {
        if(kTarget == null){
            return;
        }
        float dx = kTarget.kTransform.position.x - kTransform.position.x;
        
        // A dx of zero leaves the facing unchanged.
        if(dx > 0){
            TurnRight();
        }

        else if(dx < 0) {
            TurnLeft();
        }
    }

    public override void OnStateChaged(TalreLorEntityState state) {
        // Assumes every state passed in is a KBaseTurretstate; another kind would make turretState
        // null.
        KBaseTurretstate turretState	=	state as KBaseTurretstate;
        
        if(turretState.GetState() == KEnumTurretState.K_DESTROY) {
            
        }
    }

    /**
     *  If the target is below of the turret.
     */
    public bool IsTargetBelow() {
        if(kTarget == null) {
            return false;
        }
        
        // The target's Dy1 edge is compared against this turret's Dy2 edge to decide whether the
        // target is fully beneath it.
        float v = kTarget.kPosition.y 	+ kTarget.kBoundOfEntity.Dy1();
        float a = kPosition.y 			+ kBoundOfEntity.Dy2();
        
        if(v < a) {
            return true;
        }
        return false;
    }

    /**
     *  If the target is above of the turret.
     */
    public bool IsTargetAbove() {
        if(kTarget == null) {
            return false;
        }
        
        float v = kTarget.kPosition.y 	+ kTarget.kBoundOfEntity.Dy2();
        float a = kPosition.y 			+ kBoundOfEntity.Dy1();
        
        if(v > a) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 	Turning on or off the trigger of the turret's child object.
    /// </summary>
    /// <param name='state'>
    /// true - enabled
    /// false - disabled.
    /// </param>
    public void EnableTriggers(bool state) {
        // The list is fixed in Awake, so triggers added to children later are not reached.
        for(int i=0;i < kTriggerObjects.Length;i++) {
            if(kTriggerObjects[i] != null) {
                kTriggerObjects[i].EnableTrigger(state);
            }
        }
    }
    #endregion

    void OnDrawGizmos() {
        Gizmos.DrawWireCube(new Vector3(transform.position.x + kBoundOfEntity.kOffsetX, transform.position.y + kBoundOfEntity.kOffsetY, transform.position.z), 
                            new Vector3(kBoundOfEntity.kWidth, kBoundOfEntity.kHeight, kBoundOfEntity.kDepth));
    }
}

/*
 * Turret properties and setup
 */
[System.Serializable]
public class KTurretProperties
{
    /*
     * When CCD Raycast (our urban hero) is in this range the turret will wake up
     */
    public float kWakeRange;

    public bool kTurnRight;

    /**
     *  If true the turret will turn towards the CCD Raycast character automatically.
     */
    public bool kAutoTurn;

    /**
	 * If true the turret will be tracking his target automatically.
	 */
	public bool kAutoTrack;
	
	/**
	 * If true the turret will not track his target while shooting.
	 */
	public bool kPauseAutoTrackOnShoot;

    /**
	 * The gun of the turret (to draw the line for tracking the CCD Raycast character).
	 */
	public Transform kGunTrackTransform;

	/**
	 * While in range the turret will shoot.
	 */
	public float kShootRange;
        
    /**
     *  While it's tracking the CCD Raycast .
     */
    public float kMinShootAngle;
        
    /**
	 *  While it's tracking the CCD Raycast .
	 */
	public float kMaxShootAngle;
}
