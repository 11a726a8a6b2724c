/*
 * Restricts dragging to the KBotCat facing the box's drag direction and mirrors the drag into
 * KShooterInput's pushpull and pushdirection. Start looks up the player and its components before
 * calling base.Start. Clearing pushpull from elsewhere ends the drag on the next OnDrag.
 */
using UnityEngine;

public class KDraggableBox : KBaseDraggable {

	private KShooterInput kInput;
	private KBotCatAnimationEvent kBotcatAnimator;
	
	public override void Start ()
	{
		kPlayerOfTheDragObject = FindObjectOfType(typeof(KBotCat)) as KBotCat;
		kInput = kPlayerOfTheDragObject.GetComponent<KShooterInput>();
		kBotcatAnimator = kPlayerOfTheDragObject.GetComponentInChildren<KBotCatAnimationEvent>();

		base.Start();
	}

	public override void OnUserInputEvent ()
	{
		// the drag object can't lock with the player if the player is on the opposite side of the box.
		if(kBotcatAnimator != null)
		{
			float direction = kBotcatAnimator.GetDirection();
			// kDragDirection.x is 1 or -1 after trigger entry; if the facing differs, the press is
			// ignored.
			if(direction == kDragDirection.x)
			{
				base.OnUserInputEvent();
			}
		}

	}

	public override void OnDragStart ()
	{
		base.OnDragStart ();
		if(kInput != null)
		{
			kInput.pushpull 		= true;
			kInput.pushdirection	= (int)kDragDirection.x;
		}
	}

	public override void OnDrag ()
	{
		// With no KShooterInput found, OnDrag does nothing and the box never moves.
		if(kInput != null)
		{
			if(kInput.pushpull)
			{
				base.OnDrag();
			}
			else
			{
				OnDragEnd();
			}
		}
	}

	public override void OnDragEnd ()
	{
		base.OnDragEnd();
		if(kInput != null)
		{
			kInput.pushpull			= false;
			kInput.pushdirection	= 0;
		}
	}
}
