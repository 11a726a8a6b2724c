/*
 * Two-leaf door that steps both kInfoOfTheDoors entries each frame and reports open or closed only
 * when both have arrived. EnableEntity picks the direction and keeps the component enabled, and a
 * Player-layer trigger contact sends kPlayer to "death".
 */
using UnityEngine;

public class KGearAsDoor : KBaseDoor
{
	public KGearAsDoor()
	{
	}
	
	public override void Update()
	{
		if(kDoorToOpen)
		{
			// Both leaves are stepped before the check, so neither misses its movement in a frame.
			bool leftFlag = kInfoOfTheDoors[0].Open(kSpeedOfTheDoor);
			bool rightFlag = kInfoOfTheDoors[1].Open(kSpeedOfTheDoor);

			if(leftFlag && rightFlag)
			{
				OnDoorOpen();
				kDoorState = KBaseDoorState.K_OPEN;
			}
		}
		else
		{
			bool leftFlag = kInfoOfTheDoors[0].Close(kSpeedOfTheDoor);
			bool rightFlag = kInfoOfTheDoors[1].Close(kSpeedOfTheDoor);
			
			if(leftFlag && rightFlag)
			{
				OnDoorClose();
				kDoorState = KBaseDoorState.K_CLOSE;
			}
		}
	}
	
	public override void EnableEntity(bool state)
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
	
	public override void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.layer==KLayerManager.Player)
		{
			if(kPlayer!=null)
			{
				kPlayer.ChangeState("death");
			}
		}
	}
}
