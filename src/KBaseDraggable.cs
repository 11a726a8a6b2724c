/*
 * Lets the player latch onto an object and drag it along x. The component stays disabled until the
 * player's layer enters its trigger, which records which side the player is on. While the player
 * is in range, the A key or the on-screen select button toggles the latch. While latched, each
 * Update places the object one kWidthOfTheDragObject from the player. kPlayerOfTheDragObject must
 * be set by a subclass before the player reaches the trigger.
 */
using UnityEngine;

public class KBaseDraggable : TalreLorEntity {

	public float kDragForce;
	public float kWidthOfTheDragObject = 1.0f;
	protected Vector3 kDragDirection;

	public Vector3 kVelocityOfTheObejct{get;set;}
	public Vector3 kVelocityOfThePlayer{get;set;}

	protected TalreLorEntity kPlayerOfTheDragObject;

	protected KGUISimpleButton 		kSelectButton;

	protected bool kPlayerIsInDraggableArea;
	protected bool kIsPlayerLockedWithObject;

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		// Stored through its base button type; with no KSelectButton in the scene, only the
		// keyboard works.
		kSelectButton = FindObjectOfType(typeof(KSelectButton)) as KSelectButton;

		enabled = false;
	}

	public override void Update ()
	{
		if(kPlayerIsInDraggableArea)
		{
			if(Input.GetKeyDown(KeyCode.A) || (kSelectButton != null && kSelectButton.IsDown()))
			{
				OnUserInputEvent();
			}
		}

		if(kIsPlayerLockedWithObject)
		{
			OnDrag();
		}
	}

	public virtual void OnUserInputEvent()
	{
		// Toggling means the same input both starts and ends a drag.
		kIsPlayerLockedWithObject = !kIsPlayerLockedWithObject;

		if(kIsPlayerLockedWithObject)
		{
			OnDragStart();
		}
		else
		{
			OnDragEnd();
		}
	}
	
	public virtual void OnDragStart()
	{
		kIsPlayerLockedWithObject = true;

		Vector3 position 		 	= kPlayerOfTheDragObject.kPosition;
		// Puts the player on the side opposite the drag direction; e.g. object at x 5, direction
		// right, width 1 puts the player at x 4.
		position.x 				 	= kPosition.x - kDragDirection.x * kWidthOfTheDragObject;
		kPlayerOfTheDragObject.kPosition = position;
	}

	public virtual void OnDrag()
	{
		float			 distance = kPosition.x - kPlayerOfTheDragObject.kPosition.x;

		if(distance >= kWidthOfTheDragObject)
			distance = kWidthOfTheDragObject;
		if(distance <= -kWidthOfTheDragObject)
			distance = -kWidthOfTheDragObject;

		Vector3 position 		 	= kPosition;
		// The object follows the player rigidly; e.g. player at x 4.5, direction right, width 1
		// gives object x 5.5.
		position.x				 	= kPlayerOfTheDragObject.kPosition.x + kDragDirection.x * kWidthOfTheDragObject;
		kPosition				 	= position;
	}

	public virtual void OnDragEnd()
	{
		kIsPlayerLockedWithObject 	= false;
		// Clearing both flags and disabling stops Update until the next trigger entry.
		kPlayerIsInDraggableArea 	= false;
		enabled 					= false;
		kDragDirection 				= Vector3.zero;
	}

	public override void OnTriggerEnter (Collider collider)
	{
		if(collider.gameObject.layer == KLayerManager.Player)
		{
			kPlayerIsInDraggableArea= true;
			enabled 				= true;
			// Sign of object x minus player x: a player on the left gives +1 and a rightward drag;
			// equal x also gives +1, because Mathf.Sign(0) is 1.
			int sign = (int)Mathf.Sign(kPosition.x - kPlayerOfTheDragObject.kPosition.x);
			kDragDirection			= (sign == 1) ? Vector3.right : Vector3.left;
		}
	}
	
	public override void OnTriggerExit (Collider collider)
	{
		// Only an unlatched interaction ends here; a latched drag continues outside the area.
		if(kIsPlayerLockedWithObject == false)
		{
			OnDragEnd();
		}
	}
}
