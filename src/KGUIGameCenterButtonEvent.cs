/*
 * Shows one of three child transforms, one per social provider, and hides the other two; a
 * provider matching none of the three hides all of them. Awake selects the Google Play state by
 * default, so callers switch to the platform's provider afterwards through SetState. SetState
 * records the provider for GetState and leaves the visibility work to ToggleTransform. The press
 * and release handlers take no action.
 */
using System;
using UnityEngine;

//this is used for changing the state of the button according to the Social Network
//This class is attached to Social Button Component
public class KGUIGameCenterButtonEvent : KGUIElementEvent
{
	public Transform talreLorCenterState;
	public Transform kGooglePlayState;
	public Transform talreLorCircleState;
	
	protected KEnumSocialProvider kToggleState;
	
	protected KGUIControlElement kElement;
	
	//move the transform of the child state accordingly
	public override void Awake()
	{
		base.Awake();
		
		// Awake runs before any Start, so other objects can override this default from their own
		// Start.
		SetState(KEnumSocialProvider.GooglePlayService);
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void OnElementPressed()
	{
	}
	
	public override void OnElementReleased ()
	{
		
	}

	public virtual void ToggleTransform(KEnumSocialProvider state)
	{
		// Each branch writes bEnabled to the matching child and its negation to the other two;
		// unassigned transforms are skipped.
		bool bEnabled = true;
		if (state == KEnumSocialProvider.GameCeneter)
		{
			if (talreLorCenterState != null)
			{
				talreLorCenterState.gameObject.SetActive(bEnabled);//GameCenter
			}
			if (kGooglePlayState != null)
			{
				kGooglePlayState.gameObject.SetActive(!bEnabled);//GPS
			}
			if (talreLorCircleState != null)
			{
				talreLorCircleState.gameObject.SetActive(!bEnabled);//GC
			}
		}
		else if (state == KEnumSocialProvider.GooglePlayService)
		{
			if (talreLorCenterState != null)
			{
				talreLorCenterState.gameObject.SetActive(!bEnabled);//GameCenter
			}
			if (kGooglePlayState != null)
			{
				kGooglePlayState.gameObject.SetActive(bEnabled);//GPS
			}
			if (talreLorCircleState != null)
			{
				talreLorCircleState.gameObject.SetActive(!bEnabled);//GC
			}
		}
		else if (state == KEnumSocialProvider.GameCircle)
		{
			if (talreLorCenterState != null)
			{
				talreLorCenterState.gameObject.SetActive(!bEnabled);//GameCenter
			}
			if (kGooglePlayState != null)
			{
				kGooglePlayState.gameObject.SetActive(!bEnabled);//GPS
			}
			if (talreLorCircleState != null)
			{
				talreLorCircleState.gameObject.SetActive(bEnabled);//GC
			}
		}
		else
		{
			// Any provider not matched above hides all three states.
			if (talreLorCenterState != null)
			{
				talreLorCenterState.gameObject.SetActive(!bEnabled);//GameCenter
			}
			if (kGooglePlayState != null)
			{
				kGooglePlayState.gameObject.SetActive(!bEnabled);//GPS
			}
			if (talreLorCircleState != null)
			{
				talreLorCircleState.gameObject.SetActive(!bEnabled);//GC
			}
		}
	}
	
	public virtual void SetState(KEnumSocialProvider state)
	{	
		// Stored before toggling, so GetState reports the requested provider even if no transform
		// is assigned.
		kToggleState = state;
		
		ToggleTransform(state);
	}
	
	public virtual KEnumSocialProvider GetState()
	{
		return kToggleState;
	}
}
