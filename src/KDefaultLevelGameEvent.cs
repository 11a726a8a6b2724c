/*
 * Fallback event handler that KLevel attaches when its object has no other KLevelGameEvent; every
 * callback has an empty body, so login, logout, error and level events are ignored.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;
public class KDefaultLevelGameEvent : KLevelGameEvent{
	public KDefaultLevelGameEvent()
	{
	}
	public override void OnUserLogin (string userid)
	{
	}

	public override void OnUserLogout (string userid)
	{
	}

	public override void OnUserLogError (string userid, string error)
	{
	}

	public override void OnLevelEnter ()
	{
	}

	public override void OnLevelExit ()
	{
	}

	public override void OnLevelStart ()
	{
	}

	public override void OnLevelEnd ()
	{
	}

}
