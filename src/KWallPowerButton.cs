/*
 * A wall button pressed while the player's raycast collider touches its trigger, with kIsRightFace
 * picking the press direction. The press moves the button along its local y axis with a velocity
 * that starts at kVelocity and grows by kDeceleration per second. When the velocity reaches zero
 * it toggles kIsPowerOn, which notifies the linked KPowerSwitchEntity. It then waits kWaitTime and
 * lets the button travel back until it passes its start x. Finally it toggles the power again and
 * snaps the button back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KWallPowerButton : KEntity
{
	public 	bool 						kIsRightFace;
	public 	bool 						kPersistOnState = false;
	public 	KPowerSwitchEntity 			kPowerSwitchEntity;
	
	private	bool						_kPowerOn = false;
			/// <summary>
			/// Makes the toggle happen once per press, since the velocity stays non-negative for
			/// the rest of the return trip.
			/// </summary>
			bool						kIsTouched = false;
			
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
	
	private KTimerHud[]					kTimerComponent;
	
	public float kVelocity = -1f;
	public float kDeceleration = 12f;
	public float kWaitTime = 1f;
	
	/// <summary>
	/// False while a press runs; it is what stops the enter and stay triggers from starting
	/// overlapping presses.
	/// </summary>
	private bool isActive = true;
	
	public override void Start()
	{
		base.Start();
	
		kTimerComponent = GetComponentsInChildren<KTimerHud>();
	}

	public override void OnTriggerEnter(Collider  collider)
	{
		if (collider.gameObject.layer == KLayer.K_RAYCAST_PLAYER && kPlayer != null)
		{
			if (isActive)
			{
				if (kIsRightFace) 
				{
					StartCoroutine(PuchTheButtonLeft());
				}
				else
				{
					StartCoroutine(PuchTheButtonRight());
				}
			}
		}
	}
	
	/// <summary>
	/// While the player stays in contact, a new press starts as soon as the previous one clears
	/// isActive.
	/// </summary>
	public void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.layer == KLayer.K_RAYCAST_PLAYER && kPlayer != null)
		{
			if (isActive)
			{
				if (kIsRightFace) 
				{
					StartCoroutine(PuchTheButtonLeft());
				}
				else
				{
					StartCoroutine(PuchTheButtonRight());
				}
			}
		}
	}
	
	IEnumerator PuchTheButtonLeft() 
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
		
		Vector3 pos = kTransform.position;
		
		float velocity = kVelocity;
			
		// Taking a step before the loop puts the button past pos.x, so the loop test does not end
		// the press at once.
		kTransform.Translate(0, velocity * Time.deltaTime, 0);
			
		velocity += kDeceleration * Time.deltaTime;
	
		yield return null;

		// Movement is along local y while this test reads world x, so the button must be rotated
		// so its first negative step lowers world x; PuchTheButtonRight expects that step to raise
		// x instead.
		while ((kTransform.position.x - pos.x) < 0)
		{
			if (velocity >= 0 && kIsTouched == false)
			{
				kIsPowerOn = !kIsPowerOn;
				kIsTouched = true;
			
				if (kPersistOnState)
				{
					// Ending here leaves isActive false and the button pushed in, so a persistent
					// button stays on for good.
					yield break;
				}

				yield return new WaitForSeconds(kWaitTime);
			}
			
			kTransform.Translate(0, velocity * Time.deltaTime, 0);

			velocity += kDeceleration * Time.deltaTime;

			yield return null;
		}

		// The second toggle returns the power to its state before the press.
		kIsPowerOn = !kIsPowerOn;
		
		kTransform.position = pos;
		
		isActive = true;

		for (int counter = 0; counter < kTimerComponent.Length; counter++)
		{
			if (kTimerComponent[counter] != null)
			{
				kTimerComponent[counter].Hide();
			}
		}
	}
	
	IEnumerator PuchTheButtonRight() 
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
		
		Vector3 pos = kTransform.position;

		float velocity = kVelocity;
			
		kTransform.Translate(0, velocity * Time.deltaTime, 0);
			
		velocity += kDeceleration * Time.deltaTime;
	
		yield return null;

		while ((kTransform.position.x - pos.x) > 0)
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
			
			kTransform.Translate(0, velocity * Time.deltaTime, 0);

			velocity += kDeceleration * Time.deltaTime;

			yield return null;
		}

		kIsPowerOn = !kIsPowerOn;
		
		kTransform.position = pos;
		
		isActive = true;

		for (int counter = 0; counter < kTimerComponent.Length; counter++)
		{
			if (kTimerComponent[counter] != null)
			{
				kTimerComponent[counter].Hide();
			}
		}
	}
}
