/*
 * Stores a level state on a button built on KGUISimpleButton. Each case in SetLevelState only
 * breaks, so the state is recorded and nothing else on the button changes, and GetLevelState reads
 * it back.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUISimpleLevelButton")]
public class KGUISimpleLevelButton : KGUISimpleButton {

	protected KEnumLevelButtonState kLevelStateOfButton;
	private Transform kComingSoonTransform, kInfoTextTransform, kLockTranform;
	
	public override void Awake(){
		base.Awake();
	}

	public override void InitElements(){
		base.InitElements();
	}

	public virtual void SetLevelState(KEnumLevelButtonState state){
		kLevelStateOfButton = state;
		switch(state){
			case KEnumLevelButtonState.Active:
			{
				break;
			}
			case KEnumLevelButtonState.Locked:
			{
				break;
			}
			case KEnumLevelButtonState.ComingSoon:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Returns the enum's default value until SetLevelState is first called.
	/// </summary>
	public virtual KEnumLevelButtonState GetLevelState(){
		return kLevelStateOfButton;
	}

}
