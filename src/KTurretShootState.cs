/*
 * Turret shooting cycle. Each loop adds time. After kShootWaitTime, and if required only once the
 * target is seen, auto-tracking pauses and shooting starts. Every later loop fires; once a shot
 * succeeds with the timer at kShootTime or beyond, tracking resumes and waiting starts again.
 */
using UnityEngine;


public class KTurretShootState : KBaseTurretstate
{
	public bool	kEnableRaycast 				= false;
	public bool	kShootOnlyIfSeeIt 			= false;
	public bool	kShootImmediatelyOnStart 	= false;

	public float kShootTime 				= 1.0f;
	public float kShootWaitTime 			= 1.0f;
	public float kSpeedOfTheAnimation		= 1.0f;
	public float kRateOfFire				= 1.0f;

	bool	kCanShoot						= false;
	/// <summary>
	/// Counts time in whichever phase is active and resets on each switch.
	/// </summary>
	float	kShootTimer						= 0.0f;

	public KTurretShootState()
	{
		kEnableRaycast 						= false;
		kShootOnlyIfSeeIt 					= false;
		kShootImmediatelyOnStart 			= false;

		kShootTime 							= 1.0f;
		kShootWaitTime 						= 1.0f;
		kSpeedOfTheAnimation				= 1.0f;
		kRateOfFire							= 1.0f;

		kCanShoot							= false;
		kShootTimer							= 0.0f;
	}

	public override void OnCreate(TalreLorEntity entity) 
	{
		base.OnCreate(entity);
	}

	public override void OnStart(TalreLorEntity entity) 
	{
		kCanShoot 			= false;
		kShootTimer 		= 0.0f;
		// Starting at the wait time lets the first loop begin shooting at once.
		kShootTimer 		= kShootImmediatelyOnStart ? kShootWaitTime : 0.0f;

		// Set before base start, and cleared in OnEnd.
		kThisTurret.kIsShootState = true;

		base.OnStart(entity);

		// Pushed to the gun on start and again after every successful shot.
		kThisTurret.kGunOfTheTurret.kRateOfFire = kRateOfFire;
		kThisTurret.SetSpeed(kAnimationName, kSpeedOfTheAnimation);
	}

	public override void OnLoop(TalreLorEntity entity) 
	{
		if(kEnabled)
		{
			base.OnLoop(entity);

			kShootTimer += Time.deltaTime;

			// Only an x of exactly 1 counts as forward. Any other value, including fractional
			// ones, selects K_LEFT.
			kThisTurret.kGunOfTheTurret.kDirectionOfTheBarrel = kThisTurret.KForward.x == 1 ? KEnumBaseGunBarrelDirection.K_RIGHT : KEnumBaseGunBarrelDirection.K_LEFT;
			// Gun depth follows the facing sign, with 0.1 passed as the amount.
			kThisTurret.kGunOfTheTurret.SetDepthAsPerDirection(kThisTurret.KForward.x, 0.1f);

			if(!kCanShoot)
			{
				if(kShootTimer >= kShootWaitTime)
				{
					if(kShootOnlyIfSeeIt)
					{
						// Raycast mode checks through the gun; otherwise the turret's own sight
						// check decides.
						if(kEnableRaycast)
						{
							if(kThisTurret.kGunOfTheTurret.CanSeeTheTarget(kThisTurret.kTarget))
							{
								kThisTurret.PauseAutoTrack(true);
								kCanShoot = true;
								kShootTimer = 0.0f;
							}
						}
						else
						{
							if(kThisTurret.CanSeeTheTarget())
							{
								kThisTurret.PauseAutoTrack(true);
								kCanShoot = true;
								kShootTimer = 0.0f;
							}
						}
					}
					else
					{
						kThisTurret.PauseAutoTrack(true);
						kCanShoot = true;
						kShootTimer = 0.0f;
					}
				}
			}
			else if(kCanShoot)
			{
				// Shooting is tried every loop. The phase ends only on a loop where Shoot succeeds
				// after kShootTime has passed, so failed shots stretch it.
				if(ShootAndAnimate())if(kShootTimer >= kShootTime)
				{
					kThisTurret.PauseAutoTrack(false);
					kCanShoot = false;
					kShootTimer = 0.0f;
				}
			}
		}
	}

	public override void OnEnd(TalreLorEntity entity) 
	{
		kThisTurret.kIsShootState = false;
	}

	public override KEnumTurretState GetState()
	{
		return KEnumTurretState.K_SHOOT;
	}
	
	/// <summary>
	/// Returns true only when the turret's Shoot succeeds, then restarts the animation at
	/// kSpeedOfTheAnimation.
	/// </summary>
	bool ShootAndAnimate()
	{
		if(kThisTurret != null)
		{
			if(kThisTurret.Shoot())
			{
				kThisTurret.kGunOfTheTurret.kRateOfFire = kRateOfFire;
				kThisTurret.CrossFade(kAnimationName, 0.0f);
				kThisTurret.SetSpeed(kAnimationName, kSpeedOfTheAnimation);
				return true;
			}
		}

		return false;
	}
}
