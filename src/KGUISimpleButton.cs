/*
 * A button that shows its state by scaling a chosen transform and by swapping to a separate
 * disabled object. It reports touch and GUI-navigation presses and releases to the root events
 * component and to kElementEvent. Init finds the events, manager and audio manager on the root.
 * InitElements then records the starting scale and applies the initial state. SetState adds a
 * per-state offset to that recorded scale, so InitElements must run before any state change.
 * Navigation focus also moves an optional highlight object.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUISimpleButton")]
public class KGUISimpleButton : KGUIControlElement {
    public Transform kDisable;
    public Transform kButtonTransformToScale;
    /// <summary>
    /// These are offsets added to the starting scale. With the defaults of one, a button created at
    /// (1,1,1) shows at (2,2,2).
    /// </summary>
    public Vector3 kScaleOnNormal = Vector3.one;
    public Vector3 kScaleOnDown = Vector3.one;
    public Vector3 kScaleOnOver = Vector3.one;
    private Vector3 kScaleOnCreate = Vector3.one;

    public AudioClip kDownSound;
    public AudioClip kOverSound;
    public AudioClip kDisableSound;


    /// <summary>
    /// Chooses between the recursive and the plain activation calls when swapping the disabled
    /// object.
    /// </summary>
    public bool IsResursivelyEnabled;

    private KAudioManager kAudioManager;
    private KGUIManager kGUIManager;

    /// <summary>
    /// The world x coordinate given to kSelectOver when this button gains focus.
    /// </summary>
    public float kSelectOverDepth;
    public GameObject kSelectOver;
    private Vector3 kPosition = Vector3.zero;
    private Vector3 _kPosition = Vector3.zero;


    public override void Init() {
        base.Init();
        kGuiType = KGUIType.KGUI_BUTTON;

        kEvent = kTransform.root.gameObject.GetComponent<KGUIEvents>();
        kGUIManager = kTransform.root.gameObject.GetComponent<KGUIManager>();

        if (kGUIManager) {
            kAudioManager = kGUIManager.kAudioManager;
        }
    }


    public override void InitElements() {
        base.InitElements();

        // Without a transform to scale, the button scales itself.
        if (kButtonTransformToScale == null) {
            kButtonTransformToScale = kTransform;
        }

        // Captured once here, and every state adds its offset to this value.
        kScaleOnCreate = kButtonTransformToScale.localScale;

        // The enabled branch hides the disabled object and shows the scaled one. The disabled
        // branch leaves that to SetState.
        if (kIsDiabled) {
            SetState(KGUIState.K_GUI_DISABLED);

        }
        else {
            SetState(KGUIState.K_GUI_NORMAL);

            if (IsResursivelyEnabled) {
                if (kDisable != null) {
                    kDisable.gameObject.SetActive(false);
                    kButtonTransformToScale.gameObject.SetActive(true);
                }
            }
            else {
                if (kDisable != null) {
                    kDisable.gameObject.active = false;
                    kButtonTransformToScale.gameObject.active = true;
                }
            }
        }
    }





    void init() {
    }

    /// <summary>
    /// Only forwards manager focus to kElementEvent.
    /// </summary>
    public override void OnManagerFocus(bool state) {
        if (kElementEvent != null) {
            kElementEvent.OnElementManagerFocus(state);
        }
    }

    protected override void SetState(KGUIState state) {
        kGuiState = state;
        switch (state) {
            case KGUIState.K_GUI_NORMAL:
                kButtonTransformToScale.localScale = kScaleOnCreate + kScaleOnNormal;
                break;

            case KGUIState.K_GUI_OVER:
                kButtonTransformToScale.localScale = kScaleOnCreate + kScaleOnOver;
                break;

            case KGUIState.K_GUI_DOWN:
                kButtonTransformToScale.localScale = kScaleOnCreate + kScaleOnDown;
                break;

            // Disabled swaps visibility instead of scaling: the disabled object is shown and the
            // scaled transform is hidden. Re-showing happens only in InitElements' enabled branch.
            case KGUIState.K_GUI_DISABLED:
                if (IsResursivelyEnabled) {

                    if (kDisable != null) {
                        kDisable.gameObject.SetActiveRecursively(true);
                    }

                    kButtonTransformToScale.gameObject.SetActiveRecursively(false);
                }
                else {
                    if (kDisable != null) {
                        kDisable.gameObject.active = true;
                    }

                    kButtonTransformToScale.gameObject.active = false;
                }
                break;
        }
    }

    public override void onTouchBegan(Touch touch) {
        base.onTouchBegan(touch);
        if (kIsDiabled) {

            if (kAudioManager != null && kDisableSound) {
                kAudioManager.Play2D(kDisableSound);
            }
            return;
        }
        // The DOWN scale is shown before the sounds and notifications.
        SetState(KGUIState.K_GUI_DOWN);
        kIsPressed = true;
        if (kAudioManager != null && kDownSound) {
            kAudioManager.Play2D(kDownSound);
        }
        if (kEvent != null) {
            kEvent.OnButtonPressed(kId);
        }

        if (kElementEvent != null) {
            kElementEvent.OnElementPressed();
        }
    }

    public override void onTouchMoved(Touch touch) {
    }

    public override void onTouchEnded(Touch touch, bool isReleasedOutSide) {
        base.onTouchEnded(touch, isReleasedOutSide);
        if (kIsDiabled) {
            return;
        }

        // Any touch end restores the NORMAL scale. Release notifications fire only when the touch
        // ended inside.
        SetState(KGUIState.K_GUI_NORMAL);

        kIsPressed = false;
        string aOutSide = isReleasedOutSide ? "OutSide" : "InSide";


        if (kEvent != null && !isReleasedOutSide) {
            kEvent.OnButtonReleased(kId);
        }

        if (kElementEvent != null && !isReleasedOutSide) {
            kElementEvent.OnElementReleased();
        }
    }

    public override void OnGuiEnter() {
        
        kIsFocused = true;

        // Moves the highlight to this button's position, with x replaced by kSelectOverDepth.
        if (kSelectOver) {

            Vector3 pos = transform.position;
            pos.x = kSelectOverDepth;
            kSelectOver.transform.position = pos;
        }

        if (kAudioManager != null && kOverSound) {
            kAudioManager.Play2D(kOverSound);
        }
    }

    public override void OnGuiExit() {
        
        kIsFocused = false;

        if (kSelectOver) {
            // On exit the highlight is parked at the world origin.
            kSelectOver.transform.position = Vector3.zero;
        }
    }

    public override void OnGuiPressed() {
        if (kIsDiabled) {

            if (kAudioManager != null && kDisableSound) {
                kAudioManager.Play2D(kDisableSound);
            }
            return;
        }
        SetState(KGUIState.K_GUI_DOWN);
        if (kAudioManager != null && kDownSound) {
            kAudioManager.Play2D(kDownSound);
        }
        if (kEvent != null) {
            kEvent.OnButtonPressed(kId);
        }

        if (kElementEvent != null) {
            kElementEvent.OnElementPressed();
        }

        kIsPressed = true;
    }

    public override void OnGuiReleased() {
        if (kIsDiabled) {
            return;
        }

        // Only while focused does this restore the NORMAL scale and notify. Otherwise the DOWN
        // scale and kIsPressed remain.
        if (kIsFocused) {
            SetState(KGUIState.K_GUI_NORMAL);
            if (kEvent != null)
                kEvent.OnButtonReleased(kId);

            if (kElementEvent != null) {
                kElementEvent.OnElementReleased();
            }

            kIsPressed = false;
        }


    }

    public override void OnDrawGizmos() {
        base.OnDrawGizmos();
    }
}
