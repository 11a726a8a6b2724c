/*
 * Shows the red indicator only while the door is K_LOCKED, updating it on every state change.
 */
using UnityEngine;

public class KBlueVerticalDoor : KVerticalDoor {

	public Transform kRedIndicator;

	protected override void OnDoorStateChanged (KBaseDoorState state)
	{
		base.OnDoorStateChanged (state);

		if(state == KBaseDoorState.K_LOCKED)
		{
			kRedIndicator.gameObject.active = true;
		}
		else
		{
			kRedIndicator.gameObject.active = false;
		}
	}
}
