/*
 * Playback modes for an animation: default, looping, or played once.
 */
using UnityEngine;

public enum KAnimationWarpMode { 
	K_ANIMATION_DEFAULT = 0,  
	K_ANIMATION_LOOP = 1,  
	K_ANIMATION_ONCE = 2,  
}
