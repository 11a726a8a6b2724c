/*
 * Abstract component defining the callbacks KLevel raises on user login, logout and login errors,
 * plus level enter, exit, start and end hooks for subclasses to implement.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;
public abstract class KLevelGameEvent : KBaseComponent
{
	protected KLevelGameEvent()
	{
	}
	public abstract void OnUserLogin(string userid);
	public abstract void OnUserLogout(string userid);
	public abstract void OnUserLogError(string userid,string error);
	public abstract void OnLevelEnter();
	public abstract void OnLevelExit();
	public abstract void OnLevelStart();
	public abstract void OnLevelEnd();
}
