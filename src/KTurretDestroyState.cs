/*
 * Turns a turret into an explosion once it enters its destroy state, which KBaseTurret.OnHit
 * requests when health drops to zero. OnStart disables the turret component, spawns a pooled
 * explosion effect at the turret position plus an offset, spawns pooled debris and explodes it,
 * then destroys the turret's visual object.
 */
using UnityEngine;

/// <summary>
/// 	Turret_State_KTurretDestroyState.cs
/// </summary>
public class KTurretDestroyState : KBaseTurretstate {	
	public KBotExplodeEffect kExplodeParticle;
	public KExplodeBot kDebris;		
	public Vector3 kExplodeParticleOffset = Vector3.zero;	
	
	private KPoolGameEntityKeyPair kDebrisIDs;
	private KPoolGameEntityKeyPair kExplodeParticleID;
	#region IMPLEMENTATION
	public override void OnCreate (TalreLorEntity entity)
	{
		base.OnCreate(entity);
		// Pool IDs are found once at creation so OnStart only has to pass the stored group and
		// entity pairs.
		kExplodeParticleID	=	KPooledGameEntity.FindIDs(kExplodeParticle);
		kDebrisIDs			=	KPooledGameEntity.FindIDs(kDebris);
	}
	
	public override void OnStart (TalreLorEntity entity)
	{
		base.OnStart(entity);
		// Disabling the component stops its Unity Update and LateUpdate, so the turret no longer
		// turns or tracks.
		kThisTurret.enabled	=	false;
                
        /*
         * Add a particle effect where he died.
         */
        if(kExplodeParticle != null) {
            KBotExplodeEffect particle = KPooledGameEntity.Instantiate(kExplodeParticleID.kGroupID, 
									kExplodeParticleID.kEntityID, 
									kThisTurret.kPosition + kExplodeParticleOffset, 
									Quaternion.identity) as KBotExplodeEffect;				
			if(particle != null) {
				particle.Destroy(particle.kDuration);
			}
        }
                
		KExplodeBot exploding = KPooledGameEntity.Instantiate(kDebrisIDs.kGroupID, kDebrisIDs.kEntityID, 
						kThisTurret.kPosition, Quaternion.identity) as KExplodeBot;
		if(exploding != null) {
			exploding.Explode(kThisTurret.kPosition);                
		}
        
		if(kThisTurret.kTurret != null) {
        	Destroy((kThisTurret.kTurret).gameObject);
		}
	}
	
	public override void OnLoop (TalreLorEntity entity)
	{
	}
	
	public override void OnEnd (TalreLorEntity entity)
	{
		
	}
	#endregion
	
	public override KEnumTurretState GetState ()
	{
		return KEnumTurretState.K_DESTROY;
	}
}
