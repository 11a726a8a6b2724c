/*
 * When base.Shoot returns true, Shoot spawns a pooled KBulletEntity at kGunPointA carrying the
 * gun's damage, ammo speed and barrel angle. Awake first resolves the pool IDs from kAmmunition,
 * and Update defers to the base class.
 */
using UnityEngine;

public class KNonAutoShootGunEntity : KBaseGun
{
	KPoolGameEntityKeyPair kIDs;
	AudioSource kAudio;
	
	public KNonAutoShootGunEntity()
	{
	}
	
	public override void Awake()
	{
		base.Awake();
		
		kIDs = KPooledGameEntity.FindIDs(kAmmunition);
	}
	
	public override void Update()
	{
		base.Update();
	}

	public override bool Shoot()
	{
		if(base.Shoot())
		{
			KBulletEntity bullet = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, kGunPointA.position, Quaternion.identity) as KBulletEntity;
			if(bullet != null)
			{
				bullet.kDamage = kDamage;
				bullet.SetSpeed(kSpeedOfTheAmmo);
				
				bullet.kRotationInAngles = new Vector3(0,0,kAngleOfBarrel);
			
				if(kAudio!=null)
				{
					kAudio.Play();
				}
			}
			
			return true;
		}
		
		return false;
	}
}
