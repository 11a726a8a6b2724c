using UnityEngine;

public class KFloorDoor : KBaseDoor{
	
	// if the kDoorToOpen is true, it will open the door, if its false it will close the door
	public override void Update()
	{
		// Needs two door parts. The state is set directly, so OnDoorStateChanged does not fire.
		if(kDoorToOpen)
		{
			bool result1 = kInfoOfTheDoors[0].Open(kSpeedOfTheDoor);
			bool result2 = kInfoOfTheDoors[1].Open(kSpeedOfTheDoor);
			
			if(result1 && result2)
			{
				OnDoorOpen();
				kDoorState = KBaseDoorState.K_OPEN;
			}
		}
		else
		{
			bool result1 = kInfoOfTheDoors[0].Close(kSpeedOfTheDoor);
			bool result2 = kInfoOfTheDoors[1].Close(kSpeedOfTheDoor);
			
			if(result1 && result2)
			{
				OnDoorClose();
				kDoorState = KBaseDoorState.K_CLOSE;
			}
		}
	}

	/// <summary>
	/// Either way the door is re-enabled so it moves toward its new target. A locked door keeps its
	/// old target.
	/// </summary>
	public override void EnableEntity (bool state)
	{
		if(state)
		{
			OpenTheDoor();
			enabled = true;
		}
		else
		{
			CloseTheDoor();
			enabled = true;
		}
	}
}
