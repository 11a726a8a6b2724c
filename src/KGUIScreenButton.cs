/*
 * A button that can stretch its box collider to cover the GUI camera's view on one or both axes,
 * and turns mouse, touch and GUI-navigation input into press and release notifications. Init looks
 * up the events and manager components on the hierarchy root, takes the audio manager from the
 * manager, then sizes the collider. Each press path plays a sound, reports kId to the events
 * component and notifies kElementEvent, while a disabled button plays the disable sound instead.
 * Most mouse handlers ignore input while a present manager reports no focus.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUIScreenButton")]
public class KGUIScreenButton : KGUIControlElement {

    public AudioClip kDownSound;
    public AudioClip kOverSound;
    public AudioClip kDisableSound;

    private KAudioManager kAudioManager;
    private KGUIManager kGUIManager;
    private BoxCollider kCollider;

    public KEnumAutoBoundAxis kAutoBoundAxis = KEnumAutoBoundAxis.NONE;

    private Vector3 kPosition = Vector3.zero;
    private Vector3 _kPosition = Vector3.zero;


    public override void Init() {
        base.Init();
        kGuiType = KGUIType.KGUI_BUTTON;

        // Both components are looked up on the root, so the button must sit under the object that
        // carries them. If they are absent, the null checks below skip the notifications, and a
        // missing manager also skips the collider fitting.
        kEvent = kTransform.root.gameObject.GetComponent<KGUIEvents>();
        kGUIManager = kTransform.root.gameObject.GetComponent<KGUIManager>();

        if (kGUIManager) {
            kAudioManager = kGUIManager.kAudioManager;
        }

        // The collider must be fetched before AutoFitColliderToScreen, because Resize writes to
        // it. Without a BoxCollider the bounds are still adjusted, but nothing is resized.
        kCollider = GetComponent<BoxCollider>();
        AutoFitColliderToScreen();
    }


    public override void InitElements() {

        base.InitElements();
    }


    /// <summary>
    /// Replaces the extents of kBoundOfTheElement on the chosen axes with the absolute camera width
    /// or height in world units and keeps the other axes, then copies the result to the collider.
    /// Example: XY with a camera 10 by 6 units gives extents (10, 6, z). NONE keeps the extents but
    /// still calls Resize.
    /// </summary>
    protected void AutoFitColliderToScreen() {

        if (kGUIManager) {
            Camera kGuiCamera = kGUIManager.GetGuiCamera();

            Vector3 kNameTextBounds = kBoundOfTheElement.extents;
            switch (kAutoBoundAxis) {
                case KEnumAutoBoundAxis.X_ONLY:
                    kNameTextBounds.x = Mathf.Abs(kGUIManager.kCameraWidthInWorldUnit);
                    
                    break;
                case KEnumAutoBoundAxis.Y_ONLY:
                    kNameTextBounds.y = Mathf.Abs(kGUIManager.kCameraHeightInWorldUnit);
                    
                    break;
                case KEnumAutoBoundAxis.XY:
                    kNameTextBounds.x = Mathf.Abs(kGUIManager.kCameraWidthInWorldUnit);
                    kNameTextBounds.y = Mathf.Abs(kGUIManager.kCameraHeightInWorldUnit);
                    break;
                default:
                    break;
            }
            kBoundOfTheElement.extents = kNameTextBounds;



            Resize();
        }
    }


    void init() {
    }

    void Resize() {
        if (kCollider != null) {
            // Half the bound's size equals its extents, so extents (10, 6, z) give a collider size
            // of (10, 6, z), centred on the bound.
            kCollider.size = kBoundOfTheElement.size / 2;
            kCollider.center = kBoundOfTheElement.center;
        }

    }

    public override void OnMouseEnter() {
        // A disabled button only plays the disable sound and returns, and it does so even while
        // the manager is unfocused.
        if (kIsDiabled) {

            if (kAudioManager != null && kDisableSound) {
                kAudioManager.Play2D(kDisableSound);
            }

            return;
        }
        else {

            // While a present manager is unfocused, hover plays no sound and leaves kIsFocused
            // unchanged.
            if (kGUIManager && !kGUIManager.kIsFocus) {
                return;
            }

            if (kAudioManager != null && kOverSound) {
                kAudioManager.Play2D(kOverSound);
            }
            kIsFocused = true;
        }
    }

    /// <summary>
    /// Unity mouse messages are routed into OnMousePressed and OnMouseReleased, which hold the
    /// logic. Both are skipped while the manager is unfocused.
    /// </summary>
    public void OnMouseDown() {

        if (kGUIManager && !kGUIManager.kIsFocus) {
            return;
        }

        OnMousePressed();
    }

    void OnMouseUp() {

        if (kGUIManager && !kGUIManager.kIsFocus) {
            return;
        }
        OnMouseReleased();
    }

    public override void OnMouseExit() {

        if (kIsDiabled) {
            return;
        }

        if (kGUIManager && !kGUIManager.kIsFocus) {
            return;
        }

        kIsFocused = false;
        kIsPressed = false;
    }

    /// <summary>
    /// The base call runs before the disabled check, so the base class sees every press. kIsPressed
    /// is set only when the button is enabled.
    /// </summary>
    public override void OnMousePressed() {
        base.OnMousePressed();
        if (kIsDiabled) {

            if (kAudioManager != null && kDisableSound) {
                kAudioManager.Play2D(kDisableSound);
            }
            return;
        }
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

    public override void OnMouseReleased() {
        base.OnMouseReleased();
        if (kIsDiabled) {
            return;
        }

        // A release fires notifications only while kIsFocused is still set, so a press whose
        // pointer left the button (OnMouseExit cleared focus) produces no release.
        if (kIsFocused) {
            if (kEvent != null)
                kEvent.OnButtonReleased(kId);

            if (kElementEvent != null) {
                kElementEvent.OnElementReleased();
            }


            kIsFocused = true;
            kIsPressed = false;
        }
    }

    /// <summary>
    /// Mirrors OnMousePressed but has no manager-focus check, and it sets kIsPressed before the
    /// sounds rather than after the notifications.
    /// </summary>
    public override void onTouchBegan(Touch touch) {
        base.onTouchBegan(touch);
        if (kIsDiabled) {

            if (kAudioManager != null && kDisableSound) {
                kAudioManager.Play2D(kDisableSound);
            }
            return;
        }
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

    /// <summary>
    /// A touch ending outside still clears kIsPressed but reports nothing. Only a release inside
    /// sends kId and notifies kElementEvent.
    /// </summary>
    public override void onTouchEnded(Touch touch, bool isReleasedOutSide) {
        base.onTouchEnded(touch, isReleasedOutSide);
        if (kIsDiabled) {
            return;
        }

        kIsPressed = false;
        string aOutSide = isReleasedOutSide ? "OutSide" : "InSide";

        if (kEvent != null && !isReleasedOutSide) {
            kEvent.OnButtonReleased(kId);
        }

        if (kElementEvent != null && !isReleasedOutSide) {
            kElementEvent.OnElementReleased();
        }
    }

    /// <summary>
    /// Unlike OnMouseEnter, this does not check kIsDiabled or manager focus.
    /// </summary>
    public override void OnGuiEnter() {
         
        kIsFocused = true;
        if (kAudioManager != null && kOverSound) {
            kAudioManager.Play2D(kOverSound);
        }
    }

    public override void OnGuiExit() {
         
        kIsFocused = false;
    }

    public override void OnGuiPressed() {
        if (kIsDiabled) {

            if (kAudioManager != null && kDisableSound) {
                kAudioManager.Play2D(kDisableSound);
            }
            return;
        }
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

    /// <summary>
    /// Mirrors OnMouseReleased: it notifies only while focused and leaves kIsFocused as it is.
    /// </summary>
    public override void OnGuiReleased() {
        if (kIsDiabled) {
            return;
        }

        if (kIsFocused) {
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
