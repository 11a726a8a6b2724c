using UnityEngine;
/// <summary>
/// An attack state for lizar AI. A lizard moves left and right and attacks by biting
/// the target when in the close range. Refer <a href="KAttackBotState.html">KAttackBotState</a> first before reading this documentation.
/// </summary>
public class KLizardAttackState : KAttackBotState
{
	public float kDamageOnAttack;

	private KBotCat kBotcat;

	public KLizardAttackState()
	{
		this.kDamageOnAttack = 1f;
	}

	public override void OnCreate(TalreLorEntity entity)
	{
		base.OnCreate(entity);
		// The target's KBotCat is looked up once, so a target assigned later is never bitten.
		if (this.kThisBot.kTarget != null)
		{
			this.kBotcat = this.kThisBot.kTarget.GetComponent<KBotCat>();
		}
	}

	public override void OnEnd(TalreLorEntity entity)
	{
	}

	/// <summary>
	/// This is the bite callback. It deals damage only in attack range and at the same height, so a
	/// target above or below escapes.
	/// </summary>
	public void OnAttackAnimation()
	{
		if (this.kThisBot.IsTargetInRange(this.kThisBot.kAttackProperty.kAttackRange) && !this.kThisBot.IsTargetAbove() && !this.kThisBot.IsTargetBelow() && this.kBotcat != null)
		{
			this.kBotcat.OnHit(this.kDamageOnAttack);
		}
	}

	public override void OnLoop(TalreLorEntity entity)
	{
		if (this.kEnabled)
		{
			base.OnLoop(entity);
			this.kThisBot.TurnIt();
		}
	}

	public override void OnStart(TalreLorEntity entity)
	{
		base.OnStart(entity);
	}
}
