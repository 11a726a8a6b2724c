/*
 * Makes every gun in kListOfGunEntity shoot once, in array order, whenever OnStop runs.
 */
using UnityEngine;

public class KGunRotateAddtive : KRotateAddtive 
{
	public KBaseGun[] kListOfGunEntity;
	
	protected override void OnStart()
	{
		
	}
	
	protected override void OnStop()
	{
		for (int i = 0; i < kListOfGunEntity.Length; ++i)	
		{
			kListOfGunEntity[i].Shoot();
		}
	}
}
