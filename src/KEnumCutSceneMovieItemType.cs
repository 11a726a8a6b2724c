/*
 * Kinds of item a cut-scene movie holds: clip, text or audio.
 */
using UnityEngine;

public enum KEnumCutSceneMovieItemType{ 
	K_CUT_SCENE_CLIP,
	K_CUT_SCENE_TEXT,
	K_CUT_SCENE_AUDIO,				
}
