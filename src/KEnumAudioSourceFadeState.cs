/*
 * What an audio source is doing: nothing, fading out, fading in, or switching immediately.
 */
using UnityEngine;

public enum KEnumAudioSourceFadeState
{
	None,
	FadeOut,
	FadeIn,
	Immediate,
}
