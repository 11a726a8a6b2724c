/*
 * Base for pooled items. It resolves the score popup's pool keys and gets its hit and pick sounds
 * from the level audio manager. It routes trigger contacts to hooks: colliders tagged "Ammo" go to
 * OnItemGetHit and colliders tagged "Player" go to OnItemPick. Destroy always calls OnItemDestory
 * before the pooled entity is released. Subclasses override the hooks.
 */
using UnityEngine;

public abstract class KBaseItem : KPooledGameEntity 
{
	public KNumberPopup kScorePopUp;
	protected KPoolGameEntityKeyPair kScorePopUpIDs;
	
	public int kScoreOfTheItem = 100;
	public Color kScorePopUpColor = Color.white;
	
	public AudioClip kItemGetHitAudioClip;
	public AudioClip kItemPickAudioClip;
	protected AudioSource kItemGetHitAudioSource;
	protected AudioSource kItemPickAudioSource;
	
	protected bool kIsPlayerInsideItem = false;
	
	public override void Awake()
	{
		base.Awake();
		
		// Keys are resolved only when a popup prefab is assigned.
		if(kScorePopUp != null)
		{
			kScorePopUpIDs = KPooledGameEntity.FindIDs(kScorePopUp);
		}
	}
	
	public override void Start ()
	{
		base.Start();

		// Requires KLevelAudioManager.kInstance to exist by the time Start runs.
		kItemGetHitAudioSource = KLevelAudioManager.kInstance.GetAudioSource(kItemGetHitAudioClip);
		kItemPickAudioSource = KLevelAudioManager.kInstance.GetAudioSource(kItemPickAudioClip);
	}

	public override void OnTriggerEnter(Collider collider)
	{
		// "Ammo" is tested first, so a collider tagged both ways could only count as a hit;
		// untagged colliders are ignored.
		if(collider.CompareTag("Ammo"))
		{
			OnItemGetHit();
		}
		else if(collider.CompareTag("Player"))
		{
			OnItemPick();
		}
	}
	
	public override void Destroy()
	{
		OnItemDestory();
		base.Destroy();
	}
	
	protected virtual void OnItemGetHit()
	{
		// Spawns the score popup at the item's position and shows the score in the configured
		// colour, 100 in white by default.
		KNumberPopup popUp = Instantiate(kScorePopUpIDs.kGroupID, kScorePopUpIDs.kEntityID, kPosition, Quaternion.identity) as KNumberPopup;
		if(popUp != null)
		{
			popUp.Show(kScoreOfTheItem, kScorePopUpColor);
		}
	}
	
	protected virtual void OnItemPick()
	{
		
	}
	
	protected virtual void OnItemSpawn()
	{
		
	}
	
	protected virtual void OnItemDestory()
	{
		
	}
}
