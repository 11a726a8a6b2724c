/*
 * Spawns pooled objects for the endless level through the pool groups of its base
 * KObjectPoolManager, chosen either by group name or by list index. Each Spawn overload forwards
 * to the chosen group and returns null when the group is not found or the index is out of range.
 */
using UnityEngine;

public class KEndLessLevelPoolManager : KObjectPoolManager {

    public KEndLessLevelPoolManager() 
        : base()
    {

    }

    /// <summary>
    /// Awake and Start only forward to the base pool manager.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
    }

	// Use this for initialization
	 public override void Start ()
     {
	    base.Start();
	}

    public KPoolInstanceGameObject Spawn(string groupname,GameObject poolobject, Vector3 position
        ,Quaternion rotation)
    {
        // A null from FindGroup makes this overload return null.
        KPoolObjectGroup poolgroup = FindGroup(groupname);

        if (poolgroup != null)
        {
            return poolgroup.Spawn(poolobject,position,rotation);
        }

        return null;
    }

    public KPoolInstanceGameObject Spawn(string groupname, string poolobjectname, Vector3 position
        , Quaternion rotation)
    {
        KPoolObjectGroup poolgroup = FindGroup(groupname);

        if (poolgroup != null)
        {
            return poolgroup.Spawn(poolobjectname, position, rotation);
        }

        return null;
    }

    public KPoolInstanceGameObject Spawn(Transform parent, int groupindex, int poolobjectindex, Vector3 position,
        Quaternion rotation, Vector3 scale)
    {
        int poolobujectgroup_count = kPoolObjectGroups.Count;

        // A bad group index returns null instead of throwing; the object index is passed on
        // unchecked here.
        if (groupindex >= 0 && groupindex < poolobujectgroup_count)
        {
            return kPoolObjectGroups[groupindex].Spawn(parent, poolobjectindex, position, rotation, scale);
        }
        return null;
    }

    public KPoolInstanceGameObject Spawn(int groupindex, int poolobjectindex, Vector3 position
        ,Quaternion rotation, Vector3 scale)
    {
        int poolobujectgroup_count = kPoolObjectGroups.Count;

        if (groupindex >= 0 && groupindex < poolobujectgroup_count)
        {
            return kPoolObjectGroups[groupindex].Spawn(poolobjectindex,position,rotation,scale);
        }
        return null;
    }

    public KPoolInstanceGameObject DeSpawn(int groupindex, int poolobjectindex)
    {
        return null;
    }
}
