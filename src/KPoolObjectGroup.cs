/*
 * A named group of pool objects, each holding clones of one source GameObject. Spawn picks a pool
 * object by source, name or index and takes its next clone from GetNextPoolInstance, then places
 * it. Spawn only sets the transform and never calls Active, so the returned instance stays
 * inactive until Active is called on it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class KPoolObjectGroup {
    public string kNameOfPoolGroup;
    public KPoolObject[] kPoolObjects;

    public void CreateInstance(){
        for(int i = 0; i < kPoolObjects.Length; ++i){
            kPoolObjects[i].CreateInstance();
        }
    }

    /// <summary>
    /// Checks entries in order; if a matching entry has no clones, GetNextPoolInstance returns null
    /// and later entries with the same source are still tried.
    /// </summary>
    public KPoolInstanceGameObject Spawn(GameObject poolobject, Vector3 position, Quaternion rotation){
        for(int i = 0; i < kPoolObjects.Length; ++i){
            if(kPoolObjects[i].kPoolGameObject == poolobject){
                KPoolInstanceGameObject gObj = kPoolObjects[i].GetNextPoolInstance();
                if(gObj != null){
                    gObj.kPoolGameObject.transform.position = position;
                    gObj.kPoolGameObject.transform.rotation = rotation;
                    return gObj;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as above, but by the pool object's name instead of its source.
    /// </summary>
    public KPoolInstanceGameObject Spawn(string poolobjectname, Vector3 position, Quaternion rotation){
        for(int i = 0; i < kPoolObjects.Length; ++i){
            if(kPoolObjects[i].kName == poolobjectname){
                KPoolInstanceGameObject gObj = kPoolObjects[i].GetNextPoolInstance();
                if(gObj != null){
                    gObj.kPoolGameObject.transform.position = position;
                    gObj.kPoolGameObject.transform.rotation = rotation;
                    return gObj;
                }
            }
        }
        return null;
    }

    public KPoolInstanceGameObject Spawn(Transform parent,int poolobjectindex, Vector3 position, Quaternion rotation, Vector3 scale){
        // An index outside the array returns null instead of throwing.
        if(poolobjectindex >= 0 && poolobjectindex < kPoolObjects.Length){
            KPoolInstanceGameObject gObj = kPoolObjects[poolobjectindex].GetNextPoolInstance();
            if(gObj != null){
                gObj.kPoolGameObject.transform.parent = null;
                // Position, rotation and scale are set after parenting, so they are relative to
                // the new parent; a null parent makes them world values.
                gObj.kPoolGameObject.transform.parent = parent;
                gObj.kPoolGameObject.transform.localPosition = position;
                gObj.kPoolGameObject.transform.localRotation = rotation;
                gObj.kPoolGameObject.transform.localScale = scale;
                return gObj;
            }
        }
        return null;
    }

    public KPoolInstanceGameObject Spawn(int poolobjectindex, Vector3 position, Quaternion rotation, Vector3 scale){
        if(poolobjectindex >= 0 && poolobjectindex < kPoolObjects.Length){
            KPoolInstanceGameObject gObj = kPoolObjects[poolobjectindex].GetNextPoolInstance();
            if(gObj != null){
                // Position and rotation are set in world space, but scale is local.
                gObj.kPoolGameObject.transform.position = position;
                gObj.kPoolGameObject.transform.rotation = rotation;
                gObj.kPoolGameObject.transform.localScale = scale;
                return gObj;
            }
        }
        return null;
    }


    /// <summary>
    /// Returns -1 when no name matches, and the first match when names repeat.
    /// </summary>
    public int GetPoolObjectIndexByName(string poolobjectname){
        for(int i = 0; i < kPoolObjects.Length; ++i){
            if(kPoolObjects[i].kName == poolobjectname){
                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// Returns -1 when no source matches, and the first match when sources repeat.
    /// </summary>
    public int GetPoolObjectIndexByGameObject(GameObject gameobject){
        for(int i = 0; i < kPoolObjects.Length; ++i){
            if(kPoolObjects[i].kPoolGameObject == gameobject){
                return i;
            }
        }
        return -1;
    }

    public void DeSpawn(GameObject poolobject){
       
    }

    public void DeSpawn(int objectid){
       
    }


}
