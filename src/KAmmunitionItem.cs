/*
 * Ammo pickup that holds an amount; on player contact it plays its pick sound and removes itself.
 */
using UnityEngine;

public class KAmmunitionItem : KBaseItem 
{
	public float kAmountOfAmmo = 1;

	protected override void OnItemPick ()
	{
		if(kItemPickAudioSource != null)
		{
			kItemPickAudioSource.Play();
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
