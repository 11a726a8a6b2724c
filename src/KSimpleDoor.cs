using UnityEngine;

public class KSimpleDoor : KBaseDoor {
	
	// if the kDoorToOpen is true, it will open the door, if its false it will close the door
	public override void Update()
	{
		// Needs two door parts and settles only when both arrive. The state is set without
		// SetState.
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
}
