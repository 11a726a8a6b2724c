/*
 * Beam gun that drives a LineRenderer and keeps an optional particle object at the beam's end,
 * tilted toward the last hit normal.
 */
using UnityEngine;

public class KLaserBeamGun : KBaseBeamGun 
{
	public GameObject kCollideParticle;
	public LineRenderer kBeam;
	
	public override void Awake()
	{
		base.Awake();
		
		// Supplies the renderer the base EmitBeam requires; without kBeam the beam never draws.
		kBeamComponent = kBeam;
	}

	public override void Update () 
	{
		base.Update ();
		
		if(kCollideParticle != null)
		{
			kCollideParticle.transform.position = kEndPoint.position;

			Quaternion rot = kCollideParticle.transform.rotation;
			// Copies only the z component of the rotation from down to the hit normal into the
			// current quaternion, leaving x, y and w as they were.
			rot.z = Quaternion.FromToRotation(Vector3.down, kHitNormal).z;
			kCollideParticle.transform.rotation = rot;
		}
	}
	
	public override void OnHitTarget(TalreLorEntity target)
	{
	
	}

}
