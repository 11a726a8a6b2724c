/*
 * Ways a behaviour can be run: state-based, stack-based, update-all, or none.
 */
using UnityEngine;

public enum KBaseBehaviourImpType { 
	K_STATE_BASED,
	K_STACK_BASED,
	K_UPDATE_ALL,	
	K_NONE,
}
