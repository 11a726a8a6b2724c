using UnityEngine;
/// <summary>
/// 	Turret_State_KLaserBeamSleepState.cs
/// </summary>
public class KLaserBeamSleepState : KTurretSleepState {
	/* 
	 * Beam wake effect.
	 */
	public KBaseParticle kBeamWakeParticle;
	
	#region IMPLEMENTATION
	public override void OnCreate (TalreLorEntity entity)
	{	
		base.OnCreate(entity);
	}
	
	public override void OnStart (TalreLorEntity entity)
	{
		base.OnStart(entity);
		/* 
		 * When in sleep - the beam doesen't have any effect.
		 */
		kBeamWakeParticle.Emit(false);
	}
	
	public override void OnLoop (TalreLorEntity entity)
	{
		if(kEnabled) {
			// While off-screen the sleep state does not check whether to wake.
			base.OnLoop(entity);
		}
	}
	
	public override void OnEnd (TalreLorEntity entity)
	{
	}
	
	public override KEnumTurretState GetState ()
	{
		return KEnumTurretState.K_SLEEP;
	}
	#endregion
}
