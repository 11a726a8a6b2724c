/*
 * Keeps a list of pool groups and gives entity code a scene-wide way to reach them. The kInstance
 * accessor finds the manager in the scene on first use and caches it, and Awake asks each group to
 * create its instances. An entity is identified by a pair of list indices: its group's position in
 * kPoolObjectGroups and its entry's position in that group's kPoolGameEntities. These are found by
 * scanning every entry of every group for the same reference. Because ids are positions, removing
 * a group shifts the ids of every group after it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Group and entry list indices for a pooled entity; -1 in either field means not found.
/// </summary>
public struct KPoolGameEntityKeyPair {
    public int kGroupID;
    public int kEntityID;

    public KPoolGameEntityKeyPair(int groupid, int entityid) {
        kGroupID = groupid;
        kEntityID = entityid;
    }
}

public class TalreLorEntityPoolManager : KBaseComponent {
    static TalreLorEntityPoolManager _talreLorEntityPoolManager = null;
    public static TalreLorEntityPoolManager kInstance {
        get {
            // Unity's null check also treats a destroyed manager as null, so the scene is searched
            // again. If no manager exists, kInstance returns null.
            if (_talreLorEntityPoolManager == null) 
            {
                _talreLorEntityPoolManager = FindObjectOfType(typeof(TalreLorEntityPoolManager)) as TalreLorEntityPoolManager;    
            }
            return _talreLorEntityPoolManager;    
        }
    }

    [HideInInspector]
    public List<KPoolGameEntityGroup> kPoolObjectGroups = new List<KPoolGameEntityGroup>();

    public TalreLorEntityPoolManager () {}

    /// <summary>
    /// Each group's CreateInstance runs in Awake, before any Start of objects loaded with the
    /// scene.
    /// </summary>
    public virtual void Awake() {
        for (int i = 0; i < kPoolObjectGroups.Count; i++) {
            kPoolObjectGroups[i].CreateInstance();
        }
    }

    public virtual void Start() {
    }

    public virtual void Init() {
    }

    public void AddGroup(KPoolGameEntityGroup enititygroup) {
        kPoolObjectGroups.Add(enititygroup);
    }

    public void RemoveGroup(KPoolGameEntityGroup enititygroup) {
        kPoolObjectGroups.Remove(enititygroup);
    }

    /// <summary>
    /// Out-of-range indices are ignored.
    /// </summary>
    public void RemoveGroup(int index) {
        if (index >= 0 && index < kPoolObjectGroups.Count) {
            kPoolObjectGroups.RemoveAt(index);
        }
    }

    /// <summary>
    /// Returns the first group with that name, or null.
    /// </summary>
    public KPoolGameEntityGroup FindGroup(string name) {
        for (int i = 0; i < kPoolObjectGroups.Count; i++) {
            if (kPoolObjectGroups[i].kNameOfPoolGroup == name) {
                return kPoolObjectGroups[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the same match rule as FindGroup(string) and returns -1 when no group has the name.
    /// </summary>
    public int FindGroupIndex(string name) {
        for (int i = 0; i < kPoolObjectGroups.Count; i++) {
            if (kPoolObjectGroups[i].kNameOfPoolGroup == name) {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Scans every entry of every group, comparing references, and returns the index of the first
    /// group holding the entity, or -1.
    /// </summary>
    public int FindGroupID(KPooledGameEntity entity) {
        KPooledGameEntity poolobject = null;
        for (int i = 0; i < kPoolObjectGroups.Count; i++) {
            for (int j = 0; j < kPoolObjectGroups[i].kPoolGameEntities.Count; j++) {
                poolobject = kPoolObjectGroups[i].kPoolGameEntities[j].kPoolGameEntity;
                if (poolobject == entity) {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the entry's index inside its own group, not a global index. The same number can
    /// appear in several groups, so pair it with FindGroupID.
    /// </summary>
    public int FindEntityID(KPooledGameEntity entity) {
        KPooledGameEntity poolobject = null;
        for (int i = 0; i < kPoolObjectGroups.Count; i++) {
            for (int j = 0; j < kPoolObjectGroups[i].kPoolGameEntities.Count; j++) {
                poolobject = kPoolObjectGroups[i].kPoolGameEntities[j].kPoolGameEntity;
                if (poolobject == entity) {
                    return j;
                }
            }
        }
        
        return -1;
    }

    /// <summary>
    /// Both outputs are set to -1 first, so they hold -1 when false is returned. For a match at the
    /// second entry of the third group, they become 2 and 1.
    /// </summary>
    public bool FindIDs(KPooledGameEntity entity, out int groupid, out int entityid) {
        groupid = -1;
        entityid = -1;

        KPooledGameEntity poolobject = null;
        for (int i = 0; i < kPoolObjectGroups.Count; i++) {
            for (int j = 0; j < kPoolObjectGroups[i].kPoolGameEntities.Count; j++) {
                poolobject = kPoolObjectGroups[i].kPoolGameEntities[j].kPoolGameEntity;
                if (poolobject == entity) {
                    groupid = i;
                    entityid = j;
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// Struct form of FindIDs; an entity that is not found gives a pair of -1s.
    /// </summary>
    public KPoolGameEntityKeyPair FindIDs(KPooledGameEntity entity) {
        int gid = -1;
        int eid = -1;
        KPooledGameEntity poolobject = null;
        for (int i = 0; i < kPoolObjectGroups.Count; i++) {
            for (int j = 0; j < kPoolObjectGroups[i].kPoolGameEntities.Count; j++) {
                poolobject = kPoolObjectGroups[i].kPoolGameEntities[j].kPoolGameEntity;
                if (poolobject == entity) {
                    gid = i;
                    eid = j;
                    return new KPoolGameEntityKeyPair(gid, eid);
                }
            }
        }
        
        return new KPoolGameEntityKeyPair(gid, eid);
    }

    /// <summary>
    /// Returns the group holding this exact reference, which is how KPooledGameEntity.Instantiate
    /// finds where to spawn.
    /// </summary>
    public KPoolGameEntityGroup FindGroup(KPooledGameEntity entity) {
        KPooledGameEntity poolobject = null;
        for (int i = 0; i < kPoolObjectGroups.Count; i++) {
            for (int j = 0; j < kPoolObjectGroups[i].kPoolGameEntities.Count; j++) {
                poolobject = kPoolObjectGroups[i].kPoolGameEntities[j].kPoolGameEntity;
                if (poolobject == entity) {
                    return kPoolObjectGroups[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns null for an index outside the list, including -1.
    /// </summary>
    public KPoolGameEntityGroup GetGroup(int index) {
        if (index >= 0 && index < kPoolObjectGroups.Count) {
            return kPoolObjectGroups[index];
        }
        return null;
    }
} 
