using System;
using UnityEngine;

[System.Serializable]
public class KPoolObject {
    public string kName;
    public int kNumberOfClone;
    public GameObject kPoolGameObject;
    private KPoolInstanceGameObject[] kPoolGameObjectInstances;
    private int kPoolInstanceIndex;

    /// <summary>
    /// A null prefab leaves every slot null, and GetNextPoolInstance then returns null.
    /// </summary>
    public void CreateInstance(){
        kPoolInstanceIndex = 0;
        kPoolGameObjectInstances = new KPoolInstanceGameObject[kNumberOfClone];
        for(int i = 0; i < kNumberOfClone; ++i){
            if(kPoolGameObject != null){
                kPoolGameObjectInstances[i] = new KPoolInstanceGameObject();
                kPoolGameObjectInstances[i].kIsSpawned = false;
                kPoolGameObjectInstances[i].kInstanceId = i;
                // Clones are named after the prefab plus their index, e.g. Bullet0, and start
                // deactivated.
                kPoolGameObjectInstances[i].kPoolGameObject = GameObject.Instantiate(kPoolGameObject);
                kPoolGameObjectInstances[i].InitPoolInstance();
                kPoolGameObjectInstances[i].kPoolGameObject.name = kPoolGameObject.name + i;
                kPoolGameObjectInstances[i].DeActive();
            }
        }
    }

    /// <summary>
    /// Scans round-robin from the current index for a clone that is not spawned, then moves the
    /// index past it. If every clone is spawned, the last one checked is returned anyway. With
    /// kNumberOfClone of zero, null is returned.
    /// </summary>
    public KPoolInstanceGameObject GetNextPoolInstance(){
        KPoolInstanceGameObject gObj = null;
        if(kNumberOfClone == 0)
            return null;
        for(int i = 0; i < kNumberOfClone; ++i){
            gObj = kPoolGameObjectInstances[kPoolInstanceIndex];
            if(gObj != null){
                if(!gObj.kIsSpawned){
                    break;
                } else {
                    kPoolInstanceIndex = (kPoolInstanceIndex + 1) % kNumberOfClone;
                }
            }
        }
        kPoolInstanceIndex = (kPoolInstanceIndex + 1) % kNumberOfClone;
        if(gObj != null){
            return gObj;
        }
        return null;
    }

}
