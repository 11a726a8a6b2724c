/*
 * Runs a shooting bot's attack. The shoot animation serves as an aiming pose, with its time
 * scrubbed to match the angle to the target. OnLoop alternates between an aiming phase that arms a
 * shot and a firing phase that calls the gun's Shoot until it succeeds. A bot coming from SLEEP
 * first plays kSleepToActiveAnimation with the loop disabled until OnAnimationFinished re-enables
 * it. Evasion is checked before shooting each frame, and after kMinimumStateTime the state may
 * hand over to chasing.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class KShootBotAttackState : KAttackBotState
{
	public KBaseGun kGunOfTheBot;

	public Transform kGunHolder;

	public float kMinShootAngle;

	public float kMaxShootAngle;

	public float kMidShootAngle;

	public string kSleepToActiveAnimation;

	public float kShootTime;

	public float kShootWaitTime;

	public KEnumWhenToChase kWhenToChase;

	public KEnumWhenToEvade kWhenToEvade;

	private AnimationState kShootAnimationState;

	private float kShootAnimationLength;

	private float kMidShootAnimationLength;

	private bool kCanShoot;

	private float kShootWaitTimer;

	private float kShootAnimationStateTime;

	private float kSleepToActiveAnimationTime;

	public KShootBotAttackState()
	{
		this.kSleepToActiveAnimation = "-1";
		this.kShootTime = 1f;
		this.kShootWaitTime = 1f;
		this.kWhenToChase = KEnumWhenToChase.K_NO;
		this.kWhenToEvade = KEnumWhenToEvade.K_NO;
	}

	private float CalculateShootStateTime()
	{
		float shootTime = 0f;
		float turnAngle = this.CalculateTurnAngle();
		if (turnAngle >= 0f)
		{
			// Angles map piecewise onto the animation: kMinShootAngle..0 covers
			// 0..kMidShootAnimationLength, and 0..kMaxShootAngle covers
			// kMidShootAnimationLength..full length, with InverseLerp clamping angles outside.
			// Example: min -90, max 90, a length of 2 and a mid length of 1 put 45 degrees at 1.5.
			shootTime = Mathf.Lerp(this.kMidShootAnimationLength, this.kShootAnimationLength, Mathf.InverseLerp(0f, this.kMaxShootAngle, turnAngle));
		}
		else
		{
			shootTime = Mathf.Lerp(0f, this.kMidShootAnimationLength, Mathf.InverseLerp(this.kMinShootAngle, 0f, turnAngle));
		}
		return shootTime;
	}

	private float CalculateTurnAngle()
	{
		if (this.kThisBot.kTarget == null)
		{
			return 0f;
		}
		// Multiplying x by KForward.x measures the angle in the bot's facing frame, so a target 3
		// ahead and 3 above gives 45 whichever way the bot faces. Rounding keeps one decimal, and
		// without a target the angle is 0.
		float angle = Mathf.Atan2((this.kThisBot.kTarget.kPosition - this.kThisBot.kPosition).y, (this.kThisBot.kTarget.kPosition - this.kThisBot.kPosition).x * this.kThisBot.KForward.x) * Mathf.Rad2Deg;
		angle = Mathf.Round(angle * 10f) / 10f;
		return angle;
	}

	public override void OnCreate(TalreLorEntity entity)
	{
		base.OnCreate(entity);
		this.kShootAnimationState = this.kThisBot.GetAnimationState(this.kAnimationName);
		this.kShootAnimationLength = this.kThisBot.GetLengthOfTheAnimation(this.kAnimationName);
		if (this.kThisBot != null)
		{
			this.kThisBot.kVelocity = new Vector3(-1f, 0f, 0f);
		}
		// kMidShootAnimationLength places kMidShootAngle within min..max on the clip; angles of
		// -90, 90 and 0 on a 2 second clip give 1.
		this.kMidShootAnimationLength = Mathf.Lerp(0f, this.kShootAnimationLength, Mathf.InverseLerp(this.kMinShootAngle, this.kMaxShootAngle, this.kMidShootAngle));
	}

	private void OnAnimationFinished()
	{
		this.kThisBot.CrossFade(this.kAnimationName, 0f);
		this.kEnabled = true;
	}

	public override void OnEnd(TalreLorEntity entity)
	{
	}

	public override void OnLoop(TalreLorEntity entity)
	{
		float timeVelocity = 0f;
		if (this.kEnabled)
		{
			this.kStateTimer += Time.deltaTime;
			this.kShootWaitTimer += Time.deltaTime;
			if (this.WhenToEvade(this.kWhenToEvade))
			{
				return;
			}
			if (this.kGunOfTheBot != null)
			{
				// Aiming phase: the barrel and depth follow facing. A shot arms only when the gun
				// sees the target, the target is within kAttackRange but outside kNonAttackRange,
				// and kShootWaitTime has passed since the last shot.
				if (!this.kCanShoot)
				{
					this.kShootAnimationStateTime = this.CalculateShootStateTime();
					this.kGunOfTheBot.kDirectionOfTheBarrel = ((this.kThisBot.KForward.x == 1f) ? KEnumBaseGunBarrelDirection.K_RIGHT : KEnumBaseGunBarrelDirection.K_LEFT);
					this.kGunOfTheBot.SetDepthAsPerDirection(this.kThisBot.KForward.x, 0.1f);
					this.kThisBot.TurnIt();
					if (this.kGunOfTheBot.CanSeeTheTarget(this.kThisBot.kTarget) && this.kThisBot.IsTargetInRange(this.kThisBot.kAttackProperty.kAttackRange) && !this.kThisBot.IsTargetInRange(this.kThisBot.kAttackProperty.kNonAttackRange) && this.kShootWaitTimer >= this.kShootWaitTime)
					{
						this.kCanShoot = true;
						this.kShootWaitTimer = 0f;
					}
				}
				else if (this.kCanShoot && this.kGunOfTheBot.Shoot() && this.kShootWaitTimer >= this.kShootTime)
				{
					// Reached once Shoot returns true with at least kShootTime elapsed. Shoot is
					// evaluated before the timer test, so it is called on each frame of the firing
					// phase, and the pose time is not recomputed meanwhile.
					this.kCanShoot = false;
					this.kShootWaitTimer = 0f;
				}
			}
			// The pose time follows kShootAnimationStateTime with zero smooth time and a velocity
			// reset on each call.
			this.kShootAnimationState.time = Mathf.SmoothDamp(this.kShootAnimationState.time, this.kShootAnimationStateTime, ref timeVelocity, 0f);
			if (this.kStateTimer > this.kMinimumStateTime)
			{
				// When chasing is limited to the patrol range, the chase check runs only inside
				// the bound or when the bot can move in it. Otherwise it waits until no shot is
				// armed.
				if (this.kThisBot.kChaseProperty.kChaseOnlyInPatrolRange)
				{
					if (this.kPatrolState.IsInPatrolBound() || this.kPatrolState.CanMoveInPatrolBound())
					{
						if (this.WhenToChase(this.kWhenToChase))
						{
							return;
						}
					}
				}
				else if (!this.kCanShoot && this.WhenToChase(this.kWhenToChase))
				{
					return;
				}
			}
		}
	}

	public override void OnStart(TalreLorEntity entity)
	{
		base.OnStart(entity);
		// The state returned by GetState(true) is treated as the one before this. Waking from
		// SLEEP disables OnLoop for the wake animation's length, after which OnAnimationFinished
		// switches to the shoot animation.
		KBaseBotState previousState = this.kThisBot.GetState(true) as KBaseBotState;
		if (previousState != null && previousState.GetState() == KEnumBaseBotState.SLEEP)
		{
			this.kEnabled = false;
			this.kSleepToActiveAnimationTime = this.kThisBot.GetLengthOfTheAnimation(this.kSleepToActiveAnimation);
			this.kThisBot.CrossFade(this.kSleepToActiveAnimation, 0f);
			base.Invoke("OnAnimationFinished", this.kSleepToActiveAnimationTime);
		}
		else
		{
			this.kThisBot.CrossFade(this.kAnimationName, 0f);
		}
		this.kShootAnimationStateTime = this.CalculateShootStateTime();
		// Starting the wait timer full lets the first shot arm as soon as the other conditions
		// hold.
		this.kShootWaitTimer = this.kShootWaitTime;
		this.kShootAnimationState.time = this.kShootAnimationStateTime;
		this.kCanShoot = false;
		this.kStateTimer = 0f;
		this.kThisBot.TurnIt();
	}
}
