/*
 * Laser shot that moves in a straight line and destroys itself once its age passes kLife. When it
 * hits something and the reflection factor is zero or below, it spawns a pooled impact particle at
 * the hit point. The particle is destroyed after 0.4 seconds, and then the shot destroys itself.
 * OnCreate caches the particle's pool ids once.
 */
using UnityEngine;

public sealed class KLaserAmmo : KAmmunition {
	
		public KPooledGameEntity kAmmoCollideParticle;
		
		private float kLifeOfThis = 0;
		
		private KPoolGameEntityKeyPair kIDs;
		
		public KLaserAmmo(){
			
		}
		
		public override void OnCreate ()
		{
			// Stores the pool key pair for the impact particle so that each hit can instantiate
			// from the pool.
			kIDs = FindIDs (kAmmoCollideParticle);
		}
		
		public override void OnStart ()
		{
			base.OnStart ();
			kLifeOfThis = 0;
		}
		
		public override void OnMove ()
		{
			base.OnMove ();
			kPosition += kVelocity  * Time.deltaTime;
			kLifeOfThis += Time.deltaTime;
			
			// The comparison is strict, so a kLife of 1 survives the frame at exactly 1 second.
			if(kLifeOfThis > kLife){
				Destroy();
			}
		}
		
		public override void Destroy ()
		{
			base.Destroy ();
			// Clears the age so the pooled instance starts from zero when reused.
			kLifeOfThis = 0;
		}
		
		public override void OnCollide ()
		{
		}
		
		private void OnTriggerEnter(Collider collider)
		{
			if(kAmmoReflectionFactor <= 0)
			{
				Vector3 kVec = collider.ClosestPointOnBounds(kTransform.position);
				// Yaw is 270 when moving right or not moving along x, and 90 when moving left.
				KPooledGameEntity kp = KPooledGameEntity.Instantiate (kIDs.kGroupID, kIDs.kEntityID, kVec, Quaternion.Euler(0, (kVelocity.x >= 0)?270:90, 0));
				if(null != kp)
				{
					kp.Destroy(0.4f);
				}
				Destroy();
			}else
			{
				kReflectionCount ++;
			}
		}
		
		private void OnCollisionEnter(Collision collision)
		{
			if(kAmmoReflectionFactor <= 0){
				
				// Only the first contact point is used.
				ContactPoint kContact = collision.contacts[0];
				Vector3 kContactPoint = kContact.point;
				Vector3 kNormal = kContact.normal;
				
				Bounds kBounds = collision.collider.bounds;
				
					// The normal component is rounded to one decimal. A value of 0.97 rounds to
					// 1.0 and snaps x to the collider's right face, while 0.94 rounds to 0.9 and
					// leaves x unchanged.
					float kX = Mathf.Round(kNormal.x * 10) / 10;
					if(1.0f <= kX)
					{
						kContactPoint.x = kBounds.center.x + kBounds.size.x / 2;
					}else if(-1.0f  >= kX)
					{
						kContactPoint.x = kBounds.center.x - kBounds.size.x / 2;
					}
					
					float kY = Mathf.Round(kNormal.y * 10) / 10;
					if(1.0f <= kY)
					{
						kContactPoint.y = kBounds.center.y + kBounds.size.y / 2;
					}else if(-1.0f  >= kY)
					{
						kContactPoint.y = kBounds.center.y - kBounds.size.y / 2;
					}
				
				// Yaw here follows the rounded normal rather than the velocity; a kX of zero gives
				// 270.
				KPooledGameEntity kp = KPooledGameEntity.Instantiate (kIDs.kGroupID, kIDs.kEntityID, kContactPoint, Quaternion.Euler(0, (kX >= 0)?270:90, 0));
				if(null != kp)
				{
					kp.Destroy(0.4f);
				}
				Destroy();
			}else{
				kReflectionCount ++;
			}
		}
}
