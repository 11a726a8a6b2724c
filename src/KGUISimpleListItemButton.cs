/*
 * Shows a list button's state by scaling one transform, and swaps it for a separate disabled
 * object. InitElements records the target's scale at creation, and SetState sets the scale to that
 * base plus a per-state offset. Mouse, touch and focus handlers update that state, play clips
 * through the root KAudioManager, notify the root KGUIEvents with kId and the element listener,
 * and set kIsPressed. While kIsDiabled is set, press handlers only play the disable sound and
 * release handlers do nothing.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUISimpleListButton")]
public class KGUISimpleListItemButton : KGUIControlElement
{
	public Transform kDisable;
	public Transform kButtonTransformToScale;

	/// <summary>
	/// These are offsets added to the scale at creation, not absolute scales.
	/// </summary>
	public Vector3 kScaleOnNormal = Vector3.one;
	public Vector3 kScaleOnDown = Vector3.one;
	public Vector3 kScaleOnOver = Vector3.one;
	/// <summary>
	/// Scale captured from kButtonTransformToScale in InitElements; SetState adds an offset to this
	/// base value.
	/// </summary>
	private Vector3 kScaleOnCreate = Vector3.one;


    public AudioClip kDownSound;
    public AudioClip kOverSound;
    public AudioClip kDisableSound;

    /// <summary>
    /// When true the disabled and scaled objects are switched with SetActiveRecursively, otherwise
    /// only their own active flag changes.
    /// </summary>
    public bool IsResursivelyEnabled = false;

    private KAudioManager kAudioManager;
    private KGUIManager kGUIManager;
    
	public float kSelectOverDepth = 0f;
	public GameObject kSelectOver;

    private Vector3 kPosition = Vector3.zero;
    private Vector3 _kPosition = Vector3.zero;


    public KGUISimpleListItemButton()
    {
        
    }

    public override void Init()
    {
        base.Init();

        kGuiType = KGUIType.KGUI_BUTTON;
        kEvent = kTransform.root.gameObject.GetComponent<KGUIEvents>();
        kGUIManager = kTransform.root.gameObject.GetComponent<KGUIManager>();
        
        if (kGUIManager) {
	        kAudioManager = kGUIManager.kAudioManager;
        }
    }

    public override void InitElements()
    {
	    base.InitElements();
	    
	    if (kButtonTransformToScale == null) {
	    	// With no target assigned the button scales its own transform.
	    	kButtonTransformToScale = kTransform;
	    }
	    
	    // The base scale is read before any SetState call, so the recorded value does not include
	    // a state offset.
	    kScaleOnCreate = kButtonTransformToScale.localScale;
	    
        if (kIsDiabled) {
            SetState(KGUIState.K_GUI_DISABLED);
        }
        else {
            SetState(KGUIState.K_GUI_NORMAL);
			
            // The active flags below are set only when kDisable is assigned; without it the scaled
            // object's active state is left alone.
            if (IsResursivelyEnabled)
            {
	            if (kDisable != null) {
		            kDisable.gameObject.SetActiveRecursively(false);
		            kButtonTransformToScale.gameObject.SetActiveRecursively(true);
	            }
            }
            else
            {
	            if (kDisable != null) {
		            kDisable.gameObject.active = false;
		            kButtonTransformToScale.gameObject.active = true;
	            }
            }
        }
    }

    private void init()
    {
    }

    protected override void SetState(KGUIState state)
    {
        kGuiState = state;
        switch (state) {
            case KGUIState.K_GUI_NORMAL:
            	// With the default offsets the normal state doubles the creation scale: (1, 1, 1)
            	// plus (1, 1, 1) gives (2, 2, 2).
            	kButtonTransformToScale.localScale = kScaleOnCreate + kScaleOnNormal;
                break;
            case KGUIState.K_GUI_OVER:
				kButtonTransformToScale.localScale = kScaleOnCreate + kScaleOnOver;
                break;
            case KGUIState.K_GUI_DOWN:
				kButtonTransformToScale.localScale = kScaleOnCreate + kScaleOnDown;
                break;
            case KGUIState.K_GUI_DISABLED:
	            // The disabled state leaves the scale as it was and instead hides the scaled
	            // object and shows kDisable when one is assigned.
	            if (IsResursivelyEnabled)
	            {
		            if (kDisable != null) kDisable.gameObject.SetActiveRecursively(true);
		            kButtonTransformToScale.gameObject.SetActiveRecursively(false);
	            }
	            else
	            {
		            if (kDisable != null) kDisable.gameObject.active = true;
		            kButtonTransformToScale.gameObject.active = false;
	            }
                break;
        }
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
            return;
        }

        SetState(KGUIState.K_GUI_DOWN);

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

        // A disabled button ignores mouse releases entirely: no sound, no state change and no
        // events.
        if (kIsDiabled)
        {
            return;
        }

        SetState(KGUIState.K_GUI_NORMAL);

        //action release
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
            return;
        }

        // The look returns to normal even when the release is outside; only the listener calls
        // depend on the flag.
        SetState(KGUIState.K_GUI_NORMAL);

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
            return;
        }

        // kIsPressed is set before the sound and events here, whereas the mouse press sets it
        // last.
        SetState(KGUIState.K_GUI_DOWN);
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

    public override void onTouchEnded(Touch touch, bool isReleasedOutSide)
    {
        base.onTouchEnded(touch, isReleasedOutSide);

        if (kIsDiabled)
        {
            return;
        }

        SetState(KGUIState.K_GUI_NORMAL);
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
	    
        if (kSelectOver != null) {
			// The highlight takes the button's world position with x replaced by kSelectOverDepth,
			// e.g. a button at (3, 2, 1) with depth 5 gives (5, 2, 1).
			Vector3 pos = transform.position;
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
        // Losing focus parks the highlight at the world origin rather than hiding it.
        if (kSelectOver != null) kSelectOver.transform.position = Vector3.zero;
        kIsFocused = false;
    }

    public override void OnGuiPressed()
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

        SetState(KGUIState.K_GUI_DOWN);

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
            // The element listener is sent pressed here, as on the other press paths.
            kElementEvent.OnElementPressed();
        }

        kIsPressed = true;
    }
    
    public override void OnGuiReleased()
    {
        if (kIsDiabled) return;

        // Only a focused button completes a focus release; both KGUIEvents and the element
        // listener are notified.
        if ( kIsFocused ) {
            SetState(KGUIState.K_GUI_NORMAL);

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
    }
    
    /// <summary>
    /// Adds nothing of its own and simply draws the base class gizmos.
    /// </summary>
    public override void OnDrawGizmos() {
		base.OnDrawGizmos();
    }
}
