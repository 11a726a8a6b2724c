/*
 * Base for player entities: tracks a death flag through Kill and Respawn and exposes a velocity
 * that only subclasses can set.
 */
using UnityEngine;

public abstract class KBasePlayer : KStateGameEntity
{
	protected bool kIsPlayerDeath = false;
	
	private Vector3 kpVelocity = Vector3.zero;
	public virtual Vector3 kVelocity
	{
		get
		{
			return kpVelocity;
		}
		
		protected set
		{
			kpVelocity = value;
		}
	}
	
	public virtual void Kill()
	{
		kIsPlayerDeath = true;
	}
	
	public virtual void Respawn()
	{
		kIsPlayerDeath = false;
	}
	
	public virtual void OnHit(float damage)
	{
		
	}
}
