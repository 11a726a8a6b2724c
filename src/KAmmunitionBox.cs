/*
 * Breakable crate that drops ammo. When a collider tagged "Ammo" hits it, the base shows the score
 * popup. It then spawns a pooled ammo pickup that carries this crate's ammo amount, and a debris
 * entity that explodes at the crate's position. Last, it removes itself through Destroy. Player
 * contact does nothing.
 */
using UnityEngine;

public class KAmmunitionBox : KBaseItem 
{
	public float kAmountOfAmmo = 1;
	public KAmmunitionItem kAmmoItem;
	public KExplodeBot kAmmoBoxDebris;

	private KPoolGameEntityKeyPair kIDs;
	private KPoolGameEntityKeyPair kDebrisIDs;

	public override void Awake()
	{
		base.Awake();
		
		// Pool keys are resolved once here so each hit can spawn by group and entity ID without
		// searching again.
		kIDs = KPooledGameEntity.FindIDs(kAmmoItem);
		kDebrisIDs = KPooledGameEntity.FindIDs(kAmmoBoxDebris);
	}
	
	protected override void OnItemGetHit ()
	{
		base.OnItemGetHit();
		
		// The pickup is turned 180 degrees about Y and inherits kAmountOfAmmo only when the pooled
		// spawn really is a KAmmunitionItem.
		KAmmunitionItem ammo = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, kPosition, Quaternion.Euler(0, 180, 0)) as KAmmunitionItem;
		if(ammo != null)
		{
			ammo.kAmountOfAmmo = kAmountOfAmmo;
		}
		
		
		KExplodeBot debris = KPooledGameEntity.Instantiate(kDebrisIDs.kGroupID, kDebrisIDs.kEntityID, kPosition, Quaternion.identity) as KExplodeBot;
		if(debris != null)
		{
			debris.Explode(kPosition);
		}
		
		// Runs OnItemDestory before the pooled entity is released.
		Destroy();
	}
	
	protected override void OnItemPick ()
	{		
		
	}

	protected override void OnItemSpawn ()
	{
		
	}

	protected override void OnItemDestory ()
	{
		
	}
}
