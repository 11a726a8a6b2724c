/*
 * Scene-wide cache of clones made ahead of time. Awake builds each TalreLorObjectCache and sizes
 * two hash tables by the total clone count. KInstantiate gives out the next clone of the entry
 * whose source matches and records it. KDestroy deactivates a clone, found either by its cache
 * object or by its GameObject. One table maps each cache object to its active flag, the other maps
 * each clone GameObject to its cache object, so KDestroy only knows clones that were given out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists this component in the editor's Add Component menu under the given path.
/// </summary>
[AddComponentMenu("Calvarix SDK/Resource/KResourceCacheManager")]
public class KResourceCacheManager:KBaseComponent{

    public TalreLorObjectCache[] talreLorObjects;
    private Hashtable kStoredGameObjectState;
    private Hashtable kStoredGameObjectCacheObjectState;
    private int talreLorObjectsCount;

    private static KResourceCacheManager kResourceCacheManager = null;
    public static KResourceCacheManager kInstance{
        get{ 
            if(kResourceCacheManager == null){
                kResourceCacheManager = FindObjectOfType (typeof(KResourceCacheManager)) as KResourceCacheManager;

                // If the scene has no manager, one is created on a new GameObject, so this getter
                // returns a manager rather than null.
                if (kResourceCacheManager == null) {
                    GameObject resourcemgrGObj = new GameObject ("KResourceCacheManager");
                    kResourceCacheManager = resourcemgrGObj.AddComponent (typeof(KResourceCacheManager)) as KResourceCacheManager;
                }
            }
            return kResourceCacheManager;
        }
    }
    void Awake(){
        for(int i = 0; i < talreLorObjects.Length; ++i){
            talreLorObjects[i].CreateInstance();
            // The total clone count sets the starting table capacity, e.g. caches of size 3 and 5
            // give 8.
            talreLorObjectsCount += talreLorObjects[i].kCacheSize;
        }
        kStoredGameObjectState = new Hashtable(talreLorObjectsCount);
        kStoredGameObjectCacheObjectState = new Hashtable(talreLorObjectsCount);
    }

    void OnDestroy(){
        kStoredGameObjectState = null;
        kStoredGameObjectCacheObjectState = null;
    }

    public TalreLorObjectCacheObject KInstantiate(GameObject gobject, Vector3 position, Quaternion rotation){
        TalreLorObjectCache kTargetCache = null;
        if(kInstance != null){
            // There is no break, so when several entries share a source, the last one is used.
            for(int i = 0; i < talreLorObjects.Length; ++i){
                if(talreLorObjects[i].talreLorObject == gobject){
                    kTargetCache = talreLorObjects[i];
                }
            }
        }
        if(kTargetCache != null){
            TalreLorObjectCacheObject cacheObject = kTargetCache.GetNextGameObjectInstance();
            if(cacheObject != null){
                cacheObject.kTransform.position = position;
                cacheObject.kTransform.rotation = rotation;
                // Setting kActive to true also switches on the clone and every descendant.
                cacheObject.kActive = true;
                kStoredGameObjectState[cacheObject] = true;
                // Keyed by the clone's GameObject, so KDestroy(GameObject) needs the clone, not
                // the source.
                kStoredGameObjectCacheObjectState[cacheObject.kCacheGameObjects] = cacheObject;
                return cacheObject;
            }
        }
        return null;
    }

    public void KDestroy(GameObject gobject){
        if(kStoredGameObjectCacheObjectState.ContainsKey(gobject)){
            TalreLorObjectCacheObject cacheObject = (TalreLorObjectCacheObject)kStoredGameObjectCacheObjectState[gobject];
            if(cacheObject != null){
                cacheObject.kActive = false;
                kStoredGameObjectState[cacheObject] = false;
            }
        }
    }

    public void KDestroy(TalreLorObjectCacheObject gobject){
        // Cache objects never given out by KInstantiate are not in the table and are ignored.
        if(gobject != null && kStoredGameObjectState.ContainsKey(gobject)){
            gobject.kActive = false;
            kStoredGameObjectState[gobject] = false;
        }
    }

    public void KDestroy(TalreLorObjectCacheObject gobject, float t){
        // The coroutine runs on the manager, so the delay continues even while the clone is
        // inactive.
        StartCoroutine(KDestroyCoroutine(gobject, t));
    }

    IEnumerator KDestroyCoroutine(TalreLorObjectCacheObject gobject, float t){
        float kTime = 0.0f;
        // Counts scaled time, so the wait is at least t seconds of game time.
        while(kTime < t){
            kTime += Time.deltaTime;
            yield return null;
        }
            kTime = 0.0f;
        KDestroy(gobject);
        yield return null;
    }

}
