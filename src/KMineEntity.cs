/*
 * Subclass of KEntity with no members of its own, so it behaves exactly like KEntity.
 */
using UnityEngine;

public class KMineEntity : KEntity 
{
}
