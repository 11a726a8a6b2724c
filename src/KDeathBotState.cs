/*
 * Death state that spawns pooled explosion and debris effects at the bot, stops its input, and
 * destroys this component's GameObject as soon as it starts.
 */
using UnityEngine;

public class KDeathBotState : KBaseBotState {

	public float kExplodeSize = 1.2f;

	public KBotExplodeEffect kExplodeParticle;

	public Vector3 kParticleOffset = Vector3.zero;

	public KExplodeBot kBotDebris;

	/// <summary>
	/// Callers set this before ChangeState. KBaseBot reads it to skip the score popup for
	/// self-destruction, and OnCreate resets it.
	/// </summary>
	[HideInInspector]public bool kIsSelfDestroyed = false;

	KPoolGameEntityKeyPair kExplodeParticleID;
	KPoolGameEntityKeyPair kExplodeDebrisID;

	public KDeathBotState() : base() {
	}

	public override void OnCreate(TalreLorEntity entity) {
		base.OnCreate(entity);
		// Pool keys are resolved once here, so OnStart only needs to instantiate.
		kExplodeParticleID = KPooledGameEntity.FindIDs(kExplodeParticle);
		kExplodeDebrisID = KPooledGameEntity.FindIDs(kBotDebris);
		kIsSelfDestroyed = false;
	}

	override public void OnStart(TalreLorEntity entity) {
		if(kExplodeParticle != null) {
			KBotExplodeEffect destroyParticle = KPooledGameEntity.Instantiate(kExplodeParticleID.kGroupID, kExplodeParticleID.kEntityID, this.transform.position + kParticleOffset, Quaternion.identity) as KBotExplodeEffect;
			if(destroyParticle != null) {
				// The effect is told to return after its own kDuration, and its fireball is scaled
				// by kExplodeSize.
				destroyParticle.Destroy(destroyParticle.kDuration);
				destroyParticle.SetFirBallSize(kExplodeSize);
			}
		}
		if(kBotDebris != null) {
			KExplodeBot p = KPooledGameEntity.Instantiate(kExplodeDebrisID.kGroupID, kExplodeDebrisID.kEntityID, kThisBot.kPosition, Quaternion.identity) as KExplodeBot;
			if(p != null) {
				p.Explode(kThisBot.kPosition);
			}
		}
		base.OnStart(entity);
		kThisBot.MoveX(0);
		GameObject.Destroy(this.gameObject);
	}
	
	override public void OnLoop(TalreLorEntity entity) {
		if(kEnabled) {
		}
	}
	
	override public void OnEnd(TalreLorEntity entity) {
	}

	override public KEnumBaseBotState GetState() {return KEnumBaseBotState.DEATH;}
}
