/*
 * A single-leaf door toggled with A. The key flips kDoorToOpen when the door is fully closed or
 * fully open, and Update steps kInfoOfTheDoors[0] toward that target, setting kDoorState once it
 * arrives. Any collider entering the trigger enables updates. Leaving clears kDoorToOpen, so the
 * door closes behind the player, and a finished move disables updates unless the player is inside.
 */
using UnityEngine;

public class KControllableVerticalDoor : KBaseDoor {

	// if the kDoorToOpen is true, it will open the door, if its false it will close the door
	public override void Update()
	{
		if(Input.GetKeyDown(KeyCode.A))
		{
			if(kDoorState == KBaseDoorState.K_CLOSE)
				kDoorToOpen = true;
			else if(kDoorState == KBaseDoorState.K_OPEN)
				kDoorToOpen = false;
		}

		if(kDoorToOpen)
		{
			bool result = kInfoOfTheDoors[0].Open(kSpeedOfTheDoor);

			if(result)
			{
				OnDoorOpen();
				// kDoorState is assigned directly, so OnDoorStateChanged is not raised here.
				kDoorState = KBaseDoorState.K_OPEN;
			}
		}
		else
		{
			bool result = kInfoOfTheDoors[0].Close(kSpeedOfTheDoor);
			
			if(result)
			{
				OnDoorClose();
				kDoorState = KBaseDoorState.K_CLOSE;
			}
		}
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
		kDoorToOpen = false;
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
