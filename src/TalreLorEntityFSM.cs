/*
 * Holds entity states keyed by name and runs transitions between them. ChangeState calls OnEnd on
 * the old state, switches, raises kOnStateChange with the new state, then calls OnStart; OnUpdate
 * calls OnLoop on the current state. The state hooks run only when an entity was supplied, but the
 * event fires either way.
 */
using UnityEngine;
using System;
using System.Collections;

public class TalreLorEntityFSM {
    TalreLorEntityState kCurrentState;
    TalreLorEntityState kPreviousState;
    TalreLorEntity kEntity;
    public Hashtable kStates;

    public TalreLorEntityFSM() {
        kStates = new Hashtable();
        kEntity = null;
    }

    public TalreLorEntityFSM(TalreLorEntity entity) {
        kStates = new Hashtable();
        kEntity = entity;
    }

    public event KOnGameEntityStateChange kOnStateChange;

    public void OnUpdate() {
        if (kCurrentState != null) {
            if (kEntity != null) {
                kCurrentState.OnLoop(kEntity);
            }
        }
    }

    public void ChangeState(TalreLorEntityState state) {
        if (kCurrentState != null) {
            // The previous state is updated only when there was a current one. Re-entering the
            // same state runs its OnEnd and OnStart and makes it its own previous state.
            kPreviousState = kCurrentState;
            if (kEntity != null) {
                kPreviousState.OnEnd(kEntity);
            }
        }

        // null is accepted: it clears the current state and still raises the event, passing null.
        kCurrentState = state;
        if (kOnStateChange != null) {
            kOnStateChange(state);
        }

        if (kCurrentState != null) {
            if (kEntity != null) {
                kCurrentState.OnStart(kEntity);
            }
        }
    }

    public TalreLorEntityState GetState(bool isprevious = false) {
        if (isprevious) {
            return kPreviousState;
        }
        else {
            return kCurrentState;
        }
    }

    /// <summary>
    /// A repeated kName keeps the first state added and ignores later ones.
    /// </summary>
    public void AddState(TalreLorEntityState state) {
        if (!kStates.ContainsKey(state.kName)) {
            kStates.Add(state.kName, state);
        }
    }

    /// <summary>
    /// Unknown names are ignored, with no transition and no event.
    /// </summary>
    public void ChangeState(string name) {
        if (kStates.Contains(name)) {
            TalreLorEntityState state = (TalreLorEntityState)kStates[name];
            ChangeState(state);
        }
    }

    public bool IsState(string name) {
        if (kStates.Contains(name)) {
            return true;
        }

        return false;
    }
}
