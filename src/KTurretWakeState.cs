/*
 * Wake turret state. It enables the turret's triggers before base start, runs base loop logic
 * while kEnabled, does nothing on end and reports K_WAKE.
 */
using UnityEngine;


public class KTurretWakeState : KBaseTurretstate
{
	public KTurretWakeState()
	{}

	public override void OnCreate(TalreLorEntity entity) 
	{
		base.OnCreate(entity);
	}
	
	public override void OnStart(TalreLorEntity entity) 
	{
		kThisTurret.EnableTriggers(true);
		
		base.OnStart(entity);
	}
	
	public override void OnLoop(TalreLorEntity entity) 
	{
		if(kEnabled)
		{
			base.OnLoop(entity);
		}
	}
	
	public override void OnEnd(TalreLorEntity entity) 
	{
	}

	public override KEnumTurretState GetState()
	{
		return KEnumTurretState.K_WAKE;
	}
}
