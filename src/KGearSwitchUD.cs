/*
 * Forwards EnableEntity to every KEntityTranslate found on itself or its children at Awake,
 * passing the same state to each one's OnEntityEnable.
 */
using UnityEngine;

public class KGearSwitchUD : KEntity
{
	KEntityTranslate[] kEntityTranslate;
	
	public KGearSwitchUD()
	{
	}
	
	public override void Awake()
	{
		base.Awake();
		
		kEntityTranslate = GetComponentsInChildren<KEntityTranslate>();
	}
	
	public override void EnableEntity(bool state)
	{
		for(int i = 0;i < kEntityTranslate.Length;++i)
		{
			if(kEntityTranslate[i]!=null)
			{
				kEntityTranslate[i].OnEntityEnable(state);
			}
		}
	}
}
