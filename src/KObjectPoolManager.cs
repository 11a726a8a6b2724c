/*
 * Keeps a scene-wide list of named pool groups. Awake builds every group's clones, and lookups
 * find a group by name or index. FindIDs maps a pool object's source GameObject back to its group
 * and position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a group index and an index within that group; FindIDs sets both to -1 when nothing
/// matches.
/// </summary>
public struct KPoolObjectKeyPair{
    public int kGroupID;
    public int kEntityID;

    public KPoolObjectKeyPair(int groupid, int entityid){
        kGroupID = groupid;
        kEntityID = entityid;
    }
}

public class KObjectPoolManager: KBaseComponent {

    public List<KPoolObjectGroup> kPoolObjectGroups = new List<KPoolObjectGroup>();

    private static KObjectPoolManager _kObjectPoolManager = null;
    /// <summary>
    /// Found lazily through FindObjectOfType on first use; if the scene has none it returns null
    /// and creates nothing.
    /// </summary>
    public static KObjectPoolManager kInstance{
        get{
             if(_kObjectPoolManager == null){
                 _kObjectPoolManager = FindObjectOfType (typeof(KObjectPoolManager)) as KObjectPoolManager;
             } 
             return _kObjectPoolManager;
        }
    }

    public virtual void Awake(){
        for(int i = 0; i < kPoolObjectGroups.Count; ++i){
            kPoolObjectGroups[i].CreateInstance();
        }
    }

    public virtual void Start(){
        
    }

    /// <summary>
    /// The first group with a matching name wins, so a later group with a duplicate name is never
    /// returned.
    /// </summary>
    public KPoolObjectGroup FindGroup(string name){
        for(int i = 0; i < kPoolObjectGroups.Count; ++i){
            if(kPoolObjectGroups[i].kNameOfPoolGroup == name){
                return kPoolObjectGroups[i];
            }
        }
        return null;
    }

    public int FindGroupIndex(string name){
        for(int i = 0; i < kPoolObjectGroups.Count; ++i){
            if(kPoolObjectGroups[i].kNameOfPoolGroup == name){
                return i;
            }
        }
        return -1;
    }

    public KPoolObjectGroup GetGroup(int index){
        if(index >= 0 && index < kPoolObjectGroups.Count){
            return kPoolObjectGroups[index];
        }
        return null;
    }

    /// <summary>
    /// Matching is against each pool object's source GameObject, so the second index is that pool
    /// object's position in its group and can be used with Spawn by index.
    /// </summary>
    public KPoolObjectKeyPair FindIDs(GameObject gobject){
        int kGroupID = -1;
        int kEntityID = -1;
        for(int i = 0; i < kPoolObjectGroups.Count; ++i){
            for(int j = 0; j < kPoolObjectGroups[i].kPoolObjects.Length; ++j){
                GameObject objectPtr = kPoolObjectGroups[i].kPoolObjects[j].kPoolGameObject;
                if(objectPtr == gobject){
                    kGroupID = i;
                    kEntityID = j;
                    return new KPoolObjectKeyPair(kGroupID, kEntityID);
                }
            }
        }
        return new KPoolObjectKeyPair(kGroupID, kEntityID);
    }
   

}
