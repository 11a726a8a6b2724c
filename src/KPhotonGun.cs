/*
 * Each Shoot makes a new copy of kAmmunition with velocity GunRay times kSpeedOfAmmo, skips the
 * fire-rate gate and returns false.
 */
using UnityEngine;

public class KPhotonGun : KBaseGun 
{
	public override bool Shoot()
	{
		KPhotonAmmo ammo = Instantiate(kAmmunition, kGunPointA.position, Quaternion.identity) as KPhotonAmmo;
		if(ammo != null)
		{
			ammo.kDamage = kDamage;
			ammo.SetSpeed(GunRay() * kSpeedOfAmmo);
		}
		
		return false;
	}
}
