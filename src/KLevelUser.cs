/*
 * A user whose progress lives in a private KLevelSave. Save writes name, id and description and
 * then the progress when it is present; Load reads the same fields and loads into the existing
 * progress object. Create assigns a generated id, and Create with a template clones that template
 * so each user owns separate progress.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;

/************************************************************
 * USER
 ************************************************************/
[Serializable]
public class KLevelUser : KUser{

	[SerializeField]
	private KLevelSave kLevelSave;
	
	public KLevelUser()
	{
		
	}
	
	public override void Create(){
		_kUserId=GenerateUniqueId();
	}

	public override void Save(KIOWriter writer)
	{
		if(writer!=null){
			writer.WriteString(kUserName);
			writer.WriteString(kUserId);
			writer.WriteString(kDescription);
			if(kLevelSave!=null){
				kLevelSave.Save(writer);
			}
		}
	}

	/// <summary>
	/// Uses the same layout as Save but streams levelpreset instead of this user's progress, so a
	/// file carries template data under real user identities.
	/// </summary>
	public virtual void SavePreset(KIOWriter writer,KLevelSave levelpreset)
	{
		if(writer!=null){
			writer.WriteString(kUserName);
			writer.WriteString(kUserId);
			writer.WriteString(kDescription);
			if(levelpreset!=null){
				levelpreset.Save(writer);
			}
		}
	}
	
	public override void Load(KIOReader reader)
	{
		if(reader!=null){
			kUserName=reader.ReadString();
			_kUserId=reader.ReadString();
			kDescription=reader.ReadString();
			if(kLevelSave!=null){
				kLevelSave.Load(reader);
			}
		}
	}
	
	public void Create(KLevelSave info)
	{
		Create();
		if(info!=null){
			kLevelSave=null;
			kLevelSave=info.Clone();
		}
	}
	public KLevelSave GetInfo()
	{
		return kLevelSave;
	}

	public override void Login()
	{
	}

	public override void Logout()
	{
	}
}
