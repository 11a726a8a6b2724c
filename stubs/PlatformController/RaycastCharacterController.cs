// A small working replacement for the outside raycast platform character controller package, written from its
// callers in src/, not the package's code.
using UnityEngine;

/// <summary>
/// Moves a character by its RaycastCharacterInput in LateUpdate: walk and run, gravity, jump, double jump, wall
/// slide and wall jump, duck and roll, ladders on climableLayer and dropping through passThroughLayer. The feet,
/// head and side RaycastColliders find the ground, ceiling and walls through Physics.Raycast; a Platform hit on
/// kPlatformLayerMask gets DoAction and may carry the character (ParentOnStand). State changes are announced once
/// a frame through CharacterAnimationEvent.
/// </summary>
public class RaycastCharacterController : MonoBehaviour
{
	public delegate void CharacterControllerEventDelegate(CharacterState state, CharacterState previousState);

	/// <summary>
	/// Raised from UpdateAnimation with the new and the previous State when the State changed this frame.
	/// </summary>
	public event CharacterControllerEventDelegate CharacterAnimationEvent;

	/// <summary>
	/// Found on the same object when left empty.
	/// </summary>
	public RaycastCharacterInput characterInput;

	public RaycastCollider[] feetColliders		= new RaycastCollider[0];
	public RaycastCollider[] headColliders		= new RaycastCollider[0];
	public RaycastCollider[] sides				= new RaycastCollider[0];

	public LayerMask kFeetColliderLayerMask;
	public LayerMask kHeadColliderLayerMask;
	public LayerMask kSideColliderLayerMask;

	/// <summary>
	/// Layers whose hits are asked for a Platform component.
	/// </summary>
	public LayerMask kPlatformLayerMask;

	/// <summary>
	/// One-way platforms: ground only when not rising and not dropping through; -1 for none.
	/// </summary>
	public int passThroughLayer					= -1;

	/// <summary>
	/// Ladders: up or down inside one climbs, and its top is ground; -1 for none.
	/// </summary>
	public int climableLayer					= -1;

	public MovementDetails movement				= new MovementDetails();
	public JumpDetails jump						= new JumpDetails();
	public SlopeDetails slopes					= new SlopeDetails();
	public WallDetails walldetails				= new WallDetails();

	/// <summary>
	/// Ground this far below the feet rays still counts as standing on it, and the character is kept on it.
	/// </summary>
	public float groundedLookAhead				= 0.05f;

	/// <summary>
	/// Horizontal speeds up to this count as standing still.
	/// </summary>
	public float maxSpeedForIdle				= 0.1f;

	/// <summary>
	/// While false the controller leaves the character where it is.
	/// </summary>
	public bool controllerActive				= true;

	[HideInInspector]
	public Vector3 velocity;
	[HideInInspector]
	public float currentDrag					= 1.0f;
	[HideInInspector]
	public float frameTime;
	[HideInInspector]
	public float fallingTime;
	[HideInInspector]
	public float fallThroughTimer;
	[HideInInspector]
	public float jumpButtonTimer;
	[HideInInspector]
	public float wallJumpTimer;
	[HideInInspector]
	public int jumpCount;
	[HideInInspector]
	public bool startedClimbing;
	[HideInInspector]
	public Platform myParent;

	protected Transform myTransform;

	private CharacterState state				= CharacterState.IDLE;
	private CharacterState reportedState		= CharacterState.IDLE;
	private bool externalJump;
	private bool parentDisabled;
	private bool wasDucking;
	private float wallSlideTime;

	#region properties
	/// <summary>
	/// The frame's step in seconds.
	/// </summary>
	public static float FrameTime
	{
		get { return Time.deltaTime; }
	}

	public CharacterState State
	{
		get { return state; }
		set { state = value; }
	}

	/// <summary>
	/// x and y of velocity.
	/// </summary>
	public Vector2 Velocity
	{
		get { return new Vector2(velocity.x, velocity.y); }
		set
		{
			velocity.x = value.x;
			velocity.y = value.y;
		}
	}

	/// <summary>
	/// Seconds during which pass-through platforms are not ground.
	/// </summary>
	public float FallThroughTimer
	{
		get { return fallThroughTimer; }
		set { fallThroughTimer = value; }
	}

	/// <summary>
	/// The platform the character rides, or null.
	/// </summary>
	public Platform MyParent
	{
		get { return myParent; }
	}

	/// <summary>
	/// The way a wall jump pushes: 1 away from a wall on the left, -1 away from a wall on the right. It is
	/// walldetails.wallJumpDirection, so both names read and write one value.
	/// </summary>
	public float wallJumpDirection
	{
		get { return walldetails.wallJumpDirection; }
		set { walldetails.wallJumpDirection = value; }
	}
	#endregion

	#region public methods
	/// <summary>
	/// True when a feet ray finds ground within its distance + offset. Pass-through platforms count unless the
	/// character rises or drops through them; ladders count when includeClimables is set.
	/// </summary>
	public virtual bool IsGrounded(float offset, bool includeClimables = true)
	{
		int mask = kFeetColliderLayerMask.value | PassThroughBit();
		if (includeClimables && !startedClimbing)
		{
			mask |= LayerBit(climableLayer);
		}
		for (int i = 0; i < feetColliders.Length; i++)
		{
			if (feetColliders[i].IsColliding(mask, offset))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Launches the character upward at force units per second, as a jump pad does.
	/// </summary>
	public void ExternalJump(float force)
	{
		velocity.y = force;
		jumpCount = 1;
		jumpButtonTimer = 0.0f;
		startedClimbing = false;
		movement.isRolling = false;
		externalJump = true;
		DisableParent();
	}

	/// <summary>
	/// The horizontal drag for the next frame, as a slippery floor sets it.
	/// </summary>
	public void SetDrag(float drag)
	{
		currentDrag = drag;
	}

	/// <summary>
	/// Leaves the platform the character rides; it is not parented again during this frame.
	/// </summary>
	public void DisableParent()
	{
		myParent = null;
		parentDisabled = true;
		if (myTransform != null && myTransform.parent != null)
		{
			myTransform.parent = null;
		}
	}
	#endregion

	#region protected methods
	/// <summary>
	/// Raises CharacterAnimationEvent once if State differs from the State last announced.
	/// </summary>
	protected void UpdateAnimation()
	{
		if (state == reportedState)
		{
			return;
		}
		CharacterState previousState = reportedState;
		reportedState = state;
		if (CharacterAnimationEvent != null)
		{
			CharacterAnimationEvent(state, previousState);
		}
	}
	#endregion

	#region life cycle
	private void Awake()
	{
		myTransform = transform;
		velocity = Vector3.zero;
		currentDrag = movement.drag;
		if (feetColliders == null)
		{
			feetColliders = new RaycastCollider[0];
		}
		if (headColliders == null)
		{
			headColliders = new RaycastCollider[0];
		}
		if (sides == null)
		{
			sides = new RaycastCollider[0];
		}
		AssignTransforms(feetColliders, myTransform);
		AssignTransforms(headColliders, myTransform);
		AssignTransforms(sides, myTransform);
		if (characterInput == null)
		{
			characterInput = GetComponent<RaycastCharacterInput>();
		}
	}

	/// <summary>
	/// Also runs for subclasses that have their own Awake.
	/// </summary>
	private void Start()
	{
		if (characterInput == null)
		{
			characterInput = GetComponent<RaycastCharacterInput>();
		}
	}

	private void LateUpdate()
	{
		frameTime = FrameTime;
		if (controllerActive && frameTime > 0.0f)
		{
			bool grounded = IsGrounded(groundedLookAhead, true);
			if (grounded)
			{
				fallingTime = 0.0f;
			}
			else
			{
				fallingTime += frameTime;
			}
			if (wallJumpTimer > 0.0f)
			{
				wallJumpTimer -= frameTime;
			}
			if (walldetails.isWallJumping)
			{
				walldetails.wallJumpTime += frameTime;
				if (walldetails.wallJumpTime >= walldetails.maxAirbouneTime)
				{
					EndWallJump();
				}
			}
			Climb(grounded);
			Jump(grounded);
			bool ducking = MoveInXDirection(grounded);
			bool landed = MoveInYDirection(grounded);
			SetState(landed, ducking);
			UpdateAnimation();
		}
		externalJump = false;
		parentDisabled = false;
	}
	#endregion

	#region movement
	private void Climb(bool grounded)
	{
		float inputY = InputY();
		if (climableLayer < 0)
		{
			startedClimbing = false;
			return;
		}
		if (!startedClimbing && (inputY > 0.0f || (inputY < 0.0f && !grounded)) && InClimbable())
		{
			startedClimbing = true;
			velocity = Vector3.zero;
			jumpCount = 0;
			movement.isRolling = false;
			EndWallJump();
			DisableParent();
		}
		else if (startedClimbing && !InClimbable())
		{
			startedClimbing = false;
		}
	}

	private void Jump(bool grounded)
	{
		RaycastCharacterInput input = characterInput;
		if (jumpButtonTimer > 0.0f)
		{
			if (input != null && input.jumpButtonHeld && velocity.y > 0.0f)
			{
				jumpButtonTimer -= frameTime;
			}
			else
			{
				jumpButtonTimer = 0.0f;
			}
		}
		if (input == null)
		{
			return;
		}
		bool autoWallJump = walldetails.allowAutoWallJump && input.jumpButtonHeld && walldetails.isWallSliding;
		if (!input.jumpButtonDown && !autoWallJump)
		{
			return;
		}
		if (startedClimbing || (grounded && velocity.y <= 0.0f))
		{
			startedClimbing = false;
			StartJump(jump.velocity, 1);
		}
		else if (wallJumpTimer > 0.0f && !walldetails.isWallJumping)
		{
			// The push away from the wall wins over the input until the wall jump ends.
			StartJump(jump.velocity, 1);
			velocity.x = wallJumpDirection * walldetails.wallJumpVelocity;
			walldetails.isWallJumping = true;
			walldetails.isWallJumpFinished = false;
			walldetails.wallJumpTime = 0.0f;
			walldetails.forceSide = wallJumpDirection;
			wallJumpTimer = 0.0f;
		}
		else if (input.jumpButtonDown && jumpCount < 2 && jump.doubleJumpVelocity > 0.0f)
		{
			StartJump(jump.doubleJumpVelocity, 2);
		}
	}

	private void StartJump(float speed, int count)
	{
		velocity.y = speed;
		jumpCount = count;
		jumpButtonTimer = jump.holdTime;
		movement.isRolling = false;
		walldetails.isWallSliding = false;
		DisableParent();
	}

	/// <summary>
	/// Input, drag and caps on velocity.x, the move, then the side rays. Returns whether the character ducks.
	/// </summary>
	private bool MoveInXDirection(bool grounded)
	{
		float inputX = InputX();
		bool ducking = grounded && !startedClimbing && characterInput != null && (characterInput.duckButtonHeld || characterInput.y < 0.0f);
		if (walldetails.isWallJumping)
		{
			currentDrag = walldetails.walljumpDrag;
		}
		else if (jumpCount > 0 || !grounded)
		{
			currentDrag = jump.drag;
		}
		if (startedClimbing)
		{
			velocity.x = inputX * movement.walkSpeed;
		}
		else if (ducking)
		{
			// Ducking at speed rolls on; either way the character slows by drag and cannot walk.
			if (!wasDucking && Mathf.Abs(velocity.x) > maxSpeedForIdle)
			{
				movement.isRolling = true;
			}
			velocity.x = Drag(velocity.x);
			if (Mathf.Abs(velocity.x) <= maxSpeedForIdle)
			{
				velocity.x = 0.0f;
				movement.isRolling = false;
			}
		}
		else
		{
			movement.isRolling = false;
			bool steer = inputX != 0.0f && (myParent == null || !myParent.overrideX) && !walldetails.isWallJumping && (grounded || jump.canAirBorne);
			if (steer)
			{
				// Full input on the ground runs; anything else is capped at walk speed. A faster character only
				// slows by drag.
				float cap = (grounded && jumpCount == 0 && Mathf.Abs(inputX) >= 1.0f) ? movement.runSpeed : movement.walkSpeed;
				if (velocity.x * Mathf.Sign(inputX) > cap)
				{
					velocity.x = Drag(velocity.x);
				}
				else
				{
					velocity.x = Mathf.Clamp(velocity.x + frameTime * movement.acceleration * inputX, -cap, cap);
				}
			}
			else
			{
				velocity.x = Drag(velocity.x);
				if (grounded && Mathf.Abs(velocity.x) <= maxSpeedForIdle)
				{
					velocity.x = 0.0f;
				}
			}
		}
		wasDucking = ducking;
		if (velocity.x > movement.skinSize || velocity.x < -movement.skinSize)
		{
			myTransform.Translate(velocity.x * frameTime, 0.0f, 0.0f, Space.World);
		}
		SideCollisions(grounded);
		currentDrag = movement.drag;
		return ducking;
	}

	/// <summary>
	/// Pushes the character out of walls, stops motion into them and records the wall for sliding and jumping.
	/// </summary>
	private void SideCollisions(bool grounded)
	{
		float pushLeft = 0.0f;
		float pushRight = 0.0f;
		float wallSide = 0.0f;
		for (int i = 0; i < sides.Length; i++)
		{
			RaycastCollider side = sides[i];
			RaycastHit hit = side.GetCollision(kSideColliderLayerMask.value, walldetails.wallSkinWidth);
			if (hit.collider == null)
			{
				continue;
			}
			CallPlatform(hit, side);
			float penetration = side.distance - hit.distance;
			if (side.direction == RC_Direction.RIGHT)
			{
				wallSide = 1.0f;
				pushLeft = Mathf.Max(pushLeft, penetration);
			}
			else if (side.direction == RC_Direction.LEFT)
			{
				wallSide = -1.0f;
				pushRight = Mathf.Max(pushRight, penetration);
			}
		}
		walldetails.isCollideWithWall = wallSide != 0.0f;
		if (wallSide == 0.0f)
		{
			return;
		}
		if (pushLeft > movement.skinSize)
		{
			myTransform.Translate(-pushLeft, 0.0f, 0.0f, Space.World);
		}
		if (pushRight > movement.skinSize)
		{
			myTransform.Translate(pushRight, 0.0f, 0.0f, Space.World);
		}
		if (walldetails.isWallJumping && walldetails.forceSide * wallSide > 0.0f)
		{
			EndWallJump();
		}
		if (velocity.x * wallSide > 0.0f)
		{
			velocity.x = 0.0f;
		}
		wallJumpDirection = -wallSide;
		if (!grounded)
		{
			wallJumpTimer = jump.wallJumpTime;
		}
	}

	/// <summary>
	/// Gravity, the vertical move, landing on the feet rays (with platforms and riding) and the head rays.
	/// Returns whether the character stands on ground at the end.
	/// </summary>
	private bool MoveInYDirection(bool grounded)
	{
		if (startedClimbing)
		{
			velocity.y = InputY() * movement.walkSpeed;
		}
		if (velocity.y < movement.terminalVelocity)
		{
			velocity.y = movement.terminalVelocity;
		}
		if (velocity.y > movement.skinSize || velocity.y < -movement.skinSize)
		{
			myTransform.Translate(0.0f, velocity.y * frameTime, 0.0f, Space.World);
		}
		if (fallThroughTimer > 0.0f)
		{
			fallThroughTimer -= frameTime;
		}
		bool landed = false;
		if (velocity.y <= 0.0f && !externalJump)
		{
			landed = Land(grounded);
		}
		if (!landed)
		{
			if (myParent != null)
			{
				myParent = null;
				myTransform.parent = null;
			}
			if (!startedClimbing && !(jumpButtonTimer > 0.0f && velocity.y > 0.0f))
			{
				velocity.y += frameTime * Physics.gravity.y;
			}
			WallSlide();
		}
		else
		{
			walldetails.isWallSliding = false;
		}
		if (velocity.y > 0.0f || (myParent != null && myParent.velocity.y > 0.0f))
		{
			HeadCollisions();
		}
		return landed;
	}

	/// <summary>
	/// Puts the character on the highest ground its feet rays reach. A grounded character is also pulled down
	/// onto ground within groundedLookAhead (and slopeLookAhead), so it stays on falling ground.
	/// </summary>
	private bool Land(bool grounded)
	{
		int mask = kFeetColliderLayerMask.value | PassThroughBit();
		if (!startedClimbing)
		{
			mask |= LayerBit(climableLayer);
		}
		float lookAhead = movement.skinSize;
		if (grounded)
		{
			lookAhead += Mathf.Max(groundedLookAhead, slopes.allowSlopes ? slopes.slopeLookAhead : 0.0f);
		}
		float highest = 0.0f;
		GameObject ground = null;
		for (int i = 0; i < feetColliders.Length; i++)
		{
			RaycastCollider foot = feetColliders[i];
			RaycastHit hit = foot.GetCollision(mask, lookAhead);
			if (hit.collider == null)
			{
				continue;
			}
			GameObject hitObject = hit.collider.gameObject;
			float penetration = foot.distance - hit.distance;
			Platform platform = CallPlatform(hit, foot);
			if (platform != null && !parentDisabled)
			{
				Transform parent = platform.ParentOnStand(this);
				if (parent != null)
				{
					myParent = platform;
					if (myTransform.parent != parent)
					{
						myTransform.parent = parent;
					}
				}
			}
			if (ground == null || penetration > highest)
			{
				highest = penetration;
				ground = hitObject;
			}
		}
		if (ground == null || externalJump)
		{
			return false;
		}
		if (highest > movement.skinSize || highest < -movement.skinSize)
		{
			myTransform.Translate(0.0f, highest, 0.0f, Space.World);
		}
		velocity.y = 0.0f;
		jumpCount = 0;
		jumpButtonTimer = 0.0f;
		fallingTime = 0.0f;
		EndWallJump();
		if (startedClimbing && InputY() < 0.0f)
		{
			startedClimbing = false;
		}
		if (myParent != null && ground != myParent.gameObject)
		{
			myParent = null;
			myTransform.parent = null;
		}
		return true;
	}

	private void HeadCollisions()
	{
		float deepest = 0.0f;
		for (int i = 0; i < headColliders.Length; i++)
		{
			RaycastCollider head = headColliders[i];
			RaycastHit hit = head.GetCollision(kHeadColliderLayerMask.value);
			if (hit.collider == null)
			{
				continue;
			}
			CallPlatform(hit, head);
			deepest = Mathf.Max(deepest, head.distance - hit.distance);
		}
		if (deepest > movement.skinSize)
		{
			myTransform.Translate(0.0f, -deepest, 0.0f, Space.World);
			if (velocity.y > 0.0f)
			{
				velocity.y = 0.0f;
			}
			jumpButtonTimer = 0.0f;
		}
	}

	/// <summary>
	/// Falling along a wall while pushing into it (or always with allowWallStick) is slowed: to
	/// wallSlideHoldVelocity for wallSlideHoldTime, then to wallSlideVelocity.
	/// </summary>
	private void WallSlide()
	{
		bool intoWall = InputX() * -wallJumpDirection > 0.0f;
		if (!walldetails.allowWallSlide || !walldetails.isCollideWithWall || startedClimbing || velocity.y > 0.0f || !(intoWall || walldetails.allowWallStick))
		{
			walldetails.isWallSliding = false;
			return;
		}
		if (!walldetails.isWallSliding)
		{
			walldetails.isWallSliding = true;
			wallSlideTime = 0.0f;
			EndWallJump();
		}
		else
		{
			wallSlideTime += frameTime;
		}
		float limit = wallSlideTime < walldetails.wallSlideHoldTime ? walldetails.wallSlideHoldVelocity : walldetails.wallSlideVelocity;
		if (velocity.y < -limit)
		{
			velocity.y = -limit;
		}
	}

	private void SetState(bool landed, bool ducking)
	{
		if (landed && myParent != null && myParent.overrideAnimation)
		{
			State = myParent.GetAnimationState();
		}
		else if (startedClimbing)
		{
			State = (InputX() != 0.0f || InputY() != 0.0f) ? CharacterState.CLIMBING : CharacterState.HOLDING;
		}
		else if (landed)
		{
			float inputX = InputX();
			bool pushing = (velocity.x > 0.0f && inputX > 0.1f) || (velocity.x < 0.0f && inputX < -0.1f);
			float speed = Mathf.Abs(velocity.x);
			if (ducking)
			{
				State = movement.isRolling ? CharacterState.ROLLING : CharacterState.DUCKING;
			}
			else if (pushing && speed > movement.walkSpeed)
			{
				State = CharacterState.RUNNING;
			}
			else if (pushing && speed > maxSpeedForIdle)
			{
				State = CharacterState.WALKING;
			}
			else if (speed > maxSpeedForIdle)
			{
				State = CharacterState.SLIDING;
			}
			else
			{
				State = CharacterState.IDLE;
			}
		}
		else if (walldetails.isWallSliding)
		{
			State = CharacterState.WALL_SLIDING;
		}
		else if (walldetails.isWallJumping && velocity.y > 0.0f)
		{
			State = CharacterState.WALL_JUMPING;
		}
		else if (velocity.y > 0.0f && jumpCount >= 2)
		{
			State = CharacterState.DOUBLE_JUMPING;
		}
		else if (velocity.y > 0.0f && jumpCount == 1)
		{
			State = CharacterState.JUMPING;
		}
		else if (velocity.y < jump.fallVelocity)
		{
			State = CharacterState.FALLING;
		}
		else
		{
			State = CharacterState.AIRBORNE;
		}
	}
	#endregion

	#region helpers
	private void EndWallJump()
	{
		if (walldetails.isWallJumping)
		{
			walldetails.isWallJumping = false;
			walldetails.isWallJumpFinished = true;
		}
	}

	/// <summary>
	/// DoAction on the Platform of a hit on kPlatformLayerMask; returns that platform or null.
	/// </summary>
	private Platform CallPlatform(RaycastHit hit, RaycastCollider ray)
	{
		GameObject hitObject = hit.collider.gameObject;
		if ((kPlatformLayerMask.value & (1 << hitObject.layer)) == 0)
		{
			return null;
		}
		Platform platform = hitObject.GetComponent<Platform>();
		if (platform != null)
		{
			platform.DoAction(ray, this);
		}
		return platform;
	}

	private float Drag(float value)
	{
		return currentDrag > 0.0f ? value / currentDrag : value;
	}

	private float InputX()
	{
		return characterInput != null ? characterInput.x : 0.0f;
	}

	private float InputY()
	{
		return characterInput != null ? characterInput.y : 0.0f;
	}

	private int PassThroughBit()
	{
		return (velocity.y > 0.0f || fallThroughTimer > 0.0f) ? 0 : LayerBit(passThroughLayer);
	}

	private static int LayerBit(int layer)
	{
		return (layer >= 0 && layer < 32) ? 1 << layer : 0;
	}

	/// <summary>
	/// Whether the character's position lies inside an enabled collider on climableLayer (x and y only).
	/// </summary>
	private bool InClimbable()
	{
		Vector3 position = myTransform.position;
		foreach (Collider c in Object.FindObjectsOfType<Collider>())
		{
			if (!c.enabled || c.gameObject.layer != climableLayer)
			{
				continue;
			}
			Bounds b = c.bounds;
			if (position.x >= b.min.x && position.x <= b.max.x && position.y >= b.min.y && position.y <= b.max.y)
			{
				return true;
			}
		}
		return false;
	}

	private static void AssignTransforms(RaycastCollider[] colliders, Transform owner)
	{
		for (int i = 0; i < colliders.Length; i++)
		{
			if (colliders[i] != null && colliders[i].transform == null)
			{
				colliders[i].transform = owner;
			}
		}
	}
	#endregion
}
