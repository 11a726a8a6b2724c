/*
 * Abstract serializable user record; subclasses supply account and binary save/load logic.
 * GenerateUniqueId appends the lowercased runtime platform and the local time to the minute, so
 * ids made within one minute match.
 */
using UnityEngine;
using System;

[Serializable]
public abstract class KUser
{
	public string kUserName = "KUSER";
	[SerializeField]
	protected string _kUserId = "com.gardalia.platform.id";
	public string kUserId { get { return _kUserId; } }
	public string kDescription = "user saved information";

	public abstract void Create();
	public abstract void Login();
	public abstract void Logout();
	public abstract void Save(KIOWriter writer);
	public abstract void Load(KIOReader reader);
	protected virtual string GenerateUniqueId()
	{
		string str = "com.gardalia.";
		str += KPlatform.kPlatformRuntime.ToString().ToLower(); 
		DateTime t = DateTime.Now;
		string format = "dHHmmyyyy";
		str += t.ToString(format);
		return str;
	}
}
