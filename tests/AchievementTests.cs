using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// KSimpleSpyAchievement's rules unlock on the spy level's events, show their toast, are reported to Play
/// Games and saved with the settings; the achievements screen lists them and its button signs in or shows all.
/// </summary>
public class AchievementTests
{
	const string LevelScene = "Level1_15";

	/// <summary>Whether the level scene holds the achievement toast.</summary>
	static bool s_WithToast;

	#region scene helpers
	/// <summary>The first scene, the achievements panel of the main menu and the level scene of world 1, sub-level 15.</summary>
	static KApplication Start(bool withToast = true)
	{
		s_WithToast = withToast;
		Scene.Fresh();
		EngineHost.RegisterSceneLoader(FirstScene.SceneNames, name =>
		{
			if (name == FirstScene.SceneNames[0])
				FirstScene.Build();
			else if (name == "MainMenuScene")
				BuildAchievementScreen();
			else if (name == LevelScene)
				BuildLevel();
		});
		Application.LoadLevel(0);
		EngineHost.Step(Scene.Frame);
		return KApplication.kInstance;
	}

	/// <summary>The achievements panel: a vertical list of twenty achievement items and the sign-in/show-all button 0.</summary>
	static void BuildAchievementScreen()
	{
		Scene.GuiCamera(new Vector3(0.0f, 0.0f, -10.0f));
		KGUIManager panel = Scene.Manager<KGUIManager>("AchievementPanel", Vector3.zero);
		panel.kIsFocusOnLoad = true;
		panel.gameObject.AddComponent<TalreLorAchievementScene>();
		GameObject list = Scene.Child(panel.transform, "List", new Vector3(-4.0f, 3.0f, 0.0f));
		list.AddComponent<SwipeControlY>();
		KSwipeControListY swipe = list.AddComponent<KSwipeControListY>();
		list.AddComponent<KGUIAchievementList>();
		Transform container = Scene.Child(list.transform, "_container", Vector3.zero).transform;
		swipe.kListItems = new KGUIListItem[20];
		for (int i = 0; i < swipe.kListItems.Length; i++)
		{
			GameObject item = Scene.Child(container, "Item" + i, new Vector3(0.0f, -i * 2.0f, 0.0f));
			foreach (string part in new[] { "_title", "_info" })
				Scene.Child(item.transform, part, Vector3.zero).AddComponent<TextMesh>();
			Scene.Child(item.transform, "_acquired", Vector3.zero);
			Scene.Child(item.transform, "_locked", Vector3.zero);
			swipe.kListItems[i] = item.AddComponent<KGUIListItem>();
			item.AddComponent<KGUIAchievementItem>();
		}
		KGUISimpleButton button = Scene.Child(panel.transform, "Button0", new Vector3(5.0f, -3.0f, 0.0f)).AddComponent<KGUISimpleButton>();
		button.kId = 0;
		button.kBoundOfTheElement = new Bounds(Vector3.zero, new Vector3(4.0f, 4.0f, 1.0f));
	}

	/// <summary>A spy level: its level events, the HUD with its pause, complete, failed and achievement-toast dialogs,
	/// the spawn point with the spy, a suicide point and the level's end trigger.</summary>
	static void BuildLevel()
	{
		Scene.GuiCamera(new Vector3(0.0f, 0.0f, -10.0f));
		Scene.Manager<KGUIManager>("Hud", Vector3.zero).gameObject.AddComponent<KGUIHudEvent>();
		for (int id = 0; id < 3; id++)
			Scene.Manager<KGUIDialog>("Dialog" + id, new Vector3(0.0f, 100.0f, 0.0f)).UniqueManagerId = id;
		if (s_WithToast)
		{
			KGUIMessageDialog toast = Scene.Manager<KGUIMessageDialog>("AchievementDialog", new Vector3(0.0f, 100.0f, 0.0f));
			toast.UniqueManagerId = (int)KEnumGUIHudDialog.Achievement;
			Scene.Child(toast.transform, "_title", Vector3.zero).AddComponent<TextMesh>();
			GameObject message = Scene.Child(toast.transform, "_message", Vector3.zero);
			message.AddComponent<TextMesh>();
			message.AddComponent<KGUIMultilineTextMesh>();
		}

		new GameObject("LevelEvents").AddComponent<KSimpleSpyLevelEvent>();
		GameObject spy = new GameObject("Spy");
		spy.layer = KLayerManager.Player;
		spy.transform.position = new Vector3(0.0f, -1000.0f, 0.0f);
		spy.AddComponent<BoxCollider>();
		spy.AddComponent<Rigidbody>().isKinematic = true;
		GameObject spawn = new GameObject("SpawnPoint");
		spawn.transform.position = new Vector3(50.0f, 0.0f, 0.0f);
		KSimpleSpy prefab = spy.AddComponent<KSimpleSpy>();
		prefab.kIsInitOnAwake = true;
		spawn.AddComponent<KSpawnPlayer>().kListOfSpys = new[] { prefab };

		GameObject suicide = new GameObject("SuicidePoint");
		suicide.transform.position = new Vector3(60.0f, 0.0f, 0.0f);
		suicide.AddComponent<BoxCollider>().isTrigger = true;
		suicide.AddComponent<KSuicidePoint>();
		GameObject end = new GameObject("EndTrigger");
		end.transform.position = new Vector3(70.0f, 0.0f, 0.0f);
		end.AddComponent<BoxCollider>().isTrigger = true;
		end.AddComponent<KLevelEndTrigger>();
		Scene.Child(end.transform, "PlayerEnterParticle", Vector3.zero).AddComponent<KBeam>().kParticles = new ParticleSystem[0];
	}

	/// <summary>World 1 cleared up to sub-level 14, then sub-level 15 played: its spawned spy.</summary>
	static KSimpleSpy PlaySubLevel15(KApplication app)
	{
		for (int s = 0; s < 14; s++)
			app.GetLevelInfo().GetGameInfo(0, s).SetState(KEnumLevelSaveGameState.K_COMPLETED);
		app.GetLevelInfo().GetGameInfo(0, 14).SetState(KEnumLevelSaveGameState.K_UNLOCKED);
		app.GetEnvironment().SetInteger("SubLevel", 14);
		app.LoadScene(LevelScene);
		Scene.Run(0.1f);
		return Scene.Get<KSimpleSpy>(Object.FindObjectOfType<KSpawnPlayer>(), "kSpawnedPlayer");
	}
	#endregion

	[Fact]
	public void LevelEventsUnlockToastReportAndSaveAchievementsThatTheScreenLists()
	{
		KApplication app = Start();
		app.LoadScene("MainMenuScene");
		Scene.Run(0.1f);
		TalreLorAchievementScene screen = Object.FindObjectOfType<TalreLorAchievementScene>();
		KGUISimpleButton button = screen.GetComponentInChildren<KGUISimpleButton>();

		// Signed out, button 0 signs in and the achievements take the Play Games state; signed in, it shows them all.
		Scene.Tap(button);
		Assert.True(app.IsSignedIn());
		Assert.Equal(1, app.GetEnvironment().GetInterger("AndroidSignIn"));
		Assert.Equal("achievement_1", app.GetAchievement().GetAchievement(0).kTitle);
		Assert.True(app.GetAchievement().GetAchievement(0).kIsHidden);
		Scene.Tap(button);
		Assert.Equal(new[] { "ShowAchievementsUI" }, PlayGamesPlatform.Instance.UICalls);

		// World 1 is cleared up to sub-level 14; sub-level 15 is the one played.
		KSimpleSpy player = PlaySubLevel15(app);
		KGUIMessageDialog toast = Object.FindObjectOfType<KGUIMessageDialog>();

		player.transform.position = GameObject.Find("SuicidePoint").transform.position;
		Scene.Run(0.1f);
		Assert.True(toast.IsShown);
		Assert.Equal("Achievement Unlocked", Scene.Text(toast, "_title"));
		Assert.StartsWith("achievement_16", Scene.Text(toast, "_message"));
		Assert.True(PlayGamesPlatform.Instance.GetAchievement("achievement_16").IsUnlocked);
		Scene.Run(2.5f);
		Assert.False(toast.IsShown);

		player.transform.position = GameObject.Find("EndTrigger").transform.position;
		Scene.Run(1.5f);
		Assert.True(app.GetLevelInfo().GetGameInfo(0, 14).IsCompleted());
		Assert.True(toast.IsShown);
		Assert.StartsWith("achievement_1\n", Scene.Text(toast, "_message"));
		Assert.True(PlayGamesPlatform.Instance.GetAchievement("achievement_1").IsUnlocked);
		Assert.False(PlayGamesPlatform.Instance.GetAchievement("achievement_2").IsUnlocked);
		Scene.Run(4.5f);
		Assert.False(toast.IsShown);
		Assert.Contains(Object.FindObjectsOfType<KGUIDialog>(), d => d.UniqueManagerId == (int)KEnumGUIHudDialog.Complete && d.IsShown);

		// Back on the achievements screen the list shows them acquired; they were saved with the settings.
		app.LoadScene("MainMenuScene");
		Scene.Run(0.1f);
		KGUIAchievementItem[] items = Object.FindObjectOfType<KGUIAchievementList>().GetComponentsInChildren<KGUIAchievementItem>();
		Assert.True(items[0].GetState());
		Assert.True(items[15].GetState());
		Assert.False(items[1].GetState());
		Assert.Equal("achievement_1", Scene.Text(items[0], "_title"));
		Assert.Empty(EngineHost.Exceptions);

		KAchievementSystem reloaded = Scene.Restart().GetAchievement();
		Assert.True(reloaded.IsCompeleted(0));
		Assert.True(reloaded.IsCompeleted(15));
		Assert.False(reloaded.IsCompeleted(1));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ACompletionThatUnlocksAnAchievementInALevelWithoutAToastShowsTheCompleteDialog()
	{
		KApplication app = Start(false);
		KSimpleSpy player = PlaySubLevel15(app);

		player.transform.position = GameObject.Find("EndTrigger").transform.position;
		Scene.Run(3.0f);
		Assert.True(app.GetAchievement().IsCompeleted(0));
		Assert.Contains(Object.FindObjectsOfType<KGUIDialog>(), d => d.UniqueManagerId == (int)KEnumGUIHudDialog.Complete && d.IsShown);
		Assert.Empty(EngineHost.Exceptions);
	}
}
