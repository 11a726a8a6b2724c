/*
 * When the path reaches its end, passes the world position of the last point in
 * kTranslateObjectList to the KPistonEntity found on this object or a parent.
 */
using UnityEngine;

public class KPistonAdvancedTranslate : KAdvancedTranslateGameObject
{
	protected KPistonEntity kPistonEntity = null;
	
	public KPistonAdvancedTranslate()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		kPistonEntity = GetComponentInParent<KPistonEntity>();
	}
	
	public override void OnReachEnd()
	{
		if(kPistonEntity!=null)
		{
			kPistonEntity.OnReachEnd(kTranslateObjectList[kTranslateObjectList.Length-1].kTransform.position);
		}
	}
}
