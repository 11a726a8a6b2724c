/*
 * A concrete TalreLorEntityState with a public KRunSpeed setting, whose four lifecycle hooks do
 * nothing when called.
 */
using UnityEngine;

public class KRunGameState : TalreLorEntityState {
    public float KRunSpeed;
    
    public KRunGameState() {
        
    }
    
    public override void OnCreate (TalreLorEntity entity){
    }
    
    public override void OnStart (TalreLorEntity entity){
    }
    
    public override void OnLoop (TalreLorEntity entity){
    }
    
    public override void OnEnd (TalreLorEntity entity){
    }
} 
