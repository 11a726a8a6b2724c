/*
 * Describes one level: its state, name, description, three leaderboard entries and an ordered list
 * of sub-levels. Save writes the level header through the base binary path, then the sub-level
 * count and each sub-level; Load mirrors this and fills the sub-levels already present by
 * position. Leaderboards and the editor fold flag are not written, and Clone copies leaderboard
 * ids and names while resetting their scores.
 */
using System;
using System.Collections.Generic;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;

[Serializable]
public class KLevelSaveLevel : KLevelSaveIO{
	[SerializeField]
	protected KEnumLevelSaveGameState kState;
	[HideInInspector]
	public bool kEditorFold;
	public string kName="levelName01";
	public string kDescription="user saved information";
	public KLeaderBoard kLeaderBoard=new KLeaderBoard();
	public KLeaderBoard kLeaderBoardAndroid=new KLeaderBoard();
	public KLeaderBoard kLeaderBoardOthers=new KLeaderBoard();
	public List<KLevelSaveSubLevel> kSubLevels=new List<KLevelSaveSubLevel>();
	
	public KLevelSaveLevel()
	{

	}
	public KLevelSaveSubLevel GetSubLevelOf(int index)
	{
		if(index>=0 && index<kSubLevels.Count){
			return kSubLevels[index];
		}else{
			return null;
		}
	}
	public int GetLevelCount()
	{
		return kSubLevels.Count;
	}
	/// <summary>
	/// Counts sub-levels whose item flag at itemid is set; three sub-levels with item 0 set on two
	/// give 2, and an itemid outside 0 to 2 gives 0 because GetLevelItem returns -1.
	/// </summary>
	public int GetCollectedItemCount(int itemid)
	{
		int count=0;
		for(int i=0;i<kSubLevels.Count;i++){
			if(kSubLevels[i].talreLorInfo.GetLevelItem(itemid)==1){
				count++;
			}
		}

		return count;
	}
	public KEnumLevelSaveGameState GetState()
	{
		return kState;
	}
	public void SetState(KEnumLevelSaveGameState state)
	{
		kState=state;
	}
	public void AddLevel()
	{
		kSubLevels.Add(new KLevelSaveSubLevel());
	}
	public void RemoveLevel(int index)
	{
		if(index>=0 && index<kSubLevels.Count){
			kSubLevels.RemoveAt(index);
		}
	}
	public override bool Save(KIOWriter writer)
	{
		if(writer!=null){
			// The header comes first: state as an integer, then name and description, which
			// ReadInfo reads back in that order.
			base.Save(writer);

			int size=kSubLevels.Count;
			writer.WriteInterger(size);
			for(int i=0;i<size;i++){
				kSubLevels[i].Save(writer);
			}
		}
		return true;
	}
	public virtual bool Load(KIOReader reader)
	{
		if(reader!=null){
			base.Load(reader);

			int size=reader.ReadInterger();
			for(int i=0;i<size;i++){
				kSubLevels[i].Load(reader);
			}
		}
		return true;
	}
	
	protected override void ReadInfo(KIOBinaryFileReader binaryreader){
		if(binaryreader!=null){
			kState=(KEnumLevelSaveGameState)binaryreader.ReadInterger();
			kName=binaryreader.ReadString();
			kDescription=binaryreader.ReadString();
		}
	}
	protected override void WriteInfo(KIOBinaryFileWriter binarywriter){
		if(binarywriter!=null){
			binarywriter.WriteInterger((int)kState);
			binarywriter.WriteString(kName);
			binarywriter.WriteString(kDescription);
		}
	}

	public virtual KLevelSaveLevel Clone()
	{
		KLevelSaveLevel level=new KLevelSaveLevel();
		level.kState=kState;
		// ToString on a string returns that same string, so these copy references, and because
		// strings are immutable the copies stay independent.
		level.kName=kName.ToString();
		level.kDescription=kDescription.ToString();
		level.kLeaderBoard.kID=kLeaderBoard.kID.ToString();
		level.kLeaderBoard.kName=kLeaderBoard.kName.ToString();
		level.kLeaderBoard.kScore=0;

		level.kLeaderBoardAndroid.kID=kLeaderBoardAndroid.kID.ToString();
		level.kLeaderBoardAndroid.kName=kLeaderBoardAndroid.kName.ToString();
		level.kLeaderBoardAndroid.kScore=0;
			
		level.kLeaderBoardOthers.kID=kLeaderBoardOthers.kID.ToString();
		level.kLeaderBoardOthers.kName=kLeaderBoardOthers.kName.ToString();
		level.kLeaderBoardOthers.kScore=0;
		// Each sub-level clone drops its play results through KLevelSaveGameInfo.Clone.
		for(int i=0;i<kSubLevels.Count;i++){
			level.kSubLevels.Add(kSubLevels[i].Clone());
		}
		return level;
	}
}
