/*
 * Trigger that reports level item 1 to the current level events each time a player-layer collider
 * enters it.
 */
using UnityEngine;

public class KSuicidePoint : TalreLorEntity {
    protected KSimpleSpy kPlayer;

    public override void Awake() {
        base.Awake();
    }

    public override void OnTriggerEnter(Collider collider) {
        if(collider.gameObject.layer == KLayerManager.Player) {
            KLevelEvents.kInstance.OnLevelItemPicked(1);
        }
    }
}
