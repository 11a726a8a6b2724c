/*
 * Spawns the chosen spy at startup and hooks the camera to it. Awake reads CharacterID from the
 * application environment, treating -1 as 0, instantiates that entry of kListOfSpys at the spawn
 * transform (this object's own transform when none is set), then signals level enter. Start points
 * the camera's bound-follow at the spawned player, initialises the camera and signals level start.
 */
using UnityEngine;

public class KSpawnPlayer : MonoBehaviour {
	public Transform kPlayerSpwanTransform;
	public KSimpleSpy[] kListOfSpys;
	
	private KCamera kPlayerCamera;
	private KSimpleSpy kSpawnedPlayer;
	
	private void Awake() {
		int characterId = 0;
		
		characterId = KApplication.kInstance.GetEnvironment().GetInterger("CharacterID");
		
		characterId = characterId == -1 ? 0 : characterId; 

		if(kPlayerSpwanTransform == null) { 
			kPlayerSpwanTransform = transform;
		}
		
		kSpawnedPlayer = Instantiate(kListOfSpys[characterId], kPlayerSpwanTransform.position, Quaternion.identity) as KSimpleSpy;		
		
		KLevelEvents.kInstance.OnLevelEnter();
	}

	private void Start () {
		kPlayerCamera = FindObjectOfType(typeof(KCamera)) as KCamera;
		if(kPlayerCamera != null) { 
			KCameraBoundFollow camFollow = kPlayerCamera.GetComponent<KCameraBoundFollow>();
			if(camFollow != null) {
				camFollow.kTargetToFollow = kSpawnedPlayer;	
				kPlayerCamera.Init();
			}		
		}
		
		KLevelEvents.kInstance.OnLevelStart();
	}
}
