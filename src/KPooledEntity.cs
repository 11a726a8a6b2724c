/*
 * Object pooling for game entities. A group holds pool entries, and each entry makes a fixed
 * number of inactive clones of one prefab. The group's CreateInstance must run before any Spawn,
 * because spawning reads the clone arrays it builds. Spawn finds an entry by prefab reference,
 * name or index, takes the next free clone from that entry's round-robin cursor, and sets its
 * position and rotation, plus scale and parent in some overloads. DeSpawn calls the clone's
 * Destroy and clears the record's spawn flag.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * A pool object represents all the references that the pool manager needs
 * in order to  instantiate an object and keep track of its references.
 * */
[System.Serializable]
public class KPoolGameEntityGroup
{
    public bool kIsEditorFold;
    /// <summary>
    /// Entries in order; the index-based Spawn overloads and GetPoolObjectIndexByName work on
    /// positions in this list.
    /// </summary>
    [HideInInspector]
    public List<KPoolGameEntity> kPoolGameEntities = new List<KPoolGameEntity>();
    [SerializeField]
    public string kNameOfPoolGroup = "nameofthegroup";

    /// <summary>
    /// Rebuilds the clones of every entry; call it after adding entries and before spawning.
    /// </summary>
    public void CreateInstance()
    {
        for (int i = 0; i < kPoolGameEntities.Count; ++i)
        {
            kPoolGameEntities[i].CreateInstance();
        }
    }
    public void AddEntity(KPoolGameEntity entity)
    {
        kPoolGameEntities.Add(entity);
    }
    public void RemoveEntity(KPoolGameEntity entity)
    {
        kPoolGameEntities.Remove(entity);
    }
    /// <summary>
    /// Later entries shift down, so indices saved from GetPoolObjectIndexByName no longer match.
    /// </summary>
    public void RemoveEntity(int index)
    {
        kPoolGameEntities.RemoveAt(index);
    }

    /// <summary>
    /// Matches entries by prefab reference. If an entry returns null, the search goes on to later
    /// entries. Sets world position and rotation, while the index overloads set local values.
    /// </summary>
    public KPoolInstanceGameEntity Spawn(KPooledGameEntity poolobject, Vector3 position, Quaternion rotation)
    {
        for (int i = 0; i < kPoolGameEntities.Count; ++i)
        {
            if (kPoolGameEntities[i].kPoolGameEntity == poolobject)
            {
                // A full entry hands back a clone that is already spawned, so that clone is moved
                // to the new position.
                KPoolInstanceGameEntity entity = kPoolGameEntities[i].GetNextPoolInstance();
                if (entity != null)
                {
                    entity.kPoolGameEntity.kPosition = position;
                    entity.kPoolGameEntity.kRotation = rotation;
                    return entity;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same search by kName; with duplicate names, the first entry that yields an instance wins.
    /// </summary>
    public KPoolInstanceGameEntity Spawn(string poolobjectname, Vector3 position, Quaternion rotation)
    {
        for (int i = 0; i < kPoolGameEntities.Count; ++i)
        {
            if (kPoolGameEntities[i].kName == poolobjectname)
            {
                KPoolInstanceGameEntity entity = kPoolGameEntities[i].GetNextPoolInstance();
                if (entity != null)
                {
                    entity.kPoolGameEntity.kPosition = position;
                    entity.kPoolGameEntity.kRotation = rotation;
                    return entity;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Direct index lookup; an index out of range returns null instead of throwing. Sets local
    /// position and rotation.
    /// </summary>
    public KPoolInstanceGameEntity Spawn(int poolobjectindex, Vector3 position, Quaternion rotation)
    {
        if (poolobjectindex >= 0 && poolobjectindex < kPoolGameEntities.Count)
        {
            KPoolInstanceGameEntity entity = kPoolGameEntities[poolobjectindex].GetNextPoolInstance();
            if (entity != null)
            {
                entity.kPoolGameEntity.kLocalPosition = position;
                entity.kPoolGameEntity.kLocalRotation = rotation;
                return entity;
            }
        }
        return null;
    }

    public KPoolInstanceGameEntity Spawn(int poolobjectindex, Vector3 position, Quaternion rotation,Vector3 scale)
    {
        if (poolobjectindex >= 0 && poolobjectindex < kPoolGameEntities.Count)
        {
            KPoolInstanceGameEntity entity = kPoolGameEntities[poolobjectindex].GetNextPoolInstance();
            if (entity != null)
            {
                entity.kPoolGameEntity.kLocalPosition = position;
                entity.kPoolGameEntity.kLocalRotation = rotation;
                entity.kPoolGameEntity.kScale = scale;
                return entity;
            }
        }
        return null;
    }

    /// <summary>
    /// Detaches the clone, then attaches it to parent before setting local values, so position,
    /// rotation and scale are relative to parent.
    /// </summary>
    public KPoolInstanceGameEntity Spawn(Transform parent,int poolobjectindex, Vector3 position, Quaternion rotation,Vector3 scale)
    {
        if (poolobjectindex >= 0 && poolobjectindex < kPoolGameEntities.Count)
        {
            KPoolInstanceGameEntity entity = kPoolGameEntities[poolobjectindex].GetNextPoolInstance();
            if (entity != null)
            {
                entity.kPoolGameEntity.kTransform.parent = null;
                entity.kPoolGameEntity.kTransform.parent = parent;
                entity.kPoolGameEntity.kLocalPosition = position;
                entity.kPoolGameEntity.kLocalRotation = rotation;
                entity.kPoolGameEntity.kScale = scale;
                return entity;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first entry whose kName matches, or -1; the result is meant for the index-based
    /// Spawn overloads.
    /// </summary>
    public int GetPoolObjectIndexByName(string poolobjectname)
    {
        for (int i = 0; i < kPoolGameEntities.Count; ++i)
        {
            if (kPoolGameEntities[i].kName == poolobjectname)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The flag cleared here belongs to the record; GetNextPoolInstance checks the entity's own
    /// kIsSpawned instead.
    /// </summary>
    public void DeSpawn(KPoolInstanceGameEntity poolinstance)
    {
        if (poolinstance != null)
        {
            KPooledGameEntity PE = poolinstance.kPoolGameEntity;
            if (PE != null)
            {
                PE.Destroy();
                poolinstance.kIsSpawned = false;
            }
        }
    }

    /// <summary>
    /// Passes dt on to the entity's Destroy, but clears the record's flag straight away.
    /// </summary>
    public void DeSpawn(KPoolInstanceGameEntity poolinstance, float dt)
    {
        if (poolinstance != null)
        {
            KPooledGameEntity PE = poolinstance.kPoolGameEntity;
            if (PE != null)
            {
                PE.Destroy(dt);
                poolinstance.kIsSpawned = false;
            }
        }
    }
}

/// <summary>
/// Record for one pooled clone: its index within its entry, a spawn flag that DeSpawn clears, and
/// the clone itself.
/// </summary>
[System.Serializable]
public class KPoolInstanceGameEntity
{
    public int kInstanceId = -1;
    public bool kIsSpawned;
    public KPooledGameEntity kPoolGameEntity;
}

/// <summary>
/// One pool entry: a prefab and how many clones of it to create.
/// </summary>
[System.Serializable]
public class KPoolGameEntity
{
    [SerializeField]
    public string kName = "entityname";
    public int kNumberOfClone;
    public KPooledGameEntity kPoolGameEntity;
    /// <summary>
    /// Built by CreateInstance, with length kNumberOfClone as it was at that moment.
    /// </summary>
    private KPoolInstanceGameEntity[] kPoolGameEntityInstances;
    /// <summary>
    /// Round-robin cursor into the clone array, kept in the range 0 to kNumberOfClone − 1.
    /// </summary>
    private int kPoolInstanceIndex = 0;

    /// <summary>
    /// Resets the cursor and makes kNumberOfClone inactive clones named after the prefab plus their
    /// index, so a prefab Shot yields Shot0, Shot1 and so on. A null prefab leaves every slot null.
    /// Calling it again creates new clones and does not destroy the earlier ones.
    /// </summary>
    public void CreateInstance()
    {
        kPoolInstanceIndex = 0;
        kPoolGameEntityInstances = new KPoolInstanceGameEntity[kNumberOfClone];
        for (int i = 0; i < kNumberOfClone; ++i)
        {
            if (kPoolGameEntity != null)
            {
                if (i == 0)
                {
                    kPoolGameEntityInstances[i] = new KPoolInstanceGameEntity();
                    kPoolGameEntityInstances[i].kInstanceId = i;
                    kPoolGameEntityInstances[i].kIsSpawned = false;
                    kPoolGameEntityInstances[i].kPoolGameEntity = KBaseEntity.Instantiate(kPoolGameEntity) as KPooledGameEntity;
                    kPoolGameEntityInstances[i].kPoolGameEntity.name = kPoolGameEntity.name + i;
                    kPoolGameEntityInstances[i].kPoolGameEntity.kActive = false;
                    kPoolGameEntityInstances[i].kPoolGameEntity.kInstanceId = i;
                }
                else
                {
                    kPoolGameEntityInstances[i] = new KPoolInstanceGameEntity();
                    kPoolGameEntityInstances[i].kIsSpawned = false;
                    kPoolGameEntityInstances[i].kInstanceId = i;
                    kPoolGameEntityInstances[i].kPoolGameEntity = KBaseEntity.Instantiate(kPoolGameEntity) as KPooledGameEntity;
                    kPoolGameEntityInstances[i].kPoolGameEntity.name = kPoolGameEntity.name + i;
                    kPoolGameEntityInstances[i].kPoolGameEntity.kActive = false;
                    kPoolGameEntityInstances[i].kPoolGameEntity.kInstanceId = i;
                }
            }
        }
    }
    /// <summary>
    /// Searches round-robin from the cursor for a clone whose entity is not spawned. The cursor
    /// always advances one extra step after the search, so the next call starts past the returned
    /// slot. If every clone is spawned, the search ends on a busy clone, which is still returned.
    /// With kNumberOfClone of zero, null is returned.
    /// </summary>
    public KPoolInstanceGameEntity GetNextPoolInstance() 
    {
        KPoolInstanceGameEntity instance = null;
        if (kNumberOfClone == 0)
            return null;
        // kNumberOfClone must not change after CreateInstance, because it serves here as the array
        // length and as the modulus.
        for (int i = 0; i < kNumberOfClone; ++i)
        {
            // Example with 3 clones and the cursor at 1: clone 1 is busy, so the cursor moves to
            // 2. Clone 2 is free and ends the loop. The final step sets the cursor to 0, and clone
            // 2 is returned.
            instance = kPoolGameEntityInstances[kPoolInstanceIndex];
            // A null slot, or one without an entity, does not move the cursor, so the loop reads
            // it again each pass. A null slot therefore ends with null being returned.
            if (instance != null && instance.kPoolGameEntity != null)
            {
                if (!instance.kPoolGameEntity.kIsSpawned)
                    break;
                else
                    kPoolInstanceIndex = (++kPoolInstanceIndex) % kNumberOfClone;
            }
        }
        kPoolInstanceIndex = (++kPoolInstanceIndex) % kNumberOfClone;
        if (instance != null)
            return instance;
        return null;
    }
}
