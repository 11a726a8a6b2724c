/*
 * Adds an unlock count to the lock button. After the base setup, Init writes the inherited kName
 * to _name_text and the count to the locked state's _unlock_text, which shows -1 when no count is
 * set.
 */
using UnityEngine;

public class KGUICharacterButton : KGUISimpleLockButton
{
	[SerializeField]
	protected int kUnLockNumber = -1;
	
	public override void Init ()
	{
		base.Init();
		
		TextMesh name = transform.FindChild("_name_text").GetComponent<TextMesh>();
		if (name != null)
		{
			name.text = kName;
		}
		
		TextMesh unlockNumber = transform.FindChild("_button/Locked/_unlock_text").GetComponent<TextMesh>();
		if (unlockNumber != null)
		{
			unlockNumber.text = kUnLockNumber.ToString();
		}
	}
	
	public string GetName()
	{
		return kName;
	}
	
	public int GetId()
	{
		return kId;
	}
	
	public int GetUnLockCount()
	{
		return kUnLockNumber;
	}
}
