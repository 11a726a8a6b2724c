/*
 * Abstract component base with no members of its own beyond a protected constructor.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;

public abstract class KPlatformNativeEvent : KBaseComponent{
	protected KPlatformNativeEvent()
	{
	}
}
