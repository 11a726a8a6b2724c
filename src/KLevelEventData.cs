/*
 * Abstract base for level event payloads, holding a level state that starts as None.
 */
using UnityEngine;

using KEnums;

public abstract class KLevelEventData 
{
    KEnumLevelStates kState = KEnumLevelStates.None;

    protected KLevelEventData()
    { }
}
