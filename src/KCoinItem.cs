/*
 * Coin pickup. Ammo hits are ignored, and only player contact counts: it plays the pick sound,
 * shows the score popup at the coin and removes itself.
 */
using UnityEngine;

public class KCoinItem : KBaseItem 
{
	/// <summary>
	/// Replaces the base routing, so colliders tagged "Ammo" never reach any hook.
	/// </summary>
	public override void OnTriggerEnter(Collider collider)
	{
		if(collider.CompareTag("Player"))
		{
			OnItemPick();
		}
	}
	
	protected override void OnItemGetHit()
	{	
		//MAKE COIN Non damageable 
	}
	
	protected override void OnItemPick()
	{
		if(kItemPickAudioSource != null)
		{
			kItemPickAudioSource.Play();
		}
		
		// Checks the prefab field, not the resolved keys, before spawning the popup.
		if(kScorePopUp != null)
		{
			KNumberPopup popUp = Instantiate(kScorePopUpIDs.kGroupID, kScorePopUpIDs.kEntityID, kPosition, Quaternion.identity) as KNumberPopup;
			if(popUp != null)
			{
				popUp.Show(kScoreOfTheItem, kScorePopUpColor);
			}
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
