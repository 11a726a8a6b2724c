/*
 * Drives the game's music and sound-effect components through the engine host and checks their
 * state on the engine's AudioSource components. Each test starts from a fresh scene (Scene.Boot or
 * Scene.Fresh), builds its managers inside EngineHost.Build, then advances simulated time with
 * Scene.Run or EngineHost.Step and asserts clip name, volume, playing, mute and enabled flags at
 * chosen moments. Clip and Manager build the inputs. Every test ends by asserting that
 * EngineHost.Exceptions is empty, so an exception thrown inside a component during a frame fails
 * the test even when the other checks pass.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The music (KApplication through KAudioSource; KMusic and KSimpleMusicTrack) and the sound effects
/// (KAudioManager by unique name and index, KLevelAudioManager), with the engine's AudioSource holding the state.
/// </summary>
public class AudioTests
{
	/// <summary>
	/// The checks below take the 2.0f as the clip's length: a one-shot effect is expected to have
	/// stopped after Scene.Run(2.5f).
	/// </summary>
	static KAudio Clip(string name, bool loop = false)
	{
		return new KAudio { kAudioClip = new AudioClip(name, 2.0f), kIsLoop = loop };
	}

	/// <summary>An audio manager as a scene holds it: its unique name and its clips in index order.</summary>
	static T Manager<T>(string uniqueName, params KAudio[] clips) where T : KAudioManager
	{
		T manager = new GameObject(uniqueName).AddComponent<T>();
		manager.kUniqueName = uniqueName;
		// Clips are appended, so the index checks below (0 for "footstep", 1 for "land") hold only
		// if the component's list starts empty.
		manager.kAudioList.AddRange(clips);
		return manager;
	}

	[Fact]
	public void MusicFadesCrossFadesStopsAndMutesAndEffectsPlayByManagerAndIndex()
	{
		KApplication app = Scene.Boot();
		EngineHost.Step(Scene.Frame);
		AudioSource music = app.GetComponent<AudioSource>();
		Assert.Equal("uimusic", music.clip.name);
		Scene.Run(1.0f);
		Assert.InRange(music.volume, 0.04f, 0.06f);

		// FadeMusic is expected to fade the current clip out before swapping: at 0.5 s "uimusic"
		// still plays below 0.04, by 1.5 s "bgmusic" plays, and 21 s later it has risen to 1.0.
		app.FadeMusic("bgmusic");
		Scene.Run(0.5f);
		Assert.Equal("uimusic", music.clip.name);
		Assert.True(music.volume < 0.04f);
		Scene.Run(1.0f);
		Assert.Equal("bgmusic", music.clip.name);
		Assert.True(music.isPlaying);
		Scene.Run(21.0f);
		Assert.Equal(1.0f, music.volume);

		// The fade-out is expected to take more than 10 s and at most 21 s: still playing after 10
		// s, stopped after 21 s.
		app.StopMusic(true);
		Scene.Run(10.0f);
		Assert.True(music.isPlaying);
		Scene.Run(11.0f);
		Assert.False(music.isPlaying);

		// While muted, neither PlayMusic nor FadeMusic should start playback, though FadeMusic
		// still swaps the clip; after unmuting, PlayMusic(true) is expected to start it at full
		// volume within one frame.
		app.SetMute(true);
		app.PlayMusic();
		app.FadeMusic("bgmusic2");
		EngineHost.Step(Scene.Frame);
		Assert.False(music.isPlaying);
		Assert.Equal("bgmusic2", music.clip.name);
		app.SetMute(false);
		app.PlayMusic(true);
		EngineHost.Step(Scene.Frame);
		Assert.True(music.isPlaying);
		Assert.Equal(1.0f, music.volume);

		// A level's sound effects: the "fx" manager (muted by the level when sound is off) and the level's own.
		app.GetEnvironment().SetBool("SoundOn", false);
		KAudioManager fx = null;
		KLevelAudioManager levelAudio = null;
		EngineHost.Build(() =>
		{
			new GameObject("LevelEvents").AddComponent<KSimpleSpyLevelEvent>();
			fx = Manager<KAudioManager>("fx", Clip("footstep"), Clip("land"), Clip("death"), Clip("levelend"), Clip("card"), Clip("powerswitch"));
			levelAudio = Manager<KLevelAudioManager>("level", Clip("door", true));
		});
		EngineHost.Step(Scene.Frame);
		Assert.Same(fx, KAudioManager.GetAudioManager("fx"));
		Assert.True(fx.kIsMute);
		// A muted manager should ignore Play2D; clearing kIsMute by hand then lets the same call
		// play.
		fx.Play2D(KSound.POWERSWITCH);
		Assert.False(fx.GetAudioSource(KSound.POWERSWITCH).isPlaying);

		fx.kIsMute = false;
		fx.Play2D(KSound.POWERSWITCH);
		fx.Play2D("land");
		AudioSource powerSwitch = fx.GetAudioSource("powerswitch");
		Assert.True(powerSwitch.isPlaying);
		Assert.Equal(1.0f, powerSwitch.volume);
		Assert.True(fx.GetAudioSource(1).isPlaying);
		Assert.False(fx.GetAudioSource(0).isPlaying);
		// 2.5 s is longer than the two-second clip, so the one-shot powerswitch source is expected
		// to have stopped on its own.
		Scene.Run(2.5f);
		Assert.False(powerSwitch.isPlaying);

		AudioSource door = KLevelAudioManager.kInstance.GetAudioSource(levelAudio.kAudioList[0].kAudioClip);
		door.Play();
		// The door clip loops, so it would still be playing without the pause; Resume should
		// restart it and StopAllSoundSource stop it again.
		levelAudio.Pause();
		Assert.False(door.isPlaying);
		levelAudio.Resume();
		Scene.Run(3.0f);
		Assert.True(door.isPlaying);
		levelAudio.StopAllSoundSource();
		Assert.False(door.isPlaying);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SingleSourceManagerPlaysTheClipOfAnIndexAndNothingForAWrongIndex()
	{
		Scene.Fresh();
		KAudioManager fx = null;
		EngineHost.Build(() =>
		{
			fx = Manager<KAudioManager>("fx", Clip("footstep"), Clip("land"));
			fx.kSingleAudioSourceOnly = true;
		});
		AudioSource source = fx.GetComponent<AudioSource>();

		// With kSingleAudioSourceOnly every index plays through the one AudioSource on the
		// GameObject, whose clip is set to the chosen entry.
		fx.Play2D(1);
		Assert.True(source.isPlaying);
		Assert.Equal("land", source.clip.name);
		// Waiting past the end of the two-second "land" clip means the later isPlaying false shows
		// that index 7, past the two clips, started nothing, rather than "land" still running.
		Scene.Run(2.5f);
		fx.Play2D(7);
		Assert.False(source.isPlaying);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MusicWithNoStartClipAndNoAutoplayPlaysItsFirstClip()
	{
		Scene.Fresh();
		KAudioSource music = null;
		EngineHost.Build(() =>
		{
			music = new GameObject("Music").AddComponent<KAudioSource>();
			music.kAudioSources.Add(Clip("uimusic", true));
			music.kAudioSources.Add(Clip("bgmusic", true));
		});

		music.Play();
		AudioSource source = music.GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		Assert.Equal("uimusic", source.clip.name);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MusicTrackLayersFadeInAndOutAlongTheirCurveAndSourcesCrossFade()
	{
		Scene.Fresh();
		KSimpleMusicTrack track = null;
		EngineHost.Build(() =>
		{
			KAudioManager layers = Manager<KAudioManager>("music", Clip("drums", true), Clip("melody", true), Clip("bass", true));
			track = layers.gameObject.AddComponent<KSimpleMusicTrack>();
			// Layer 0 (drums) plays on awake and layer 1 (melody) does not; both start muted and
			// fade over 1 s along a linear 0-to-1 curve; bass, index 2, has no layer and is used
			// only by CrossFadeAudioSource.
			for (int i = 0; i < 2; i++)
				track.kMusicLayers.AddLayer(new KSMusicLayer { kAudioId = i, kPlayOnAwake = i == 0, kMuteOnAwake = true, kFadeTime = 1.0f, kFadeInCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f) });
		});
		KAudioManager manager = track.GetComponent<KAudioManager>();
		AudioSource drums = manager.GetAudioSource(0), melody = manager.GetAudioSource(1), bass = manager.GetAudioSource(2);

		track.KStart();
		Assert.True(track.IsPlaying(0));
		Assert.True(drums.mute);
		Assert.False(track.IsPlaying(1));
		// With the linear curve and a 1 s fade, drums should be near 0.5 at 0.5 s and exactly 1.0
		// at 1.2 s, so the fade is expected to stop at its end value.
		Scene.Run(0.5f);
		Assert.InRange(drums.volume, 0.4f, 0.6f);
		Scene.Run(0.7f);
		Assert.Equal(1.0f, drums.volume);

		// Fading melody in and drums out together, both should be near 0.5 halfway; once the
		// out-fade ends the drums layer is expected to stop playing, not just sit at zero volume.
		track.CrossFade(1, KEnumAudioFadeType.K_IN);
		track.CrossFade(0, KEnumAudioFadeType.K_OUT);
		Scene.Run(0.5f);
		Assert.InRange(melody.volume, 0.4f, 0.6f);
		Assert.InRange(drums.volume, 0.4f, 0.6f);
		Scene.Run(0.7f);
		Assert.Equal(1.0f, melody.volume);
		Assert.False(track.IsPlaying(0));
		Assert.True(track.IsPlaying(1));

		track.kMusicLayers.ToggleLayers(0);
		Assert.True(melody.mute);
		Assert.False(drums.mute);

		// The same half-way and end checks as above apply to plain sources outside the layers; the
		// faded-out source is expected to end both stopped and disabled.
		track.CrossFadeAudioSource(melody, bass, 1.0f, KEnumAudioFadeType.K_IN);
		Scene.Run(0.5f);
		Assert.InRange(bass.volume, 0.4f, 0.6f);
		Assert.InRange(melody.volume, 0.4f, 0.6f);
		Scene.Run(0.7f);
		Assert.Equal(1.0f, bass.volume);
		Assert.True(bass.isPlaying);
		Assert.False(melody.isPlaying);
		Assert.False(melody.enabled);

		track.FadeAudioSource(bass, 1.0f, KEnumAudioFadeType.K_OUT);
		Scene.Run(1.2f);
		Assert.Equal(0.0f, bass.volume);
		Assert.Empty(EngineHost.Exceptions);
	}
}
