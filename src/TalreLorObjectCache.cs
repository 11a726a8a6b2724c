/*
 * Fixed-size rings of clones. TalreLorObjectCache instantiates kCacheSize copies of one
 * GameObject. Each copy is wrapped in a TalreLorObjectCacheObject, whose kActive setter switches
 * the copy and every descendant on or off. GetNextGameObjectInstance looks for an inactive clone
 * starting from a rotating index. If all clones are active, it recycles one by deactivating it
 * through the resource manager singleton.
 */
using System;
using UnityEngine;

public class TalreLorObjectCacheObject{
    public GameObject kCacheGameObjects;
    public Transform kTransform;


    private Transform[] kChildGameObjects;
    private bool kPrivateActive = false;


    public bool kActive{
        get{
            return kPrivateActive;
        }
        // The setter always applies the change, even when the value is the same, so assigning
        // re-syncs the whole hierarchy.
        set{
            kPrivateActive = value;
            if(kPrivateActive){
                Active();
            } else {
                DeActive();
            }
        }
    }

    public void InitCacheInstance(){
        if(kCacheGameObjects != null){
            kTransform = kCacheGameObjects.transform;
            // Includes the root's own Transform, and is gathered once, so descendants added later
            // are not toggled.
            kChildGameObjects = kCacheGameObjects.GetComponentsInChildren<Transform>();
        }
    }

    void Active(){
        if(kCacheGameObjects != null && kChildGameObjects != null){
            // The root is set explicitly before its descendants, which the loop also covers.
            kCacheGameObjects.active = true;
            for(int i = 0; i < kChildGameObjects.Length; ++i){
                GameObject gobject =(kChildGameObjects[i].gameObject);
                if(gobject != null){
                    gobject.active = true;
                }
            }
        }
    }

    void DeActive(){
        if(kCacheGameObjects != null && kChildGameObjects != null){
            kCacheGameObjects.active = false;
            for(int i = 0; i < kChildGameObjects.Length; ++i){
                GameObject gobject =(kChildGameObjects[i].gameObject);
                if(gobject != null){
                    gobject.active = false;
                }
            }
        }
    }
}

[System.Serializable]
public class TalreLorObjectCache {
    public string kName = "GameObject";
    public int kCacheSize = 1;
    public GameObject talreLorObject;
    private TalreLorObjectCacheObject[] kCacheGameObjects;
    private int kCacheIndex = 0;

    public void CreateInstance(){
        kCacheGameObjects = new TalreLorObjectCacheObject[kCacheSize];
        for(int i = 0; i < kCacheSize; ++i){
                kCacheGameObjects[i] = new TalreLorObjectCacheObject();
                kCacheGameObjects[i].kCacheGameObjects = GameObject.Instantiate(talreLorObject);
                // Instantiate's name already ends in "(Clone)", so the index is appended after it,
                // e.g. "Box(Clone)2".
                kCacheGameObjects[i].kCacheGameObjects.name = kCacheGameObjects[i].kCacheGameObjects.name + i;
                kCacheGameObjects[i].InitCacheInstance();
                // Switching on and then off leaves the flag false and every object in the
                // hierarchy inactive, so the two always agree from the start.
                kCacheGameObjects[i].kActive = true;
                kCacheGameObjects[i].kActive = false;
        }
    }

    public TalreLorObjectCacheObject GetNextGameObjectInstance(){
        TalreLorObjectCacheObject gObj = null;
        // Example: size 3, index 1, clone 1 active and clone 2 inactive; the loop stops at 2,
        // clone 2 is returned, and the index wraps to 0.
        for(int i = 0; i < kCacheSize; ++i){
            gObj = kCacheGameObjects[kCacheIndex];
            if(!gObj.kActive){
                break;
            } 
            kCacheIndex = (kCacheIndex + 1) % kCacheSize;
        }
        // If every clone is active, the index has gone round once back to where it started, so the
        // clone there is taken from its user; KDestroy only updates the manager's table for clones
        // handed out through KInstantiate.
        if(gObj.kActive){
            gObj = kCacheGameObjects[kCacheIndex];
            KResourceCacheManager.kInstance.KDestroy(gObj);
        }
        // The index moves past the clone returned, so the next search starts after it.
        kCacheIndex = (kCacheIndex + 1) % kCacheSize;
        return gObj;
    }
}
