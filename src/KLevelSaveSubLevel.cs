/*
 * One sub-level of a level, pairing a scene record with a play record. Save writes its name and
 * description through the base binary path, then the scene info, then the game info, and Load
 * reads the same three parts in the same order. GetState reports the play record's state, and
 * Clone copies both records through their own Clone methods.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;

[Serializable]
public class KLevelSaveSubLevel : KLevelSaveIO{
	[HideInInspector]
	public bool kEditorFold;
	public string kName="levelName01";
	public string kDescription="user saved information";
	public KLevelSaveSceneInfo kSceneInfo=new KLevelSaveSceneInfo();
	public KLevelSaveGameInfo talreLorInfo=new KLevelSaveGameInfo();
	public KLevelSaveSubLevel()
	{

	}
	public KLevelSaveSceneInfo GetSceneInfo()
	{
		return kSceneInfo;
	}
	public KLevelSaveGameInfo GetGameInfo()
	{
		return talreLorInfo;
	}
	public KEnumLevelSaveGameState GetState(){
		return talreLorInfo.GetState();
	}
	public override bool Save (KIOWriter writer)
	{
		base.Save(writer);
		kSceneInfo.Save(writer);
		talreLorInfo.Save(writer);
		return true;
	}
	public virtual bool Load(KIOReader reader)
	{
		base.Load(reader);
		kSceneInfo.Load(reader);
		talreLorInfo.Load(reader);
		return true;
	}
	protected override void ReadInfo(KIOBinaryFileReader binaryreader){
		if(binaryreader!=null){
			kName=binaryreader.ReadString();
			kDescription=binaryreader.ReadString();
		}
	}
	protected override void WriteInfo(KIOBinaryFileWriter binarywriter){
		if(binarywriter!=null){
			binarywriter.WriteString(kName);
			binarywriter.WriteString(kDescription);
		}
	}
	public virtual KLevelSaveSubLevel Clone()
	{
		// The editor fold flag is not copied, so it starts false in the clone.
		return new KLevelSaveSubLevel(){
			kName=kName.ToString(),
			kDescription=kDescription.ToString(),
			talreLorInfo=talreLorInfo.Clone(),
			kSceneInfo=kSceneInfo.Clone()
		};
	}

}
