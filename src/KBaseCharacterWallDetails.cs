/*
 * Inspector wall settings; the controller reads the wall-jump flag, force and slide speed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class KBaseCharacterWallDetails {
    public bool kCanWallJump;
    public bool kCanWallSlide;
    public float kWallJumpForce = 1f;
    public float kWallSlideVelocity = 1f;

    public KBaseCharacterWallDetails () { 

    }
}
