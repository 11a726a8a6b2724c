/*
 * Shows or hides its object by moving it. Start records the starting local position as the shown
 * spot. Manager focus then moves the object back there, or to kHidePostiton when focus is lost.
 */
using UnityEngine;

public class KGUIShowElementEvent : KGUIElementEvent
{
	public Vector3 kHidePostiton = Vector3.zero;
	
	protected Vector3 kShowPosition = Vector3.zero;
	
	public void Start()
	{
		kShowPosition = transform.localPosition;
	}
	
	public override void OnElementManagerFocus(bool state)
	{
		if(state)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}
	
	private void Show()
	{
		transform.localPosition = kShowPosition;
	}
	
	private void Hide()
	{
		transform.localPosition = kHidePostiton;
	}
}
