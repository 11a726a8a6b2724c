/*
 * Boots the first scene, loads a scene by name after a one-second delay and then one by index, and
 * checks that a changed Keys value is still there after a restart.
 */
using UnityEngine;
using Xunit;

public class SceneChangeTests
{
	[Fact]
	public void LoadSceneByNameAfterADelayAndByIndexSavesOnQuit()
	{
		KApplication app = Scene.Boot();
		Scene.Run(0.1f);
		app.GetEnvironment().SetInteger("Keys", 3);

		app.LoadScene("MainMenuScene", 1.0f);
		Scene.Run(0.5f);
		// Half a second into the one-second delay, the first scene is still loaded.
		Assert.Equal("LogoScene", Application.loadedLevelName);
		Scene.Run(1.0f);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);

		app.LoadScene(3);
		Scene.Run(0.1f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(app != null);

		Assert.Equal(3, Scene.Restart().GetEnvironment().GetInterger("Keys"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
