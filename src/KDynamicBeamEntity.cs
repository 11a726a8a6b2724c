/*
 * Beam whose length follows a raycast each frame. Update calls OnUpdateBeam, which needs both
 * points set and kIsStatic false to do anything. In ray mode it casts from the start point, moves
 * the end point to the hit, resizes the beam and forwards ENTITY hits to OnTriggerEnter. Without
 * ray mode it resizes from the last stored hit.
 */
using UnityEngine;

public class KDynamicBeamEntity : KStaticBeamEntity 
{
	public Transform kStartPoint			= null;
	public Transform kStartPointOffset		= null;
	public Transform kEndPoint				= null;
	public Transform kEndPointParticle		= null;
	public bool	kIsEndPointIsRay			= false;
	public bool kIsStatic 					= true;


	protected RaycastHit kHitInfo;
	protected Vector3 kHitNormal			= Vector3.zero;

	// Use this for initialization
	public override void Awake () 
	{
		base.Awake();

		if(kEndPointParticle != null)
		{
			// The end particle stays hidden until the first ray-mode update shows it.
			kEndPointParticle.gameObject.SetActiveRecursively(false);
		}
	}

	public override void Update()
	{
		OnUpdateBeam();
	}
	
	/// <summary>
	/// Returns true whenever both points are set, even when static or nothing is hit.
	/// </summary>
	public virtual bool OnUpdateBeam()
	{
		if(kStartPoint != null && kEndPoint != null)
		{
			if(!kIsStatic)
			{
				if(kIsEndPointIsRay)
				{
					bool hit = RayCastBeam(out kHitInfo);

					if(hit)
					{
						kEndPoint.position = kHitInfo.point;
						kHitNormal = kHitInfo.normal;
						// Converts hit distance to body segments: distance 1.125 with head and
						// body 0.125 gives (1.125 − 0.125) / 0.125 = 8.
						SetLength((kHitInfo.distance - kHeightOfTheBeamHead)/kHeightOfTheBeamBody);
						
						// Hits on the ENTITY layer are treated as touching the beam.
						if(kHitInfo.collider != null && kHitInfo.collider.gameObject.layer == (int)KEnumLayer.ENTITY)
						{
							OnTriggerEnter(kHitInfo.collider);
						}
					}
					
					if(kEndPointParticle != null)
					{
						if(!kEndPointParticle.gameObject.active)
						{
							kEndPointParticle.gameObject.SetActiveRecursively(true);
						}
						
						kEndPointParticle.position = kEndPoint.position;
						Quaternion rotation =  kEndPointParticle.rotation;
						// Only the z component of the particle's rotation quaternion is taken from
						// the down-to-normal rotation.
						rotation.z = Quaternion.FromToRotation(Vector3.down, kHitNormal).z;
						kEndPointParticle.rotation = rotation;
					}
				}
				else
				{
					// kHitInfo here is whatever the last raycast left, or default if none ran.
					SetLength((kHitInfo.distance - kHeightOfTheBeamHead)/kHeightOfTheBeamBody);
				}
			}

			return true;
		}

		return false;
	}
	
	public bool RayCastBeam(out RaycastHit HitInfo)
	{
		// Casts without distance limit, using the fixed layer mask, against the negated
		// perpendicular.
		if(Physics.Raycast(kStartPoint.position, -1* GetDirection().normalized, out HitInfo, Mathf.Infinity, -2887681))
		{
			return true;
		}
		
		return false;
	}

	public Vector3 GetDirection()
	{
		Vector3 pos1 = kStartPoint.position;
		Vector3 pos2 = kStartPointOffset.position;

		pos1.z = 0;
		pos2.z = 0;

		// Perpendicular to the offset-to-start line in the XY plane: with start one unit right of
		// the offset the result is (0,1,0), so the ray goes down.
		return Vector3.Cross(Vector3.forward, pos1 - pos2);
	}
	
	public Vector3 GetDistance()
	{
		return kStartPoint.position - kEndPoint.position;
	}
	
	/// <summary>
	/// Empty override, so enabling or disabling through this call has no effect.
	/// </summary>
	public override void EnableEntity(bool state)
	{
	}

	/// <summary>
	/// Shows the reference line and the ray direction in the editor; needs both start transforms
	/// set.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.DrawLine(kStartPoint.position, kStartPointOffset.position);
		Gizmos.DrawRay(kStartPoint.position, GetDirection() * -1);
	}
}
