/*
 * Pooled entity type that KMemoryCard spawns as its pickup effect.
 */
using UnityEngine;

public class KKeyParticleEntity : KPooledGameEntity {
}
