/*
 * Shows a sector's key progress as count/total, for example "3/10", under each of the _normal,
 * _over and _down button states, so the label matches whichever state is visible. Awake looks up
 * the three texts once.
 */
using UnityEngine;

public class KGUISectorLevelInfo : MonoBehaviour
{
	private TextMesh kNormalKeyText;
	
	private TextMesh kOverKeyText;
	
	private TextMesh kDownKeyText;
	
	private void Awake()
	{
		kNormalKeyText = transform.Find("_normal/_key_text").GetComponent<TextMesh>();
		kOverKeyText = transform.Find("_over/_key_text").GetComponent<TextMesh>();
		kDownKeyText = transform.Find("_down/_key_text").GetComponent<TextMesh>();
	}
	
	public void SetKey(int count, int total)
	{
		if (kNormalKeyText != null)
		{
			kNormalKeyText.text = count.ToString() + "/" + total.ToString();
		}
		if (kOverKeyText != null)
		{
			kOverKeyText.text = count.ToString() + "/" + total.ToString();
		}
		if (kDownKeyText != null)
		{
			kDownKeyText.text = count.ToString() + "/" + total.ToString();
		}
	}
}
