/*
 * Checks whether a collider entering or leaving its trigger is on the player's layer, but both
 * handlers have empty bodies when it is.
 */
using UnityEngine;

public class KBlueLaserBeamGroup : TalreLorEntity {

	public override void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.layer == KLayerManager.Player)
		{

		}
	}

	public override void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject.layer == KLayerManager.Player)
		{

		}
	}
}
