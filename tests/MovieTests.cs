/*
 * Plays cut-scene movies built in code after booting to the empty logo scene. Checks against the
 * clock that each clip item is active during its frame range and off after it, that the movie
 * audio stops at its end time, and that the preloader shows and the next scene loads once the
 * movie ends.
 */
using UnityEngine;
using Xunit;

public class MovieTests
{
	/// <summary>A track under the movie object with clip items timed in frames (25 fps): name, start, end.</summary>
	static KCutSceneMovieSimpleTrack AddTrack(GameObject movie, params (string name, float start, float end)[] items)
	{
		// Tracks are children of the movie object, and items are children of their track, kept in
		// the order given.
		GameObject go = new GameObject("Track");
		go.transform.parent = movie.transform;
		KCutSceneMovieSimpleTrack track = go.AddComponent<KCutSceneMovieSimpleTrack>();
		track.kCutSceneMovieItems = new KICutSceneMovieItem[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			GameObject itemObject = new GameObject(items[i].name);
			itemObject.transform.parent = go.transform;
			KCutSceneMovieClip item = itemObject.AddComponent<KCutSceneMovieClip>();
			item.kName = items[i].name;
			item.kStartTime = items[i].start;
			item.kEndTime = items[i].end;
			track.kCutSceneMovieItems[i] = item;
		}
		return track;
	}

	/// <summary>The preloader a scene holds hidden until the movie shows it.</summary>
	static KGUIPreLoader AddPreLoader()
	{
		KGUIPreLoader preLoader = new GameObject("PreLoader").AddComponent<KGUIPreLoader>();
		preLoader.kDisableOnStart = true;
		new GameObject("Background").AddComponent<KGUIBackground>();
		return preLoader;
	}

	/// <summary>The player started and gone on from the first scene to the (empty) logo scene.</summary>
	static KApplication BootToLogoScene()
	{
		KApplication app = Scene.Boot();
		EngineHost.Step(Scene.Frame);
		Assert.Equal(FirstScene.SceneNames[1], Application.loadedLevelName);
		return app;
	}

	[Fact]
	public void LogoMoviePlaysItsItemsInTimeThenLoadsTheNextScene()
	{
		KApplication app = BootToLogoScene();
		KGUIPreLoader preLoader = null;
		KCutSceneMovieSimpleTrack track = null;
		AudioSource music = null;
		EngineHost.Build(() =>
		{
			preLoader = AddPreLoader();
			GameObject movie = new GameObject("LogoMovie");
			movie.AddComponent<KCutSceneMovie>();
			movie.AddComponent<TalreLorLogoSceneMovieEvent>().kNextSceneToLoad = FirstScene.SceneNames[2];
			// At 25 frames a second the items run from 0 to 1 s, 1 to 3 s and 3 to 5 s.
			track = AddTrack(movie, ("preloader", 0, 25), ("gamename", 25, 75), ("logo", 75, 125));
			music = track.gameObject.AddComponent<AudioSource>();
			music.clip = new AudioClip("music", 10.0f);
			// The audio ends at frame 25, one second in.
			track.gameObject.AddComponent<KCutSceneMovieAudio>().kEndTime = 25;
		});
		GameObject[] items = System.Array.ConvertAll(track.kCutSceneMovieItems, i => i.gameObject);

		// 0.5 s falls inside both the first item and the audio range.
		Scene.Run(0.5f);
		Assert.True(items[0].activeSelf);
		Assert.True(music.isPlaying);
		Assert.True(preLoader.IsShown() && preLoader.gameObject.activeSelf);
		Assert.Equal(0, app.GetEnvironment().GetInterger("fromWhat"));

		// At 1.5 s the first item and the audio have ended, and the second item runs.
		Scene.Run(1.0f);
		Assert.False(items[0].activeSelf);
		Assert.True(items[1].activeSelf);
		Assert.False(music.isPlaying);

		// At 3.5 s the last item runs and the scene has not changed yet.
		Scene.Run(2.0f);
		Assert.False(items[1].activeSelf);
		Assert.True(items[2].activeSelf);
		Assert.Equal(FirstScene.SceneNames[1], Application.loadedLevelName);

		// At 5 s the last item has ended, and the scene named in kNextSceneToLoad is loaded.
		Scene.Run(1.5f);
		Assert.Equal(FirstScene.SceneNames[2], Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EndMovieShowsThePreloaderAfterItsNextItemAndLoadsTheNextScene()
	{
		KApplication app = BootToLogoScene();
		KGUIPreLoader preLoader = null;
		EngineHost.Build(() =>
		{
			preLoader = AddPreLoader();
			GameObject movie = new GameObject("EndMovie");
			movie.AddComponent<KCutSceneMovie>();
			movie.AddComponent<TalreLorEndSceneMovieEvent>().kNextSceneToLoad = FirstScene.SceneNames[2];
			// The items run from 0 to 2 s and from 2 to 3 s.
			AddTrack(movie, ("theend", 0, 50), ("next", 50, 75));
		});

		// At 2.5 s the second item is still running and the preloader stays hidden.
		Scene.Run(2.5f);
		Assert.False(preLoader.IsShown());
		Assert.Equal(7, app.GetEnvironment().GetInterger("fromWhat"));

		// At 3.3 s the movie has ended: the preloader is shown and the next scene is loaded.
		Scene.Run(0.8f);
		Assert.True(preLoader.IsShown());
		Assert.Equal(FirstScene.SceneNames[2], Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}
}
