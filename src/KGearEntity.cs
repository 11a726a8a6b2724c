/*
 * Gear hazard that, in Start, copies its speed and signed Z rotation direction onto the first
 * KRotateGameObject found on itself or its children; EnableEntity does nothing.
 */
using UnityEngine;

public class KGearEntity : KEntity
{
	public float kSpeedOfRotation = 1.0f;
	KRotateGameObject kRotateObject = null;
	
	public float kDirectionOfRotation = 1;
	
	public KGearEntity()
	{
	}
	
	public override void Start()
	{
		base.Start();
		
		kRotateObject = GetComponentInChildren<KRotateGameObject>();
		
		if(kRotateObject!=null)
		{
			kRotateObject.kSpeed = kSpeedOfRotation;
			kRotateObject.kDirectionOfRotation = new Vector3(0,0,kDirectionOfRotation);
		}
	}
	
	public override void EnableEntity(bool state)
	{

	}
}
