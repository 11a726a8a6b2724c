/*
 * Drives a list button's look, sounds and event callbacks from mouse, touch and focus input. The
 * button has four optional state objects, normal, over, down and disabled, which InitElements
 * collects along with their renderers and state listeners. setState shows the slot for a state and
 * hides the others. Each press or release handler updates the look, plays a clip through the root
 * KAudioManager, notifies the root KGUIEvents with kId and the element listener, and sets
 * kIsPressed. While kIsDiabled is set, presses and releases skip the look change and report only
 * the disabled callbacks.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUIButton")]
public class KGUIListItemButton : KGUIControlElement
{
    public Transform kNormal;
    public Transform kOver;
    public Transform kDown;
    public Transform kDisable;

    public AudioClip kDownSound;
    public AudioClip kOverSound;
    public AudioClip kDisableSound;

    /// <summary>
    /// When true, whole state objects are activated and deactivated; when false, only their
    /// Renderer is toggled and the objects stay active.
    /// </summary>
    public bool IsResursivelyEnabled = false;

    private bool kIsDown = false;
    private KAudioManager kAudioManager;
    private KGUIManager kGUIManager;

	public float kSelectOverDepth = 0f;
	public GameObject kSelectOver;

    /// <summary>
    /// Slot i holds the object for the state whose integer value is i, in the order normal, over,
    /// down, disabled, as filled in InitElements.
    /// </summary>
    private Transform[] kStates = new Transform[4];
    private Renderer[] kStatesRenderer = new Renderer[4];
    private KGUIButtonStateEvents[] kStateEvents = new KGUIButtonStateEvents[4];

    private Vector3 kPosition = Vector3.zero;
    private Vector3 _kPosition = Vector3.zero;


    public KGUIListItemButton()
    {
        
    }

    public override void Init()
    {
        base.Init();

        kGuiType = KGUIType.KGUI_BUTTON;
        kEvent = transform.root.gameObject.GetComponent<KGUIEvents>();
        kGUIManager = transform.root.gameObject.GetComponent<KGUIManager>();
        
        // The audio manager comes from the root GUI manager; without one, kAudioManager stays null
        // and every sound call below is skipped.
        if (kGUIManager) {
	        kAudioManager = kGUIManager.kAudioManager;
        }
    }

    public override void InitElements() {
        // Any of the four transforms may be left unassigned; a null slot is skipped by setState
        // and has no renderer or state listener.
        kStates[0] = kNormal;
        kStates[1] = kOver;
        kStates[2] = kDown;
        kStates[3] = kDisable;

        kStateEvents[0] = GetButtonStateComponent(kStates[0]);
        kStateEvents[1] = GetButtonStateComponent(kStates[1]);
        kStateEvents[2] = GetButtonStateComponent(kStates[2]);
        kStateEvents[3] = GetButtonStateComponent(kStates[3]);

        if (kStates[0] != null) {
            kStatesRenderer[0] = kStates[0].GetComponent<Renderer>();
        }
        if (kStates[1] != null) {
            kStatesRenderer[1] = kStates[1].GetComponent<Renderer>();
        }
        if (kStates[2] != null) {
            kStatesRenderer[2] = kStates[2].GetComponent<Renderer>();
        }
        if (kStates[3] != null) {
            kStatesRenderer[3] = kStates[3].GetComponent<Renderer>();
        }

        // The button starts disabled or normal, so exactly one assigned slot is visible after
        // initialisation.
        if (kIsDiabled) {
            setState(KGUIState.K_GUI_DISABLED);
        }
        else {
            setState(KGUIState.K_GUI_NORMAL);
        }
    }

    private KGUIButtonStateEvents GetButtonStateComponent(Transform stateobj) {
        if (stateobj != null) {
            KGUIButtonStateEvents stateEvent = stateobj.GetComponent<KGUIButtonStateEvents>();
            return stateEvent;
        }
        return null;
    }

    private void init()
    {
        for (int i = 0; i < 4; ++i)
        {
            if (kStates[i] != null)
            {
                kStates[i].transform.localPosition = transform.localPosition;
            }
        }

    }

    private void setState(KGUIState state)
    {
        // Slots are matched by the state's integer value, so a state whose value falls outside 0
        // to 3 hides every assigned slot.
        int inState = (int)state;
        for (int i = 0; i < 4; ++i)
        {
            if (kStates[i] != null)
            {
                if (i == inState)
                {
                    if (IsResursivelyEnabled)
                    {
                        kStates[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        if (kStatesRenderer[i] != null) {
                            kStatesRenderer[i].enabled = true;
                        }
                    }
                    
                    // Only the newly shown slot is told of the change; hidden slots get no
                    // callback.
                    if (kStateEvents[i] != null) {
                        kStateEvents[i].OnStateChanged(state);
                    }
                }
                else
                {
                    if (IsResursivelyEnabled)
                    {
                        kStates[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        if (kStatesRenderer[i] != null) {
                            kStatesRenderer[i].enabled = false;
                        }
                    }
                }
            }
        }
    }

    public override void Release()
    {
        base.Release();

        setState(KGUIState.K_GUI_NORMAL);
        // Release returns to normal without firing any events or sounds, which makes it suitable
        // for cancelling a held press.
        kIsPressed = false;
    }

    public override void OnMousePressed()
    {
        base.OnMousePressed();
        //action sound or gameobject
        if (kIsDiabled)
        {
            if (kAudioManager != null)
            {
                if (kDisableSound)
                {
                    kAudioManager.Play2D(kDisableSound);
                }
            }

            if (kEvent != null)
            {
                kEvent.OnDisableButtonPressed(kId);
            }
            // The disabled path returns before setState, so the visual state and kIsPressed are
            // left as they were.
            return;
        }

        setState(KGUIState.K_GUI_DOWN);

        if (kAudioManager != null)
        {
            if (kDownSound)
            {
                kAudioManager.Play2D(kDownSound);
            }        
        }

        if (kEvent != null)
        {
            kEvent.OnButtonPressed(kId);
        }

        if (kElementEvent != null)
        {
            kElementEvent.OnElementPressed();
        }

        kIsPressed = true;
    }

    public override void OnMouseReleased()
    {
        base.OnMouseReleased();

        // On a plain mouse release a disabled button reports only the disabled release, and plays
        // no sound.
        if (kIsDiabled)
        {
            if (kEvent != null)
            {
                kEvent.OnDisableButtonReleased(kId);
            }
            return;
        }

        setState(KGUIState.K_GUI_NORMAL);


        if (kEvent != null)
        {
            kEvent.OnButtonReleased(kId);
        }

        if (kElementEvent != null)
        {
            kElementEvent.OnElementReleased();
        }

        kIsPressed = false;
    }

    public override void OnMouseReleased(bool isReleasedOutSide)
    {
		base.OnMouseReleased(isReleasedOutSide);
		
        if (kIsDiabled)
        {
            if (kEvent != null)
            {
                if (!isReleasedOutSide) {
	                kEvent.OnDisableButtonReleased(kId);
                }
            }
            return;
        }

        // The look always returns to normal, but when the release is outside both listeners are
        // skipped, so dragging off the button cancels the click.
        setState(KGUIState.K_GUI_NORMAL);


        if (kEvent != null)
        {
            if (!isReleasedOutSide) {
	            kEvent.OnButtonReleased(kId);
            }
        }

        if (kElementEvent != null)
        {
            if (!isReleasedOutSide) {
	            kElementEvent.OnElementReleased();
            }
        }

        kIsPressed = false;
    }

    public override void onTouchBegan(Touch touch)
    {
        base.onTouchBegan(touch);

        if (kIsDiabled)
        {
            if (kAudioManager != null)
            {
                if (kDisableSound)
                {
                    kAudioManager.Play2D(kDisableSound);
                }
            }

            if (kEvent != null)
            {
                kEvent.OnDisableButtonPressed(kId);
            }
            return;
        }

        setState(KGUIState.K_GUI_DOWN);
        kIsPressed = true;

        if (kAudioManager != null)
        {
            if (kDownSound)
            {
                kAudioManager.Play2D(kDownSound);
            }
        }

        if (kEvent != null)
        {
            kEvent.OnButtonPressed(kId);
        }

        if (kElementEvent != null)
        {
            kElementEvent.OnElementPressed();
        }
    }

    /// <summary>
    /// Touch movement does nothing, so the button keeps its down look until the touch ends.
    /// </summary>
    public override void onTouchMoved(Touch touch)
    {
    
    }

    public override void onTouchEnded(Touch touch, bool isReleasedOutSide)
    {
        base.onTouchEnded(touch, isReleasedOutSide);

        // Unlike the mouse release, a disabled touch release also plays the disable sound, even
        // when the release is outside.
        if (kIsDiabled)
        {
            if (kAudioManager != null)
            {
                if (kDisableSound)
                {
                    kAudioManager.Play2D(kDisableSound);
                }
            }

            if (kEvent != null)
            {
                if (!isReleasedOutSide) {
	                kEvent.OnDisableButtonReleased(kId);
                }
            }
            return;
        }

        setState(KGUIState.K_GUI_NORMAL);
        kIsPressed = false;

        //action release
        if (kEvent != null)
        {
            if (!isReleasedOutSide) {
	            kEvent.OnButtonReleased(kId);
            }
        }

        if (kElementEvent != null)
        {
            if (!isReleasedOutSide) {
	            kElementEvent.OnElementReleased();
            }
        }
    }

    public override void OnGuiEnter()
    {
	    kIsFocused = true;
	    if (kSelectOver) {
			Vector3 pos = transform.position;
			// The highlight takes the button's world position with only x replaced: a button at
			// (3, 2, 1) with kSelectOverDepth 5 puts kSelectOver at (5, 2, 1).
			pos.x = kSelectOverDepth;
			kSelectOver.transform.position = pos;
	    }
        if (kAudioManager != null)
        {
            if (kOverSound)
            {
                kAudioManager.Play2D(kOverSound);
            }            
        }
    }

    public override void OnGuiExit()
    {
	    if (kSelectOver) {
			// Leaving focus parks the highlight at the world origin rather than hiding it.
			kSelectOver.transform.position = Vector3.zero;
	    }
	    kIsFocused = false;
    }

    public override void OnGuiReleased()
    {
        if (kIsDiabled) return;

        // A focus release only counts when the button still has focus, and it notifies only
        // KGUIEvents, not the element listener.
        if ( kIsFocused ) {
            setState(KGUIState.K_GUI_NORMAL);

            if (kEvent != null)
            {
                kEvent.OnButtonReleased(kId);
            }
            kIsPressed = false;
        }
    }

    public override void OnGuiPressed()
    {
        // A disabled focus press plays the disable sound but fires no disabled callback, unlike
        // the mouse and touch presses.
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

        setState(KGUIState.K_GUI_DOWN);

        if (kAudioManager != null)
        {
            if (kDownSound)
            {
                kAudioManager.Play2D(kDownSound);
            }
        }

        if (kEvent != null)
        {
            kEvent.OnButtonPressed(kId);
        }

        kIsPressed = true;
    }

    public override Transform[] GetStateObjects()
    {
        // The internal array is returned, not a copy, so writing to it changes the button's own
        // slots.
        return kStates;
    } 
}
