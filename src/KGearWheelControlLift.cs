/*
 * Turns each gear wheel about z by its direction factor times the lift's vertical velocity times
 * kSpeedToRotationRatio, so wheels reverse with the lift and stop when it stops.
 */
using UnityEngine;

[System.Serializable]
public class KGearWheel
{
	public Transform kTransform;
	public float kDirectionOfRotation = 1f;
}

public sealed class KGearWheelControlLift : KControllableLift {

	public KGearWheel[] kGearWheels;

	protected override void DoUpdate ()
	{
		base.DoUpdate ();


		// Rotate the wheel.
		for(int i = 0; i < kGearWheels.Length; i++)
		{
			if(kGearWheels[i] != null && kGearWheels[i].kTransform != null)
			{
				kGearWheels[i].kTransform.Rotate(new Vector3(0,0, kGearWheels[i].kDirectionOfRotation * velocity.y * kSpeedToRotationRatio));
			}
		}
	}
}
