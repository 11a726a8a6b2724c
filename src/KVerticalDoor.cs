/*
 * A single-leaf door that opens and closes on timers. While the player is inside, kDoorStateTimer
 * counts up and reopens the door after kDoorStateMinWaitTime. While the player is outside, it
 * closes the door after kDoorStateMaxWaitTime. Entry and exit only reset the timer and enable
 * updates. SetState runs before the arrival hooks, so OnDoorStateChanged sees the new state first.
 */
using UnityEngine;

public class KVerticalDoor : KBaseDoor {

	// if the kDoorToOpen is true, it will open the door, if its false it will close the door
	public override void Update()
	{
		if(kDoorToOpen)
		{
			bool result1 = kInfoOfTheDoors[0].Open(kSpeedOfTheDoor);
			
			if(result1)
			{
				SetState(KBaseDoorState.K_OPEN);
				OnDoorOpen();
			}
		}
		else
		{
			bool result1 = kInfoOfTheDoors[0].Close(kSpeedOfTheDoor);
			
			if(result1)
			{
				SetState(KBaseDoorState.K_CLOSE);
				OnDoorClose();
			}
		}

		if(kPlayerInsideTheDoor)
		{
			kDoorStateTimer += Time.deltaTime;

			if(kDoorStateTimer >= kDoorStateMinWaitTime && kDoorToOpen == false)
			{
				OpenTheDoor();
			}
		}
		else
		{
			kDoorStateTimer += Time.deltaTime;

			// E.g. with kDoorStateMaxWaitTime 3, the door starts closing 3 s after the player
			// leaves, provided it was open.
			if(kDoorStateTimer >= kDoorStateMaxWaitTime && kDoorToOpen == true)
			{
				CloseTheDoor();
			}
		}
	}

	protected override void OnEnterDoor ()
	{
		kDoorStateTimer = 0;
		kPlayerInsideTheDoor = true;
		enabled = true;
	}
	
	protected override void OnExitDoor ()
	{
		kDoorStateTimer = 0;
		kPlayerInsideTheDoor = false;
		enabled = true;
	}
	
	protected override void OnDoorOpen ()
	{
		// An open door with the player outside keeps updating so the close timer can run; a closed
		// door with the player inside likewise keeps updating for the open timer.
		if(!kPlayerInsideTheDoor)
		{
		}
		else
			enabled = false;
	}
	
	protected override void OnDoorClose ()
	{
		if(kPlayerInsideTheDoor)
		{
		}
		else
			enabled = false;
	}
}
