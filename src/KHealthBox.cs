/*
 * Breakable health crate. When ammo hits it, the base score popup shows. It then spawns a pooled
 * health pickup carrying kAmountOfHealth and explodes debris at its position, then removes itself.
 * Player contact does nothing.
 */
using UnityEngine;

public class KHealthBox : KBaseItem 
{
	public float kAmountOfHealth = 1;
	public KHealthItem kHealthItem;
	public KExplodeBot kHealthDebris;
	
	private KPoolGameEntityKeyPair kIDs;
	private KPoolGameEntityKeyPair kDebrisIDs;
	
	public override void Awake()
	{
		base.Awake();
		
		// Pool keys are cached once so each hit can spawn by ID.
		kIDs = KPooledGameEntity.FindIDs(kHealthItem);
		kDebrisIDs = KPooledGameEntity.FindIDs(kHealthDebris);
	}

	protected override void OnItemGetHit ()
	{
		base.OnItemGetHit();
		
		// Turned 180 degrees about Y; the amount is copied only if the spawn casts to KHealthItem.
		KHealthItem item = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, kPosition, Quaternion.Euler(0, 180, 0)) as KHealthItem;
		if(item != null)
		{
			item.kAmountOfHealth = kAmountOfHealth;
		}
		
		KExplodeBot debris = KPooledGameEntity.Instantiate(kDebrisIDs.kGroupID, kDebrisIDs.kEntityID, kPosition, Quaternion.identity) as KExplodeBot;
		if(debris != null)
		{
			debris.Explode(kPosition);
		}
		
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
