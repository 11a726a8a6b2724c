/*
 * Moves a pooled projectile in a straight line on each OnMove and returns it with Destroy once its
 * age passes kLife or it hits something. A trigger contact on the Player layer sends the
 * KSimpleSpy found at OnStart to "death" and destroys the bullet. Other trigger contacts and solid
 * collisions spawn a pooled hit particle that is destroyed after 0.3 seconds, then destroy the
 * bullet, unless kAmmoReflectionFactor is positive, in which case only kReflectionCount grows.
 * OnCreate resolves the particle's pool IDs once, and OnStart and Destroy reset the age so a
 * reused bullet starts fresh.
 */
using UnityEngine;

public class KBulletEntity : KAmmunition
{
	public KPooledGameEntity kAmmoCollideParticle;
	public float kCollideParticleAngleOffset = 90f;
	
	/// <summary>
	/// Seconds lived since OnStart; the bullet is destroyed only once this is strictly greater than
	/// kLife.
	/// </summary>
	float kLifeOfThis;
	KPoolGameEntityKeyPair kIDs;
	KSimpleSpy kPlayer;
	KAudioManager kAudioManager;
	
	public KBulletEntity()
	{
	}
	
	public override void OnCreate()
	{
		kIDs = KPooledGameEntity.FindIDs(kAmmoCollideParticle);
		kAudioManager = FindObjectOfType(typeof(KAudioManager)) as KAudioManager;
	}
	
	public override void OnStart()
	{
		base.OnStart();
		kLifeOfThis = 0;
		kPlayer  = FindObjectOfType(typeof(KSimpleSpy)) as KSimpleSpy;
	}
	
	public override void OnMove()
	{
		base.OnMove();
		kPosition+=kVelocity*Time.deltaTime;
		kLifeOfThis+=Time.deltaTime;
		
		if(kLifeOfThis>kLife)
		{
			Destroy();
		}
	}
	
	public override void Destroy()
	{
		base.Destroy();
		kLifeOfThis = 0;
	}
	
	public override void OnCollide()
	{
	}
	
	public override void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.layer==KLayerManager.Player)
		{
			if(kPlayer!=null)
			{
				kPlayer.ChangeState("death");
			}
			Destroy();
		}
		
		else
		{
			
		if(kAmmoReflectionFactor<=0)
		{
			if(collider.gameObject.layer != KLayerManager.Player)
			{
				Vector3 hitPos = collider.ClosestPointOnBounds(kTransform.position);
				Vector3 hitNormal = kVelocity.normalized;
				
				// Direction of travel in the XY plane: a velocity of (0,1) gives 90 degrees, so
				// with the default offset of 90 the particle is rotated to 180 around Z.
				float angle = Mathf.Atan2(hitNormal.y, hitNormal.x) * Mathf.Rad2Deg;
				
				KPooledGameEntity poolGameEntity = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, hitPos, Quaternion.Euler(0, 0, kCollideParticleAngleOffset+angle)) as KPooledGameEntity;
				if(poolGameEntity!=null)
				{
					poolGameEntity.Destroy(0.3f);
				}
			}
			
			Destroy();
		}
		else
		{
			kReflectionCount++;
		}
		
		}
	}
	
	public override void OnCollisionEnter (Collision collision)
	{
		if(kAmmoReflectionFactor<=0)
		{
			ContactPoint contact = collision.contacts[0];
			
			var hitPos = contact.point;
			var hitNormal = contact.normal;
			
			var b = collision.collider.bounds;
			// Rounding to one decimal makes nearly axis-aligned faces count as exact: 0.96 becomes
			// 1.0 and snaps hitPos.x to the collider's right bounds edge, while 0.94 becomes 0.9
			// and keeps the contact point.
			float nX = Mathf.Round(hitNormal.x*10)/10;
			if(nX >= 1.0f)
			{
				hitPos.x = (b.center.x + b.size.x/2);
			}
			else if(nX <= -1)
			{
				hitPos.x = (b.center.x - b.size.x/2);
			}
			
			float nY = Mathf.Round(hitNormal.y*10)/10;
			if(nY >= 1.0f)
			{
				hitPos.y = (b.center.y+ b.size.y/2);
			}
			else if(nY <= -1)
			{
				hitPos.y = (b.center.y - b.size.y/2);
			}
			
			// Particle faces 270 degrees about Y when the rounded nX is zero or positive, and 90
			// degrees when it is negative.
			KPooledGameEntity poolGameEntity = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, hitPos, Quaternion.Euler(0, nX >= 0 ? 270 : 90, 0)) as KPooledGameEntity;
			if(poolGameEntity!=null)
			{
				poolGameEntity.Destroy(0.3f);
			}
			
			Destroy();
		}
		else
		{
			kReflectionCount++;
		}
	}
}
