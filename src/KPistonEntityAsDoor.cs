/*
 * Slides kInfoOfTheDoors[0] toward the open or closed position read from kOpenTransform and
 * kCloseTransform, both read in Awake before base.Awake, and switches a list of KEntity objects
 * along with it. The list is enabled at Awake if the door starts open, and at once when
 * EnableEntity(true) opens it, but disabled only when closing completes through OnDoorClose. A
 * Player-layer trigger contact sends kPlayer to "death".
 */
using UnityEngine;

public class KPistonEntityAsDoor : KVerticalDoor
{
	
	public Transform kOpenTransform;
	public Transform kCloseTransform;
	
	public KEntity[] kListOfEnitiy = null;
	
	public KPistonEntityAsDoor()
	{
	}
	
	public override void Awake()
	{
		kInfoOfTheDoors[0].kOpenPosiiton = kOpenTransform.localPosition;
		kInfoOfTheDoors[0].kClosePosition = kCloseTransform.localPosition;
		
		base.Awake();
		
		if(kDoorToOpen)
		{
			EnableListOfEntity(true);
		}
		else
		{
			EnableListOfEntity(false);
		}
	}
	
	public override void Update()
	{
		if(kDoorToOpen)
		{
			bool leftFlag = kInfoOfTheDoors[0].Open(kSpeedOfTheDoor);

			// OnDoorOpen runs and the state is set again on every frame that Open returns true
			// while the component stays enabled.
			if(leftFlag == true)
			{
				OnDoorOpen();
				kDoorState = KBaseDoorState.K_OPEN;
			}
		}
		else
		{
			bool leftFlag = kInfoOfTheDoors[0].Close(kSpeedOfTheDoor);

			if(leftFlag == true)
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
			
			EnableListOfEntity(true);
			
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
	
	protected override void OnDoorClose()
	{
		base.OnDoorClose();
		
		EnableListOfEntity(false);
	}
	
	protected void EnableListOfEntity(bool state)
	{
		for(int i = 0; i<kListOfEnitiy.Length;++i)
		{
			if(kListOfEnitiy[i]!=null)
			{
				kListOfEnitiy[i].EnableEntity(state);
			}
		}
	}
}
