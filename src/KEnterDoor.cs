using UnityEngine;

public class KEnterDoor : KBaseDoor{
	
	// if the kDoorToOpen is true, it will open the door, if its false it will close the door
	public override void Update()
	{
		// Needs two door parts; it counts as open only when both reach their end.
		if(kDoorToOpen)
		{
			bool result1 = kInfoOfTheDoors[0].Open(kSpeedOfTheDoor);
			bool result2 = kInfoOfTheDoors[1].Open(kSpeedOfTheDoor);
			
			if(result1 && result2)
			{
				OnDoorOpen();
				SetState(KBaseDoorState.K_OPEN);
			}
		}
		else
		{
			bool result1 = kInfoOfTheDoors[0].Close(kSpeedOfTheDoor);
			bool result2 = kInfoOfTheDoors[1].Close(kSpeedOfTheDoor);
			
			if(result1 && result2)
			{
				OnDoorClose();
			}
		}
	}

	/// <summary>
	/// Once fully closed the door locks and stops updating. OpenTheDoor and triggers then no longer
	/// open it.
	/// </summary>
	protected override void OnDoorClose ()
	{
		enabled = false;
		SetState(KBaseDoorState.K_LOCKED);
	}
}
