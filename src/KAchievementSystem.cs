/*
 * Keeps an inspector-edited list of achievements and answers lookups by index or identifier, each
 * bounds-checked to return an empty string, null or false rather than throw. Progress goes to the
 * application singleton under the Android identifier, which also serves as the lookup key. Save
 * and Load share one field order, and Load only overwrites entries already in the list, never
 * adding new ones.
 */
using System;
using System.Collections.Generic;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;
public class KAchievementSystem : KBaseComponent
{
	[SerializeField]
	protected List<KAchievement> kListOfAchievements = new List<KAchievement>();
	
	public KAchievementSystem()
	{
	}
	public int Count{
		get{
			return kListOfAchievements.Count;
		}
	}
	/// <summary>
	/// Returns the Android identifier for the index, or an empty string when the index is out of
	/// range; ReportProgress passes that result on unchanged.
	/// </summary>
	public virtual string GetAchievementId(int index){
		if(index>=0 && index<kListOfAchievements.Count){
			return kListOfAchievements[index].kUniqueIDAndriod;
		}
		return string.Empty;
	}
	public override void Awake ()
	{
		base.Awake ();
	}
	
	public override void Start ()
	{
		base.Start ();
	}
	
	public override void Init ()
	{
		base.Init ();
	}
	/// <summary>
	/// Does nothing unless the application singleton reports itself valid.
	/// </summary>
	protected virtual void ReportProgress(int index,double progress){
		if(KApplication.kInstance.IsValid()){
			KApplication.kInstance.ReportProgress(GetAchievementId(index),progress);
		}
	}
	public virtual KAchievement GetAchievement(int index)
	{
		if(index>=0 && index<kListOfAchievements.Count){
			return kListOfAchievements[index];
		}
		return null;
	}
	/// <summary>
	/// Linear search on the Android identifier where the first match wins; an id that is not
	/// present gives null with index left at -1.
	/// </summary>
	public virtual KAchievement GetAchievement(string id,out int index)
	{
		index=-1;
		for(int i=0;i<Count;i++){
			if(kListOfAchievements[i].kUniqueIDAndriod==id){
				index=i;
				return kListOfAchievements[i];
			}
		}
		return null;
	}
	public virtual void SetAchievement(int index,KAchievement achievement)
	{
		if(index>=0 && index<kListOfAchievements.Count){
			kListOfAchievements[index]=achievement;
		}
	}
	public virtual bool IsCompeleted(int index)
	{
		if(index>=0 && index<kListOfAchievements.Count){
			return kListOfAchievements[index].kIsCompleted;
		}
		return false;
	}
	/// <summary>
	/// Virtual defaults that return null or do nothing.
	/// </summary>
	public virtual List<KAchievement> UpdateRules(){return null;}
	public virtual KAchievement UpdateRule(int id){return null;}
	public virtual void OnUpdateAchievementList(){}
	/// <summary>
	/// Writes the count, then for each entry six strings, one float and two bools; Load reads in
	/// exactly this order, so the two must change together.
	/// </summary>
	public bool Save(KIOWriter writer)
	{
		if(writer!=null){
			writer.WriteInterger(kListOfAchievements.Count);
			for(int i=0;i<kListOfAchievements.Count;i++){
				KAchievement ach01=kListOfAchievements[i];
				writer.WriteString(ach01.kUniqueIDApple);
				writer.WriteString(ach01.kUniqueIDAndriod);
				writer.WriteString(ach01.kUniqueIDOthers);
				writer.WriteString(ach01.kTitle);
				writer.WriteString(ach01.kDescription);
				writer.WriteString(ach01.kDescriptionOnCompleted);
				writer.WriteFloat(ach01.kPercentCompleted);
				writer.WriteBool(ach01.kIsCompleted);
				writer.WriteBool(ach01.kIsHidden);
			}

			return true;
		}
		return false;
	}
	public bool Load(KIOReader reader)
	{
		if(reader!=null){
			int size=reader.ReadInterger();
			for(int i=0;i<size;i++){
				// Records past the list's length are not read, and the method returns true at that
				// point.
				if(i>=kListOfAchievements.Count){
					return true;
				}
				if(kListOfAchievements[i]!=null){
					kListOfAchievements[i].kUniqueIDApple=reader.ReadString();
					kListOfAchievements[i].kUniqueIDAndriod=reader.ReadString();
					kListOfAchievements[i].kUniqueIDOthers=reader.ReadString();
					kListOfAchievements[i].kTitle=reader.ReadString();
					kListOfAchievements[i].kDescription=reader.ReadString();
					kListOfAchievements[i].kDescriptionOnCompleted=reader.ReadString();
					kListOfAchievements[i].kPercentCompleted=reader.ReadFloat();
					kListOfAchievements[i].kIsCompleted=reader.ReadBool();
					kListOfAchievements[i].kIsHidden=reader.ReadBool();
				}
			}
			return true;
		}
		return false;
	}
}
