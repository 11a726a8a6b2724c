/*
 * Adds horizontal force toward the input on each fixed step until the walk or run cap is reached,
 * and clamps velocity to that cap.
 */
using System;
using UnityEngine;

[System.Serializable]
public class KBaseCharacterMovementDetails: KBaseCharacterDetails {
    protected bool kIsWalking;
    public float kWalkSpeed = 1f;
    public float kRunSpeed = 1f;
    public float kAcceleration = 1f;

    public KBaseCharacterMovementDetails () { 

    }

    public override void OnInit(KBaseCharacterController controller){
        base.OnInit(controller);
    }


    public override void OnUpdate(){
        // Force is added while the horizontal speed is under the cap or the input opposes the motion;
        // once over it, IsSpeedWithInLimit clamps the velocity to the cap.
        if(IsController && kInput.x != 0 && (!IsSpeedWithInLimit() || Math.Sign(kInput.x) != Math.Sign(kController.GetXVelocity()))){
            // The input value scales the force, so an input of 0.5 pushes with half of
            // kAcceleration.
            kController.Push(kInput.x, 0, kAcceleration);
        }
    }

    /// <summary>
    /// Returns true and clamps when speed is at or past the cap, e.g. with kRunSpeed 5 and velocity
    /// 6.2 it sets 5. kIsWalking picks the walk cap, otherwise the run cap is used. Because of
    /// short-circuiting, this only runs while there is input.
    /// </summary>
    private bool IsSpeedWithInLimit(){
        if(kIsWalking){
            if(kController.GetXVelocity() >= 1 * kWalkSpeed){
                kController.SetXVelocity(1 * kWalkSpeed);
                return true;
            } else if(kController.GetXVelocity() <= -1 * kWalkSpeed){
                kController.SetXVelocity(-1 * kWalkSpeed);
                return true;
            }
                
        } else {
            if(kController.GetXVelocity() >= 1 * kRunSpeed){
                kController.SetXVelocity(1 * kRunSpeed);
                return true;
            } else if(kController.GetXVelocity() <= -1 * kRunSpeed){
                kController.SetXVelocity(-1 * kRunSpeed);
                return true;
            }
        }
        return false;
    }


}
