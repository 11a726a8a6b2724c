/*
 * Direction of an audio fade: in, out, or none.
 */
using UnityEngine;

public enum KEnumAudioFadeType { 
	K_IN,
	K_OUT,
	K_NONE,
}
