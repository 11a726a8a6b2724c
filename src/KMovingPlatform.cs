/*
 * Carries a standing character along only while that character has no horizontal input.
 */
using UnityEngine;

public class KMovingPlatform : Platform 
{
	public override Transform ParentOnStand (RaycastCharacterController character)
	{
		if(character != null && character.characterInput.x == 0)
			return myTransform;
		return null;
	}

}
