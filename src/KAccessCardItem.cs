/*
 * Pickup that works when the player touches it: it plays its pick sound, sets a linked door to
 * K_CLOSE, then removes itself.
 */
using UnityEngine;

public class KAccessCardItem : KBaseItem 
{
	public KBaseDoor kDoorToUnLock;

	protected override void OnItemPick ()
	{
		if(kItemPickAudioSource != null)
		{
			kItemPickAudioSource.Play();
		}
		
		if(kDoorToUnLock != null)
		{
			kDoorToUnLock.SetState(KBaseDoorState.K_CLOSE);
		}
		
		Destroy();
	}

	protected override void OnItemSpawn ()
	{
		
	}

	protected override void OnItemDestory ()
	{
		
	}
}
