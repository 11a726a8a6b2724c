/*
 * Sleep turret state: only base behavior, run in OnLoop while kEnabled, with an empty OnEnd and
 * K_SLEEP as its id.
 */
using UnityEngine;

public class KTurretSleepState : KBaseTurretstate
{
	public KTurretSleepState()
	{}

	public override void OnCreate(TalreLorEntity entity) 
	{
		base.OnCreate(entity);
	}
	
	public override void OnStart(TalreLorEntity entity) 
	{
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
		return KEnumTurretState.K_SLEEP;
	}
}
