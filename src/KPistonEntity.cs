/*
 * Piston hazard that forwards EnableEntity to its child KPistonEntityTranslate. On OnReachEnd it
 * spawns two pooled particles on either side of the given position, each destroyed after 0.3
 * seconds.
 */
using UnityEngine;

public class KPistonEntity : KEntity
{
	public Vector3 kParticleOffset = Vector3.zero;
	public KPistonParticleEntity kPistonParticleAsset;
	
	KPistonEntityTranslate kPistonEntityTranslate;
	KPoolGameEntityKeyPair kIDs;
	
	public KPistonEntity()
	{
	}
	
	public override void Awake()
	{
		base.Awake();
		
		kPistonEntityTranslate = GetComponentInChildren<KPistonEntityTranslate>();
		
		kIDs = KPooledGameEntity.FindIDs(kPistonParticleAsset);
	}
	
	public override void EnableEntity(bool state)
	{
		if(kPistonEntityTranslate!=null)
		{
			kPistonEntityTranslate.OnEntityEnable(state);
		}
	}
	
	public virtual void OnReachEnd(Vector3 position)
	{
		Vector3 pos = position;
		
		// The left particle is shifted kParticleOffset.x to the left and faces -90 about Y, and
		// the right one mirrors it; both are raised by offset.y. Position (5,2) with offset
		// (0.5,0.1) gives (4.5,2.1) and (5.5,2.1).
		pos.x-=kParticleOffset.x;
		pos.y+=kParticleOffset.y;
		
		KPistonParticleEntity leftParticle = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, pos, Quaternion.Euler(0,-90,90)) as KPistonParticleEntity;
		if(leftParticle!=null)
		{
			leftParticle.Destroy(0.3f);
		}
		
		pos = position;
		
		pos.x += kParticleOffset.x;
		pos.y += kParticleOffset.y;
		
		KPistonParticleEntity rightParticle = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, pos, Quaternion.Euler(0,90,90)) as KPistonParticleEntity;
		if(rightParticle!=null)
		{
			rightParticle.Destroy(0.3f);
		}
	}
}
