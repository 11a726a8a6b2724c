/*
 * Moves a raycast-driven platformer character once per LateUpdate. It first probes the feet rays
 * for ground, then MoveInXDirection applies input, drag and wall pushes, and MoveInYDirection
 * applies gravity, landing, slope rotation and ceiling hits. Both moves share the velocity,
 * currentDrag, parent-platform and State fields, and the X move runs before the Y move in each
 * frame. Hits on the platform layer hand control to Platform components through DoAction, and
 * standing on one can parent the character to it.
 */
using UnityEngine;
/// <summary>
/// This class inherits from RaycastCharacterController and handles all specifics
/// involving moving a "Cat" game object for a platformer style game.
/// </summary>	
public class KBotCharacterController : RaycastCharacterController
{
	public KBotCharacterController()
	{
	}

	/// <summary>
	/// Returns true as soon as any feet ray, probing offset beyond its length, hits the feet mask,
	/// and false for an empty feetColliders array. The pass-through layer joins the mask only while
	/// velocity.y is not positive, so a rising character is not grounded on those platforms.
	/// </summary>
	public override bool IsGrounded(float offset, bool includeClimables = true)
	{
		RaycastCollider[] array = base.feetColliders;
		for (int i = 0; i < array.Length; i++)
		{
			RaycastCollider raycastCollider = array[i];
			if (raycastCollider.IsColliding(this.kFeetColliderLayerMask.value | ((this.velocity.y > 0f) ? 0 : (1 << this.passThroughLayer)), offset))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// This function just sets up all our initial values and calculations if any were need.
	/// </summary>
	private void Awake()
	{
		// Caches the transform, starts at rest with ground drag, and binds every ray that has no
		// transform of its own to this object's transform so it casts from the character; null
		// arrays are skipped.
		this.myTransform = base.transform;
		this.velocity = Vector3.zero;
		this.currentDrag = this.movement.drag;
		if (this.feetColliders != null)
		{
			foreach (RaycastCollider raycastCollider in this.feetColliders)
			{
				if (raycastCollider.transform == null)
				{
					raycastCollider.transform = base.transform;
				}
			}
		}
		if (this.headColliders != null)
		{
			foreach (RaycastCollider raycastCollider2 in this.headColliders)
			{
				if (raycastCollider2.transform == null)
				{
					raycastCollider2.transform = base.transform;
				}
			}
		}
		if (this.sides != null)
		{
			foreach (RaycastCollider raycastCollider3 in this.sides)
			{
				if (raycastCollider3.transform == null)
				{
					raycastCollider3.transform = base.transform;
				}
			}
		}
	}

	/// <summary>
	/// The basic setup for all movement happens during the late update. This
	/// is needed for proper overall ordering of updates. This method just decides
	/// when certain methods are called, and updates frame timing info.
	/// </summary>
	private void LateUpdate()
	{
		// frameTime is read once from the shared static FrameTime, so both moves and gravity step
		// by the same amount in a frame.
		this.frameTime = RaycastCharacterController.FrameTime;
		if (this.controllerActive)
		{
			// Grounding is probed once with groundedLookAhead and passed to both moves.
			// MoveInYDirection may set its own copy to true after a landing, but MoveInXDirection
			// has already run with the old value.
			bool isGrounded = this.IsGrounded(this.groundedLookAhead, true);
			if (isGrounded)
			{
				this.fallingTime = 0f;
			}
			else
			{
				this.fallingTime += this.frameTime;
			}
			this.MoveInXDirection(isGrounded);
			this.MoveInYDirection(isGrounded);
			this.UpdateAnimation();
		}
	}

	/// <summary>
	/// A debug function attached to the game engine's works by calling a function that draws wire frames
	/// in the scene editor for all our raycasting. This is only used for debugging purposes.
	/// </summary>
	private void OnDrawGizmos()
	{
		if (this.feetColliders != null)
		{
			foreach (RaycastCollider raycastCollider in this.feetColliders)
			{
				// The editor can draw gizmos before Awake has run, so missing ray transforms are
				// filled here as well before drawing.
				if (raycastCollider.transform == null)
				{
					raycastCollider.transform = base.transform;
				}
				raycastCollider.DrawRayCast();
			}
		}
		if (this.headColliders != null)
		{
			foreach (RaycastCollider raycastCollider2 in this.headColliders)
			{
				if (raycastCollider2.transform == null)
				{
					raycastCollider2.transform = base.transform;
				}
				raycastCollider2.DrawRayCast();
			}
		}
		if (this.sides != null)
		{
			foreach (RaycastCollider raycastCollider3 in this.sides)
			{
				if (raycastCollider3.transform == null)
				{
					raycastCollider3.transform = base.transform;
				}
				raycastCollider3.DrawRayCast();
			}
		}
	}

	/// <summary>
	/// This method handles moving the game object left and right, handling collisions,
	/// and various states, aka running, idle, sliding, falling, etc. It does its magic
	/// via raycasting.
	/// </summary>
	/// <param name="grounded">If set to <c>true</c> grounded.</param>
	private void MoveInXDirection(bool grounded)
	{
		// Air drag replaces ground drag for this frame when jumping or off the ground; the last
		// step of this method restores movement.drag, so every frame starts from ground drag.
		if (this.jumpCount > 0 || !grounded)
		{
			this.currentDrag = this.jump.drag;
		}
		// Horizontal input is ignored while the parent platform sets overrideX, and velocity then
		// only decays by drag.
		if (this.characterInput.x != 0f && (this.myParent == null || !this.myParent.overrideX))
		{
			// walkCapped limits speed to walkSpeed while airborne or when input is partial
			// (strictly between -1 and 1); only full input on the ground allows runSpeed.
			// KBotCharacterInput.MoveX halves its direction, so a direction of 1 gives 0.5 and
			// stays walk-capped.
			bool walkCapped = this.jumpCount > 0 || !grounded || (this.characterInput.x > 0f && this.characterInput.x < 1f) || (this.characterInput.x < 0f && this.characterInput.x > -1f);
			// Example: velocity.x 2, frameTime 0.02, acceleration 50 and input 1 give 2 + 1 = 3,
			// which a drag of 1.5 then divides down to 2.
			float acceleratedVelocity = this.velocity.x + this.frameTime * this.movement.acceleration * this.characterInput.x;
			acceleratedVelocity /= this.currentDrag;
			if (walkCapped)
			{
				// Already above walkSpeed in the input direction, the speed is not clamped at once
				// but decays by drag each frame.
				if ((this.velocity.x > this.movement.walkSpeed && this.characterInput.x >= 0f) || (this.velocity.x < this.movement.walkSpeed * -1f && this.characterInput.x <= 0f))
				{
					this.velocity.x = this.velocity.x / this.currentDrag;
				}
				else
				{
					this.velocity.x = acceleratedVelocity;
					if (this.velocity.x > this.movement.walkSpeed)
					{
						this.velocity.x = this.movement.walkSpeed;
					}
					if (this.velocity.x < -1f * this.movement.walkSpeed)
					{
						this.velocity.x = -1f * this.movement.walkSpeed;
					}
				}
			}
			else
			{
				this.velocity.x = acceleratedVelocity;
				if (this.velocity.x > this.movement.runSpeed)
				{
					this.velocity.x = this.movement.runSpeed;
				}
				if (this.velocity.x < -1f * this.movement.runSpeed)
				{
					this.velocity.x = -1f * this.movement.runSpeed;
				}
			}
		}
		else
		{
			this.velocity.x = this.velocity.x / this.currentDrag;
		}
		// Speeds within skinSize in either direction leave the transform where it is, though
		// velocity keeps its value.
		if (this.velocity.x > this.movement.skinSize || this.velocity.x * -1f > this.movement.skinSize)
		{
			this.myTransform.Translate(this.velocity.x * this.frameTime, 0f, 0f);
		}
		float sidePush = 0f;
		// The first side ray with a nonzero push wins and ends the loop, since Abs(sidePush) is
		// still 0 until then.
		for (int i = 0; i < this.sides.Length; i++)
		{
			RaycastHit collision = this.sides[i].GetCollision(this.kSideColliderLayerMask.value);
			if (collision.collider != null && (this.kPlatformLayerMask.value & (1 << collision.collider.gameObject.layer)) != 0)
			{
				Platform component = collision.collider.gameObject.GetComponent<Platform>();
				if (component != null)
				{
					component.DoAction(this.sides[i], this);
				}
			}
			// push is the side ray's penetration along the hit normal's x. With no hit, the
			// default RaycastHit has a zero normal, so push is 0.
			float push = (collision.normal * (this.sides[i].distance - collision.distance)).x;
			if (push > Mathf.Abs(sidePush) || push * -1f > Mathf.Abs(sidePush))
			{
				sidePush = push;
				break;
			}
		}
		if (sidePush > this.movement.skinSize)
		{
			// The character moves out by at least sidePush, or by the reverse of this frame's
			// travel if that is larger. For example, velocity.x -5 and frameTime 0.02 give 0.1,
			// which beats a push of 0.05. wallJumpDirection takes the sign opposite the push, and
			// wallJumpTimer restarts.
			this.myTransform.Translate(Mathf.Max(this.velocity.x * this.frameTime * -1f, sidePush), 0f, 0f);
			this.wallJumpDirection = -1;
			this.wallJumpTimer = this.jump.wallJumpTime;
		}
		else if (-1f * sidePush > this.movement.skinSize)
		{
			this.myTransform.Translate(Mathf.Min(this.velocity.x * this.frameTime * -1f, sidePush), 0f, 0f);
			this.wallJumpDirection = 1;
			this.wallJumpTimer = this.jump.wallJumpTime;
		}
		// Only velocity heading into the wall is cleared; motion away from it is kept.
		if ((sidePush > 0f && this.velocity.x < 0f) || (sidePush < 0f && this.velocity.x > 0f))
		{
			this.velocity.x = 0f;
		}
		// States are set here only when grounded. Input above 0.1 in the direction of travel gives
		// RUNNING past walkSpeed or WALKING past maxSpeedForIdle. Motion without such input is
		// stopped and marked SLIDING, and anything slower is IDLE.
		if (grounded)
		{
			if ((this.velocity.x > this.movement.walkSpeed && this.characterInput.x > 0.1f) || (this.velocity.x < this.movement.walkSpeed * -1f && this.characterInput.x < -0.1f))
			{
				this.State = CharacterState.RUNNING;
			}
			else if ((this.velocity.x > this.maxSpeedForIdle && this.characterInput.x > 0.1f) || (this.velocity.x < -1f * this.maxSpeedForIdle && this.characterInput.x < -0.1f))
			{
				this.State = CharacterState.WALKING;
			}
			else if (this.velocity.x > this.maxSpeedForIdle || this.velocity.x < -1f * this.maxSpeedForIdle)
			{
				this.velocity.x = 0f;
				this.State = CharacterState.SLIDING;
			}
			else
			{
				this.State = CharacterState.IDLE;
			}
		}
		this.currentDrag = this.movement.drag;
	}

	/// <summary>
	/// This method handles moving the cat vertically. It also handles all collisions encountered
	/// via raycasting and states, jumping, clumbing onto objects, sliding down slopes, falling, etc.
	/// </summary>
	/// <param name="grounded">If set to <c>true</c> grounded.</param>
	private void MoveInYDirection(bool grounded)
	{
		// slopeAngleSum sums slope angles and slopeSamples counts them. A slopeSamples of -1 means
		// no foot hit was usable for slope sampling.
		float slopeAngleSum = 0f;
		int slopeSamples = -1;
		bool turnUpright = false;
		bool hitCeiling = false;
		bool climbing = false;
		float stepHeight = 0f;
		bool steppedUp = false;
		// velocity.y has a floor at terminalVelocity, so falling speed never grows beyond it.
		if (this.velocity.y < this.movement.terminalVelocity)
		{
			this.velocity.y = this.movement.terminalVelocity;
		}
		if (this.velocity.y > this.movement.skinSize || this.velocity.y * -1f > this.movement.skinSize)
		{
			// The move is made in world space, so a slope rotation of the transform does not tilt
			// it.
			this.myTransform.Translate(0f, this.velocity.y * this.frameTime, 0f, Space.World);
		}
		if (this.fallThroughTimer > 0f)
		{
			this.fallThroughTimer -= this.frameTime;
		}
		// While fallThroughTimer is positive, the pass-through layer is left out of the feet mask
		// and the character drops through such platforms.
		int feetMask = this.kFeetColliderLayerMask.value | ((this.fallThroughTimer > 0f) ? 0 : (1 << this.passThroughLayer));
		bool landed = false;
		// Ground is probed only when the character is not rising; a rising character gets gravity
		// and the ceiling check instead.
		if (this.velocity.y <= 0f)
		{
			float snapDistance = 0f;
			GameObject gameObject = null;
			float previousHitDistance = -1f;
			float previousOffsetX = 0f;
			for (int i = 0; i < this.feetColliders.Length; i++)
			{
				RaycastCollider raycastCollider = this.feetColliders[i];
				RaycastHit raycastHit = default(RaycastHit);
				float closestDistance = float.MaxValue;
				// Each foot probes up to slopeLookAhead beyond its length, so slopes just below
				// are sampled too.
				RaycastHit collision = raycastCollider.GetCollision(feetMask, this.slopes.slopeLookAhead);
				if (collision.distance < closestDistance)
				{
					raycastHit = collision;
					closestDistance = collision.distance;
				}
				// penetration is how far the foot ray reaches into the surface along the normal's
				// y. It is 0 without a hit, since the default normal is zero.
				float penetration = (raycastHit.normal * (raycastCollider.distance - raycastHit.distance)).y;
				if (raycastHit.collider != null)
				{
					if ((this.kPlatformLayerMask.value & (1 << raycastHit.collider.gameObject.layer)) != 0)
					{
						Platform component = raycastHit.collider.gameObject.GetComponent<Platform>();
						// Platform actions and parenting need the hit within the ray's own length,
						// not only within the look-ahead. A non-null transform from ParentOnStand
						// makes the character ride that platform.
						if (component != null && raycastCollider.distance >= raycastHit.distance)
						{
							component.DoAction(raycastCollider, this);
							Transform transform = component.ParentOnStand(this);
							if (transform != null)
							{
								this.myParent = component;
								this.myTransform.parent = transform;
								gameObject = raycastHit.collider.gameObject;
							}
						}
					}
					// Climbable surfaces are left out of slope sampling. The first usable foot
					// sets the reference distance and x offset, and each later foot adds the angle
					// between itself and the previous one.
					if (this.slopes.allowSlopes && raycastHit.collider.gameObject.layer != this.climableLayer)
					{
						if (previousHitDistance < 0f)
						{
							stepHeight = raycastCollider.distance - raycastHit.distance;
							previousHitDistance = raycastHit.distance;
							previousOffsetX = raycastCollider.offset.x;
							if (slopeSamples == -1)
							{
								slopeSamples = 0;
							}
						}
						else
						{
							// Example: a reference foot at x -0.5 with hit distance 0.6 and this
							// foot at 0.5 with 0.4 give atan(0.2 / 1.0), about 11.3 degrees, and
							// slopeSamples becomes 1. stepHeight keeps the largest ray length
							// minus hit distance.
							slopeAngleSum += Mathf.Atan((previousHitDistance - raycastHit.distance) / (raycastCollider.offset.x - previousOffsetX)) * Mathf.Rad2Deg;
							slopeSamples++;
							previousHitDistance = raycastHit.distance;
							previousOffsetX = raycastCollider.offset.x;
							if (stepHeight <= raycastCollider.distance - raycastHit.distance)
							{
								stepHeight = raycastCollider.distance - raycastHit.distance;
							}
						}
					}
					// Holding down with a foot inside its ray length resets snapDistance, so this
					// foot's penetration is compared against 0 rather than against the deepest
					// value found so far.
					if (this.characterInput.y < 0f && raycastHit.distance <= raycastCollider.distance)
					{
						snapDistance = 0f;
					}
					// The deepest positive penetration decides the landing and which object counts
					// as stood on.
					if (penetration > snapDistance)
					{
						landed = true;
						snapDistance = penetration;
						gameObject = raycastHit.collider.gameObject;
					}
				}
			}
			if (landed)
			{
				// Landing lifts the character out by the deepest penetration and stops vertical
				// motion. It also leaves any parent platform other than the one stood on. grounded
				// is set only for the rest of this method.
				this.myTransform.Translate(0f, snapDistance, 0f, Space.World);
				this.velocity.y = 0f;
				if (this.myParent != null && gameObject != this.myParent.gameObject)
				{
					this.myParent = null;
					this.myTransform.parent = null;
				}
				grounded = true;
				this.fallingTime = 0f;
			}
			else if (this.myParent == null)
			{
				this.ApplyGravity();
			}
			else if (!grounded)
			{
				this.ApplyGravity();
				this.myParent = null;
				this.myTransform.parent = null;
			}
		}
		else
		{
			this.ApplyGravity();
		}
		if (this.slopes.allowSlopes)
		{
			if (this.slopes.allowSlopeTransform)
			{
				// This is the average slope angle. With one sample, slopeSamples is 0 and this is NaN,
				// so every test below fails and the rotation stays as it is. localEulerAngles.z lies
				// in 0..360, hence the checks near both 0 and 360.
				float slopeRotation = this.myTransform.localEulerAngles.z % 360f + slopeAngleSum / (float)slopeSamples;
				// Example with maxRotation 30: a z of 350 plus an average of 5 gives 355, which
				// lies in 330..360, so the body turns by rotationSpeed times 5 degrees.
				if (slopeSamples > 0 && !turnUpright && (slopeRotation <= this.slopes.maxRotation || slopeRotation >= 360f - this.slopes.maxRotation))
				{
					this.myTransform.Rotate(0f, 0f, this.slopes.rotationSpeed * (slopeAngleSum / (float)slopeSamples));
				}
				else if (slopeSamples == -1 || turnUpright)
				{
					// With no usable foot hit, the body turns back toward upright by at most
					// rotationSpeed times 10 degrees per call.
					this.myTransform.localRotation = Quaternion.RotateTowards(this.myTransform.localRotation, Quaternion.identity, this.slopes.rotationSpeed * 10f);
				}
				else if (slopeRotation > this.slopes.maxRotation && slopeRotation < 360f - this.slopes.maxRotation)
				{
					// A tilt past maxRotation on either side snaps straight upright.
					this.myTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				}
			}
			else
			{
				float slopeRotation = this.myTransform.localEulerAngles.z % 360f + slopeAngleSum / (float)slopeSamples;
				// Foot penetrations under 0.1 are stepped over when moving against the sign of
				// slopeRotation. steppedUp then keeps FALLING from being set.
				if (stepHeight > -0.1f && stepHeight < 0.1f)
				{
					if (slopeRotation > 0f && this.velocity.x < 0f)
					{
						this.myTransform.Translate(0f, stepHeight, 0f, Space.World);
						steppedUp = true;
					}
					else if (slopeRotation < 0f && this.velocity.x > 0f)
					{
						this.myTransform.Translate(0f, stepHeight, 0f, Space.World);
						steppedUp = true;
					}
				}
			}
		}
		// Head rays are checked while rising, or while riding a parent platform that rises.
		if (this.velocity.y > 0f || (this.myParent != null && this.myParent.velocity.y > 0f))
		{
			float ceilingPush = 0f;
			for (int j = 0; j < this.headColliders.Length; j++)
			{
				RaycastCollider raycastCollider2 = this.headColliders[j];
				RaycastHit collision2 = raycastCollider2.GetCollision(this.kHeadColliderLayerMask.value);
				// headPenetration is negative when a ceiling cuts a head ray short. The most
				// negative value beyond skinSize sets how far the character is pushed down.
				float headPenetration = (collision2.normal * (raycastCollider2.distance - collision2.distance)).y;
				if (collision2.collider != null)
				{
					if ((this.kPlatformLayerMask.value & (1 << collision2.collider.gameObject.layer)) != 0)
					{
						Platform component2 = collision2.collider.gameObject.GetComponent<Platform>();
						if (component2 != null)
						{
							component2.DoAction(raycastCollider2, this);
						}
					}
					if (headPenetration < -1f * this.movement.skinSize && headPenetration < ceilingPush)
					{
						hitCeiling = true;
						ceilingPush = headPenetration;
					}
				}
			}
			if (hitCeiling)
			{
				// The push down clears only upward speed; a downward velocity is left as it is.
				this.myTransform.Translate(0f, ceilingPush, 0f, Space.World);
				if (this.velocity.y > 0f)
				{
					this.velocity.y = 0f;
				}
			}
			this.ApplyGravity();
		}
		// A parent platform with overrideAnimation dictates the state. Otherwise later checks
		// override earlier ones, so FALLING beats AIRBORNE and the climbing states beat both.
		if (this.myParent != null && this.myParent.overrideAnimation)
		{
			this.State = this.myParent.GetAnimationState();
		}
		else
		{
			// AIRBORNE needs a failed grounded probe and no landing this frame, or a positive
			// jumpButtonTimer, which forces it even on the ground.
			if ((!this.IsGrounded(this.groundedLookAhead, false) && !landed) || this.jumpButtonTimer > 0f)
			{
				this.State = CharacterState.AIRBORNE;
			}
			if (this.velocity.y < this.jump.fallVelocity && !steppedUp)
			{
				this.State = CharacterState.FALLING;
			}
			if (this.startedClimbing)
			{
				if (climbing)
				{
					this.State = CharacterState.CLIMBING;
				}
				else
				{
					this.State = CharacterState.HOLDING;
				}
			}
		}
	}

	private void ApplyGravity()
	{
		// Example: a Physics.gravity.y of -9.81 and a frameTime of 0.02 lower velocity.y by about
		// 0.196 per call.
		this.velocity.y += this.frameTime * Physics.gravity.y;
	}
}
