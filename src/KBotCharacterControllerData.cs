/*
 * Serializable data groups hold each bot's settings and runtime flags: default state and health,
 * movement speeds, target detection, chase and attack ranges. Unity shows their public fields in
 * the Inspector, and fields marked HideInInspector hold runtime values. Only the target group has
 * logic, a time check that spaces out raycasts.
 */
using UnityEngine;
using System;

// Bot Default Property
[System.Serializable]
public class KBotDefaultProperty {
	
	public bool			kIsStatic			= false;
	[HideInInspector]
	public bool			kIsOnGround			= false;
	public bool			kIsGetHit			= false;
	
	[HideInInspector]
	public float		kLastTurnTime		= 0.0f;
	
	/// <summary>
	/// Being private without SerializeField, this is not saved by Unity, so it starts at 1 and is
	/// reached only through kHealth.
	/// </summary>
	private float		pHealth				= 1.0f; 	
	public float 		kHealthOnSpawn	  	= 1.0f;	
	public bool			kTurnRight			= true;
	
	public float kHealth {
		get { return pHealth; }
		set { pHealth = value; }
	}
}

// Bot Movement State Data
[System.Serializable]
public class KBotMovementProperty {
	// Movement Stats
	public float		kWalkSpeed		= 1.0f;
	public float   		kRunSpeed   	= 1.0f;
	public float   		kGroundDamping 	= 1.0f;	
}

// Bot Target Property
[System.Serializable]
public class KBotTargetProperty {

	public bool			kAutoDetectTarget	= false;
	public bool			kEnableRayCast		= false;
	
	public float		kRaycastTime		= 0.0f;
	[HideInInspector]
	public float		kLastRayCastTime	= 0.0f;
	public float		kMinSeeAngle		= 0.0f;
	public float		kMaxSeeAngle		= 0.0f;	
	/// <summary>
	/// A mask of -1 sets every bit, so all layers are included unless changed.
	/// </summary>
	public LayerMask	kLayerMask			= -1;
	public Vector3		kRayCastOffset		= Vector3.zero;
	
	public bool CanRayCast() {
		// Example: kRaycastTime 0.5 and kLastRayCastTime 2.0 give false at Time.time 2.4 and true
		// at 2.6. This method does not update kLastRayCastTime, so the caller must set it after
		// casting.
		if((Time.time - kLastRayCastTime)>kRaycastTime) {
			return true;
		}
		return false;
	}
}

// Data For Chasing ...
[System.Serializable]
public class KBotChaseProperty {
	public float		kChaseRange					= 0.0f; // In which range bot chases, if within range
	public float		kChaseHeight				= 0.0f;
	public bool			kChaseOnlyInPatrolRange		= false;
	public bool			kChaseIfGetHit				= false;
}

[System.Serializable]
public class KBotAttackProperty {
	
	public float		kAttackRange				= 0.0f; // In which range bot Attacks, if within range
	public float		kNonAttackRange				= 0.0f;
	public bool			kAttackIfGetHit				= false;
	public KEnumWhenToAttack 	kWhenToAttack		= KEnumWhenToAttack.K_NO;

	public KEnumBotAttackType kAttackType			= KEnumBotAttackType.NONE;
}
