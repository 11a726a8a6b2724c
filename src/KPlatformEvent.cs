/*
 * Forwards each platform contact to the assigned KPlatformEntity, and does nothing when none is
 * assigned.
 */
using UnityEngine;

public sealed class KPlatformEvent : Platform {

	public KPlatformEntity kPlatformEntity;

	#region implemented abstract members of Platform

	public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
	{
		if(kPlatformEntity != null)
			kPlatformEntity.DoAction(collider, character);
	}

	#endregion

}
