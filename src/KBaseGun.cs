/*
 * Base for guns. It keeps a running timer and gates shots by kRateOfFire. Between shots it calls
 * an eject hook kGoingToEjectAt seconds after each shot. It derives the aim direction from two gun
 * points in the XY plane. Shoot stores the direction, angle and velocity for the next projectile,
 * which subclasses then spawn. Timers reset on disable.
 */
using UnityEngine;

public abstract class KBaseGun : TalreLorEntity 
{
	public string kNameOftheGun = "Dummy";
	public KAmmunitionLayer kLayer;
	public Transform kGunPointA;
	public Transform kGunPointB;
	public Transform kNozzelBlast;
	public bool kFireOnStart;
	public int kShootPerTrigger;
	public float kNozzelBlastTime = 0.01f;
	public float kDamage = 1;	
	public float kRateOfFire = 1;
	public float kGoingToEjectAt = 0.9f;
	public float kSpeedOfAmmo = 1;
	
	public KAmmunition kAmmunition;
	
	protected float kLastShootTime;
	protected float kLastEjectTime;
	protected Vector3 kVelocityOfAmmo = Vector3.zero;
	protected Vector3 kSpeedOfTheAmmo = Vector3.zero;
	protected float kAngleOfBarrel;
	protected float kTime;

	[HideInInspector]
	public KEnumBaseGunBarrelDirection kDirectionOfTheBarrel = KEnumBaseGunBarrelDirection.K_LEFT;
	
	public override void Start () 
	{
		base.Start ();
		
		kTime = 0;
		
		// Back-dates both timers so the first Shoot fires at once: with kRateOfFire 1,
		// kLastShootTime is -1 and 0 >= -1 + 1 passes.
		if(kFireOnStart)
		{
			kLastShootTime = -kRateOfFire;
			kLastEjectTime = -kGoingToEjectAt;
		}
	}
	
	public override void Update () 
	{
		base.Update ();
		
		kTime += Time.deltaTime;
	}
	
	/// <summary>
	/// Zeroing the timers means a re-enabled gun must wait a full kRateOfFire before its next shot.
	/// </summary>
	public virtual void OnDisable()
	{
		kTime = 0;
		kLastEjectTime = 0;
		kLastShootTime = 0;
	}
	
	public virtual bool Shoot()
	{
		// Eject trace with defaults: after a shot at t=0 the hook fires at t=0.9, then
		// kLastEjectTime becomes 1.9. This keeps it from firing again before the shot at t=1
		// resets it to 1, so the hook fires once per cycle.
		if(kTime >= kLastEjectTime + kGoingToEjectAt)
		{
			kLastEjectTime = kTime + 1;
			OnGoingToEjectBullet();
		}
		
		if(kTime >= kLastShootTime + kRateOfFire)
		{
			kLastShootTime = kTime;
			kLastEjectTime = kTime;
			
			// The aim is normalised, its angle is taken with Atan2 in degrees, and the ammo
			// velocity is that direction scaled by the barrel direction's integer value and
			// kSpeedOfAmmo.
			kVelocityOfAmmo = GunRay().normalized;
			kAngleOfBarrel = Mathf.Atan2(kVelocityOfAmmo.y, kVelocityOfAmmo.x) * Mathf.Rad2Deg;
			kSpeedOfTheAmmo = (int)kDirectionOfTheBarrel * kVelocityOfAmmo * kSpeedOfAmmo;
				
			return true;
		}
		
		return false;
	}
	
	protected void ShowNozzelBlast()
	{
		if(kNozzelBlast != null)
		{
			kNozzelBlast.gameObject.SetActive(true);
		}
	}
	
	protected void HideNozzelBlast()
	{
		if(kNozzelBlast != null)
		{
			kNozzelBlast.gameObject.SetActive(false);
		}	
	}
	
	public virtual void OnGoingToEjectBullet()
	{
	}
	
	/// <summary>
	/// True only when the first collider hit belongs to exactly the target's transform; a hit on a
	/// child of the target returns false.
	/// </summary>
	public virtual bool CanSeeTheTarget(TalreLorEntity target)
	{
		RaycastHit hitInfo;
		if(Physics.Raycast(kPosition, GunRay().normalized * (int)kDirectionOfTheBarrel, out hitInfo))
		{
			if(hitInfo.transform == target.kTransform)
			{
				return true;
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Only direction values of exactly 1 or -1 change z; any other value writes the local position
	/// back unchanged.
	/// </summary>
	public void SetDepthAsPerDirection(float direction, float depth = 0)
	{
		Vector3 localPos = kLocalPosition;
		if(direction == 1)
		{
			localPos.z = depth;
		}
		else if(direction == -1)
		{
			localPos.z = -depth;
		}
		kLocalPosition = localPos;
	}
	
	/// <summary>
	/// Flattens both points to z=0, then crosses forward with A minus B to get a vector at right
	/// angles in the XY plane. For example, A-B=(1,0,0) gives (0,1,0). The result is not
	/// normalised; its length equals the distance between the points.
	/// </summary>
	public Vector3 GunRay()
	{
		Vector3 pointA = kGunPointA.position;
		Vector3 pointB = kGunPointB.position;
		
		pointA.z = 0;
		pointB.z = 0;
		
		return Vector3.Cross(Vector3.forward, pointA - pointB);
	}
	
	protected virtual void OnTriggerEnter(Collider collider)
	{
	
	}
	
	protected virtual void OnTriggerExit(Collider collider)
	{
	
	}
	
	void OnDrawGizmos() 
	{
		Gizmos.DrawLine(kGunPointA.position, kGunPointB.position);
		Gizmos.DrawRay(kGunPointA.position, GunRay() * (int)kDirectionOfTheBarrel);
	}
}
