/*
 * Switches a collider between named configurations. Each TalreLorEntityColliderStateInfo in the
 * list carries a kState. Apply finds the first entry with the requested state, records it as
 * current, lets that entry reconfigure kColliderOfTheEntity for kColliderType, and raises
 * kColliderStateEvent. With no collider assigned or no matching entry, nothing changes and no
 * event fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalreLorEntityColliderState : MonoBehaviour {
    public delegate void ColliderStateDelegate(KEnumGameEntityColliderState state);

    public Collider kColliderOfTheEntity;
    public KEnumGameEntityColliderType kColliderType;
    KEnumGameEntityColliderState kColliderState;
    [HideInInspector]
    public List<TalreLorEntityColliderStateInfo> kColliderStateList;

    public TalreLorEntityColliderState() {
        kColliderStateList = new List<TalreLorEntityColliderStateInfo>();
    }

    public event ColliderStateDelegate kColliderStateEvent;

    /// <summary>
    /// Duplicates are accepted; Apply and Remove act on the first match only.
    /// </summary>
    public void Add(TalreLorEntityColliderStateInfo collider) {
        kColliderStateList.Add(collider);
    }

    /// <summary>
    /// Removes just the first entry with that state and stops.
    /// </summary>
    public void Remove(KEnumGameEntityColliderState state) {
        var list = kColliderStateList;
        for(int i = 0; i < list.Count; i++) {
            if (list[i].kState == state) {
                list.RemoveAt(i);
                break;
            }
        }
    }

    public bool IsStatePresent(KEnumGameEntityColliderState state) {
        var list = kColliderStateList;
        for(int i = 0; i < list.Count; i++) {
            if (list[i].kState == state) {
                return true;
            }
        }

        return false;
    }

    public void Apply(KEnumGameEntityColliderState state) {
        if(kColliderOfTheEntity != null) {
            var list = kColliderStateList;
            for (int i = 0; i < list.Count; i++) {
                if(list[i].kState == state) {
                    // The current state is recorded only when a matching entry is found.
                    kColliderState = state;
                    list[i].Change(kColliderOfTheEntity, kColliderType);

                    if(kColliderStateEvent != null) {
                        kColliderStateEvent(state);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same as Apply with the Default state.
    /// </summary>
    public void ApplyDefault() {
        if (kColliderOfTheEntity != null) {
            var list = kColliderStateList;
            for (int i = 0; i < list.Count; i++) {
                if (list[i].kState == KEnumGameEntityColliderState.Default) {
                    kColliderState = KEnumGameEntityColliderState.Default;
                    list[i].Change(kColliderOfTheEntity, kColliderType);

                    if (kColliderStateEvent != null) {
                        kColliderStateEvent(kColliderState);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the last state applied through Apply or ApplyDefault.
    /// </summary>
    public KEnumGameEntityColliderState GetState() {
        return kColliderState;
    }
}
