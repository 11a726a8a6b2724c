/*
 * Subclass of KEntityExplode adding one public float, kInBetweenDistance, defaulting to 1.
 */
using UnityEngine;

public class KBoxPlatformParticle : KEntityExplode {
    public float kInBetweenDistance = 1.0f;
    
    protected void AlignBoxes() {
    }
}
