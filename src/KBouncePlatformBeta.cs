/*
 * Makes a platform wobble vertically along a fixed curve after a hard enough vertical hit.
 * DoUpdate offsets the rest height by direction × kForce × GetDampY of the time since the last
 * hit, and DoAction sets the direction and force and restarts that time.
 */
using UnityEngine;

public class KBouncePlatformBeta : Platform {
	public float kMaxForce = 1;
	public float kTimeOfDamping = 5f;
	private float kTimeOfTheDamping;
	private float kForceFactor = 0.5f;
	private float kForce = 0.5f;
	private bool isActive = true;
	private Vector3 kStartPosition = Vector3.zero;
	private Vector3 kPosition = Vector3.zero;
	private int kDirectionOfForceApplied = 1;

	protected override void DoStart ()
	{
		kStartPosition = myTransform.position;
		kPosition.x = kStartPosition.x;
		kPosition.z = kStartPosition.z;

		kTimeOfTheDamping = 0f;
		this.enabled = true;
	}

	protected override void DoUpdate ()
	{
		kTimeOfTheDamping += Time.deltaTime;
		
		float dampY = GetDampY(kTimeOfTheDamping, 5, 5, 10);

		kPosition.y = kStartPosition.y + (kDirectionOfForceApplied * kForce * dampY);
		myTransform.position = kPosition;
	}

	public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
	{
		if(collider.direction == RC_Direction.LEFT || collider.direction == RC_Direction.RIGHT)
			return;

		// kForce is stored before the threshold test. A soft hit therefore sets it to 1 without
		// restarting the wobble, and scales any running wobble to that force.
		kForce = Mathf.Clamp(Mathf.Abs(character.Velocity.y * kForceFactor), 1, kMaxForce);
		if(isActive && kForce > 1)
		{
			if (collider.direction == RC_Direction.DOWN)
			{
				kDirectionOfForceApplied = -1;
				this.enabled = true;
				// This raises kTimeOfDamping, yet DoUpdate uses the fixed decay; the wobble
				// restarts because kTimeOfTheDamping is reset here.
				kTimeOfDamping += 0.5f;
				kTimeOfTheDamping = 0f;
			}

			if (collider.direction == RC_Direction.UP)
			{
				kDirectionOfForceApplied = 1;
				this.enabled = true;
				kTimeOfDamping += 0.5f;
				kTimeOfTheDamping = 0f;
			}
		}
	}

	public override Transform ParentOnStand (RaycastCharacterController character)
	{
		return myTransform;
	}

	/// <summary>
	/// Returns sin(rate·t)·(t − decay)²/amp with t clamped to 0..decay. With 5, 5 and 10, the
	/// envelope starts at 2.5 and shrinks to 0 at t = 5, after which the platform rests at its
	/// start height.
	/// </summary>
	protected float GetDampY(float t, float rate, float decay, float amp)
	{
		t = Mathf.Max(0, t);
		t = Mathf.Min(decay, t);
		return Mathf.Sin(rate * t) * (Mathf.Pow(t - decay, 2) / amp);
	}
}
