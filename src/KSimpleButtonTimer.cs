using UnityEngine;

/// <summary>
/// Keyboard counterpart of a KGUISimpleButton's IsDown: true only on the frame a key goes down, so a
/// held key toggles once.
/// </summary>
[System.Serializable]
public class KSimpleButtonTimer
{
	public string kKey;

	public KSimpleButtonTimer(string key)
	{
		kKey = key;
	}

	public bool GetState()
	{
		return Input.GetKeyDown(kKey);
	}
}
