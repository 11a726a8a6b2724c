/*
 * Maps the Unity runtime platform to the library's own platform enum, distinguishing editors,
 * standalone players, web players, iPhone and Android; any other platform yields K_UNKNOWN.
 */
using System;
using System.Threading;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using Thread = System.Threading.Thread;
using UnityEngine;
public class KPlatform
{
	public KPlatform ()
	{
	}
	public static KEnumPlatformRuntime kPlatformRuntime{
		get{
			// Evaluated from Application.platform on each read with nothing cached; a Linux
			// player, for example, falls to the default case.
			switch(Application.platform){

			case RuntimePlatform.WindowsEditor:
				return KEnumPlatformRuntime.K_EDITOR_WINDOWS;
			case RuntimePlatform.OSXEditor:
				return KEnumPlatformRuntime.K_EDITOR_OSX;

			case RuntimePlatform.WindowsPlayer:
				return KEnumPlatformRuntime.K_WINDOWS_STANDALONE;
			case RuntimePlatform.WindowsWebPlayer:
				return KEnumPlatformRuntime.K_WINDOWS_WEB;
			case RuntimePlatform.OSXPlayer:
				return KEnumPlatformRuntime.K_OSX_STANDALONE;
			case RuntimePlatform.OSXWebPlayer:
				return KEnumPlatformRuntime.K_OSX_WEB;
			case RuntimePlatform.IPhonePlayer:
				return KEnumPlatformRuntime.K_IPHONE;
			case RuntimePlatform.Android:
				return KEnumPlatformRuntime.K_ANDROID;
			default:
				return KEnumPlatformRuntime.K_UNKNOWN;
			}
		}
	}
}
