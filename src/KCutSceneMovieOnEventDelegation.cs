/*
 * Callback signatures fired when a cut-scene movie item or track starts or ends, each receiving
 * that item or track.
 */
using UnityEngine;

public delegate void KCutSceneMovieOnItemEnd( KICutSceneMovieItem item);

public delegate void KCutSceneMovieOnItemStart (KICutSceneMovieItem item);

public delegate void KCutSceneMovieOnTrackEnd ( KICutSceneMovieTrack track);

public delegate void KCutSceneMovieOnTrackStart ( KICutSceneMovieTrack track);
