/*
 * KEntity hazard whose EnableEntity is empty, so enabling or disabling it changes nothing.
 */
using UnityEngine;

public class KHandleArmGear : KEntity
{
	public KHandleArmGear()
	{
	}
	
	public override void EnableEntity(bool state)
	{
	}
}
