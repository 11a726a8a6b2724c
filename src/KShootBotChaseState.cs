/*
 * Chases the target while keeping the bot's attack trigger off. OnStart saves kWhenToAttack and
 * sets it to K_NO, and OnEnd writes the saved value back, so OnEnd relies on OnStart having run.
 * After kMinimumStateTime it changes to the attack state once the target is in chase range or,
 * when chasing is limited to the patrol range, once the bot leaves that bound.
 */
using UnityEngine;
public class KShootBotChaseState : KChaseBotState
{
	private KEnumWhenToAttack kWhenToAttack = KEnumWhenToAttack.K_NO;

	public KShootBotChaseState()
	{
	}

	public override void OnEnd(TalreLorEntity entity)
	{
		this.kThisBot.kAttackProperty.kWhenToAttack = this.kWhenToAttack;
	}

	public override void OnLoop(TalreLorEntity entity)
	{
		if (this.kEnabled)
		{
			base.OnLoop(entity);
			if (this.kStateTimer > this.kMinimumStateTime)
			{
				if (this.kThisBot.kChaseProperty.kChaseOnlyInPatrolRange)
				{
					if (!this.kPatrolState.IsInPatrolBound())
					{
						if (this.kAttackState != null)
						{
							this.kThisBot.ChangeState(this.kAttackState);
						}
					}
					else if (this.kThisBot.IsTargetInChaseRange(false) && this.kAttackState != null)
					{
						this.kThisBot.ChangeState(this.kAttackState);
					}
				}
				else if (this.kThisBot.IsTargetInChaseRange(false) && this.kAttackState != null)
				{
					this.kThisBot.ChangeState(this.kAttackState);
				}
			}
		}
	}

	public override void OnStart(TalreLorEntity entity)
	{
		base.OnStart(entity);
		this.kWhenToAttack = this.kThisBot.kAttackProperty.kWhenToAttack;
		this.kThisBot.kAttackProperty.kWhenToAttack = KEnumWhenToAttack.K_NO;
	}
}
