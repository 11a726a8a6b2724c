/*
 * Holds a user's progress as an ordered list of levels, each of which owns its sub-levels. Save
 * writes the level count and then each level; Load reads the count and loads into the levels
 * already at those positions, so the structure must exist before loading. Clone builds a new list
 * from each level's Clone.
 */
using System;
using System.Collections.Generic;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;

/************************************************************
 * LEVEL-INFO
 * 
 ************************************************************/
[Serializable]
public class KLevelSave
{
	public KLevelSave()
	{

	}
	public List<KLevelSaveLevel> kLevelInformation=new List<KLevelSaveLevel>();
	public KLevelSaveLevel GetLevelOf(int index)
	{
		if(index>=0 && index<kLevelInformation.Count){
			return kLevelInformation[index];
		}else{
			return null;
		}
	}
	public int GetLevelCount()
	{
		return kLevelInformation.Count;
	}
	public void AddLevel()
	{
		kLevelInformation.Add(new KLevelSaveLevel());
	}
	public void RemoveLevel(int index)
	{
		if(index>=0 && index<kLevelInformation.Count){
			kLevelInformation.RemoveAt(index);
		}
	}
	public virtual bool Save(KIOWriter writer)
	{
		if(writer!=null){
			int size=kLevelInformation.Count;
			writer.WriteInterger(size);
			for(int i=0;i<size;i++){
				kLevelInformation[i].Save(writer);
			}
		}
		return true;
	}
	public virtual bool Load(KIOReader reader)
	{
		if(reader!=null){
			int size=reader.ReadInterger();
			for(int i=0;i<size;i++){
				kLevelInformation[i].Load(reader);
			}
		}
		return true;
	}
	/// <summary>
	/// Builds a fresh list from per-level clones, so changes to the copy leave this template
	/// untouched; KLevelUser.Create relies on this to give each user its own copy.
	/// </summary>
	public virtual KLevelSave Clone()
	{
		KLevelSave levels=new KLevelSave();
		for(int i=0;i<kLevelInformation.Count;i++){
			levels.kLevelInformation.Add(kLevelInformation[i].Clone());
		}
		return levels;
	}
	public virtual void Reset(KLevelSave levelsave)
	{
		for(int i=0;i<kLevelInformation.Count;i++){
		}
	}
}
