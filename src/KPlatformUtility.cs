/*
 * Static entry points for a message box and a progress bar whose bodies are empty, so calls have
 * no effect.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;
public class KPlatformUtility
{
	public KPlatformUtility ()
	{
	}
	public static void ShowMessageBox(string title,string message)
	{

	}
	public static void ShowProgressBar(string title,string message)
	{
		
	}
}
