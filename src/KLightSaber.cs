using UnityEngine;

public class KLightSaber : KBaseBeamEntity 
{
	public Transform 		kBeam;
	public Transform 		kBeamHead;
	public BoxCollider 		kColliderOfTheEntity;
	
	public float kLengthOfTheBeam = 1f;
	public float kHeightOfTheBeamBody = 0.125f;
	public float kHeightOfTheBeamHead = 0.125f;
	public float kBeamHeadOffset = 0.25f;
	
	public override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// Sets the visible beam and its box collider for a given length. The body scales along local
	/// Y, and the head sits at kHeightOfTheBeamBody * length + kBeamHeadOffset; with the defaults,
	/// a length of 4 puts the head at 0.125 * 4 + 0.25 = 0.75.
	/// </summary>
	public override void SetLength(float length) 
	{
		// The head position is worked out before the clamp below, so a length under 0.1 still
		// places the head from the unclamped value while the body uses 0.1.
		float localY = 	kHeightOfTheBeamBody * length  + kBeamHeadOffset;
		
		if (kBeam && kBeamHead)
		{
			// Clamps only the local copy, so the body scale never drops below 0.1. The collider
			// below also sees the clamped value only when both beam transforms are set.
			if (length < 0.1f)
			{
				length = 0.1f;
			}
			
			kBeam.localScale = new Vector3(1f,length,1f);
			
			Vector3 headPosition = kBeamHead.transform.localPosition;
			headPosition.y = localY;
			
			kBeamHead.transform.localPosition = headPosition;
		}
		
		if (kColliderOfTheEntity != null) 
		{
			// The beam
			Vector3 colliderSize = kColliderOfTheEntity.size;
			
			// Configure the height
			colliderSize.y = (length * kHeightOfTheBeamBody) + kHeightOfTheBeamHead;
			
			kColliderOfTheEntity.size = colliderSize; 
	
			// Centres the box half its height above the beam's local Y, so it grows upward from
			// the beam pivot. This reads kBeam even when the check above found it missing.
			Vector3 center = new Vector3(0f, kBeam.transform.localPosition.y + colliderSize.y / 2f, 0f);
			
			kColliderOfTheEntity.center = center;
		}
	}
	
	/// <summary>
	/// Editor-only preview that applies the same layout as SetLength using kLengthOfTheBeam. It
	/// writes the clamped length back to the serialized field and moves real transforms while the
	/// object is selected.
	/// </summary>
	public void OnDrawGizmosSelected()
	{
		// This equation is based on the pivot of the object
		// So when running the in-game , player will only see the beamhead moving
		
		// If we need to build a mesh based on the pivot, the **kBeamHeadOffset** has to be remove
		
		float localY = 	kHeightOfTheBeamBody * kLengthOfTheBeam  + kBeamHeadOffset;
		
		if (kBeam && kBeamHead)
		{
			if (kLengthOfTheBeam < 0.1f)
			{
				kLengthOfTheBeam = 0.1f;
			}
			
			kBeam.localScale = new Vector3(1f,kLengthOfTheBeam,1f);
			
			Vector3 headPosition = kBeamHead.transform.localPosition;
			headPosition.y = localY;
			
			kBeamHead.transform.localPosition = headPosition;
		}
		
		if (kColliderOfTheEntity != null) 
		{
			// The beam
			Vector3 colliderSize = kColliderOfTheEntity.size;
			
			// Configure the height
			colliderSize.y = (kLengthOfTheBeam * kHeightOfTheBeamBody) + kHeightOfTheBeamHead;
			
			kColliderOfTheEntity.size = colliderSize; 
	
			Vector3 center = new Vector3(0f, kBeam.transform.localPosition.y + colliderSize.y / 2f, 0f);
			
			kColliderOfTheEntity.center = center;
		}
	}
}
