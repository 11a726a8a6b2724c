using UnityEngine;

[AddComponentMenu("Platform/TopStep")]
public class TopStepPlatform : Platform {

	public override Transform ParentOnStand(RaycastCharacterController character)
	{
		//anything standing on top becomes a child of this platform.  Only affects colliders
		//that pass their DoAction call to this platform.  **Important** update happens after movement.
		return myTransform;
	}
}
