/*
 * Boots the program and checks what the first scene leaves behind: both settings files saved under
 * the persistent data path, music on, the level and achievement counts and the Play Games platform
 * active, then the logo scene and menu music after one frame.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void FirstSceneWritesSettingsActivatesPlayGamesPlaysMusicAndMovesOn()
	{
		KApplication app = Scene.Boot();
		Assert.Equal("StartScene", Application.loadedLevelName);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, app.kFileName)));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, app.GetLevelInfo().kFileName)));
		Assert.True(app.GetEnvironment().GetBool("MusicOn"));
		Assert.Equal(FirstScene.Worlds, app.GetLevelInfo().GetUser().GetInfo().GetLevelCount());
		Assert.Equal(20, app.GetAchievement().Count);
		Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);

		EngineHost.Step(Scene.Frame);
		Assert.Equal("LogoScene", Application.loadedLevelName);
		Assert.True(app != null);
		AudioSource music = app.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("uimusic", music.clip.name);
		Assert.Empty(EngineHost.Exceptions);
	}
}
