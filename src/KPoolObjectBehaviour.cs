/*
 * Component on a pooled clone that returns the clone to its pool by deactivating it, either at
 * once or after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KPoolElement: MonoBehaviour {
}

public class KPoolObjectBehaviour: MonoBehaviour {

    protected KPoolInstanceGameObject kPoolGameObjectInstances;

    public void SetInstance(KPoolInstanceGameObject instance){
        kPoolGameObjectInstances = instance;
    }

    protected virtual void Awake(){

    }

    protected virtual void Start(){
        
    }

    protected virtual void OnTriggerEnter(Collider collider){

    }

    protected virtual void Destroy(){
        if(kPoolGameObjectInstances != null){
            kPoolGameObjectInstances.DeActive();
        }
    }

    protected virtual void Destroy(float dt){
        StartCoroutine(DestroyCoroutine(dt));
    }
    
    /// <summary>
    /// Adds scaled frame time until dt has passed, so it waits at least dt seconds of game time;
    /// with a time scale of 0 it never ends.
    /// </summary>
    protected IEnumerator DestroyCoroutine(float dt){
        float kTime = 0.0f;
        while(kTime < dt){
            kTime += Time.deltaTime;
            yield return null;
        }
            kTime = 0.0f;
        Destroy();
        yield return null;
    }


 
}
