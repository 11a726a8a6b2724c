/*
 * Beam sized in body segments. SetLength scales the beam's Y and moves the head to the body's top
 * plus an offset. It also stretches the box collider over body and head and centers it above the
 * beam. OnDrawGizmosSelected applies the same layout in the editor from kLengthOfTheBeam.
 */
using UnityEngine;

public class KStaticBeamEntity : KBaseBeamEntity 
{
	public KStaticBeamEntity()
	{}

	public Transform kBeam						= null;
	public Transform kBeamHead					= null;
	public BoxCollider kColliderOfTheEntity		= null;
	
	/// <summary>
	/// The length of the beam.
	/// </summary>
	public float kLengthOfTheBeam				= 1f;
	
	/// <summary>
	/// The height of the beam body.
	/// </summary>
	public float kHeightOfTheBeamBody			= 0.125f;
	
	/// <summary>
	/// The height of the beam head.
	/// </summary>
	public float kHeightOfTheBeamHead			= 0.125f;

	/// <summary>
	/// The beam head offset.
	/// </summary>
	public float kBeamHeadOffset				= 0.25f;
	
	public override void Awake () 
	{
		base.Awake();
	}

	public override void Start ()
	{
		base.Start ();
	}

	public override void SetLength(float length)
	{
		// Height is taken before the 0.1 clamp: length 8 puts the head at 0.125 × 8 + 0.25 = 1.25.
		float height = kHeightOfTheBeamBody * length + kBeamHeadOffset;

		if(kBeam && kBeamHead)
		{
			// The clamp only touches the scale and, when this branch runs, the collider below.
			if(length < 0.1f)
			{
				length = 0.1f;
			}
			
			kBeam.localScale = new Vector3(1, length, 1);
			
			Vector3 localpos = kBeamHead.transform.localPosition;
			localpos.y = height;
			kBeamHead.transform.localPosition = localpos;
		}
		
		if(kColliderOfTheEntity != null)
		{
			Vector3 size = kColliderOfTheEntity.size;
			// For length 8: 8 × 0.125 + 0.125 = 1.125 tall, centered 0.5625 above the beam's local
			// y.
			size.y = length*kHeightOfTheBeamBody + kHeightOfTheBeamHead;
			kColliderOfTheEntity.size = size;

			// Reads kBeam, so a collider without a beam assigned fails here.
			kColliderOfTheEntity.center = new Vector3(0, kBeam.transform.localPosition.y + size.y/2f, 0);
		}
	}

	public void OnDrawGizmosSelected()
	{
		float height = kHeightOfTheBeamBody * kLengthOfTheBeam + kBeamHeadOffset;
		
		if(kBeam && kBeamHead)
		{
			// Writes the clamp back into the serialized field, unlike SetLength.
			if(kLengthOfTheBeam < 0.1f)
			{
				kLengthOfTheBeam = 0.1f;
			}
			
			kBeam.localScale = new Vector3(1, kLengthOfTheBeam, 1);
			
			Vector3 localpos = kBeamHead.transform.localPosition;
			localpos.y = height;
			kBeamHead.transform.localPosition = localpos;
		}
		
		if(kColliderOfTheEntity != null)
		{
			Vector3 size = kColliderOfTheEntity.size;
			size.y = kLengthOfTheBeam*kHeightOfTheBeamBody + kHeightOfTheBeamHead;
			kColliderOfTheEntity.size = size;
			
			kColliderOfTheEntity.center = new Vector3(0, kBeam.transform.localPosition.y + size.y/2f, 0);
		}
	}
}
