/*
 * Shows the rank string on a child _text TextMesh and flashes a child _blink_green object, which
 * Start hides and ShowBlink reveals.
 */
using UnityEngine;

public class KGUIHudRank : MonoBehaviour
{
	private TextMesh kRankText;
	
	private Animator kBlinkAnimation;
	
	private void Start()
	{
		kRankText = transform.FindChild("_text").GetComponent<TextMesh>();
		Transform blink = transform.FindChild("_blink_green");
		if (blink != null)
		{
			kBlinkAnimation = blink.GetComponent<Animator>();
		}
		
		StopBlink();
	}
	
	public void ShowRank(string rank)
	{
		if (kRankText != null)
		{
			kRankText.text = rank;
		}
	}
	
	public void ShowBlink()
	{
		if (kBlinkAnimation != null)
		{
			kBlinkAnimation.gameObject.SetActive(true);
		}
		
		// Each call queues its own StopBlink, so after a second ShowBlink at 4 s the first timer
		// still hides the flash at 6 s.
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
