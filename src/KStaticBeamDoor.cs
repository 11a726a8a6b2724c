/*
 * A scale-based door whose one scale value is copied into the length of each beam entity, so
 * opening grows the beams toward kOpenScale and closing shrinks them toward kCloseScale. With
 * kAutoUpdateBeamEntities set, Awake replaces the inspector list with the child entities.
 * EnableEntity goes through the lock-checked requests and always enables updates.
 */
using UnityEngine;

public class KStaticBeamDoor : KBaseScaleDoor {

	public bool kAutoUpdateBeamEntities;

	public KBaseBeamEntity[] kBeamEntity;

	public override void Awake ()
	{
		base.Awake();

		if(kAutoUpdateBeamEntities)
			kBeamEntity = GetComponentsInChildren<KBaseBeamEntity>();

		// With no leaves configured, both Awake and Update return before touching the beams.
		if(kInfoOfTheDoors.Length <= 0)
			return;

		float length = kInfoOfTheDoors[0].GetScale();

		for(int i = 0; i < kBeamEntity.Length; i++)
		{
			kBeamEntity[i].SetLength(length);
		}
	}

	public override void Update ()
	{
		if(kInfoOfTheDoors.Length <= 0)
			return;

		if(kDoorToOpen)
		{
			bool result1 = kInfoOfTheDoors[0].Open(kSpeedOfTheDoor);

			if(result1)
			{
				OnDoorOpen();
				kDoorState = KBaseDoorState.K_OPEN;
			}
		}
		else
		{
			bool result1 = kInfoOfTheDoors[0].Close(kSpeedOfTheDoor);
			
			if(result1)
			{
				OnDoorClose();
				kDoorState = KBaseDoorState.K_CLOSE;
			}
		}

		float length = kInfoOfTheDoors[0].GetScale();
		
		for(int i = 0; i < kBeamEntity.Length; i++)
		{
			kBeamEntity[i].SetLength(length);
		}
	}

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
