/*
 * Platform that shuttles vertically between kMinHeight and kMaxHeight. It pauses kWaitTime seconds
 * at each end, and moving audio starts and stops with it. DoStart places it at an end and queues
 * the first direction. DoUpdate then switches between moving, until a bound is reached or passed,
 * and waiting, until the timer runs out.
 */
using UnityEngine;

public class KLift : Platform 
{
	public float kSpeed = 1;
	public float kMaxHeight;
	public float kMinHeight;
	public float kSpeedToRotationRatio = 1;
	public float kWaitTime;
	public KEnumLiftState kLiftStateOnAwake;
	public AudioClip kLiftMovingAudioClip;
	
	protected KEnumLiftState kLiftState = KEnumLiftState.K_NONE;
	protected bool kEnabled;
	protected float kWaitTimer;
	protected Vector3 kNextVelocity = Vector3.zero;
	protected AudioSource kLiftMovingAudioSource;	
	
	/// <summary>
	/// LiftStateOnAwake runs first and sets kNextVelocity, but the lines below then replace it with
	/// the configured velocity. With kSpeed -2, the first move is down at 2 and kSpeed becomes 2;
	/// with kSpeed 2, the first move is up.
	/// </summary>
	protected override void DoStart () 
	{
		LiftStateOnAwake(kLiftStateOnAwake);
		
		kWaitTimer = 0;
		if(kSpeed < 0)
		{
			velocity = new Vector3(0, kSpeed, 0);
			kSpeed *= -1;
		}
		else
		{
			velocity = new Vector3(0, kSpeed, 0);
		}
		kNextVelocity = velocity;
		kLiftMovingAudioSource = KLevelAudioManager.kInstance.GetAudioSource(kLiftMovingAudioClip);
		
		// Starting disabled means the lift first waits kWaitTime before its first move.
		kEnabled = false;
	}
	
	protected override void DoUpdate () 
	{
		if(kEnabled)
		{
			// Passing a bound clamps the lift back onto it, stops it and queues the opposite
			// direction for after the wait.
			if(myTransform.position.y >= kMaxHeight)
			{
				kWaitTimer = 0;
				kEnabled = false;
				OnLiftStopped();
				
				myTransform.position = new Vector3(myTransform.position.x, kMaxHeight, myTransform.position.z);
				kNextVelocity = new Vector3(0, -1 * kSpeed, 0);
				velocity = Vector3.zero;
			}
			else if(myTransform.position.y <= kMinHeight)
			{
				kWaitTimer = 0;
				kEnabled = false;
				OnLiftStopped();
				
				myTransform.position = new Vector3(myTransform.position.x, kMinHeight, myTransform.position.z);
				kNextVelocity = new Vector3(0, kSpeed, 0);
				velocity = Vector3.zero;
			}
		}
		else
		{
			// For example, with kWaitTime 2 the lift sits at each end for about two seconds of
			// frame time before the queued velocity is applied.
			kWaitTimer += Time.deltaTime;
			if(kWaitTimer >= kWaitTime)
			{
				kEnabled = true;
				velocity = kNextVelocity;
				OnLiftStarted();
			}
		}
	}
	
	public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
	{
	
	}
	
	/// <summary>
	/// Hands the lift's own transform to the controller for a character standing on it.
	/// </summary>
	public override Transform ParentOnStand(RaycastCharacterController character)
	{
		return myTransform;
	}
	
	public virtual void OnLiftStarted()
	{
		if(kLiftMovingAudioSource != null)
		{
			kLiftMovingAudioSource.Play();
		}
	}
	
	public virtual void OnLiftStopped()
	{
		if(kLiftMovingAudioSource != null)
		{
			kLiftMovingAudioSource.Stop();
		}
	}
	
	public virtual void OnPlayerStandOnLift()
	{
	
	}
	
	public virtual void OnConsoleEnter()
	{
	
	}
	
	public virtual void OnConsoleActivate(KEnumLiftState state)
	{
		
	}
	
	public virtual void OnConsoleExit()
	{
	
	}
	
	/// <summary>
	/// Any state other than K_TOP places the lift at kMinHeight, including K_NONE.
	/// </summary>
	protected void LiftStateOnAwake(KEnumLiftState state)
	{
		kLiftState = state;
		if(state == KEnumLiftState.K_TOP)
		{
			kWaitTimer = 0;
			kEnabled = false;
			
			myTransform.position = new Vector3(myTransform.position.x, kMaxHeight, myTransform.position.z);
			kNextVelocity = new Vector3(0, -1 * kSpeed, 0);
			velocity = Vector3.zero;
		}
		else
		{
			kWaitTimer = 0;
			kEnabled = false;
			
			myTransform.position = new Vector3(myTransform.position.x, kMinHeight, myTransform.position.z);
			kNextVelocity = new Vector3(0, kSpeed, 0);
			velocity = Vector3.zero;
		}
	}
}
