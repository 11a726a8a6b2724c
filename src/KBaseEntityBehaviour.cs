/*
 * Abstract component base with virtual trigger and collision hooks that receive the other
 * KBaseEntity; each hook does nothing unless a subclass overrides it.
 */
using UnityEngine;

public abstract class KBaseEntityBehaviour: KBaseComponent {
    protected KBaseEntityBehaviour(){ 
    }

    public virtual void OnGameEntityTriggerEnter(KBaseEntity entity) {
    }

    public virtual void OnGameEntityTriggerStay(KBaseEntity entity) {
    }

    public virtual void OnGameEntityTriggerExit(KBaseEntity entity) {
    }

    public virtual void OnGameEntityCollideEnter(KBaseEntity entity) {
    }

    public virtual void OnGameEntityCollideExit(KBaseEntity entity) {
    }

    public virtual void OnGameEntityCollideStay(KBaseEntity entity) {
    }
}   
