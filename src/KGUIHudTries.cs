/*
 * Shows the attempt count on the child _try TextMesh and its label on _try_text. The label is
 * singular "Try" only for exactly 1, so 0 reads as "0 Tries".
 */
using UnityEngine;

public class KGUIHudTries : MonoBehaviour
{
	private TextMesh kTriesText;

	private TextMesh kTries;
	
	private void Start()
	{
		kTriesText = transform.FindChild("_try_text").GetComponent<TextMesh>();
		
		
		TextMesh tries = transform.FindChild("_try").GetComponent<TextMesh>();
		if (tries != null)
		{
			kTries = tries;
		}
	}

	public void ShowTries(int count)
	{
		if (kTriesText != null)
		{
			kTriesText.text = count == 1 ? "Try" : "Tries";
		}
		
		if (kTries != null)
		{
			kTries.text = count.ToString();
		}
	}
}
