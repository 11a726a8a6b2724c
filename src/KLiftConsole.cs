/*
 * Console that forwards player enter, activate and exit to a linked lift, passing kLiftStateTo on
 * activate. KLift's own handlers do nothing, so only a lift type that overrides them reacts.
 */
using UnityEngine;

public class KLiftConsole : KConsoleItem 
{
	public KLift kLiftEntity;
	public KEnumLiftState kLiftStateTo = KEnumLiftState.K_NONE;
	
	protected KShooterInput kPlayerInput;
	
	protected override void OnConsoleEnter ()
	{
		if(kLiftEntity != null)
		{
			kLiftEntity.OnConsoleEnter();
		}
	}
	
	protected override void OnInSideConsole ()
	{
		
	}
	
	protected override void OnConsoleActivate ()
	{
		if(kLiftEntity != null)
		{
			// The target state is passed as configured, and the lift decides what to do with it.
			kLiftEntity.OnConsoleActivate(kLiftStateTo);
		}
	}
	
	protected override void OnConsoleExit ()
	{
		if(kLiftEntity != null)
		{
			kLiftEntity.OnConsoleExit();
		}
	}
}
