/*
 * A concrete state-driven entity that only passes Awake, Start and Update on to its base and
 * ignores every state change.
 */
using UnityEngine;

public class DummyCharacter : KStateGameEntity {
    public DummyCharacter() { 
        
    }
    
    public override void Awake() {
        base.Awake();
    }
    
    public override void Start() { 
        base.Start();
    }
    
    public override void Update() { 
        base.Update();
    }

    public override void OnStateChaged(TalreLorEntityState state) {
    }
} 
