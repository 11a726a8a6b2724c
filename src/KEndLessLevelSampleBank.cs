/*
 * Stores level samples for endless generation, each a named width holding pool object entries with
 * local placement, and spawns a chosen sample through the pool manager. The sample list is edited
 * by index or by reference. SpawnSample converts each entry's local position through a parent
 * transform and returns one KEndLessLevelSpawnSample per entry, recording the pool group and
 * object each spawned instance came from.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class KEndLessLevelSampleObject
{
	public string kLevelPoolObjectName = "GO"; //A game object from the Pool! This is what would be showing
	/// <summary>
	/// Both indices start at -1 and are passed unchanged to the pool manager's Spawn.
	/// </summary>
	public int kPoolGroupIndex = -1;
	public int kPoolObjectIndex = -1;
	public string kLevelPoolGroupName = "NONE";
    public Vector3 kLocalPosition;
	public Vector3 kLocalScale = Vector3.one;
	public Quaternion kLocalRotation;
}

[Serializable]
public class KEndLessLevelSample
{
	public string kNameOfTheSample = "KEndLessSample";
	public float kWidthOfTheSample = 32;
	public List<KEndLessLevelSampleObject> kEndLessSampleObjects = new List<KEndLessLevelSampleObject>();

	public void Add(KEndLessLevelSampleObject sampleobjects)
	{
		kEndLessSampleObjects.Add(sampleobjects);
	}

	public void Remove(KEndLessLevelSampleObject sampleobjects)
	{
	}

	public void Remove(int index)
	{
	}
		
}
public struct KEndLessLevelSpawnSample
{
   public int kPoolInstanceGroupId;
   public int kPoolInstanceObjectId;
    public KPoolInstanceGameObject kPoolInstance;

    /// <summary>
    /// Returns a fresh value with both ids at -1 and no instance; this differs from
    /// default(KEndLessLevelSpawnSample), whose ids are 0.
    /// </summary>
    static public  KEndLessLevelSpawnSample NULL
    {
        get
        {
            KEndLessLevelSpawnSample result = new KEndLessLevelSpawnSample();
            result.kPoolInstanceGroupId = -1;
            result.kPoolInstanceObjectId = -1;
            result.kPoolInstance = null;
                return result;
        }
    }
}

public class KEndLessLevelSampleBank : MonoBehaviour 
{
	[HideInInspector]
	public List<KEndLessLevelSample> kEndLessSamples = new List<KEndLessLevelSample>();
	[HideInInspector]
	public KEnumEndLessAxis kDirectionOfGeneration;
	public KEndLessLevelPoolManager kLevelPoolManger;

	void Awake()
	{
	}

	public void Add(KEndLessLevelSample sample)
	{
		kEndLessSamples.Add(sample);
	}
	
	public void Remove(KEndLessLevelSample sample)
	{
		kEndLessSamples.Remove(sample);
	}

	/// <summary>
	/// The list is empty on return because of the final Clear, whatever the loop removed.
	/// </summary>
	public void RemoveAll()
	{
		for(int i = 0; i < kEndLessSamples.Count; i++)
		{
			kEndLessSamples.RemoveAt(i);
		}
		kEndLessSamples.Clear();
	}
	
	public void Remove(int index)
	{
		kEndLessSamples.RemoveAt(index);
	}
	
	/// <summary>
	/// Replaces the sample at index in place; an index out of range throws from RemoveAt before
	/// anything is inserted.
	/// </summary>
	public void RemoveAndInsert(int index, KEndLessLevelSample sample)
	{
		kEndLessSamples.RemoveAt(index);
		Insert(index, sample);
	}

	public void Insert(int index, KEndLessLevelSample sample)
	{
		kEndLessSamples.Insert(index, sample);
	}
	
	public void  SpawnSample(string samplename, Transform parent)
	{
	}

    /// <summary>
    /// Returns null when no pool manager is assigned. Otherwise each entry's local position goes
    /// through parent.TransformPoint, so an unrotated, unscaled parent at (10,0,0) turns (2,1,0)
    /// into (12,1,0), while rotation and scale go to Spawn as stored. If Spawn returns null, that
    /// slot keeps default values (ids 0, no instance), so the array length equals the entry count.
    /// </summary>
    public KEndLessLevelSpawnSample[] SpawnSample(int index, Transform parent)
	{
        if (kLevelPoolManger != null)
        {
            KEndLessLevelSample _sample = kEndLessSamples[index];
            int _count = _sample.kEndLessSampleObjects.Count;
            KEndLessLevelSpawnSample[] _objects = new KEndLessLevelSpawnSample[_count];
            for (int i = 0; i < _count; i++)
            {
                KEndLessLevelSampleObject _sampleEntity = _sample.kEndLessSampleObjects[i];
                Vector3 _position = parent.TransformPoint(_sampleEntity.kLocalPosition);
               
                KPoolInstanceGameObject _gameobj = kLevelPoolManger.Spawn(_sampleEntity.kPoolGroupIndex, _sampleEntity.kPoolObjectIndex,
                                                                          _position,_sampleEntity.kLocalRotation,_sampleEntity.kLocalScale);
                if (_gameobj != null)
                {
                    _objects[i].kPoolInstanceGroupId = _sampleEntity.kPoolGroupIndex;
                    _objects[i].kPoolInstanceObjectId = _sampleEntity.kPoolObjectIndex;
                    _objects[i].kPoolInstance = _gameobj;

                }
               
            }
            return _objects;
        }
        return null;
	}

    public void DespawnSample(int index)
    {
    }
}
