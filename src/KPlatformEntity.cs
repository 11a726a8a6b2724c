/*
 * An entity that implements KIPlatform; its DoAction does nothing unless overridden.
 */
using UnityEngine;

public class KPlatformEntity : TalreLorEntity, KIPlatform {

	public virtual void DoAction (RaycastCollider collider, RaycastCharacterController character)
	{
		
	}
}
