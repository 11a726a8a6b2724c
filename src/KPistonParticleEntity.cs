/*
 * Pooled game entity type that adds no members to KPooledGameEntity.
 */
using UnityEngine;

public class KPistonParticleEntity : KPooledGameEntity {
}
