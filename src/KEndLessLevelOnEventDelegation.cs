/*
 * Endless-level callbacks: a group finishes, a runtime object is created or removed, or an empty
 * slot spawns for a group and object id.
 */
using UnityEngine;

public delegate void KEndLessLevelGroupFinished();

public delegate void KEndLessLevelObjectOnCreate(KEndLessLevelRuntimeObject obj);

public delegate void KEndLessLevelObjectOnEmptyObjectSpawn(int groupid, int objectid);

public delegate void KEndLessLevelObjectOnRemove(KEndLessLevelRuntimeObject obj);
