/*
 * Serializable jump settings with KBaseCharacterJumpDetails' fields and defaults, but no base
 * class or update logic.
 */
using System;
using UnityEngine;

[System.Serializable]
public class KBaseCharcaterJumpDetails {
    public bool kCanJump;
    public bool kCanDoubleJump;
    public float kJumpHeight = 2f;
    public float kDoubleJumpHeight = 2f;
    public float kJumpHoldTime = 1f;
    public float kJumpFrameVelocity = 1f;

    public KBaseCharcaterJumpDetails () { 

    }
}
