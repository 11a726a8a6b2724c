/*
 * Holds inspector-set data for a selectable character: a lock flag, a player id, a display name
 * and an unlock count, with -1 as the default id and count. Awake writes the name into the child
 * _name_text TextMesh.
 */
using UnityEngine;

public class KGUICharacter : MonoBehaviour
{
	[SerializeField]
	private bool kIsLocked;
	
	[SerializeField]
	private int kPlayerId = -1;
	
	[SerializeField]
	private string kNameOfTheCharacter = "Spy";
	
	[SerializeField]
	private int kUnLockNumber = -1;
	
	private void Awake()
	{
		TextMesh textMesh = transform.FindChild("_name_text").GetComponent<TextMesh>();
		if (textMesh != null)
		{
			textMesh.text = kNameOfTheCharacter;
		}
	}
	
	public bool IsLocked()
	{
		return kIsLocked;
	}
	
	public void SetLocked(bool state)
	{
		kIsLocked = state;
	}
	
	public string GetName()
	{
		return kNameOfTheCharacter;
	}
	
	public int GetId()
	{
		return kPlayerId;
	}
	
	public int GetUnLockCount()
	{
		return kUnLockNumber;
	}
}
