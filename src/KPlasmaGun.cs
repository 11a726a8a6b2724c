/*
 * Each Shoot makes a new copy of kAmmunition with velocity GunRay times kSpeedOfAmmo, skips the
 * fire-rate gate and returns false.
 */
using UnityEngine;

public class KPlasmaGun : KBaseGun 
{
	public override bool Shoot ()
	{
		KPlasmaAmmo ammo = Instantiate(kAmmunition, kGunPointA.position, Quaternion.identity) as KPlasmaAmmo;
		if(ammo != null)
		{
			ammo.kDamage = kDamage;
			ammo.SetSpeed(GunRay() * kSpeedOfAmmo);
		}
		
		return false;
	}
}
