/*
 * On a trigger contact from the Player layer, sends the KSimpleSpy cached in Start to "death" and
 * calls its SetActive(false, true).
 */
using UnityEngine;

public class KHeatRodEntity : TalreLorEntity
{
	KSimpleSpy kPlayer;
	
	public KHeatRodEntity()
	{
	}
	
    public override void Start()
    {
       	kPlayer  = FindObjectOfType(typeof(KSimpleSpy)) as KSimpleSpy;
    }
	
	public override void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.layer==KLayerManager.Player)
		{
			if(kPlayer!=null)
			{
				kPlayer.ChangeState("death");
				kPlayer.SetActive(false,true);
			}
		}
	}
}
