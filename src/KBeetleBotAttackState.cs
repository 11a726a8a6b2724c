/*
 * Beetle attack that hits the target's KBotCat once on entry. It then self-destructs through the
 * death state once the wait has passed with the target still in attack range.
 */
using UnityEngine;

public sealed class KBeetleBotAttackState : KAttackBotState {

	KBotCat kBotcat;

	public float kDamageOnAttack = 1.0f;

	public KBeetleBotAttackState() : base() {
	}

	public override void OnCreate(TalreLorEntity entity) {
		base.OnCreate(entity);
		if (kThisBot.kTarget != null) {
			kBotcat = kThisBot.kTarget.GetComponent<KBotCat>();
		}
	}

	override public void OnStart(TalreLorEntity entity) {
		base.OnStart(entity);
		kAttackWaitTimer = 0;
		kThisBot.MoveX(0);
		if(kBotcat != null) {
			kBotcat.OnHit(kDamageOnAttack);
		}
	}

	override public void OnLoop(TalreLorEntity entity) {
		if(kEnabled) {
			// Does not call the base loop, so no patrol fallback or kStateTimer advance happens
			// here.
			kAttackWaitTimer += Time.deltaTime;
			if(kAttackWaitTimer >= kAttackWaitTime && kThisBot.IsTargetInRange(kThisBot.kAttackProperty.kAttackRange)) {
				KDeathBotState s = kThisBot.GetState<KDeathBotState>();
				if(s != null) {
					s.kIsSelfDestroyed = true;
					kThisBot.ChangeState(s);
				}
			}
		}
	}
}
