/*
 * One pooled clone that tracks whether it is spawned and switches itself and all its descendants
 * on or off together.
 */
using System;
using UnityEngine;

[System.Serializable]
public class KPoolInstanceGameObject {
    public bool kIsSpawned;
    public GameObject kPoolGameObject;
    public Transform[] kChildGameObjects;
    public int kInstanceId = -1;

    public void InitPoolInstance(){
        if(kPoolGameObject != null){
            // GetComponentsInChildren includes the root's own Transform, so the toggles below
            // cover the clone itself as well.
            kChildGameObjects = kPoolGameObject.GetComponentsInChildren<Transform>();
            KPoolObjectBehaviour objBehaviourPtr = kPoolGameObject.GetComponentInChildren<KPoolObjectBehaviour>();
            if(objBehaviourPtr != null){
                // Gives the behaviour a link back to this instance so it can deactivate its own
                // clone.
                objBehaviourPtr.SetInstance(this);
            }
        }
    }

    public void Active(){
        if(kPoolGameObject != null && kChildGameObjects != null){
            for(int i = 0; i < kChildGameObjects.Length; ++i){
                kChildGameObjects[i].gameObject.active = true;
            }
            // The spawned flag changes only when the clone and its child list exist; otherwise the
            // state is left unchanged.
            kIsSpawned = true;
        }
    }

    public void DeActive(){
        if(kPoolGameObject != null && kChildGameObjects != null){
            for(int i = 0; i < kChildGameObjects.Length; ++i){
                kChildGameObjects[i].gameObject.active = false;
            }
            kIsSpawned = false;
        }
    }
}
