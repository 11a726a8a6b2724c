/*
 * Opens the linked door when the player's layer enters this trigger and enables the door's updates
 * only if the request was accepted, which does not happen while the door is locked.
 */
using UnityEngine;

public class KDoorTriggerEvent : TalreLorEntityTriggerEvent {

	public KBaseDoor kDoor;

	protected override void OnTriggerEnter (Collider collider)
	{
		if(collider.gameObject.layer == KLayerManager.Player && kDoor != null && !kDoor.IsOpenDoor())
		{
			kDoor.OpenTheDoor();
			if(kDoor.IsOpenDoor()) kDoor.enabled = true;
		}
	}

	protected override void OnTriggerExit (Collider collider)
	{
	}
}
