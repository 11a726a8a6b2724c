/*
 * Photon shot that moves by velocity times deltaTime each frame and destroys itself once its age
 * reaches kLife.
 */
using UnityEngine;

public sealed class KPhotonAmmo : KAmmunition {

	private float kLifeOfThis = 0;
	
	public override void OnCreate ()
	{
		
	}
	
	public override void OnStart ()
	{
		kLifeOfThis = 0;
	}
	
	public override void OnMove ()
	{
		kPosition += kVelocity  * Time.deltaTime;
		kLifeOfThis += Time.deltaTime;
		
		if(kLifeOfThis >= kLife){
			Destroy();
		}
	}
}
