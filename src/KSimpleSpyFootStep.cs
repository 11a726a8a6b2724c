/*
 * Pooled entity type for footstep effects; spawned copies are cast to it before Destroy is
 * scheduled.
 */
using UnityEngine;

public class KSimpleSpyFootStep : KPooledGameEntity {
}
