/*
 * A two-state toggle that flips on release: the first transform is active when the state is true,
 * the second when it is false. Awake caches the KGUIControlElement on the same object. While that
 * element is disabled, SetState hides both transforms and keeps the previous state.
 */
using UnityEngine;

public class KGUIToggleEvent : KGUIElementEvent
{
	public Transform kFirstState;
	public Transform kSecondState;
	
	public bool kChangeStateOnlyWhenDisabled = false;
	
	private bool kToggleState = false;
	private KGUIControlElement kElement;

	public void Awake()
	{
		kElement = GetComponent<KGUIControlElement>();
	}
	
	public override void OnElementPressed()
	{
	}
	
	public override void OnElementReleased()
	{
		// In this mode a release can only switch the state from false to true, never back.
		if(kChangeStateOnlyWhenDisabled)
		{
			if(kToggleState == false)
			{
				SetState(true);
			}
		}
		else
		{
			SetState(! kToggleState);
		}
	}
	
	public void ToggleTransform(bool state)
	{
		if(kFirstState)
			kFirstState.gameObject.SetActiveRecursively(state);
		
		if(kSecondState)
			kSecondState.gameObject.SetActiveRecursively(!state);
	}
	
	public void DisableTranform()
	{
		if(kFirstState)
			kFirstState.gameObject.SetActiveRecursively(false);
		
		if(kSecondState)
			kSecondState.gameObject.SetActiveRecursively(false);
	}
	
	public void SetState(bool state)
	{
		if(kElement != null && kElement.kIsDiabled)
		{
			DisableTranform();
			return;
		}
		kToggleState = state; 
		
		ToggleTransform(state);
	}
	
	public bool GetState()
	{
		return kToggleState;
	}
}
