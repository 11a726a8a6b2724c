using UnityEngine;

/// <summary>
/// 	Turret_State_KLaserBeamShootState.cs
/// </summary>
public class KLaserBeamShootState : KTurretShootState {	
	public Transform kBeamColliderSpark;
	
	#region IMPLEMENTATION
	public override void OnCreate (TalreLorEntity entity)
	{
		base.OnCreate(entity);
		
		/* Disable the beam damage the character*/ 
		if(kBeamColliderSpark) {	
			// The beam collider stays off until the shoot state starts.
			kBeamColliderSpark.gameObject.SetActiveRecursively(false);
		}
	}
	
	public override void OnStart (TalreLorEntity entity)
	{
		base.OnStart(entity);
		kThisTurret.kIsShootState					=	true;
		kThisTurret.kGunOfTheTurret.kActive			=	true;
		/* Enable the beam damage the character*/		
		if(kBeamColliderSpark) {	
			kBeamColliderSpark.gameObject.SetActiveRecursively(true);
		}
	}
	
	public override void OnLoop (TalreLorEntity entity)
	{
		// Off-screen turrets keep shooting but stop their timer and state switching, since
		// visibility sets kEnabled.
		if(kEnabled) {
			base.OnLoop(entity);
		}
	}
	
	public override void OnEnd (TalreLorEntity entity)
	{
		// The gun and shoot flag are turned off before the beam collider so aiming stops together
		// with damage.
		kThisTurret.kGunOfTheTurret.kActive =	false;
		kThisTurret.kIsShootState			=	false;
		/* Disable the beam damage the character*/ 
		if(kBeamColliderSpark) {	
			kBeamColliderSpark.gameObject.SetActiveRecursively(false);
		}
	}
	#endregion
}
