/*
 * Subscribes to a character controller's animation event in Start and logs each new state
 * alongside the previous state.
 */
using UnityEngine;

public class AnimationLogger: MonoBehaviour
{
		public RaycastCharacterController controller;

		void Start ()
		{
				// Falls back to the controller on the same GameObject when none is assigned in the
				// Inspector.
				if (controller == null) {
						controller = GetComponent<RaycastCharacterController>();
				}
				controller.CharacterAnimationEvent += CharacterAnimationEvent;
		}

		public void CharacterAnimationEvent (CharacterState state, CharacterState previousState)
		{
				Debug.Log (state + "(" + previousState + ")");
		}
}
