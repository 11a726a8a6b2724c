/*
 * Slides the single leaf kInfoOfTheDoors[0] between positions read from two optional marker
 * transforms and switches a list of KEntity objects along with it. Awake copies the marker
 * positions before base.Awake, then enables the list if the door starts open and disables it
 * otherwise. EnableEntity(true) opens the door and enables the list at once, but the list is
 * disabled only when closing completes, through OnDoorClose. Update calls OnDoorOpen or
 * OnDoorClose on each frame that Open or Close returns true.
 */
using UnityEngine;

public class KEntityAsDoor : KVerticalDoor
{
	
	public Transform kOpenTransform;
	public Transform kCloseTransform;
	
	public KEntity[] kListOfEnitiy = null;
	
	public KEntityAsDoor()
	{
	}
	
	public override void Awake()
	{
		if(kOpenTransform != null)
		{
			kInfoOfTheDoors[0].kOpenPosiiton = kOpenTransform.localPosition;
		}
		
		if(kCloseTransform != null)
		{
			kInfoOfTheDoors[0].kClosePosition = kCloseTransform.localPosition;
		}
		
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
		// The array is indexed directly, so it has to be assigned; null elements are skipped.
		for(int i = 0; i<kListOfEnitiy.Length;++i)
		{
			if(kListOfEnitiy[i]!=null)
			{
				kListOfEnitiy[i].EnableEntity(state);
			}
		}
	}
}
