/*
 * Base for doors: holds the state (closed, open or locked), the kDoorToOpen request that subclass
 * Update methods move the leaves toward, the audio and a timer. Awake applies kDoorStateOnAwake.
 * Start fetches audio sources from KLevelAudioManager and disables the component, and the trigger
 * handlers re-enable it when the player's layer enters or leaves. A locked state rejects the open
 * and close requests here and makes entry play the locked sound.
 */
using UnityEngine;

public abstract class KEntityDoor : KEntity
{
	public float kDoorStateMaxWaitTime;
	public float kDoorStateMinWaitTime;
	
	public KBaseDoorState kDoorStateOnAwake = KBaseDoorState.K_CLOSE;

	public AudioClip kDoorOpenAudioClip;
	public AudioClip kDoorCloseAudioClip;
	public AudioClip kDoorLockedAudioClip;

	public float kSpeedOfTheDoor = 1f;

	/// <summary>
	/// Starting at K_LOCKED means SetState in Awake raises OnDoorStateChanged for any other
	/// starting state, but not for a door that starts locked.
	/// </summary>
	protected KBaseDoorState kDoorState = KBaseDoorState.K_LOCKED;

	protected bool kDoorToOpen;
	protected bool kPlayerInsideTheDoor;
	protected float kDoorStateTimer;

	protected AudioSource kDoorLockedAudioSource;
	protected AudioSource kDoorOpenAudioSource;
	protected AudioSource kDoorCloseAudioSource;

	public override void Awake ()
	{
		base.Awake();

		SetState(kDoorStateOnAwake);
	}

	public override void Start()
	{
		base.Start();

		kDoorLockedAudioSource = KLevelAudioManager.kInstance.GetAudioSource(kDoorLockedAudioClip);
		kDoorOpenAudioSource = KLevelAudioManager.kInstance.GetAudioSource(kDoorOpenAudioClip);
		kDoorCloseAudioSource = KLevelAudioManager.kInstance.GetAudioSource(kDoorCloseAudioClip);

		// Kept disabled so subclass Update runs only from an enable until the subclass disables it
		// again.
		enabled = false;
	}

	public override void OnTriggerEnter (Collider collider)
	{
		if(collider.gameObject.layer == KLayerManager.Player)
		{
			if(kDoorState != KBaseDoorState.K_LOCKED)
				OnEnterDoor();
			else
				OnDoorLocked();
		}
	}
	
	public override void OnTriggerExit (Collider collider)
	{
		// Exit is ignored while locked, so kPlayerInsideTheDoor stays as it was.
		if(collider.gameObject.layer == KLayerManager.Player && kDoorState != KBaseDoorState.K_LOCKED)
			OnExitDoor();
	}

	public bool IsOpenDoor()
	{
		// Reports the requested direction, not whether the leaves have arrived.
		return kDoorToOpen;
	}

	public void OpenTheDoor()
	{
		if(kDoorState != KBaseDoorState.K_LOCKED)
		{
			kDoorToOpen = true;

			// The sound plays on every accepted call, even when the door is already open.
			if(kDoorOpenAudioSource != null)
				kDoorOpenAudioSource.Play();
		}
	}
	
	public void CloseTheDoor()
	{
		if(kDoorState != KBaseDoorState.K_LOCKED)
		{
			kDoorToOpen = false;

			if(kDoorCloseAudioSource != null)
				kDoorCloseAudioSource.Play();
		}
	}

	public void SetOpenDoorTo(bool state)
	{
		if(kDoorState != KBaseDoorState.K_LOCKED)
			kDoorToOpen = state;
	}

	public void SetState(KBaseDoorState state)
	{
		// Same-state calls are ignored, so OnDoorStateChanged fires only on real transitions.
		if(kDoorState != state)
		{
			kDoorState = state;

			OnDoorStateChanged(kDoorState);
		}
	}

	protected virtual void OnEnterDoor()
	{
		kPlayerInsideTheDoor = true;

		OpenTheDoor();

		// Enabling lets the subclass Update move the leaves; OnDoorOpen or OnDoorClose disables it
		// on arrival.
		enabled = true;
	}

	protected virtual void OnExitDoor()
	{
		kPlayerInsideTheDoor = false;

		CloseTheDoor();

		enabled = true;
	}

	protected virtual void OnDoorStateChanged(KBaseDoorState state)
	{

	}

	protected virtual void OnDoorOpen()
	{
		enabled = false;
	}

	protected virtual void OnDoorClose()
	{
		enabled = false;
	}

	protected virtual void OnDoorLocked()
	{
		if(kDoorLockedAudioSource != null)
			kDoorLockedAudioSource.Play();
	}
}
