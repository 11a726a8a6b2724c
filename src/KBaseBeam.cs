using UnityEngine;
/// <summary>
/// The abstract class for the all the beam type of gun. A beam can be of various types, sin and cos beam or sweeping beam
/// which moves from left to right. This class provides the basic functionality that can be extended to make your own beam.
/// </summary>
public abstract class KBaseBeam : TalreLorEntity
{
	/// <summary>
	/// The damage that can be given by this beam per beam hit time.
	/// </summary>
	public float kDamage = 1f;

	/// <summary>
	/// The pause time between the start and end of a single beam sequence.
	/// </summary>
	public float kPauseTime = 1f;

	/// <summary>
	/// The duration of a beam release sequence. This value tells the time after which the beam will stop automatically.
	/// </summary>
	public float kDuration = 1f;

	/// <summary>
	/// The start time of the first beam sequence once the beam is activated which tells
	/// after how much time the first beam sequence should be started.
	/// </summary>
	public float kStartTime = 0f;

	/// <summary>
	/// The start time in seconds between consective beam hits. This dictates how often
	/// the beam hit can happen.
	/// </summary>
	public float kBeamHitTime = 1f;

	/// <summary>
	/// The beam start audio clip.
	/// </summary>
	public AudioClip kBeamStartAudioClip;

	/// <summary>
	/// The beam update audio clip. Here update means each time a beam sequence starts.
	/// </summary>
	public AudioClip kBeamUpdateAudioClip;

	protected float kBeamTimer;

	protected bool kIsBeamStarted;

	protected bool kIsBeamUpdated;

	protected bool kIsTargetInside;

	protected TalreLorEntity kTarget;

	protected AudioSource kBeamStartAudioSource;

	private float kLastBeamHitTime;

	protected KBaseBeam()
	{
	}

	/// <summary>
	/// Called when a beam sequence starts.
	/// </summary>
	protected abstract void OnBeamStart();

	/// <summary>
	/// Called when a beam sequence is going on. When a beam sequence starts it calls
	/// the OnBeamStart onThis method and this method is called repeatedlt for the time
	/// defined in kDuration.
	/// </summary>
	protected abstract void OnBeamUpdate(float time);

	/// <summary>
	/// Called when the beam end. When the beam routine is called for duration kDuratiion
	/// then this method is invoked. It will repeated a beam sequence after kPauseTime is ended.
	/// </summary>
	protected abstract void OnBeamEnd();

	/// <summary>
	/// Called when the target is hit by the beam projectile. This method will not be called unless the target enter the trigger of this beam.
	/// </summary>
	protected abstract void OnHitTarget(TalreLorEntity target);

	/// <summary>
	/// Checks if beam can hit the target after the kBeamHitTime.
	/// </summary>
	public virtual bool IsBeamHitTime()
	{
		// A successful check records the time, so the call itself uses up the hit window. For
		// example, with kBeamHitTime 1 and the last hit at 3.2, the next is allowed after 4.2.
		if (Time.time > this.kLastBeamHitTime + this.kBeamHitTime)
		{
			this.kLastBeamHitTime = Time.time;
			return true;
		}
		return false;
	}

	public override void OnTriggerEnter(Collider collider)
	{
		// Only colliders on layer 9 count as the target.
		if (collider.gameObject.layer == KLayerManager.Player)
		{
			this.kIsTargetInside = true;
		}
	}

	public override void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject.layer == KLayerManager.Player)
		{
			this.kIsTargetInside = false;
		}
	}

	public override void Start()
	{
		this.kIsTargetInside = false;
		this.kIsBeamStarted = false;
		this.kIsBeamUpdated = false;
		// A negative timer is a countdown; for example, kStartTime 2 starts the first sequence
		// after 2 s.
		this.kBeamTimer = -this.kStartTime;
		// KLevelAudioManager.kInstance must exist before this Start runs.
		this.kBeamStartAudioSource = KLevelAudioManager.kInstance.GetAudioSource(this.kBeamStartAudioClip);
	}

	public override void Update()
	{
		// Hits are only dealt while a sequence is active, at most once per kBeamHitTime.
		if (this.kIsTargetInside && this.kIsBeamStarted && this.IsBeamHitTime())
		{
			this.OnHitTarget(this.kTarget);
		}
		// A negative kDuration means a continuous beam: it is always started, updated with a fixed
		// 0.45, and the timer never advances.
		if (this.kDuration < 0f)
		{
			this.kBeamTimer = this.kDuration;
			this.kIsBeamStarted = true;
			this.OnBeamUpdate(0.45f);
			return;
		}
		this.kBeamTimer += Time.deltaTime;
		// The start frame makes no update call; updates follow while 0 < timer <= kDuration.
		if (this.kBeamTimer >= 0f && !this.kIsBeamStarted)
		{
			this.OnBeamStart();
			this.kIsBeamUpdated = false;
			this.kIsBeamStarted = true;
			return;
		}
		if (this.kBeamTimer > 0f && this.kBeamTimer <= this.kDuration)
		{
			this.OnBeamUpdate(this.kBeamTimer);
			return;
		}
		if (this.kBeamTimer > this.kDuration)
		{
			// Restarting at -kPauseTime gives the gap before the next sequence. For example,
			// duration 1 and pause 1 give 1 s on and 1 s off.
			this.kBeamTimer = -this.kPauseTime;
			this.OnBeamEnd();
			this.kIsBeamUpdated = false;
			this.kIsBeamStarted = false;
		}
	}
}
