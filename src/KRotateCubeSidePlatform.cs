/*
 * Forwards any character action on this platform to the linked KRotateCube, which kills the
 * player.
 */
using UnityEngine;

public class KRotateCubeSidePlatform : Platform 
{
	public KRotateCube kRotateCube;
	
	public override void DoAction(RaycastCollider collider, RaycastCharacterController character)
	{
		if (kRotateCube != null)
		{
			kRotateCube.OnPlayerEnter();	
		}
	}
}
