/*
 * Holds one achievement's data: per-platform identifiers, display texts, a completion percentage
 * and flags, with placeholder defaults until they are set or loaded by the achievement system.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;

[Serializable]
public class KAchievement{
	public float kPercentCompleted;
	public bool kIsCompleted;
	public bool kIsHidden;
	public string kTitle="Name";
	public string kUniqueIDApple="ach01";
	public string kUniqueIDAndriod="ach01";
	public string kUniqueIDOthers="ach01";
	public string kDescription="Details";
	public string kDescriptionOnCompleted="Unlocked";
	public KAchievement(){}
	public KAchievement(string title){
		kTitle=title;
	}
}
