/*
 * Answers queries about the logged-in user's level progress, addressing a level by index and a
 * sub-level within it, and returning null or false when no user is logged in or an index is out of
 * range. The save format is a header string, the file name, the version code and the user count,
 * followed by each user's data. Load compares the stored version with kVersionCode and notifies
 * the application when they differ, then loads the users that already exist, matched by position.
 * SavePreset writes the same layout but substitutes the preset kLevelSave for each user's
 * progress.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;
public class KDefaultLevel : KLevel
{
	public int kVersionCode;
	public string kFileName="com.gardalia.users";
	[HideInInspector]
	public KLevelSave kLevelSave=new KLevelSave();
	public KDefaultLevel()
	{
	}
	public override void Awake()
	{
		base.Awake();
	}
	/// <summary>
	/// Looks up the sub-level that follows sublevelid in the same level; for example, sublevelid 2
	/// in a level with four sub-levels yields sub-level 3, while sublevelid 3 gives false and a
	/// null out value.
	/// </summary>
	public bool IsNextSubLevel(int levelid,int sublevelid,out KLevelSaveSubLevel subleveldata)
	{
		subleveldata = null;
		KLevelUser user=GetUser();
		if(user!=null){
			//check whether the requirements are requested are within the range
			if(levelid>=0 && levelid<user.GetInfo().GetLevelCount()){
				//check whether the sub level is within the range
				int nextlevel=sublevelid+1;
				if(nextlevel>=0 && nextlevel<user.GetInfo().GetLevelOf(levelid).GetLevelCount()){

					//return type data
					KLevelSaveSubLevel sublevel=user.GetInfo().GetLevelOf(levelid).GetSubLevelOf(nextlevel);
					if(sublevel!=null){
						subleveldata=sublevel;
						return true;
					}else{
						return false;
					}

				}else{
					return false;
				}
			}else{
				return false;
			}
		}
		return false;
	}
	/// <summary>
	/// True only when that following sub-level exists and its state is K_UNLOCKED; any other state,
	/// including completed, gives false.
	/// </summary>
	public bool IsNextSubLevelUnLocked(int levelid,int sublevelid)
	{
		KLevelUser user=GetUser();
		if(user!=null){
			//check whether the requirements are requested are within the range
			if(levelid>=0 && levelid<user.GetInfo().GetLevelCount()){
				//check whether the sub level is within the range
				int nextlevel=sublevelid+1;
				if(nextlevel>=0 && nextlevel<user.GetInfo().GetLevelOf(levelid).GetLevelCount()){

					//return type data
					KLevelSaveSubLevel sublevel=user.GetInfo().GetLevelOf(levelid).GetSubLevelOf(nextlevel);
					if(sublevel!=null){
						if(sublevel.GetState()==KEnumLevelSaveGameState.K_UNLOCKED){
							return true;
						}else{
							return false;
						}
					}else{
						return false;
					}

				}else{
					return false;
				}
			}else{
				return false;
			}
		}
		return false;
	}
	/// <summary>
	/// True when sublevelid is the last sub-level of a level, or beyond it, and that level is not
	/// the last one, so play moves on to the next level; with three levels, levelid 2 gives false.
	/// </summary>
	public bool IsNextIsLevel(int levelid,int sublevelid)
	{
		KLevelUser user=GetUser();
		if(user!=null){
			if(levelid>=0 && levelid<user.GetInfo().GetLevelCount()-1){
				int nextlevel=sublevelid+1;
				if(nextlevel>=user.GetInfo().GetLevelOf(levelid).GetLevelCount()){
					return true;
				}
			}else{
				return false;
			}
		}
		return false;
	}
	/// <summary>
	/// Both indices are checked against the user's saved structure before the sub-level's game info
	/// is returned.
	/// </summary>
	public KLevelSaveGameInfo GetGameInfo(int levelid,int sublevelid)
	{
		KLevelUser user=GetUser();
		if(user!=null){
			if(levelid>=0 && levelid<user.GetInfo().GetLevelCount()  && sublevelid>=0 && sublevelid<user.GetInfo().GetLevelOf(levelid).GetLevelCount()){
				KLevelSaveSubLevel sublevel=user.GetInfo().GetLevelOf(levelid).GetSubLevelOf(sublevelid);
				if(sublevel!=null){
					return sublevel.GetGameInfo();
				}else{
					return null;
				}
			}else{
				return null;
			}
		}

		return null;
	}
	public KLevelSaveSceneInfo GetSceneInfo(int levelid,int sublevelid)
	{
		KLevelUser user=GetUser();
		if(user!=null){
			if(levelid>=0 && levelid<user.GetInfo().GetLevelCount()  && sublevelid>=0 && sublevelid<user.GetInfo().GetLevelOf(levelid).GetLevelCount()){
				KLevelSaveSubLevel sublevel=user.GetInfo().GetLevelOf(levelid).GetSubLevelOf(sublevelid);
				if(sublevel!=null){
					return sublevel.GetSceneInfo();
				}else{
					return null;
				}
			}else{
				return null;
			}
		}
		
		return null;
	}
	public KLevelSaveGameInfo GetNextGameInfo(int levelid,int sublevelid)
	{
		KLevelUser user=GetUser();
		if(user!=null){
			if(levelid>=0 && levelid<user.GetInfo().GetLevelCount()){
				int nextlevel=sublevelid+1;
				if(nextlevel>=0 && nextlevel<user.GetInfo().GetLevelOf(levelid).GetLevelCount()){
					KLevelSaveSubLevel sublevel=user.GetInfo().GetLevelOf(levelid).GetSubLevelOf(nextlevel);
					if(sublevel!=null){
						return sublevel.GetGameInfo();
					}else{
						return null;
					}

				}else{
					return null;
				}
			}else{
				return null;
			}
		}
		return null;
	}
	/// <summary>
	/// Returns true even when writer is null and nothing is written.
	/// </summary>
	public override bool Save(KIOWriter writer)
	{
		if(writer!=null){
			writer.WriteString("KGL");
			writer.WriteString(kFileName);
			writer.WriteInterger(kVersionCode);
			// The count comes before the user records so that Load knows how many to read.
			int totalsize=GetUserCount();writer.WriteInterger(totalsize);
			for(int i=0;i<GetUserCount();i++){
				KLevelUser user=GetUser(i);
				if(user!=null){
					user.Save(writer);
				}
			}
		}
		return true;

	}
	public bool SavePreset(KIOWriter writer)
	{
		if(writer!=null){
			writer.WriteString("KGL");
			writer.WriteString(kFileName);
			writer.WriteInterger(kVersionCode);
			int totalsize=GetUserCount();writer.WriteInterger(totalsize);
			for(int i=0;i<GetUserCount();i++){
				KLevelUser user=GetUser(i);
				if(user!=null){
					user.SavePreset(writer,kLevelSave);
				}
			}
		}
		return true;
		
	}
	public override bool Load(KIOReader reader)
	{
		if(reader!=null){
			// Discards the header string without checking it.
			reader.ReadString();
			kFileName=reader.ReadString();
			float ver=reader.ReadInterger();
			if(ver!=kVersionCode){
				KApplication.kInstance.OnNewVerionOfFileDetected(1);
			}
			int totalsize=reader.ReadInterger();
			// Records load into users already in the list at the same position; no users are
			// created here.
			for(int i=0;i<totalsize;i++){
				KLevelUser user=GetUser(i);
				if(user!=null){
					user.Load(reader);
				}
			}
		}
		return true;
	}
}
