/*
 * A platform button that a character presses by landing on it, or by hitting it from below when
 * kIsDownButton is false. The press coroutine moves the button with a velocity that starts at
 * kVelocity and grows by kDeceleration per second. When the velocity reaches zero it toggles
 * kIsPowerOn, which notifies the linked KPowerSwitchEntity. It then waits kWaitTime and lets the
 * button travel back. Finally it toggles the power again and restores the start position. isActive
 * blocks new presses until all of that is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KPowerButton : Platform
{
	public 	bool 						kIsDownButton = true;
	public 	bool 						kPersistOnState = false;
	public 	KPowerSwitchEntity 			kPowerSwitchEntity;
	
	private	bool						_kPowerOn = false;
			/// <summary>
			/// Makes the bottom-of-travel toggle happen once per press, since the velocity stays
			/// non-negative for the rest of the return trip.
			/// </summary>
			bool						kIsTouched = false;
			
	private KTimerHud[]					kTimerComponent;
	
	/// <summary>
	/// Every assignment, even of the same value, calls OnButton on the linked switch.
	/// </summary>
	public 	bool						kIsPowerOn
	{
		get { return _kPowerOn; }
		set	{ _kPowerOn = value;
			if (kPowerSwitchEntity != null)
			{
				kPowerSwitchEntity.OnButton(kIsPowerOn);
			}
		}
	}
	
	public float kVelocity = -1f;
	public float kDeceleration = 12f;
	public float kWaitTime = 1f;
	
	/// <summary>
	/// False while a press coroutine runs, so repeated DoAction calls during a press start no
	/// second one.
	/// </summary>
	private bool isActive = true;
	
	protected override void DoStart()
	{
		base.DoStart();

		kTimerComponent = GetComponentsInChildren<KTimerHud>();
	}

	public override void DoAction(RaycastCollider collider, RaycastCharacterController character)
	{
		if (kIsDownButton)
		{
			if (isActive && character.MyParent == null && collider.direction == RC_Direction.DOWN) 
			{
				StartCoroutine(PuchTheButtonDown());
				character.DisableParent();
			}
		}
		else
		{
			if (isActive && character.MyParent == null && collider.direction == RC_Direction.UP) 
			{
				StartCoroutine (PuchTheButtonUp());
			}
		}
	}

	IEnumerator PuchTheButtonDown() 
	{
		isActive = false;

		kIsTouched = false;

		if (kPersistOnState == false)
		{
			for (int counter = 0; counter < kTimerComponent.Length; counter++)
			{
				if (kTimerComponent[counter] != null)
				{
					kTimerComponent[counter].Show(kWaitTime + 1);
				}
			}
		}
		
		// The start position both ends the loop and is used to snap the button back exactly.
		Vector3 pos = myTransform.position;

		float velocity = kVelocity;
			
		// One step is taken before the loop so the button is already below pos when the loop test
		// first runs; without it the loop would exit at once.
		myTransform.Translate(0, velocity * Time.deltaTime, 0);
			
		velocity += kDeceleration * Time.deltaTime;
	
		yield return null;

		while ((myTransform.position.y - pos.y) < 0)
		{
			// With the defaults of -1 and 12, velocity reaches 0 after about 1/12 s, with the
			// button about 0.04 units down; power toggles there, the button holds for kWaitTime,
			// then rises back to pos.
			if (velocity >= 0 && kIsTouched == false)
			{
				kIsPowerOn = !kIsPowerOn;
				kIsTouched = true;
			
				if (kPersistOnState)
				{
					// Ending here leaves isActive false and the button down, so a persistent
					// button stays on and cannot be pressed again.
					yield break;
				}

				yield return new WaitForSeconds(kWaitTime);
			}
			
			myTransform.Translate(0, velocity * Time.deltaTime, 0);

			velocity += kDeceleration * Time.deltaTime;

			yield return null;
		}

		// The second toggle returns the power to its state before the press.
		kIsPowerOn = !kIsPowerOn;
		
		myTransform.position = pos;
		
		isActive = true;

		for (int counter = 0; counter < kTimerComponent.Length; counter++)
		{
			if (kTimerComponent[counter] != null)
			{
				kTimerComponent[counter].Hide();
			}
		}
	}
	
	IEnumerator PuchTheButtonUp() 
	{
		isActive = false;

		kIsTouched = false;

		if (kPersistOnState == false)
		{
			for (int counter = 0; counter < kTimerComponent.Length; counter++)
			{
				if (kTimerComponent[counter] != null)
				{
					kTimerComponent[counter].Show(kWaitTime + 1);
				}
			}
		}
		
		Vector3 pos = myTransform.position;

		float velocity = kVelocity;
			
		myTransform.Translate(0, velocity * Time.deltaTime, 0);
			
		velocity += kDeceleration * Time.deltaTime;
	
		yield return null;

		while ((myTransform.position.y - pos.y) > 0)
		{
			if (velocity >= 0 && kIsTouched == false)
			{
				kIsPowerOn = !kIsPowerOn;
				kIsTouched = true;
			
				if (kPersistOnState)
				{
					yield break;
				}

				yield return new WaitForSeconds(kWaitTime);
			}
			
			myTransform.Translate(0, velocity * Time.deltaTime, 0);

			velocity += kDeceleration * Time.deltaTime;

			yield return null;
		}

		kIsPowerOn = !kIsPowerOn;
		
		myTransform.position = pos;
		
		isActive = true;

		for (int counter = 0; counter < kTimerComponent.Length; counter++)
		{
			if (kTimerComponent[counter] != null)
			{
				kTimerComponent[counter].Hide();
			}
		}
	}
	
	public override Transform ParentOnStand(RaycastCharacterController character)
	{
		return myTransform;	
	}
}
