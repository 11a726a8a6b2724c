using UnityEngine;
/// <summary>
/// This class inherits from RaycastCharacterInput and implements players character movement controls.
/// So when the player uses the 'arrow' keys and 'space bar' this is where we store that info, and it
/// get passes to the controller.
/// </summary>
public class KBotCharacterInput : RaycastCharacterInput
{
	public KBotCharacterInput()
	{
	}

	public void MoveX(float direction)
	{
		// The direction is halved, so ±1 becomes ±0.5, which the controller caps at walk speed.
		this.x = direction * 0.5f;
	}

	public void Jump(bool state)
	{
		this.jumpButtonDown = state;
	}
}
