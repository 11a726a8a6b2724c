/*
 * Makes a platform bob vertically after a character hits its top or underside, using a damped
 * spring that runs in FixedUpdate only while the component is enabled. DoStart records the rest
 * position and disables the component; DoAction kicks the spring and re-enables it.
 */
using UnityEngine;

public class KBouncePlatform : Platform {
	public float kMaxForce = 1;
	private float kVelocity;
	private float kY; // Position of the platform
	private float kOldY;
	public float kDamping = 0.1f;
	public float kTension = 1;
	private float kTimeOfTheDamping;
	private float kForceFactor = 0.5f;
	private bool isActive = true;
	private float kLastCollideTime;
	private float kDampingOfThisFrame;
	private Vector3 kStartPosition = Vector3.zero;
	private Vector3 kPosition = Vector3.zero;

	protected override void DoStart ()
	{
		kStartPosition = myTransform.position;
		kPosition.x = kStartPosition.x;
		kPosition.z = kStartPosition.z;
		kLastCollideTime = Time.time;
		this.enabled = false;
	}

	public void FixedUpdate()
	{
		// Each step damps the velocity, pulls it back by offset × kTension and then integrates the
		// offset. After 5 seconds the damping grows by the step time until it passes 1, which
		// disables the component.
		kTimeOfTheDamping += Time.deltaTime;
		kVelocity *= 1 - kDampingOfThisFrame;
		kVelocity -= kY * kTension;
		kY += kVelocity * Time.deltaTime;

		kPosition.y = kStartPosition.y + kY;
		myTransform.position = kPosition;
		if(kTimeOfTheDamping >= 5)
		{
			kDampingOfThisFrame += Time.deltaTime;
			if(kDampingOfThisFrame > 1)
				this.enabled = false;
		}
	}

	protected override void DoUpdate ()
	{
	}

	public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
	{
		if(collider.direction == RC_Direction.LEFT || collider.direction == RC_Direction.RIGHT)
			return;

		// Force is half the character's vertical speed, limited to 1..kMaxForce, so a speed of 6
		// gives 3. Side hits, and characters already parented to something, cause no kick.
		float force = Mathf.Clamp(Mathf.Abs(character.Velocity.y * kForceFactor), 1, kMaxForce);
		if (character.MyParent == null && collider.direction == RC_Direction.DOWN)
		{
			kVelocity = -1 * force;
			this.enabled = true;
			kTimeOfTheDamping = 0;
			kDampingOfThisFrame = kDamping;
		}

		if (character.MyParent == null && collider.direction == RC_Direction.UP)
		{
			kVelocity = 1 * force;
			this.enabled = true;
			kTimeOfTheDamping = 0;
			kDampingOfThisFrame = kDamping;
		}
	}

	public override Transform ParentOnStand (RaycastCharacterController character)
	{
		return myTransform;
	}
}
