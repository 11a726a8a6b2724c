/*
 * Entity change for a platform that breaks. On wake it collects child renderers and the pool ids
 * of the debris asset. Every Enable call, after the base handling, spawns pooled debris at the
 * platform and emits it there, whatever state is passed.
 */
using UnityEngine;

public class KTouchDestoryPlatformEvent : KEntityChange {
	public KBaseEntityDebris kPlatformDebrisAsset;
	
	private KPoolGameEntityKeyPair kIDs;
	private KBaseEntityDebris kPlatformDebris;
	
	public virtual void Awake () {
		kEntityRenderer = GetComponentsInChildren<Renderer>();
		kIDs = KPooledGameEntity.FindIDs(kPlatformDebrisAsset);
	}
	
	protected override void Enable (bool state) {
		base.Enable (state);		
		
		kPlatformDebris = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, transform.position, Quaternion.identity) as KBaseEntityDebris;
		if(kPlatformDebris != null) { 
			kPlatformDebris.Emit(transform.position);
		}
	}

	protected override void OnGoingToEnable () {	
	}

	protected override void OnGoingToDisable () {		
	}	
}
