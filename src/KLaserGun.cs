/*
 * Projectile gun. Each shot that passes the base fire-rate gate, while the gun is not inside a
 * trigger, spawns a pooled laser ammo. The ammo gets the damage, layer, velocity, angle and
 * facing. The gun also flashes the nozzle briefly and plays its sound.
 */
using UnityEngine;

public sealed class KLaserGun : KBaseGun 
{
	// Check if the gun is colliding with the wall
	private bool kIsCollideWithWall = false;
	
	private KPoolGameEntityKeyPair kIDs;
	private AudioSource audio;
	
	public override void Awake ()
	{
		base.Awake();
		kIDs = KPooledGameEntity.FindIDs(kAmmunition);
		// The nozzle flash starts hidden and is only shown during a shot.
		HideNozzelBlast();
		
		audio = GetComponent<AudioSource>();
	}
	
	public override bool Shoot()
	{
		// Checking the wall flag first means base.Shoot, and its timers, never run while the gun
		// is blocked.
		if(!kIsCollideWithWall && base.Shoot())
		{
			ShowNozzelBlast();
			
			enabled = true;
			// HideNozzelBlast is called by its name as a string after kNozzelBlastTime seconds,
			// 0.01 by default.
			Invoke("HideNozzelBlast", kNozzelBlastTime);
			
			KLaserAmmo ammo = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, kGunPointA.position, Quaternion.identity) as KLaserAmmo;
			if(ammo != null)
			{
				ammo.kDamage = kDamage;
				ammo.SetLayer(kLayer);
				ammo.SetSpeed(kSpeedOfTheAmmo);
				ammo.kRotationInAngles = new Vector3(0, 0, kAngleOfBarrel);
                // Barrel direction K_LEFT gives an internal angle of 0; any other direction gives
                // 180.
                ammo.SetInternalAngle(new Vector3(0, 0, kDirectionOfTheBarrel == KEnumBaseGunBarrelDirection.K_LEFT ? 0 : 180));
				
				// Play firing sound
				if(audio)
				{
					audio.Play();
				}
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Any trigger collider entering counts as a wall.
	/// </summary>
	protected override void OnTriggerEnter(Collider collider)
	{
		kIsCollideWithWall = true;
	}
	
	protected override void OnTriggerExit(Collider collider)
	{
		kIsCollideWithWall = false;
	}
}
