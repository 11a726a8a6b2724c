/*
 * A simple button that also reports how long it has been held: GetValue ramps from 0 toward 1 at
 * kHeldFactor per second while pressed, and returns to 0 on release.
 */
using UnityEngine;

public class KGUISimpleHoldButton : KGUISimpleButton{

    public float kHeldFactor = 1f;
    private float kValue = 0f;
    private bool kIsDown;
    private bool kIsFirstDown;

    void Update() {
        if (!kIsPressed) {
            return;
        }
        // With kHeldFactor 0.5 the value reaches 1 after two seconds held, then stays clamped at
        // 1.
        if (kIsDown) {
            kValue += kHeldFactor * Time.deltaTime;
            kValue = (kValue >= 1) ? 1 : kValue;
        }

        if (kIsPressed) {
            // The first frame of each press restarts the ramp from 0.
            if (kIsFirstDown) {
                kValue = 0;
                kIsDown = true;
                kIsFirstDown = false;
            }
        }
        else {
            kValue = -1;
            kIsDown = false;
        }
    }

    public override void OnMousePressed() {
        base.OnMousePressed();
        kIsFirstDown = true;

    }

    public override void OnMouseReleased() {
        base.OnMouseReleased();
        kIsFirstDown = false;
        kValue = 0;

    }

    public override void onTouchBegan(Touch touch) {
        base.onTouchBegan(touch);
        kIsFirstDown = true;

    }

    public override void onTouchEnded(Touch touch, bool isReleasedOutSide) {
        base.onTouchEnded(touch, isReleasedOutSide);
        kIsFirstDown = false;
        kValue = 0;
    }

    public float GetValue() {
        return kValue;
    }
}
