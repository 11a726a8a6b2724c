/*
 * A four-state button. Init finds the KGUIEvents and KGUIManager on the root object, and the
 * manager's audio manager. InitElements fills index-matched arrays of state transforms, their
 * renderers and their KGUIButtonStateEvents, then shows the disabled or the normal state. The
 * touch and GUI press and release handlers switch the shown state, play optional sounds and pass
 * kId to the root's KGUIEvents. While kIsDiabled is set, presses and touch ends only play the
 * disable sound. InitElements must run before any handler, because setState reads the arrays it
 * fills.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUIButton")]
public class KGUIButton : KGUIControlElement
{
	public Transform kNormal = null;
	public Transform kOver  = null;
	public Transform kDown = null;
	public Transform kDisable = null;
	
	public AudioClip kDownSound = null;
	public AudioClip kOverSound = null;
	public AudioClip kDisableSound = null;
	
	/// <summary>
	/// When true, setState turns whole state GameObjects on and off. Otherwise it only enables or
	/// disables each state's Renderer, which leaves the object's children and scripts active.
	/// </summary>
	public bool IsResursivelyEnabled = false;
	
	bool kIsDown = false;
	
	KAudioManager kAudioManager = null;
	
	KGUIManager kGUIManager = null;
	
	public float kSelectOverDepth = 0;
	public GameObject kSelectOver = null;

	/// <summary>
	/// setState shows slot (int)state, so the order normal, over, down, disable must match the
	/// numeric values of KGUIState.
	/// </summary>
	Transform[] kStates = new Transform[4];
	Renderer[] kStatesRenderer = new Renderer[4];
	KGUIButtonStateEvents[] kStateEvents = new KGUIButtonStateEvents[4];
	
	public override void Init()
	{
		base.Init();
		
		kGuiType = KGUIType.KGUI_BUTTON;
		
		kEvent = base.transform.root.gameObject.GetComponent<KGUIEvents>();
		kGUIManager = base.transform.root.gameObject.GetComponent<KGUIManager>();
		if(kGUIManager)
			kAudioManager = kGUIManager.kAudioManager;
	}
	
	Vector3 kPosition = Vector3.zero;
	Vector3 _kPosition = Vector3.zero;
	public override void InitElements()
	{
		kStates[0] = kNormal;
		kStates[1] = kOver;
		kStates[2] = kDown;
		kStates[3] = kDisable;
		
		kStateEvents[0] = GetButtonStateComponent(kStates[0]);
		kStateEvents[1] = GetButtonStateComponent(kStates[1]);
		kStateEvents[2] = GetButtonStateComponent(kStates[2]);
		kStateEvents[3] = GetButtonStateComponent(kStates[3]);

		if(kStates[0] != null)
		{
			kStatesRenderer[0] = kStates[0].GetComponent<Renderer>();
		}
		if(kStates[1] != null)
		{
			kStatesRenderer[1] = kStates[1].GetComponent<Renderer>();
		}
		if(kStates[2] != null)
		{
			kStatesRenderer[2] = kStates[2].GetComponent<Renderer>();
		}
		if(kStates[3] != null)
		{
			kStatesRenderer[3] = kStates[3].GetComponent<Renderer>();
		}
		
		if(kIsDiabled)
		{
			setState(KGUIState.K_GUI_DISABLED);
		}
		else
		{
			setState(KGUIState.K_GUI_NORMAL);
		}
	}

	/// <summary>
	/// Returns null for an unassigned state transform, so every later use checks each slot first.
	/// </summary>
	private KGUIButtonStateEvents GetButtonStateComponent(Transform stateobj)
	{
		if(stateobj != null)
		{
			KGUIButtonStateEvents se = stateobj.GetComponent<KGUIButtonStateEvents>();
			return se;
		}
		return null;
	}
	
	/// <summary>
	/// Moves each assigned state transform to this button's own localPosition.
	/// </summary>
	void init()
	{
		for(int i=0; i<4; i++)
		{
			if(kStates[i] != null)
			{
				kStates[i].transform.localPosition = transform.localPosition;
			}
		}
	}
	
	/// <summary>
	/// Only the slot whose index equals (int)state is shown and told of the change through
	/// OnStateChanged; every other assigned slot is hidden. Null slots are skipped. A state whose
	/// integer falls outside 0 to 3 hides all of them.
	/// </summary>
	void setState(KGUIState state)
	{
		int i = (int)state;
		for(int j=0; j<4; j++)
		{
			if(kStates[j] != null)
			{
				if(j == i)
				{
					if(IsResursivelyEnabled)
					{
						kStates[j].gameObject.SetActive(true);
					}
					else if(kStatesRenderer[j] != null)
					{
						kStatesRenderer[j].enabled = true;
					}
					if(kStateEvents[j] != null)
					{
						kStateEvents[j].OnStateChanged(state);
					}
				}
				else
				{
					if(IsResursivelyEnabled)
					{
						kStates[j].gameObject.SetActive(false);
					}
					else if(kStatesRenderer[j] != null)
					{
						kStatesRenderer[j].enabled = false;
					}
				}
			}
		}
	}
	
	public override void onTouchBegan(Touch touch)
	{
		if(kIsDiabled)
		{
			if(kAudioManager != null && kDisableSound)
			{
				kAudioManager.Play2D(kDisableSound);
			}
		}
		else
		{			
			setState(KGUIState.K_GUI_DOWN);
			kIsPressed = true;
			
			if(kAudioManager != null && kDownSound)
			{
				kAudioManager.Play2D(kDownSound);
			}

			if(kEvent != null)
			{
				kEvent.OnButtonPressed(kId);
			}
		}
	}
	
	public override void onTouchMoved(Touch touch)
	{

	}

	public override void onTouchEnded(Touch touch, bool isReleasedOutSide)
	{
		if(kIsDiabled)
		{
			if(kAudioManager != null && kDisableSound)
			{
				kAudioManager.Play2D(kDisableSound);
			}
		}
		else
		{	
			setState(KGUIState.K_GUI_NORMAL);
			kIsPressed = false;
			
			string outorInside = (isReleasedOutSide)? "OutSide":"InSide";
			if(kEvent != null)
			{
				// A release outside the button still resets its look and kIsPressed but raises no
				// released event.
				if(!isReleasedOutSide)
				{
					kEvent.OnButtonReleased(kId);
				}
			}
		}
	}
	
	public override void OnGuiEnter()
	{
		kIsFocused = true;
		if(kSelectOver)
		{
			Vector3 position  = transform.position;
			// Keeps the button's y and z but places the highlight at kSelectOverDepth on x.
			position.x = kSelectOverDepth;
			kSelectOver.transform.position = position;
		}
		if(kAudioManager != null && kOverSound)
		{
			kAudioManager.Play2D(kOverSound);
		}
	}
	
	public override void OnGuiExit()
	{
		if(kSelectOver)
		{
			kSelectOver.transform.position = Vector3.zero;
		}
		kIsFocused = false;
	}
	
	public override void OnGuiReleased()
	{
		if(kIsDiabled)
		{
			return;
		}
		// Acts only while the pointer is over the button: OnGuiEnter sets kIsFocused and OnGuiExit
		// clears it.
		if(kIsFocused)
		{
			setState(KGUIState.K_GUI_NORMAL);
			if(kEvent != null)
			{
				kEvent.OnButtonReleased(kId);
			}
			kIsPressed = false;
		}
	}
	
	public override void OnGuiPressed()
	{
		if(kIsDiabled)
		{
			if(kAudioManager != null && kDisableSound)
			{
				kAudioManager.Play2D(kDisableSound);
			}
		}
		else
		{	
			setState(KGUIState.K_GUI_DOWN);
			if(kAudioManager != null && kDownSound)
			{
				kAudioManager.Play2D(kDownSound);
			}

			if(kEvent != null)
			{
				kEvent.OnButtonPressed(kId);
			}
			kIsPressed = true;
		}
	}

	public override Transform[] GetStateObjects()
	{
		return kStates;
	}
}
