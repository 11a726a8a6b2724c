/*
 * A lift that travels between kMinHeight and kMaxHeight only when triggered through a
 * DOWN-direction collider contact by the A key or the select button. OnConsoleActivate sets a
 * velocity away from the end the lift is at. DoUpdate stops the lift, snaps it to the limit it
 * passed and disables it.
 */
using UnityEngine;

public class KControllableLift : KLift {

	protected KGUISimpleButton 	kGuiSelectButton;

	protected override void DoStart ()
	{
		base.DoStart();

		kGuiSelectButton = FindObjectOfType(typeof(KSelectButton)) as KSelectButton;

		// Applies the configured starting state before the lift is disabled to wait for input.
		LiftStateOnAwake(kLiftStateOnAwake);
		kEnabled = false;
		enabled = false;
	}

	protected override void DoUpdate ()
	{
		if(kEnabled)
		{
			// The >= and <= tests also catch a frame that overshoots; the position is then snapped
			// to the exact limit and velocity cleared.
			if(myTransform.position.y >= kMaxHeight)
			{
				kEnabled = false;
				// The recorded end is what OnConsoleActivate uses to choose the next direction.
				kLiftState = KEnumLiftState.K_TOP;
				
				OnLiftStopped();
				
				myTransform.position = new Vector3(myTransform.position.x, kMaxHeight , myTransform.position.z);
				velocity = Vector3.zero;
				enabled = false;
			}
			else if(myTransform.position.y <= kMinHeight)
			{
				kEnabled = false;
				kLiftState = KEnumLiftState.K_BOTTOM;

				OnLiftStopped();
				
				myTransform.position = new Vector3(myTransform.position.x, kMinHeight , myTransform.position.z);
				velocity = Vector3.zero;

				enabled = false;
			}
		}
	}

	public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
	{
		if(collider.direction == RC_Direction.DOWN && !kEnabled)
		{
			if(Input.GetKeyDown(KeyCode.A) || (kGuiSelectButton != null && kGuiSelectButton.IsDown()))
			{
				OnConsoleActivate(kLiftState);
			}
		}
	}

	public override void OnConsoleEnter ()
	{	
		
	}

	public override void OnConsoleActivate (KEnumLiftState state)
	{
		// Ignored while moving, so repeated presses cannot reverse the lift mid-travel; a state
		// other than K_TOP or K_BOTTOM leaves velocity unchanged.
		if(!kEnabled)
		{
			enabled = true;
			kEnabled = true;

			OnLiftStarted();
			
			if(kLiftState == KEnumLiftState.K_TOP)
			{
				velocity = new Vector3(0, -kSpeed , 0);
			}
			else if(kLiftState == KEnumLiftState.K_BOTTOM)
			{
				velocity = new Vector3(0, kSpeed , 0);
			}
		}
	}

	public override void OnConsoleExit ()
	{
		
	}
}
