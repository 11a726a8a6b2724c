/*
 * Patrol state that plays kRunEndAnimation before its own animation when it is entered while
 * GetState(true) reports the chase state.
 */
using UnityEngine;

public class KBeetleBotPatrol : KPatrolBotState {

	public string kRunEndAnimation = "none";

	public KBeetleBotPatrol() : base() {
	}

	override public void OnStart(TalreLorEntity entity) {
		base.OnStart(entity);
		KBaseBotState s = kThisBot.GetState(true) as KBaseBotState;
		if(s != null && s.GetState() == KEnumBaseBotState.CHASE) {
			kThisBot.CrossFade(kRunEndAnimation, 0.0f);
			kThisBot.CrossFadeQueued(kAnimationName, 0.0f);
		}else{
			kThisBot.CrossFade(kAnimationName, 0.0f);
		}
	}
}
