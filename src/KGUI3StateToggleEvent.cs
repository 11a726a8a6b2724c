/*
 * Shows one of three transforms to match a lock-button state and remembers that state. SetState
 * stores the state and then calls ToggleTransform. ToggleTransform activates the transform for
 * that state, deactivates the other two and skips any left unassigned. The press and release
 * handlers do nothing, so the state changes only when a caller invokes SetState.
 */
using UnityEngine;

public class KGUI3StateToggleEvent : KGUIElementEvent
{
	public Transform kNormalState;
	public Transform kSelectedState;
	public Transform kDisabledState;
	
	protected KEnumLockButtonState kToggleState = KEnumLockButtonState.Normal;
	protected KGUIControlElement kElement;

	public override void Awake()
	{
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void OnElementPressed()
	{
	}
	
	public override void OnElementReleased()
	{
	}
	
	/// <summary>
	/// kt is always true, so each branch activates the transform matching state and deactivates the
	/// others. A state other than Normal, Selected or Locked leaves every transform as it was.
	/// </summary>
	public virtual void ToggleTransform(KEnumLockButtonState state)
	{
		bool kt = true;

		if(state == KEnumLockButtonState.Normal)
		{
			if(kNormalState != null)
				kNormalState.gameObject.SetActive(kt);
			
			if(kSelectedState != null)
				kSelectedState.gameObject.SetActive(!kt);
			
			if(kDisabledState != null)
				kDisabledState.gameObject.SetActive(!kt);
		}
		else if(state == KEnumLockButtonState.Selected)
		{
			if(kNormalState != null)
				kNormalState.gameObject.SetActive(!kt);
			
			if(kSelectedState != null)
				kSelectedState.gameObject.SetActive(kt);
			
			if(kDisabledState != null)
				kDisabledState.gameObject.SetActive(!kt);
		}
		else if(state == KEnumLockButtonState.Locked)
		{
			if(kNormalState != null)
				kNormalState.gameObject.SetActive(!kt);
			
			if(kSelectedState != null)
				kSelectedState.gameObject.SetActive(!kt);
			
			if(kDisabledState != null)
				kDisabledState.gameObject.SetActive(kt);
		}
	}
	
	public virtual void SetState(KEnumLockButtonState state)
	{
		kToggleState = state; 
		
		ToggleTransform(state);
	}
	
	public virtual KEnumLockButtonState GetState()
	{
		return kToggleState;
	}
}
