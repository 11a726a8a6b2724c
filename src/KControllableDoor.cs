/*
 * A two-leaf door the player toggles with the A key. Pressing A flips kDoorToOpen only when the
 * door is fully closed or fully open, and base Update then moves both leaves. Any collider
 * entering the trigger enables updates, and a finished move disables them unless the player is
 * still inside.
 */
using UnityEngine;

public class KControllableDoor : KSimpleDoor {

	public override void Update()
	{
		if(Input.GetKeyDown(KeyCode.A))
		{
			if(kDoorState == KBaseDoorState.K_CLOSE)
				kDoorToOpen = true;
			else if(kDoorState == KBaseDoorState.K_OPEN)
				kDoorToOpen = false;
		}

		base.Update();
	}

	public override void OnTriggerEnter(Collider collider)
	{
		OnEnterDoor();
	}

	public override void OnTriggerExit(Collider collider)
	{
		OnExitDoor();	
	}

	protected override void OnEnterDoor ()
	{
		kPlayerInsideTheDoor = true;
		enabled = true;
	}

	protected override void OnExitDoor ()
	{
		kPlayerInsideTheDoor = false;
	}

	protected override void OnDoorOpen ()
	{
		if(!kPlayerInsideTheDoor)
			enabled = false;
	}

	protected override void OnDoorClose ()
	{
		if(!kPlayerInsideTheDoor)
			enabled = false;
	}
}
