/*
 * Kills the player on contact. Awake configures each side property from the matching entry in
 * kSidesOfTheCube. Both OnPlayerEnter, called by side platforms, and a trigger hit from the player
 * raycast layer put the KSimpleSpy found in Start into the death state and deactivate it.
 */
using UnityEngine;

public class KRotateCube : TalreLorEntity
{
	public enum CubeSide
	{
		K_NONE,
		K_GREEN,
		K_RED,
		K_TOTAL
	}
	
	public CubeSide[] 					kSidesOfTheCube;
	
	public KRotateCubeSideProperty[] 	kPropertyOfTheCubeSide;
	
	private KSimpleSpy kPlayer;
	
	public override void Awake ()
	{
		base.Awake();
		
		// kSidesOfTheCube needs at least as many entries as kPropertyOfTheCubeSide.
		for (int counter = 0; counter < kPropertyOfTheCubeSide.Length; counter++)
		{
			kPropertyOfTheCubeSide[counter].Set(kSidesOfTheCube[counter]);
		}
	}
	
	public override void Start ()
	{
		base.Start();
		kPlayer = FindObjectOfType(typeof(KSimpleSpy)) as KSimpleSpy;	
	}
	
	public void OnPlayerEnter()
	{
		kPlayer.ChangeState("death");	
		kPlayer.SetActive(false);
	}
	
	public override void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.layer == KLayer.K_RAYCAST_PLAYER && kPlayer)
		{
			kPlayer.ChangeState("death");	
			kPlayer.SetActive(false);
		}
	}
}
