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
    /// A jump only replaces the vertical velocity with kJumpHeight; there is no grounded or
    /// jump-count check here, so it fires on every frame the button reads as down.
    /// </summary>
    public override void OnUpdate(){
        if(IsController && kCanJump && kInput.jumpButtonDown){
            kController.SetYVelocity(kJumpHeight);
        }
    }
}
