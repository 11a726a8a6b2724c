using UnityEngine;

/**
 * A base class for a turret's state
 */
public abstract class KBaseTurretstate : TalreLorEntityState {			
	#region PUBLIC VARIABLES
	/*
	 * Minimum time to call a state if the KEnumWhenToTurretState requires a time check.
	 */
	public float kMinimumStateTime	=	1.0f;
	public bool kPlayAnimationOnStart = false;
	/*
	 * Animation name to play when this state is called.
	 */
	public string kAnimationName	=	"-1";
	/*
	 * In which stage should we switch to another state.
	 */
	public KEnumWhenToTurretState kWhenToState = KEnumWhenToTurretState.K_NO;
	#endregion
	#region PROTECTED VARIABLES
	/*
	 * Current turret component.
	 */
	protected KBaseTurret kThisTurret;
	/*
	 * Time calculator for controlling the switch.
	 */
	protected float kStateTimer;
	#endregion

	protected KBaseTurretstate() { }
	
	#region IMPLEMENTATION

	public override void OnCreate (TalreLorEntity entity)
	{
		// The state is expected to sit on the same object as its turret, or kThisTurret stays
		// null.
		kThisTurret	=	GetComponent<KBaseTurret>();
	}

	public abstract KEnumTurretState GetState();

	public override void OnStart (TalreLorEntity entity)
	{
		// The timer restarts every time the state is entered, so the wait time counts from entry.
		kStateTimer	=	0.0f;
        
        // kAnimationName is passed unchecked, so turning this on needs a real clip name.
        if(kPlayAnimationOnStart)
		    kThisTurret.CrossFade(kAnimationName);
	}
	
	public override void OnLoop (TalreLorEntity entity)
	{
		kStateTimer  += 	Time.deltaTime;
		
		if(kWhenToState != KEnumWhenToTurretState.K_NO) {
			WhenToState(kWhenToState);
		}
	}

	/// <summary>
	/// Checks when to call this state and is used to switch the states of the turret.
	/// </summary>
	/// <returns>If we can switch to another state.</returns>
	/// <param name="state">State type.</param>
	public bool WhenToState(KEnumWhenToTurretState state) {
		switch(state) {
			case KEnumWhenToTurretState.K_WAKE_IF_IN_RAGNE:
					// Waking needs the target in horizontal range and overlapping the turret's
					// height, neither fully above nor fully below.
					if(kThisTurret != null && kThisTurret.IsTargetInRange(kThisTurret.kProperties.kWakeRange) && 
						!kThisTurret.IsTargetAbove() && !kThisTurret.IsTargetBelow()) {
							kThisTurret.ChangeState(kThisTurret.GetState<KTurretWakeState>());
							return true;
					}
				break;
			case KEnumWhenToTurretState.K_WAKE_IF_IN_RAGNE_AND_SEE_IT:
				if(kThisTurret != null && kThisTurret.IsTargetInRange(kThisTurret.kProperties.kWakeRange) && kThisTurret.CanSeeTheTarget() &&
						!kThisTurret.IsTargetAbove() && !kThisTurret.IsTargetBelow()) {
							kThisTurret.ChangeState(kThisTurret.GetState<KTurretWakeState>());
							return true;
					}
				break;
			case KEnumWhenToTurretState.K_SHOOT_AFTER_WAITTIME:
				// The timer must pass kMinimumStateTime strictly, so with a time of 1 the switch
				// happens on the first frame after one second.
				if(kStateTimer > kMinimumStateTime && kThisTurret != null) {
					kThisTurret.ChangeState(kThisTurret.GetState<KTurretShootState>());
					return true;
				}
				break;
			case KEnumWhenToTurretState.K_SHOOT_IF_IN_SHOOT_RANGE:
				// These cases report that a switch may happen but change no state themselves.
				return true;
			case KEnumWhenToTurretState.K_SHOOT_IF_IN_WAKE_RANGE:
				return true;
			case KEnumWhenToTurretState.K_SHOOT_IF_SEE_IT:
				return true;
			case KEnumWhenToTurretState.K_SHOOT_IF_SEE_IT_AND_SHOOT_RANGE:
				return true;
			case KEnumWhenToTurretState.K_SHOOT_IF_SEE_IT_AND_WAKE_RANGE:
				return true;
		}

		return false;
	}
	#endregion
}
