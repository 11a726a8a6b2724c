/*
 * Gun that draws a two-point LineRenderer beam from kStartPoint to kEndPoint each frame. Static
 * beams are never moved. Dynamic beams either follow fixed end transforms or, in ray mode, snap
 * the end point to a raycast hit and deal damage through the fire-rate gate in Shoot. Subclasses
 * must supply kBeamComponent, or EmitBeam does nothing.
 */
using UnityEngine;

public abstract class KBaseBeamGun : KBaseGun 
{
	public Transform kStartPoint;
	public Transform kEndPoint;
	
	public bool kIsStatic = true;
	public bool kIsEndPointIsRay;
	
	protected LineRenderer kBeamComponent;
	protected TalreLorEntity kTarget;
	protected RaycastHit kHitInfo;
	protected Vector3 kHitNormal = Vector3.zero;
	
	public override void Awake ()
	{
		base.Awake();
	}

	/// <summary>
	/// Replaces the base Update, so the base timer step in KBaseGun.Update does not run here.
	/// </summary>
	public override void Update () 
	{
		EmitBeam();
	}
	
	/// <summary>
	/// Returns true whenever the beam renderer and both end transforms exist, even for a static
	/// beam that it leaves untouched; returns false otherwise.
	/// </summary>
	public virtual bool EmitBeam()
	{
		if(kBeamComponent != null && kStartPoint != null && kEndPoint != null)
		{
			if(!kIsStatic)
			{
				if(kIsEndPointIsRay)
				{
					bool rayCastHited = BeamRayCast(out kHitInfo);
					
					// The end transform is moved to the ray's hit point before the line is set, so
					// kEndPoint always shows where the beam stops.
					kEndPoint.position = kHitInfo.point;
					kHitNormal = kHitInfo.normal;
					kBeamComponent.SetPosition(0, kStartPoint.position);
					kBeamComponent.SetPosition(1, kEndPoint.position);
                    
					// Damage is only applied on frames where the inherited fire-rate check lets a
					// shot through, not on every frame the beam touches something.
					if(Shoot())
					{
						if(kTarget != null && kHitInfo.transform == kTarget.transform)
						{
							OnHitTarget(kTarget);
						}
						
						if(rayCastHited && kHitInfo.transform.gameObject.layer == KLayerManager.Player)
						{
							// The player component is looked up on the root of the hit object, so
							// colliders on child objects still count.
							KBasePlayer player = kHitInfo.transform.root.GetComponent<KBasePlayer>();
							if(player != null)
							{
								player.OnHit(kDamage);
							}
						}
					}
				}
				else
				{
					kBeamComponent.SetPosition(0, kStartPoint.position);
					kBeamComponent.SetPosition(1, kEndPoint.position);
				}
			}
            
			return true;
		}
        
		return false;
	}
	
	public virtual void OnHitTarget(TalreLorEntity target)
	{
	
	}
	
	/// <summary>
	/// Returns the vector from the end point to the start point, not a scalar length.
	/// </summary>
	public Vector3 GetDistance()
	{
		return kStartPoint.position - kEndPoint.position;
	}
	
	public bool BeamRayCast(out RaycastHit HitInfo)
	{
		// Casts from the gun's own position along the normalised barrel ray, flipped by the barrel
		// direction's integer value, with no distance limit or layer mask.
		if(Physics.Raycast(kPosition, GunRay().normalized * (int)kDirectionOfTheBarrel, out HitInfo))
		{
			return true;
		}
		return false;
	}
}
