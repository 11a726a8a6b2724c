using UnityEngine;

/// <summary>
/// Plays a cut scene: sets up and starts the tracks under this object, updates them each frame and
/// forwards their track and item events to the KICutSceneMovieEvent on this object.
/// </summary>
public class KCutSceneMovie : MonoBehaviour
{
	[HideInInspector]
	public bool	kIsPlaying;

	[HideInInspector]
	public float kMovieTime;

	protected KICutSceneMovieTrack[]	kCutSceneMovieTracks;
	protected KICutSceneMovieEvent		kCutSceneMovieEvent;
	protected int						kTotalEndedTracks;
	protected bool						kIsStarted;

	private void Start()
	{
		kCutSceneMovieEvent = GetComponent<KICutSceneMovieEvent>();

		kCutSceneMovieTracks = GetComponentsInChildren<KICutSceneMovieTrack>();

		for(int i = 0; i < kCutSceneMovieTracks.Length; i++)
		{
			KICutSceneMovieTrack cCutSceneMovieTrack = kCutSceneMovieTracks[i];

			cCutSceneMovieTrack.SetId(i);
			cCutSceneMovieTrack.kTrackStart += OnTrackStart;
			cCutSceneMovieTrack.kTrackEnd += OnTrackEnd;
			cCutSceneMovieTrack.kTrackMovieItemStart += OnMovieItemStart;
			cCutSceneMovieTrack.kTrackMovieItemEnd += OnMovieItemEnd;
			cCutSceneMovieTrack.KSetup();
		}
	}

	/// <summary>
	/// The movie starts on the first update, once every object of the scene has run its Start.
	/// </summary>
	private void Update()
	{
		if(!kIsStarted)
		{
			KStart();
		}

		if(!kIsPlaying)
			return;

		kMovieTime += Time.deltaTime;

		foreach(KICutSceneMovieTrack cCutSceneMovieTrack in kCutSceneMovieTracks)
		{
			if(cCutSceneMovieTrack.kIsPlaying)
			{
				cCutSceneMovieTrack.KUpdate(kMovieTime);
			}
		}
	}

	public void KStart()
	{
		kIsStarted			= true;
		kIsPlaying			= true;
		kMovieTime			= 0;
		kTotalEndedTracks	= 0;

		if(kCutSceneMovieEvent != null)
			kCutSceneMovieEvent.OnMovieStart();

		foreach(KICutSceneMovieTrack cCutSceneMovieTrack in kCutSceneMovieTracks)
		{
			cCutSceneMovieTrack.KStart();
		}

		if(kCutSceneMovieTracks.Length == 0)
			KEnd();
	}

	public void KEnd()
	{
		kIsPlaying = false;

		if(kCutSceneMovieEvent != null)
			kCutSceneMovieEvent.OnMovieEnd();
	}

	void OnTrackStart(KICutSceneMovieTrack track)
	{
		if(kCutSceneMovieEvent != null)
			kCutSceneMovieEvent.OnTrackEnter(track.GetId());
	}

	/// <summary>
	/// Ends the track; the movie ends with its last track.
	/// </summary>
	void OnTrackEnd(KICutSceneMovieTrack track)
	{
		track.KEnd();

		if(kCutSceneMovieEvent != null)
			kCutSceneMovieEvent.OnTrackEnd(track.GetId());

		kTotalEndedTracks++;

		if(kIsPlaying && kTotalEndedTracks >= kCutSceneMovieTracks.Length)
			KEnd();
	}

	void OnMovieItemStart(KICutSceneMovieItem item)
	{
		if(kCutSceneMovieEvent != null)
			kCutSceneMovieEvent.OnMovieItemStart(item.kName);
	}

	void OnMovieItemEnd(KICutSceneMovieItem item)
	{
		if(kCutSceneMovieEvent != null)
			kCutSceneMovieEvent.OnMovieItemEnd(item.kName);
	}
}
