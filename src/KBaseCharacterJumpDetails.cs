using System;
using UnityEngine;

[System.Serializable]
public class KBaseCharacterJumpDetails: KBaseCharacterDetails {
    public bool kCanJump;
    public bool kCanDoubleJump;
    public float kJumpHeight = 2f;
    public float kDoubleJumpHeight = 2f;
    public float kJumpHoldTime = 1f;
    public float kJumpFrameVelocity = 1f;

    public KBaseCharacterJumpDetails () { 

    }

    public override void OnInit(KBaseCharacterController controller){
        base.OnInit(controller);
    }


    /// <summary>
    /// A jump replaces the vertical velocity with kJumpHeight, and a second one in the air with
    /// kDoubleJumpHeight when kCanDoubleJump; the controller's jump count, reset on landing,
    /// allows no more.
    /// </summary>
    public override void OnUpdate(){
        if(IsController && kCanJump && kInput.jumpButtonDown && kController.kJumpCount < (kCanDoubleJump ? 2 : 1)){
            kController.SetYVelocity(kController.kJumpCount == 0 ? kJumpHeight : kDoubleJumpHeight);
            kController.kJumpCount++;
        }
    }
}
