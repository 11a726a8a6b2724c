/*
 * Keeps a chosen MonoBehaviour disabled from Awake until the first trigger contact from the Player
 * layer, then enables it; nothing here disables it again.
 */
using UnityEngine;

public class KEntityBehaviourTrigger : TalreLorEntity
{
	public MonoBehaviour kBehaviourToTrigger;
	
	public KEntityBehaviourTrigger()
	{
	}
	
	public override void Awake()
	{
		base.Awake();
		
		if(kBehaviourToTrigger)
		{
			kBehaviourToTrigger.enabled = false;
		}
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.layer==KLayerManager.Player)
		{
			if(kBehaviourToTrigger)
			{
				if(kBehaviourToTrigger.enabled == false)
				{
					kBehaviourToTrigger.enabled = true;
				}
			}
		}
	}
	
	public virtual void EnableEntity(bool state)
	{
 
	}
}
