/*
 * Spawns pooled footstep effects for the spy: OnFoot does so only while the parent controller is
 * running, walking or sliding, and OnLand does so every time. Each effect is placed 0.15 along x
 * from this object, rotated 180 degrees about z, and given Destroy(0.5f). Pool ids for the
 * assigned asset are looked up once on wake.
 */
using UnityEngine;

public class KSimpleSpyAnimationEvent : MonoBehaviour {
	public KSimpleSpyFootStep kFootParticleAsset;
	
	private KPoolGameEntityKeyPair kIDs;
	private RaycastCharacterController kPlayerController;
	
	protected void Awake () {
		kPlayerController = GetComponentInParent<RaycastCharacterController>();
		kIDs = KPooledGameEntity.FindIDs(kFootParticleAsset);
	}
	
	public void OnFoot() {
		if(kPlayerController != null) { 
			if(kPlayerController.State == CharacterState.RUNNING 
				|| kPlayerController.State == CharacterState.WALKING
				|| kPlayerController.State == CharacterState.SLIDING) { 
				Vector3 position = transform.position;
				position.x += 0.15f;
				
				KSimpleSpyFootStep footStep = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, 
					position, Quaternion.Euler(0f, 0f, 180f)) as KSimpleSpyFootStep;		
					
				if(footStep != null) { 
					footStep.Destroy(0.5f);
				}
			}
		}
	}
	
	public void OnLand() { 
		Vector3 position = transform.position;
		position.x += 0.15f;
		
		KSimpleSpyFootStep footStep = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, 
				position, Quaternion.Euler(0f, 0f, 180f)) as KSimpleSpyFootStep;				
				
		if(footStep != null) { 
			footStep.Destroy(0.5f);
		}
	}
}
