/*
 * Base component for entity states. The state machine keys each one by kName and calls OnStart,
 * OnLoop each update and OnEnd, while entities call OnCreate during Init.
 */
using UnityEngine;

[System.Serializable]
public abstract class TalreLorEntityState : MonoBehaviour{
    public string kName = "NameOfTheState";
    public bool kEnabled = true;

    protected TalreLorEntityState() { 
    }
    
    public abstract void OnCreate(TalreLorEntity entity);
    public abstract void OnStart(TalreLorEntity entity);
    public abstract void OnLoop(TalreLorEntity entity);
    public abstract void OnEnd(TalreLorEntity entity);
}
