/*
 * Gun that tries to fire on every Update, spawning a pooled KBulletEntity at kGunPointA with the
 * gun's damage, ammo speed and barrel angle whenever base.Shoot returns true. Audio plays only if
 * the SoundOn setting is true, an AudioSource was found and the gun is flagged audible. That flag
 * starts from kIsPlayAudioOnStart and then follows the renderer becoming visible or invisible. The
 * animator stays frozen until OnGoingToEjectBullet restarts its clip.
 */
using UnityEngine;

public class KGunEntity : KBaseGun
{
	public bool kIsPlayAudioOnStart = false;
	
	KPoolGameEntityKeyPair kIDs;
	AudioSource kAudio;
	bool kCanPlayAudio;
	
	Animator kAnimator;
	float kAnimationSpeed = 1.0f;
	
	bool kIsSoundOn = true;
	
	public KGunEntity()
	{
	}
	
	public override void Awake()
	{
		base.Awake();
		
		kIDs = KPooledGameEntity.FindIDs(kAmmunition);
		
		kAudio = GetComponent<AudioSource>();
		if(kAudio == null)
		{
			kAudio = GetComponentInChildren<AudioSource>();
		}
		
		kAnimator = GetComponentInChildren<Animator>();
		if(kAnimator != null)
		{
			kAnimator.speed = 0;
			
			// The speed fits one clip play into kRateOfFire minus kGoingToEjectAt: 1.0 and 0.2
			// give 1.25, so a one-second clip then lasts 0.8 seconds.
			kAnimationSpeed = 1.0f/(kRateOfFire-kGoingToEjectAt);
		}
	}
	
	public override void Start()
	{
		base.Start();
		
		kCanPlayAudio = kIsPlayAudioOnStart;
		
		kIsSoundOn = KApplication.kInstance.GetEnvironment().GetBool("SoundOn");
	}

	public override void Update()
	{
		base.Update();
		
		Shoot();
	}

	public override bool Shoot()
	{
		if(base.Shoot())
		{
			KBulletEntity bullet = KPooledGameEntity.Instantiate(kIDs.kGroupID, kIDs.kEntityID, kGunPointA.position, Quaternion.identity) as KBulletEntity;
			if(bullet != null)
			{
				bullet.kDamage = kDamage;
				bullet.SetSpeed(kSpeedOfTheAmmo);
				
				bullet.kRotationInAngles = new Vector3(0,0,kAngleOfBarrel);
				
				if(kIsSoundOn && kAudio != null && kCanPlayAudio)
				{
					kAudio.Play();
				}
			}
			
			return true;
		}
		
		return false;
	}
	
	public override void OnDisable()
	{
		base.OnDisable();
	}
	
	public override void OnGoingToEjectBullet()
	{
		if(kAnimator != null && enabled)
		{
			kAnimator.speed = kAnimationSpeed;
			kAnimator.Play("BulletEject", -1, 0.0f);
		}
	}
	
	public override void OnBecameVisible()
	{
		kCanPlayAudio = true;
	}
	
	public override void OnBecameInvisible()
	{
		kCanPlayAudio = false;
	}
}
