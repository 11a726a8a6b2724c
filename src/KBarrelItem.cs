/*
 * Explosive barrel. When ammo hits it, the base popup shows first. Then an optional pooled
 * fireball effect is spawned, sized and timed, and debris explodes from the barrel's position.
 * Last, the barrel removes itself.
 */
using UnityEngine;

public class KBarrelItem : KBaseItem 
{
	public KBotExplodeEffect kExplodeParticle;
	public float kExplodeSize = 1.2f;
	public float kDamageRange = 1f;
	public KExplodeBot kBarrelDebris;
	
	private KPoolGameEntityKeyPair kExplodeParticleIDs;
	private KPoolGameEntityKeyPair kDebrisIDs;
	
	public override void Awake()
	{
		base.Awake();
		
		// Both lookups run even when a prefab is unassigned; the explosion branch below guards on
		// the prefab itself.
		kExplodeParticleIDs = KPooledGameEntity.FindIDs(kExplodeParticle);
		kDebrisIDs = KPooledGameEntity.FindIDs(kBarrelDebris);
	}
	
	protected override void OnItemGetHit ()
	{
		base.OnItemGetHit();		
		
		// Only the prefab field is checked, so a missing particle skips the fireball while debris
		// still spawns.
		if(kExplodeParticle != null)
		{
			KBotExplodeEffect explosion = KPooledGameEntity.Instantiate(kExplodeParticleIDs.kGroupID, kExplodeParticleIDs.kEntityID, kPosition, Quaternion.identity) as KBotExplodeEffect;
			if(explosion != null)
			{
				// Queues the effect's own removal after kDuration, then overrides the fireball
				// start size, for example 1.2 by default.
				explosion.Destroy(explosion.kDuration);
				explosion.SetFirBallSize(kExplodeSize);
			}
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
