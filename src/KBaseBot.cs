/*
 * Bot entity that owns the physics trigger, the facing, the target and the sensing queries that
 * its state objects call each frame. Awake builds a trigger box and a kinematic body, picks the
 * first KBasePlayer in the scene as the target, sets health and facing, and hooks the controller
 * events that track grounding. Movement goes through kBotInput when it is set. Without an active
 * controller, state code writes kVelocity and kPosition itself. Trigger enters and exits are
 * forwarded to the current state, and a change into the death state spawns a score popup unless
 * the bot destroyed itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Base Enemy Class , Functions that are needed for an Enemy
public sealed class KBaseBot : KStateGameEntity {

	// Customization
	public string	kNameOfTheBot						= "Bot";				
	public int 		kScoreWhenDestroyed					= 1000;
	public KNumberPopup	kScorePopUp						= null;
	public Color		kScorePopUpColor				= Color.white;

	// Components
	public Transform			kBot					= null; // Model, contains its animation and script
	public Renderer 			kBotRendererComponent	= null;
	public Material[]			kBotMaterial			= null; 
	public LayerMask			kObstacleLayers			= 0;  	// Only these layers are considered as obstacle
	public KBotCharacterInput	kBotInput				= null;
	
	// Properties
	public bool 					kVelocityBasedTurn	= true;
	public KBotDefaultProperty		kDefaultProperty	= null;
	public KBotMovementProperty		kMovementProperty	= null;
	public KBotTargetProperty		kTargetProperty		= null;
	public KBotChaseProperty		kChaseProperty		= null;
	public KBotAttackProperty		kAttackProperty		= null;
	
	// private 
	private Vector3			pForward				= Vector3.right;
	private Vector3			pVelocity				= Vector3.zero;
	/// <summary>
	/// Holds the last grounded value reported by the controller event; it is read only while the
	/// controller is active.
	/// </summary>
	private bool			pBotOnGround			= false;
	private float			pAngleOfLookAt			= 0.0f;
	private KEnumBaseBotState				pBehaviuorState;
	private KEnumBaseBotAnimationState		pAnimationState;
	
	private TalreLorEntity						pTarget;
	private KBotCharacterController 		kCharacterController;

	/// <summary>
	/// Pool group and entity keys for the score popup, resolved once in Awake and only when
	/// kScorePopUp is set.
	/// </summary>
	private KPoolGameEntityKeyPair			kScorePopUpIDs;
	/// <summary>
	/// Set while HitEffect runs, so repeated hits do not start overlapping flashes.
	/// </summary>
	private bool							kIsHitEffectActive	= false;

	public Vector3 kVelocity {
		get { return pVelocity; }
		set { pVelocity = value; }
	}
	
	public TalreLorEntity kTarget {
		get { return pTarget; }
		protected set { pTarget = value; }
	}
	
	public KBasePlayer kPlayer {
		get { return (pTarget as KBasePlayer); }
	}
	
	public Vector3 KForward {
		get { return pForward; }
		protected set {  
			pForward = value;
			// Rotates the model's yaw from the facing. An x of exactly 1 gives 270 degrees and
			// anything else gives 90, so Vector3.right maps to 270 and Vector3.left to 90.
			if(kVelocityBasedTurn == true) {
				Vector3 e 			= kBot.eulerAngles;
				e.y 				= ((pForward.x == 1.0f) ? 270.0f : 90.0f);
				kBot.eulerAngles 	= e;
			}
		}
	}
	
	public bool kBotOnGround {
		get {
			// Without an active controller the bot counts as grounded, so the ground-gated turns
			// in the states still happen.
			if(kBotControllerActive == true) {
				return pBotOnGround;
			}
			return true;
		}
		protected set {
			pBotOnGround = value;
		}
	}
		
	public void TurnRight() {
		KForward 					= Vector3.right; 
		// Records the turn time that CanTurnThisTime and the idle auto-turn measure from.
		kDefaultProperty.kLastTurnTime = Time.time;
	}
	public void TurnLeft()  {
		KForward 					= Vector3.left;
		kDefaultProperty.kLastTurnTime = Time.time;
	}

	public void SetTarget(TalreLorEntity target) {
		kTarget = target;
	}

	public bool kBotControllerActive {
		get {
			if(kCharacterController != null) {
				return kCharacterController.controllerActive;
			}
			return false;
		}
		set  {
			if(kCharacterController != null) {
				kCharacterController.controllerActive = value;
			}
		}
	}

	public override void Awake ()
	{
		// find target player
		CreateCollider(kBoundOfEntity);
		// Targets the first KBasePlayer Unity finds; with none, kTarget stays null and the sensing
		// queries return false.
		SetTarget( FindObjectOfType(typeof(KBasePlayer)) as KBasePlayer);
		
		kDefaultProperty.kHealth = kDefaultProperty.kHealthOnSpawn;
		// TurnRight and TurnLeft also stamp kLastTurnTime, so the auto-turn timer starts at spawn.
		if(kDefaultProperty.kTurnRight == true) {
			TurnRight();
		}
		else {
			TurnLeft();
		}
	
		// Character Controller ....
		// Controller Event
		kAnimationComponent 	= kBot.GetComponent<Animation>();
		kCharacterController 	= GetComponent<KBotCharacterController>();
		if(kCharacterController != null) {
			kCharacterController.CharacterAnimationEvent		+= OnControllerEvent;
		}
		if(kScorePopUp != null) {
			kScorePopUpIDs 		= KPooledGameEntity.FindIDs(kScorePopUp);
		}
		base.Awake ();
	}

	public override void Start ()
	{
		base.Start ();
		kIsHitEffectActive = false;
	}

	public override void Update ()
	{
		// Input is zeroed every frame before base.Update, so the bot only moves on frames where
		// something calls MoveX again after this.
		MoveX(0);
		base.Update ();
	}

	public void OnHit(float health) {
		// Ignores hits that arrive while a flash is already running.
		if(kIsHitEffectActive == false) {
			StartCoroutine(HitEffect());
		}
	}
	
	public override void  OnStateChaged(TalreLorEntityState state)
	{
		KBaseBotState baseState =  state as KBaseBotState; 
		// When entering the death state, this spawns the score popup at the bot's position unless
		// kIsSelfDestroyed was set, so a self-destructing bot gives no score.
		if( baseState.GetState() == KEnumBaseBotState.DEATH ) {
			KDeathBotState ds = this.GetState<KDeathBotState>();
			if(ds.kIsSelfDestroyed==false) {
				KNumberPopup c = KPooledGameEntity.Instantiate(kScorePopUpIDs.kGroupID,kScorePopUpIDs.kEntityID, kPosition, Quaternion.identity) as KNumberPopup;
				if(c!=null) {
					c.Show(kScoreWhenDestroyed,kScorePopUpColor);					
				}
			}
		}		
	}
		
	// If off screen, disable it ....
	public override void  OnBecameVisible()
	{
		// Disabling the component stops Unity calling Update, so the bot pauses while no camera
		// sees its renderer.
		enabled = true;
	}	
	public override void  OnBecameInvisible()
	{
		enabled = false;
	}
	
	// Input Abstraction ....
	public  void MoveX (float direction) {
		if(kBotInput != null) {
			kBotInput.MoveX(direction);
		}
	} 
	public void Jump (bool state) {
		if(kBotInput != null) {
			kBotInput.Jump(state);
		}
	}
	
	private bool RayCast(Vector3 origin, Vector3 direction, int layermask) {
		return false;
	}
	
	public bool RayCastTarget(TalreLorEntity target = null) { // Check if target is visible
		// Stamps the cast time even when the cast fails, and falls back to kTarget when no target
		// is passed.
		kTargetProperty.kLastRayCastTime = Time.time;
		if(target == null) {
			target = kTarget;
		}
		RaycastHit hit;
		// The ray runs from the bot toward the target and has no length limit or layer mask, so
		// the target must be the first thing it hits for a true result.
		if(Physics.Raycast(kPosition, target.kPosition-kPosition, out hit)) {
			if(hit.transform == target.kTransform) {
				return true;
			}
			return false;
		}
		return false;
	}
	
	public bool LineCastTarget(TalreLorEntity target = null) { // Check if target is visible
		// Uses the same time stamping and target fallback as RayCastTarget.
		kTargetProperty.kLastRayCastTime = Time.time;
		if(target == null) {
			target = kTarget;
		}
		RaycastHit hit;
		// The line goes from the bot's offset point to the target and only tests kLayerMask
		// layers; it is true only when the first hit is the target itself.
		if( Physics.Linecast(kPosition+kTargetProperty.kRayCastOffset, target.kPosition, out hit, kTargetProperty.kLayerMask.value)) {
			if(hit.transform == target.kTransform) {
				return true;
			}
			else {
				return false;
			}
		}
		return false;
	}
	
	public bool CanSeeTheTarget(float min, float max,float height = Mathf.Infinity) {
		if( kTarget == null ) {
			return false;
		}
		Vector3 relativePos 		= (kTarget.kTransform.position - kPosition).normalized;
		// The angle is measured from straight up, with the x part mirrored by the facing so that
		// positive means in front. Facing right, a target directly to the right gives atan2(1, 0)
		// = 90 degrees, one directly to the left gives -90, and one directly above gives 0.
		float angle 				= Mathf.Atan2 (relativePos.x * KForward.x, relativePos.y) * Mathf.Rad2Deg;
		if( angle >= min && angle <= max ) {
			float targetLen 		= kTarget.kPosition.y - kPosition.y;
			// Only the upper limit of height is checked here; targets below are rejected by
			// IsTargetBelow instead.
			if(IsTargetBelow()==false && targetLen < height) {
				return true;
			}	
			return false;
		}
		return false;
	}
	
	public bool CanSeeTheTarget() {
		if( kTarget == null ) {
			return false;
		}
		Vector3 relativePos 		= (kTarget.kTransform.position - kTransform.position).normalized;
		// A positive dot product with the facing means the target lies in the half-space ahead,
		// with no angle or distance limit.
		float angle 				= Vector3.Dot (relativePos, KForward);
		if( angle > 0.0f ) {
			return true;
		}
		return false;
	}
	
	public bool CanSeeTheTarget(Vector3 forward) {
		if( kTarget == null ) {
			return false;
		}
		Vector3 relativePos 		= (kTarget.kTransform.position - kTransform.position).normalized;
		if(  Vector3.Dot (relativePos, forward) > 0.0f) {
			return true;
		}
		return false;
	}
	
	public bool CanSeeTheTarget(TalreLorEntity target) {
		// Unlike the other overloads, this one does not null-check target.
		Vector3 relativePos 		= (target.kTransform.position - kTransform.position).normalized;
		if(  Vector3.Dot (relativePos, KForward) > 0.0f) {
			return true;
		}
		return false;
	}

	public bool CanTurnThisTime(float time) {
		// True only after strictly more than time seconds have passed since the last TurnRight or
		// TurnLeft.
		if( (Time.time-(kDefaultProperty.kLastTurnTime)) > time ) {
			return true;
		}
		return false;
	}
	
	public bool CanTurn(float offset = 0.0f) { // When target is not objects forward, turn it
		if( kTarget == null ) {
			return false;
		}
		// True when the horizontal gap exceeds offset on either side, whatever the current facing.
		// With offset 1, dx of 1.5 or -1.5 gives true and dx of 0.5 gives false.
		float targetLen 		= kTarget.kTransform.position.x - kTransform.position.x;
		if( targetLen > offset ) {
			return true;
		}
		else if( targetLen < -1.0f*offset ) {
			return true;
		}
		return false;
	}
	
	public bool CanTurn(TalreLorEntity entity,float offset = 0.0f) { // When target is not objects forward, turn it
		// Same horizontal-gap test as CanTurn(float), for an explicit entity; the entity is not
		// null-checked.
		float targetLen 		= entity.kTransform.position.x - kTransform.position.x;
		if( targetLen > offset ) {
			return true;
		}
		else if( targetLen < -1.0f*offset ) {
			return true;
		}
		return false;
	}
	
	public bool CanTurn(Vector3 position, float offset = 0.0f) { // When target is not objects forward, turn it
		float targetLen 		= position.x - kTransform.position.x;
		if( targetLen > offset ) {
			return true;
		}
		else if( targetLen < -1.0f*offset ) {
			return true;
		}
		return false;
	}

	public void TurnOtherDirection() {
		// Flips the facing between right and left; since the facing is always one of those two,
		// exactly one branch runs.
		if( KForward != Vector3.right ) {
			TurnRight();
		}
		else if( KForward != Vector3.left ) {
			TurnLeft();
		}
	}
	
	public void TurnIt() {
		if( kTarget == null ) {
			return;
		}
		// Faces toward the target by the sign of the x gap; a gap of exactly zero leaves the
		// facing and kLastTurnTime untouched.
		float targetLen 		= kTarget.kTransform.position.x - kTransform.position.x;
		if( targetLen > 0 ) {
			TurnRight();
		}
		else if( targetLen < 0 ) {
			TurnLeft();
		}
	}
	
	public void TurnIt(TalreLorEntity target) {
		if( target == null ) {
			return;
		}
		float targetLen 		= target.kPosition.x - kTransform.position.x;
		if( targetLen > 0 ) {
			TurnRight();
		}
		else if( targetLen < 0 ) {
			TurnLeft();
		}
	}

	public void TurnIt(Vector3 position) {
		float targetLen 		= position.x - kTransform.position.x;
		if( targetLen > 0 ) {
			TurnRight();
		}
		else if( targetLen < 0 ) {
			TurnLeft();
		}
	}
	
	public bool IsTargetInChaseRange(bool chaseevenifbelow = false) { // Check the distance from target
		if( kTarget == null ) {
			return false;
		}
		// The horizontal distance must be under kChaseRange and the vertical distance under
		// kChaseHeight. Unless chaseevenifbelow is true, a target below the bot is also rejected.
		// With range 10 and height 3, dx 6 and dy 2 passes, while dx 6 and dy 4 fails.
		float distance 			= Mathf.Abs(kTarget.kPosition.x - kTransform.position.x);
		if( distance < kChaseProperty.kChaseRange ) {
			distance 			= Mathf.Abs(kTarget.kPosition.y - kTransform.position.y);
			if(chaseevenifbelow == true) {
				if(distance < kChaseProperty.kChaseHeight) {
					return true;
				}
			}
			else {
				if( IsTargetBelow()==false && distance < kChaseProperty.kChaseHeight) {
					return true;
				}
			}
		}
		return false;
	}
	
	public bool IsTargetInRange(float range) {
		if( kTarget == null ) {
			return false;
		}
		// Only the x gap counts, so a target directly overhead is in range; callers add
		// IsTargetAbove and IsTargetBelow checks when height matters.
		float distance 			= kTarget.kPosition.x - kTransform.position.x;
		if( Mathf.Abs(distance) < range ) {
			return true;
		}
		return false;
	}
	
	public bool IsTargetBelow() { // Check if target is under
		if( kTarget == null ) {
			return false;
		}
		// Compares the target's y plus its bound's Dy1 with the bot's y plus its own Dy2, and is
		// true when the target's value is lower.
		float targetLen 		= kTarget.kPosition.y + kTarget.kBoundOfEntity.Dy1();
		float botLen			= kPosition.y + kBoundOfEntity.Dy2();
		if(targetLen<botLen) {
			return true;	
		}
		return false;
	}
	
	public bool IsTargetAbove() { // Check if target is over
		if( kTarget == null ) {
			return false;
		}
		// Mirror of IsTargetBelow: compares the target's y plus Dy2 with the bot's y plus Dy1, and
		// is true when the target's value is higher.
		float targetLen 		= kTarget.kPosition.y + kTarget.kBoundOfEntity.Dy2();
		float botLen			= kPosition.y + kBoundOfEntity.Dy1();
		if( targetLen>botLen ) {
			return true;	
		}
		return false;
	}

	private void OnControllerEvent(CharacterState state, CharacterState previousstate) {
		// Ground states set grounded and air states clear it; any other CharacterState leaves the
		// last value.
		switch(state) {
			case CharacterState.IDLE:
			case CharacterState.WALKING:
			case CharacterState.RUNNING:
			case CharacterState.SLIDING: {
				kBotOnGround = true;
				break;
			}
			case CharacterState.AIRBORNE:
			case CharacterState.FALLING:
			case CharacterState.JUMPING: {
				kBotOnGround = false;
				break;
			}
		}
	}

	private void OnTriggerEnter(Collider collider) {
		// Collisions are routed to whichever state is current, so each state's OnCollideStart
		// override decides the reaction.
		KBaseBotState state = this.GetState(false) as KBaseBotState;
		if(state != null) {
			state.OnCollideStart(collider);
		}
	}
	
	private void OnTriggerExit(Collider collider) {
		KBaseBotState state = this.GetState(false) as KBaseBotState;
		if(state != null) {
			state.OnCollideEnd(collider);
		}
	}
	
	private void OnDrawGizmos() {
		// Draws the entity bound at the same size as the trigger box made in CreateCollider.
		Gizmos.DrawWireCube(new Vector3(transform.position.x + kBoundOfEntity.kOffsetX,
										transform.position.y + kBoundOfEntity.kOffsetY,
										transform.position.z),
							new Vector3(kBoundOfEntity.kWidth,kBoundOfEntity.kHeight,kBoundOfEntity.kDepth)
							);
	}
	
	//Coroutines and Events
	public IEnumerator HitEffect() {
		// Flashes by alternating material 1 and material 0 with 0.035 second waits, about 0.105
		// seconds in total, ending on material 0. kBotMaterial needs at least two entries.
		kIsHitEffectActive 	= true;
		kBotRendererComponent.material = kBotMaterial[1];
		yield return new WaitForSeconds (0.035f);
		kBotRendererComponent.material = kBotMaterial[0];
		yield return new WaitForSeconds (0.035f);		
		kBotRendererComponent.material = kBotMaterial[1];
		yield return new WaitForSeconds (0.035f);
		kBotRendererComponent.material = kBotMaterial[0];
		kIsHitEffectActive 	= false;
	}
	
	private void CreateCollider(KBaseEntityBound bound) {
		// A trigger box sized from the bound, so overlaps raise OnTriggerEnter and OnTriggerExit
		// without any physical pushing.
		BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
		if(boxCollider != null) {
			boxCollider.center 		= new Vector3(bound.kOffsetX,bound.kOffsetY,bound.kOffsetZ);
			boxCollider.size 		= new Vector3(bound.kWidth,bound.kHeight,bound.kDepth);
			boxCollider.isTrigger 	= true;
		}
		// Unity sends trigger messages only when one of the pair has a Rigidbody; making it
		// kinematic with no gravity keeps physics from moving the bot.
		Rigidbody body 				= gameObject.AddComponent<Rigidbody>();
		
		if(body != null) {
			body.useGravity 		= false;
			body.isKinematic 		= true;
		}		
	}
}
