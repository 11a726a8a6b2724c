/*
 * Collectible card that reacts when a collider on the player layer enters its trigger. It reports
 * level item 0 to the current level events and plays a 2D sound when an fx audio manager was
 * found. It then spawns a pooled key effect at its own position and deactivates itself. Pool IDs
 * for the effect asset are resolved in Awake, and the audio manager in Start.
 */
using UnityEngine;

public class KMemoryCard : TalreLorEntity {
    public KKeyParticleEntity kKeyParticleAsset;

    protected KSimpleSpy kPlayer;

    private KPoolGameEntityKeyPair kIDs;
    
    private KAudioManager kAudioManager;

    public override void Awake() {
        base.Awake();
        
        kIDs = KPooledGameEntity.FindIDs(kKeyParticleAsset);
    }

    public override void Start() {
        base.Start();
        
        kAudioManager = KAudioManager.GetAudioManager("fx");
    }

    public override void OnTriggerEnter(Collider collider) {
        if(collider.gameObject.layer == KLayerManager.Player) {
            Vector3 pos = transform.position;
            
            KLevelEvents.kInstance.OnLevelItemPicked(0);

            if(kAudioManager != null) {
                kAudioManager.Play2D(4);
            }
            
            KKeyParticleEntity effectEnt = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, pos, Quaternion.Euler(0, 0, -180)) as KKeyParticleEntity;
            
            if(effectEnt != null) {
                effectEnt.Destroy(0.5f);
            }
            
            // Deactivation hides the card after pickup; KSimpleSpyLevelEvent also hides it on
            // level entry once it is stored as collected.
            gameObject.SetActive(false);
        }
    }
}
