/*
 * Base class for pooled projectiles. Unity's Awake, Start and Update run the base entity's own
 * hook first, then call the virtual OnCreate, OnStart and OnMove, which subclasses override to
 * move and expire the shot. Each base version of these hooks records a matching state that
 * GetState returns. Velocity is kept on the XY plane.
 */
using UnityEngine;

public abstract class KAmmunition : KPooledGameEntity {
	
	///////////////////////////////////////////////////////////////////////////
	//inspector settings, may used by other scripts
	
	public KAmmunitionLayer kLayer;
	
	public LayerMask kAmmoCollideLayers;

	public float kDamage = 1.0f;
	
	public float kDamageRadius = 1.0f;
	
	/// <summary>
	/// KLaserAmmo reads this: at zero or below, a hit spawns the impact effect and destroys the
	/// shot; above zero, the hit only increments kReflectionCount.
	/// </summary>
	public int kAmmoReflectionFactor = -1;
	
	protected Transform kAmmoInternal;
	
	protected int kReflectionCount;
	
	protected KAmmunition()
	{
	}
	
	private Vector3 kPrivateVelocity = Vector3.zero;
	
	public Vector3 kVelocity
	{
		get
		{
			return kPrivateVelocity;
		}
		protected set
		{
			kPrivateVelocity = value;
			// Z is forced to zero, so a speed of (3,4,5) is stored as (3,4,0).
			kPrivateVelocity.z = 0;	
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	//some unity3d game events
	
	private void Awake()
	{
		base.Awake ();
		OnCreate ();//part1
		// Null if no child has this name; SetInternalAngle checks for that before rotating.
		kAmmoInternal = kTransform.FindChild ("_ammo");
	}
	
	private void Start()
	{
		base.Start();
		OnStart ();//part2
	}
	
	private void Update()
	{
		base.Update();
		OnMove ();//part3
	}
	
	///////////////////////////////////////////////////////////////////
	//virtual unity3d game events~!
	
	private KAmmunitionState kAmmoState = KAmmunitionState.K_NONE;
	
	public void SetLayer(KAmmunitionLayer layer)
	{
		gameObject.layer = (int)layer;
	}
	
	public KAmmunitionLayer GetLayer()
	{
		return kLayer;
	}
	/// <summary>
	/// Raises the create event.
	/// </summary>
	public virtual void OnCreate()
	{
		kAmmoState = KAmmunitionState.K_CREATE;
	}
	/// <summary>
	/// Raises the start event.
	/// </summary>
	public virtual void OnStart()
	{
		kAmmoState = KAmmunitionState.K_START;
		// Overrides that skip base.OnStart leave both the state and this count as they were.
		kReflectionCount = 0;
	}

	public virtual void OnMove()
	{
		kAmmoState = KAmmunitionState.K_MOVE;
	}
	
	/// <summary>
	/// With the infinite default, subclasses that compare elapsed time against kLife never expire
	/// the shot.
	/// </summary>
	public float kLife = float.PositiveInfinity;
	
	public override void Destroy ()
	{
		base.Destroy ();
		kAmmoState = KAmmunitionState.K_DESTORY;
	}
	
	public virtual void SetSpeed(Vector3 speed)
	{
		kVelocity = speed;
	}
	
	public void SetInternalAngle(Vector3 angle)
	{
		if(null != kAmmoInternal){
			kAmmoInternal.localEulerAngles = angle;
		}
	}
	
	public KAmmunitionState GetState()
	{
		return kAmmoState;
	}
	
	public virtual void OnCollide()
	{
	}
	
	public virtual void OnExplode()
	{
	}
}
