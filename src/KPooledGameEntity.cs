/*
 * Makes entities reusable through TalreLorEntityPoolManager. Spawning asks a pool group for an
 * instance and marks it active and spawned, while destroying only deactivates it and clears the
 * spawned flag, so nothing is removed from the group. Groups are found either by searching every
 * group for the given entity reference or by list index, with -1 meaning no id. The delayed
 * Destroy waits in a coroutine and then calls the pooled Destroy, so it also deactivates rather
 * than deleting. FindIDs maps an entity back to its group and entry indices.
 */
using UnityEngine;

public abstract class KPooledGameEntity : TalreLorEntity {
    /// <summary>
    /// Changed together with kActive by Instantiate and Destroy.
    /// </summary>
    public bool kIsSpawned;
    public int kInstanceId = -1;

    protected KPooledGameEntity() { 
        
    }

    public virtual void Awake() {
        base.Awake();
    }

    public virtual void Start() {
        base.Start();
    }

    public override void Init() {
    }
    
    /// <summary>
    /// Returns the entity to its pool instead of deleting it: the GameObject only goes inactive.
    /// </summary>
    public override void Destroy () {
        kActive = false;
        kIsSpawned = false;
    }

    /// <summary>
    /// The coroutine waits about dt seconds and then calls Destroy(), which resolves to the
    /// override here, so the delayed form also only deactivates.
    /// </summary>
    public override void Destroy(float dt) {
        StartCoroutine(DestroyCoroutine(dt));
    }

    /// <summary>
    /// Looks up the group holding this exact entity reference. The argument must therefore be an
    /// object already registered in a group; otherwise null is returned.
    /// </summary>
    public static KPooledGameEntity Instantiate(KPooledGameEntity entity) {
        KPoolGameEntityGroup entitygroup = TalreLorEntityPoolManager.kInstance.FindGroup(entity);
        if (entitygroup != null) {
            KPoolInstanceGameEntity instancegameentity = entitygroup.Spawn(entity, Vector3.zero, Quaternion.identity);
            // Only a spawned instance that has a pooled entity is activated and flagged; any other
            // outcome falls through to null.
            if (instancegameentity != null && instancegameentity.kPoolGameEntity != null)
            {
                instancegameentity.kPoolGameEntity.kActive = true;
                instancegameentity.kPoolGameEntity.kIsSpawned = true;
                return instancegameentity.kPoolGameEntity;
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Angles are Euler degrees converted with Quaternion.Euler; otherwise this does the same
    /// lookup and flagging as above.
    /// </summary>
    public static KPooledGameEntity Instantiate(KPooledGameEntity entity, Vector3 position, Vector3 angles) {
        KPoolGameEntityGroup entitygroup = TalreLorEntityPoolManager.kInstance.FindGroup(entity);
        if (entitygroup != null) {
            KPoolInstanceGameEntity instancegameentity = entitygroup.Spawn(entity, position, Quaternion.Euler(angles));
            if (instancegameentity != null && instancegameentity.kPoolGameEntity != null) {
                instancegameentity.kPoolGameEntity.kActive = true;
                instancegameentity.kPoolGameEntity.kIsSpawned = true;
                return instancegameentity.kPoolGameEntity;
            }
        }
        
        return null;
    }
    
    public static KPooledGameEntity Instantiate(KPooledGameEntity entity, Vector3 position, Quaternion rotation) {
        KPoolGameEntityGroup entitygroup = TalreLorEntityPoolManager.kInstance.FindGroup(entity);
        if (entitygroup != null) {
            KPoolInstanceGameEntity instancegameentity = entitygroup.Spawn(entity, position, rotation);
            if (instancegameentity != null && instancegameentity.kPoolGameEntity != null) {
                instancegameentity.kPoolGameEntity.kActive = true;
                instancegameentity.kPoolGameEntity.kIsSpawned = true;
                return instancegameentity.kPoolGameEntity;
            }
        }
        
        return null;
    }

    /// <summary>
    /// Index-based form: groupid is the position in the manager's group list, and entityid is
    /// handed to Spawn. Together they match the pair that FindIDs returns.
    /// </summary>
    public static KPooledGameEntity Instantiate(int groupid, int entityid) {
        // -1 is FindIDs' value for an entity that was not found, so such a pair spawns nothing.
        if (groupid == -1 || entityid == -1) {
            return null;
        }

        KPoolGameEntityGroup entitygroup = TalreLorEntityPoolManager.kInstance.GetGroup(groupid);
        if (entitygroup != null) {
            KPoolInstanceGameEntity instancegameentity = entitygroup.Spawn(entityid, Vector3.zero, Quaternion.identity);
            if (instancegameentity != null && instancegameentity.kPoolGameEntity != null) {
                instancegameentity.kPoolGameEntity.kActive = true;
                instancegameentity.kPoolGameEntity.kIsSpawned = true;
                return instancegameentity.kPoolGameEntity;
            }
        }

        return null;
    }

    public static KPooledGameEntity Instantiate(int groupid, int entityid, Vector3 position, Vector3 angles) {
        if (groupid == -1 || entityid == -1) {
            return null;
        }
        
        KPoolGameEntityGroup entitygroup = TalreLorEntityPoolManager.kInstance.GetGroup(groupid);
        if (entitygroup != null) {
            KPoolInstanceGameEntity instancegameentity = entitygroup.Spawn(entityid, position, Quaternion.Euler(angles));
            if (instancegameentity != null && instancegameentity.kPoolGameEntity != null) {
                instancegameentity.kPoolGameEntity.kActive = true;
                instancegameentity.kPoolGameEntity.kIsSpawned = true;
                return instancegameentity.kPoolGameEntity;
            }
        }
        
        return null;
    }

    public static KPooledGameEntity Instantiate(int groupid, int entityid, Vector3 position, Quaternion rotation) {
        if (groupid == -1 || entityid == -1) {
            return null;
        }
        
        KPoolGameEntityGroup entitygroup = TalreLorEntityPoolManager.kInstance.GetGroup(groupid);
        if (entitygroup != null) {
            KPoolInstanceGameEntity instancegameentity = entitygroup.Spawn(entityid, position, rotation);
            if (instancegameentity != null && instancegameentity.kPoolGameEntity != null) {
                instancegameentity.kPoolGameEntity.kActive = true;
                instancegameentity.kPoolGameEntity.kIsSpawned = true;
                return instancegameentity.kPoolGameEntity;
            }
        }
        
        return null;
    }

    /// <summary>
    /// Returns the group and entry indices, or -1 for both when no group holds the entity. Group
    /// indices shift if groups are removed from the manager.
    /// </summary>
    public static KPoolGameEntityKeyPair FindIDs(KPooledGameEntity entity) {
        return TalreLorEntityPoolManager.kInstance.FindIDs(entity);
    }
} 
