/*
 * Writes the level timer to a child _text TextMesh; the float overload uses two decimals and a
 * colon, so 3.456 shows as "3:46".
 */
using System;
using UnityEngine;

public class KGUIHudTime : MonoBehaviour
{
	private TextMesh kTimeText;
	
	private void Start()
	{
		kTimeText = transform.FindChild("_text").GetComponent<TextMesh>();
	}
	
	public void ShowTime(string time)
	{
		if (kTimeText != null)
		{
			kTimeText.text = time;
		}
	}
	
	public void ShowTime(float seconds)
	{
		string text = seconds.ToString("0.00");
		text = text.Replace('.', ':');
  		ShowTime(text);
	}
}
