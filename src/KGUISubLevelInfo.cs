/*
 * Fills in a sub-level button's level index, letter grade and key image under its _normal, _over
 * and _down state children, so all three states stay identical. Awake resolves the nine children
 * once by path, and each setter writes the same value to all three, skipping any that is null.
 * SetStar takes no action.
 */
using UnityEngine;

public class KGUISubLevelInfo : MonoBehaviour
{
	private TextMesh kNormalTextOfIndex;
	
	private TextMesh kOverTextOfIndex;
	
	private TextMesh kDownTextOfIndex;
	
	private TextMesh kNormalTextOfGrade;
	
	private TextMesh kOverTextOfGrade;
	
	private TextMesh kDownTextOfGrade;
	
	private Transform kNormalKeyImage;
	
	private Transform kOverKeyImage;
	
	private Transform kDownKeyImage;

	private void Awake()
	{
		// A missing path makes Find return null, so GetComponent is called on null here.
		kNormalTextOfIndex = transform.Find("_normal/_text").GetComponent<TextMesh>();
		kOverTextOfIndex = transform.Find("_over/_text").GetComponent<TextMesh>();
		kDownTextOfIndex = transform.Find("_down/_text").GetComponent<TextMesh>();
		kNormalTextOfGrade = transform.Find("_normal/_text_grade").GetComponent<TextMesh>();
		kOverTextOfGrade = transform.Find("_over/_text_grade").GetComponent<TextMesh>();
		kDownTextOfGrade = transform.Find("_down/_text_grade").GetComponent<TextMesh>();
		
		kNormalKeyImage = transform.Find("_normal/_key_image");
		kOverKeyImage = transform.Find("_over/_key_image");
		kDownKeyImage = transform.Find("_down/_key_image");
	}
	
	public void SetIndex(int index)
	{
		if (kNormalTextOfIndex != null)
		{
			kNormalTextOfIndex.text = index.ToString();
		}
		if (kOverTextOfIndex != null)
		{
			kOverTextOfIndex.text = index.ToString();
		}
		if (kDownTextOfIndex != null)
		{
			kDownTextOfIndex.text = index.ToString();
		}		
	}
	
	public void SetStar(int stars)
	{
	}
	
	/// <summary>
	/// Shows or hides the key image in all three states together.
	/// </summary>
	public void SetKey(bool state)
	{
		if (kNormalKeyImage != null)
		{
			kNormalKeyImage.gameObject.SetActive(state);
		}
		
		if (kOverKeyImage != null)
		{
			kOverKeyImage.gameObject.SetActive(state);
		}
		
		if (kDownKeyImage != null)
		{
			kDownKeyImage.gameObject.SetActive(state);
		}
	}
	
	/// <summary>
	/// Grades 0 to 3 map to A to D, so 2 shows "C"; any other value, negatives included, clears the
	/// grade text.
	/// </summary>
	public void SetGrade(int grade)
	{
		string subGrade = string.Empty;
		
		switch (grade)
		{
			case 0:
				subGrade = "A";
				break;
			
			case 1:
				subGrade = "B";
				break;
			
			case 2:
				subGrade = "C";
				break;
			
			case 3:
				subGrade = "D";
				break;
			default:
				subGrade = string.Empty;
				break;
		}
		
		if (kNormalTextOfGrade != null)
		{
			kNormalTextOfGrade.text = subGrade;
		}
		if (kOverTextOfGrade != null)
		{
			kOverTextOfGrade.text = subGrade;
		}
		if (kDownTextOfGrade != null)
		{
			kDownTextOfGrade.text = subGrade;
		}
	}	
}
