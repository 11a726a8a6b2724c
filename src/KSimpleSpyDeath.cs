/*
 * Death state for the spy. OnCreate finds the KSimpleSpy and HUD in the scene, resolves pool ids
 * for the explosion asset and fetches the "fx" audio manager. OnStart spawns an explosion at the
 * player's position and triggers it, plays clip 2 and stops clip 0, deactivates the player, then
 * reports the level failed. OnStart relies on OnCreate having run first, since it reads kPlayer
 * and kIDs.
 */
using UnityEngine;

public class KSimpleSpyDeath : TalreLorEntityState {
	public KExplodeBot kPlayerExplodeAsset;
	
	private KSimpleSpy kPlayer;
	private KPoolGameEntityKeyPair kIDs;
	private KGUIHudEvent kGUIHudEvent;
	private KExplodeBot kExplode;
	private KAudioManager kAudioManager;

	public override void OnCreate (TalreLorEntity entity) {		
		kPlayer = FindObjectOfType(typeof(KSimpleSpy)) as KSimpleSpy;
		kGUIHudEvent = FindObjectOfType(typeof(KGUIHudEvent)) as KGUIHudEvent;
		kIDs = KPooledGameEntity.FindIDs(kPlayerExplodeAsset);
		kAudioManager = KAudioManager.GetAudioManager("fx");
	}

	public override void OnStart (TalreLorEntity entity) {
		kExplode = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, kPlayer.kTransform.position, Quaternion.identity) as KExplodeBot;
		if(kExplode != null) { 
			kExplode.Explode(kPlayer.kTransform.position);
		}
		
		if(kAudioManager != null) { 
			kAudioManager.Play2D(2);
			kAudioManager.Stop(0);
		}
		
		if(kPlayer != null) { 
			kPlayer.SetActive(false, true);	
		}
		
		KLevelEvents.kInstance.OnLevelFailed();
	}

	public override void OnLoop (TalreLorEntity entity) {
		if(kEnabled) {
		}
	}

	public override void OnEnd (TalreLorEntity entity) {	
	}
}
