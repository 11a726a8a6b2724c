/*
 * Flips kEnabled between an on phase of kDuration and an off phase of kWaitTime, calling Enable on
 * each flip. It also gives a one-time warning shortly before each flip.
 */
using UnityEngine;

public abstract class KEntityTimer : MonoBehaviour
{
	public float		kDuration = 1;
	public float		kWaitTime = 1;	
	public float        kGoingToEnableTime = 0.5f;
	public float        kGoingToDisableTime = 0.5f;
	public bool         kPersistState = false;
	public bool			kEnabled = false;
	public float        kStartTime     = 0;

	protected float kEnableTimer = 0;
	protected bool kGoingToEnable = false;
	protected bool kGoingToDisable = false;
	
	public virtual void Awake()
	{

	}
	
	public virtual void Start () 
	{
		// The timer counts up from a negative value to zero. For example, starting disabled with
		// kStartTime 2 and kWaitTime 1 gives -3, so the first Enable(true) comes after three
		// seconds.
		kEnableTimer = -(kStartTime + (kEnabled ? kDuration : kWaitTime));
		if( kEnabled ) 
		{
			kGoingToDisable = true;
		} 
		else 
		{
			kGoingToEnable = true;
		}
	}

	public virtual void Update() 
	{
		kEnableTimer += Time.deltaTime;
		if( kEnableTimer >= 0 ) 
		{
			kEnabled = !kEnabled;
			if( kEnabled ) 
			{
				kEnableTimer = -kDuration;
				OnEnabled();
				kGoingToDisable = true;
			} 
			else 
			{
				kEnableTimer = -kWaitTime;
				OnDiabled();
				kGoingToEnable = true;
			}
		}
		// The flags make each warning fire once per phase, in the first frame that falls within
		// kGoingToDisableTime or kGoingToEnableTime of the flip.
		if( kEnabled && kGoingToDisable && kEnableTimer > -kGoingToDisableTime && kEnableTimer < 0 ) 
		{
			OnGoingToDisable();
			kGoingToDisable = false;
		}
		if( !kEnabled && kGoingToEnable && kEnableTimer > -kGoingToEnableTime && kEnableTimer < 0 ) 
		{
			OnGoingToEnable();
			kGoingToEnable = false;
		}
	}
	
	protected virtual void OnGoingToEnable()
	{
		
	}
	
	protected virtual void OnGoingToDisable()
	{

	}
	
	protected virtual void OnEnabled()
	{
		Enable(true);
	}
	
	protected virtual void OnDiabled()
	{
		Enable(false);
	}
	
	protected virtual void Enable(bool state)
	{
		if (kPersistState)
		{
			// Disabling the component stops Update, so the state reached at this flip stays.
			this.enabled = false;
		}
	}
}
