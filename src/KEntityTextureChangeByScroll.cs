/*
 * Timer entity whose Start zeroes both warning windows, so OnGoingToEnable and OnGoingToDisable
 * are never called.
 */
using UnityEngine;

public class KEntityTextureChangeByScroll : KEntityTimer 
{
	public Renderer kEntityRenderer;

	protected Material kEntityMaterial;
	
	public override void Start ()
	{
		base.Start ();
		kGoingToEnableTime = 0;
		kGoingToDisableTime = 0;
	}
	
	protected override void OnGoingToEnable ()
	{
		
	}
	
	protected override void OnGoingToDisable ()
	{
		
	}
}
