/*
 * Switches a button between on, off and disabled looks by showing one of several state transforms.
 * It also reports each user flip through kEvent.OnToggle. The kToggleState setter stores the value
 * and immediately shows the matching state. Init fills the state arrays through InitElements, then
 * fetches the event and audio components from the root object.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUIToggleButton")]
public class KGUIToggleButton : KGUIControlElement
{
	/// <summary>
	/// Slots are indexed by the KGUIState value that setState casts to int. Slot 1 stays empty.
	/// </summary>
	Transform[] kStates = new Transform[4];

	Renderer[] kStatesRenderer = new Renderer[4];

	[SerializeField]
	private bool kIsToggle;

	public Transform kToggleOn;

	public Transform kToggleOff;

	public Transform kToggleDisable;

	public AudioClip kDownSound;

	public AudioClip kOverSound;

	public AudioClip kDisableSound;

	/// <summary>
	/// When true, setState activates or deactivates whole state objects; otherwise it toggles only
	/// their renderers.
	/// </summary>
	public bool IsResursivelyEnabled = false;

	Vector3 kPosition = Vector3.zero;

	Vector3 _kPosition = Vector3.zero;

	bool kIsDown;

	KAudioManager kAudioManager;

	/// <summary>
	/// The setter always refreshes the visuals: true shows the K_GUI_NORMAL slot and false shows
	/// the K_GUI_DOWN slot.
	/// </summary>
	public bool kToggleState
	{
		get
		{
			return kIsToggle;
		}
		set
		{
			kIsToggle = value;
			SetToggle(kIsToggle);
		}
	}

	public override void Init()
	{
		base.Init();
		kGuiType = KGUIType.KGUI_TOGGLE_BUTTON;
		InitElements();
		kEvent = transform.root.gameObject.GetComponent<KGUIEvents>();
		KGUIManager kGuiManager = transform.root.gameObject.GetComponent<KGUIManager>();

		if (kGuiManager)
		{
			kAudioManager = kGuiManager.kAudioManager;
		}
	}

	public override void InitElements()
	{
		kStates[0] = kToggleOn;
		kStates[1] = null;
		kStates[2] = kToggleOff;
		kStates[3] = kToggleDisable;

		if (kStates[0] != null)
		{
			kStatesRenderer[0] = kStates[0].GetComponent<Renderer>();
		}

		if (kStates[1] != null)
		{
			kStatesRenderer[1] = kStates[1].GetComponent<Renderer>();
		}

		if (kStates[2] != null)
		{
			kStatesRenderer[2] = kStates[2].GetComponent<Renderer>();
		}

		if (kStates[3] != null)
		{
			kStatesRenderer[3] = kStates[3].GetComponent<Renderer>();
		}

		// A disabled button shows the disable slot while kIsToggle keeps its value. Otherwise the
		// self-assignment runs the setter to show the stored state.
		if (kIsDiabled)
		{
			setState(KGUIState.K_GUI_DISABLED);
		}
		else
		{
			kToggleState = kIsToggle;
		}
	}

	private void SetToggle(bool state)
	{
		if (state)
		{
			setState(KGUIState.K_GUI_NORMAL);
		}
		else
		{
			setState(KGUIState.K_GUI_DOWN);
		}
	}

	void init()
	{
		for (int i = 0; i < 4; i++)
		{
			if (kStates[i] != null)
			{
				kStates[i].transform.localPosition = transform.localPosition;
			}
		}
	}

	/// <summary>
	/// Flips the state and, when an event component exists, reports the new value.
	/// </summary>
	public void Toggle()
	{
		kToggleState = !kToggleState;

		if (kToggleState)
		{
			setState(KGUIState.K_GUI_NORMAL);
		}
		else
		{
			setState(KGUIState.K_GUI_DOWN);
		}

		if (kEvent != null)
		{
			kEvent.OnToggle(kId, kToggleState);
		}
	}

	/// <summary>
	/// Shows the slot matching the state and hides every other non-null slot.
	/// </summary>
	void setState(KGUIState state)
	{
		int index = (int)state;

		for (int i = 0; i < 4; i++)
		{
			if (kStates[i] != null)
			{
				if (i == index)
				{
					if (IsResursivelyEnabled)
					{
						kStates[i].gameObject.SetActiveRecursively(true);
					}
					else
					{
						kStatesRenderer[i].enabled = true;
					}
				}
				else
				{
					if (IsResursivelyEnabled)
					{
						kStates[i].gameObject.SetActiveRecursively(false);
					}
					else
					{
						kStatesRenderer[i].enabled = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// A disabled button plays no hover sound and takes no focus.
	/// </summary>
	public override void OnMouseEnter()
	{
		if (kIsDiabled)
		{
			return;
		}

		if (kAudioManager != null)
		{
			if (kOverSound)
			{
				kAudioManager.Play2D(kOverSound);
			}
		}

		kIsFocused = true;
	}

	public override void OnGuiEnter()
	{
		kIsFocused = true;
	}

	public override void OnGuiExit()
	{
		kIsFocused = false;
	}

	public override void OnGuiReleased()
	{
		if (kIsDiabled)
		{
			return;
		}

		Toggle();
	}

	/// <summary>
	/// A disabled button plays the disable sound and never enters the pressed state.
	/// </summary>
	public override void onTouchBegan(Touch touch)
	{
		if (kIsDiabled)
		{
			if (kAudioManager != null)
			{
				if (kDisableSound)
				{
					kAudioManager.Play2D(kDisableSound);
				}
			}

			return;
		}

		kIsPressed = true;
	}

	public override void onTouchMoved(Touch touch)
	{

	}

	public override void onTouchEnded(Touch touch, bool isReleasedOutSide)
	{
		if (kIsDiabled)
		{
			return;
		}

		// The state flips only when the touch is released inside the button; the event is
		// held back otherwise.
		if (!isReleasedOutSide)
		{
			kToggleState = !kToggleState;
		}

		// The down sound plays whether the release is inside or outside.
		if (kAudioManager != null)
		{
			if (kDownSound)
			{
				kAudioManager.Play2D(kDownSound);
			}
		}

		kIsPressed = false;
		string kState = isReleasedOutSide ? "OutSide" : "InSide";

		if (kEvent != null)
		{
			if (!isReleasedOutSide)
			{
				kEvent.OnToggle(kId, kToggleState);
			}
		}
	}

	/// <summary>
	/// Returns the internal array itself, so changes by callers affect this button.
	/// </summary>
	public override Transform[] GetStateObjects()
	{
		return kStates;
	}
}
