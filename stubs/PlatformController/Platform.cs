// A small working replacement for the outside raycast platform character controller package, written from its
// callers in src/, not the package's code.
using UnityEngine;

/// <summary>
/// Something a character's rays can hit that reacts to it. The platform moves by velocity each Update; subclasses
/// hook DoStart and DoUpdate and answer the controller through DoAction, ParentOnStand and GetAnimationState.
/// </summary>
public class Platform : MonoBehaviour
{
	/// <summary>
	/// World units per second the platform moves each Update while enabled.
	/// </summary>
	public Vector3 velocity;

	/// <summary>
	/// While the character stands on this platform its input does not move it sideways.
	/// </summary>
	public bool overrideX;

	/// <summary>
	/// While the character stands on this platform its State comes from GetAnimationState.
	/// </summary>
	public bool overrideAnimation;

	protected Transform myTransform;

	private void Awake()
	{
		myTransform = transform;
	}

	private void Start()
	{
		if (myTransform == null)
		{
			myTransform = transform;
		}
		DoStart();
	}

	/// <summary>
	/// Moves first, so DoUpdate sees (and can clamp) this frame's position.
	/// </summary>
	private void Update()
	{
		if (velocity != Vector3.zero)
		{
			myTransform.Translate(velocity * Time.deltaTime, Space.World);
		}
		DoUpdate();
	}

	protected virtual void DoStart()
	{
	}

	protected virtual void DoUpdate()
	{
	}

	/// <summary>
	/// Called for each of the character's rays that touches this platform, every frame it touches.
	/// </summary>
	public virtual void DoAction(RaycastCollider collider, RaycastCharacterController character)
	{
	}

	/// <summary>
	/// The transform a character standing on the platform becomes a child of, or null to stay unparented.
	/// </summary>
	public virtual Transform ParentOnStand(RaycastCharacterController character)
	{
		return null;
	}

	/// <summary>
	/// The character's State while it stands here and overrideAnimation is set.
	/// </summary>
	public virtual CharacterState GetAnimationState()
	{
		return CharacterState.IDLE;
	}
}
