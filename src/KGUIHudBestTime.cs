/*
 * Displays the best time on a child _text TextMesh and flashes a child _blink_green object. Start
 * hides the flash; ShowBlink shows it and schedules StopBlink six seconds later.
 */
using System;
using UnityEngine;

public class KGUIHudBestTime : MonoBehaviour
{
	private TextMesh kTimeText;
	
	private Animator kBlinkAnimation;
	
	private void Start()
	{
		kTimeText = transform.FindChild("_text").GetComponent<TextMesh>();
		Transform blink = transform.FindChild("_blink_green");
		if (blink != null)
		{
			kBlinkAnimation = blink.GetComponent<Animator>();
		}
		
		StopBlink();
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
		// Formats to two decimals, then swaps the point for a colon, so 12.5 becomes "12.50" and
		// then "12:50".
		string text = seconds.ToString("0.00");
		text = text.Replace('.', ':');
  		ShowTime(text);
	}
	
	public void ShowBlink()
	{
		if (kBlinkAnimation != null)
		{
			kBlinkAnimation.gameObject.SetActive(true);
		}
		
		Invoke("StopBlink", 6.0f);
	}
	
	public void StopBlink()
	{
		if (kBlinkAnimation != null)
		{
			kBlinkAnimation.gameObject.SetActive(false);
		}
	}
}
