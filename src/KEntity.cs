/*
 * Base for hazards: Start caches the scene's KSimpleSpy, a trigger contact from the Player layer
 * switches it to "death", and EnableEntity is an empty hook for subclasses.
 */
using UnityEngine;

public class KEntity : TalreLorEntity
{
	protected KSimpleSpy kPlayer;
	
	public override void Awake()
	{
		base.Awake();
		
	}
	
	public override void Start()
	{
		base.Start();
		
		kPlayer  = FindObjectOfType(typeof(KSimpleSpy)) as KSimpleSpy;
	}
	
	public override void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.layer==KLayerManager.Player)
		{
			if(kPlayer!=null)
			{
				kPlayer.ChangeState("death");
			}
		}
	}
	
	public virtual void EnableEntity(bool state)
	{
	}
}
