/*
 * Adds a locked flag to KGUISimpleButton, read and written through IsLocked and SetLocked. Init,
 * InitElements and SetState only call the base class, so the flag itself changes no state or
 * visual here.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUISimpleLevelButton")]
public class KGUISimpleLockButton : KGUISimpleButton
{
		/// <summary>
		/// Serialized so the lock can be set in the inspector; it starts false.
		/// </summary>
		[SerializeField]
		protected bool kIsLocked = false;
		protected KEnumLockButtonState kStateOfButton;
	
		public virtual bool IsLocked ()
		{
				return this.kIsLocked;
		}

		public virtual void SetLocked (bool state)
		{
				this.kIsLocked = state;
		}
	
		public override void Init ()
		{
				base.Init ();
		}
	
		public override void InitElements ()
		{
				base.InitElements ();
		}
	
		protected override void SetState (KGUIState state)
		{
				base.SetState (state);
		}
	
}
