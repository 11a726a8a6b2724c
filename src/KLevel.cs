/*
 * Manages a list of users and tracks which one is logged in, raising login, logout and error
 * callbacks on an event component that is found or added on the same object. Logging in a non-null
 * user first logs out the current one, so at most one user is logged in. Saving and loading are
 * left to subclasses.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;
public abstract class KLevel : KBaseComponent
{
	private KLevelGameEvent _kLevelGameEvent;
	/// <summary>
	/// Looks up the component on every access and adds a KDefaultLevelGameEvent when none is
	/// attached, so callers get a handler without any setup.
	/// </summary>
	public KLevelGameEvent kLevelGameEvent{
		get{
			_kLevelGameEvent=GetComponent<KLevelGameEvent>();
			if(_kLevelGameEvent==null){
				_kLevelGameEvent=gameObject.AddComponent<KDefaultLevelGameEvent>();
			}
			return _kLevelGameEvent;
		}
		
	}
	private KLevelUser kLoggedUser;/*login user*/
	[SerializeField]
	[HideInInspector]
	private List<KLevelUser> kUsers=new List<KLevelUser>();
	protected KLevel()
	{

	}
	public bool Login(KLevelUser user)
	{
		if(user!=null){
			// When nobody is logged in, this Logout raises OnUserLogError with "nologged" before
			// the login event fires.
			Logout();
			kLoggedUser=user;
			kLoggedUser.Login();
			if(kLevelGameEvent!=null){
				kLevelGameEvent.OnUserLogin(kLoggedUser.kUserId);
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Logs in the first user whose name matches exactly; when none matches it returns false
	/// without an error event.
	/// </summary>
	public bool Login(string username)
	{
		for(int i=0;i<kUsers.Count;i++){
			KLevelUser user=kUsers[i];
			if(user.kUserName==username){
				return Login(user);
			}
		}
		return false;
	}
	public bool Login(int index)
	{
		if(index>=0 && index<kUsers.Count){
			KLevelUser user=kUsers[index];
			return Login(user);
		}

		/* event */
		if(kLevelGameEvent!=null){
			kLevelGameEvent.OnUserLogError("unknown","invalid");
		}

		return false;
	}
	public bool Logout()
	{
		if(kLoggedUser!=null){
			kLoggedUser.Logout();
			if(kLevelGameEvent!=null){
				kLevelGameEvent.OnUserLogout(kLoggedUser.kUserId);
			}
			kLoggedUser=null;
			return true;
		}
		/*event*/
		if(kLevelGameEvent!=null){
			kLevelGameEvent.OnUserLogError("unknown","nologged");
		}
		return false;
	}
	/// <summary>
	/// With info, the user gets its own clone of that progress template; without it, the user's
	/// parameterless Create runs.
	/// </summary>
	public void CreateUser(KLevelUser user,KLevelSave info=null)
	{
		if(user!=null){
			if(info!=null){
				user.Create(info);
			}else{
				user.Create();
			}
			kUsers.Add(user);
		}
	}
	public void RemoveUser(KLevelUser user)
	{
		kUsers.Remove(user);
	}
	public void RemoveUser(int index)
	{
		if(index>=0 && index<kUsers.Count){
			kUsers.RemoveAt(index);
		}
	}
	public int GetUserCount()
	{
		return kUsers.Count;
	}
	public KLevelUser GetUser(int index)
	{
		if(index>=0 && index<kUsers.Count){
			return kUsers[index];
		}
		return null;
	}
	public KLevelUser GetUser(string name)
	{
		for(int i=0;i<kUsers.Count;i++){
			if(kUsers[i].kUserName==name){
				return kUsers[i];
			}
		}
		return null;
	}
	public KLevelUser GetUser()
	{
		return kLoggedUser;
	}
	public abstract bool Save(KIOWriter writer);
	public abstract bool Load(KIOReader reader);
}
