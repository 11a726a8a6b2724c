/*
 * Builds the main menu scene in code, with seven panels laid side by side along x, a GUI camera
 * that tweens between them, a message dialog and a preloader, and drives it by taps and key
 * presses. Open boots the program, registers a scene loader so that loading "MainMenuScene" runs
 * MenuScene.Build, and waits for the camera to settle. Each test then taps elements found by panel
 * and id, waits PanelChange seconds after each move, and checks focus and camera position with
 * AssertAt.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu scene's panels (main, menu, settings, credits, characters,
/// achievements, help) driven by touches and keys through the GUI camera.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Panel indices are both positions in Panels and multiples of PanelSpacing on x, so the
	/// settings panel (2) sits at x = 40.
	/// </summary>
	const int MainPanel = 0, MenuPanel = 1, SettingsPanel = 2, CreditsPanel = 3, CharactersPanel = 4, AchievementsPanel = 5, HelpPanel = 6;
	const float PanelSpacing = 20.0f;
	/// <summary>
	/// Seconds the tests wait after a panel change for the camera tween to arrive before asserting.
	/// </summary>
	const float PanelChange = 1.5f;

	/// <summary>The main menu scene as its file holds it, and the objects the tests reach.</summary>
	sealed class MenuScene
	{
		public Camera Camera;
		public MeshRenderer Fade;
		public readonly KGUIManager[] Panels = new KGUIManager[7];
		public KGUIMessageDialog Dialog;
		public KGUIPreLoader Preloader;
		public KSwipeControList HelpList;

		public void Build()
		{
			// The main panel's five buttons take ids 0 to 4 at x = -6, -3, 0, 3, 6; the tests use
			// 0 to play, 1 for characters, 2 for the menu panel, and 3 and 4 for the two links.
			Panels[MainPanel] = Panel<TalreLorMainScene>(MainPanel);
			Panels[MainPanel].GetComponent<TalreLorMainScene>().kNextSceneToLoad = "GameLevelScene";
			for (int id = 0; id < 5; id++)
				Scene.Button<KGUISimpleButton>(Panels[MainPanel], "_button" + id, id, new Vector3(-6.0f + id * 3.0f, -2.0f, 0.0f));

			Panels[MenuPanel] = Panel<TalreLorMenuScene>(MenuPanel);
			for (int id = 0; id < 4; id++)
				Scene.Button<KGUISimpleButton>(Panels[MenuPanel], "_button" + id, id, new Vector3(-6.0f + id * 3.0f, -2.0f, 0.0f));
			// Id 99 is the back or close button on each panel other than the main one.
			Scene.Button<KGUISimpleButton>(Panels[MenuPanel], "_back", 99, new Vector3(-5.0f, 3.0f, 0.0f));

			Panels[SettingsPanel] = Panel<TalreLorSettingScene>(SettingsPanel);
			// Only the settings panel registers for the game controller, with a 2 by 2 navigation
			// grid over the two toggles and the credits button; the arrow key steps in the
			// settings test depend on this.
			Panels[SettingsPanel].kIsRegisterForGameController = true;
			Panels[SettingsPanel].kNavigationRowAndColumn = new KIntVector2 { x = 2, y = 2 };
			Toggle(Panels[SettingsPanel], "_music", 0, new Vector3(-2.0f, 1.0f, 0.0f));
			Toggle(Panels[SettingsPanel], "_sound", 1, new Vector3(2.0f, 1.0f, 0.0f));
			Scene.Button<KGUISimpleButton>(Panels[SettingsPanel], "_credits", 2, new Vector3(0.0f, -2.0f, 0.0f));
			Scene.Button<KGUISimpleButton>(Panels[SettingsPanel], "_close", 99, new Vector3(5.0f, 3.0f, 0.0f));

			Panels[CreditsPanel] = Panel<TalreLorCreditScene>(CreditsPanel);
			Scene.Button<KGUISimpleButton>(Panels[CreditsPanel], "_close", 99, new Vector3(5.0f, 3.0f, 0.0f));

			Panels[CharactersPanel] = Panel<TalreLorCharacterScene>(CharactersPanel);
			BuildCharacters(Panels[CharactersPanel]);

			Panels[AchievementsPanel] = Panel<TalreLorAchievementScene>(AchievementsPanel);
			Scene.Button<KGUISimpleButton>(Panels[AchievementsPanel], "_close", 99, new Vector3(5.0f, 3.0f, 0.0f));

			Panels[HelpPanel] = Panel<TalreLorHelpScene>(HelpPanel);
			BuildHelp(Panels[HelpPanel]);

			new GameObject("Background").AddComponent<KGUIBackground>();

			Camera = Scene.GuiCamera(new Vector3(0.0f, 0.0f, -10.0f));
			GameObject cameraObject = Camera.gameObject;
			// The fade renderer sits 1 unit ahead of the camera; the tests expect it enabled while
			// a panel move runs and disabled once it ends.
			Fade = Scene.Child(cameraObject.transform, "fadeobject", new Vector3(0.0f, 0.0f, 1.0f)).AddComponent<MeshRenderer>();
			cameraObject.AddComponent<KCamera>().kInitOnAwake = true;
			KGUICameraTween tween = cameraObject.AddComponent<KGUICameraTween>();
			tween.kEnabled = true;
			tween.kAxisOfGUI = KGUIAxis.KGUI_XY;
			tween.kFadeGameObject = Fade.gameObject;
			tween.kGUITargets.AddRange(Panels);
			cameraObject.AddComponent<TalreLorMainMenuTweenEvent>();
			cameraObject.AddComponent<KGUICameraEvents>().kGUIManager = Panels[MainPanel];

			GameObject preloader = new GameObject("Preloader");
			Preloader = preloader.AddComponent<KGUIPreLoader>();
			Preloader.kDisableOnStart = true;
			Preloader.kIsCameraAlign = true;
			Preloader.kDepthOf = -8.0f;

			GameObject dialog = new GameObject("MessageDialog");
			// The dialog sits at y = 40, clear of the row of panels along y = 0.
			dialog.transform.position = new Vector3(0.0f, 40.0f, 0.0f);
			Dialog = dialog.AddComponent<KGUIMessageDialog>();
			Dialog.kInputType = KGUIInputType.K_TOUCH_ONLY;
			dialog.AddComponent<TalreLorMessageDialogEvent>();
			Scene.Child(dialog.transform, "_title", new Vector3(0.0f, 2.0f, 0.0f)).AddComponent<TextMesh>();
			GameObject message = Scene.Child(dialog.transform, "_message", Vector3.zero);
			message.AddComponent<TextMesh>();
			message.AddComponent<KGUIMultilineTextMesh>();
			// Slots OK, Yes, No in this order; Yes and OK answer 0, No answers 1.
			Scene.Button<KGUISimpleButton>(Dialog, "_ok", 0, new Vector3(0.0f, -1.5f, 0.0f));
			Scene.Button<KGUISimpleButton>(Dialog, "_yes", 0, new Vector3(-2.0f, -1.5f, 0.0f));
			Scene.Button<KGUISimpleButton>(Dialog, "_no", 1, new Vector3(2.0f, -1.5f, 0.0f));
			new GameObject("KKeyBoardController").AddComponent<KKeyBoardController>();
		}

		/// <summary>
		/// Builds one button per character with id i and name "Agent i", each needing 3 * i keys to
		/// unlock (agent 1 needs three). It also builds the frame whose name text shows the
		/// selected agent, the key counter and a close button with id 99.
		/// </summary>
		void BuildCharacters(KGUIManager panel)
		{
			TalreLorCharacterScene scene = panel.GetComponent<TalreLorCharacterScene>();
			GameObject frame = Scene.Child(panel.transform, "_character_big_frame", new Vector3(0.0f, 2.0f, 0.0f));
			Scene.Child(frame.transform, "_spy_name_text", Vector3.zero).AddComponent<TextMesh>();
			GameObject keys = Scene.Child(panel.transform, "_keys", new Vector3(5.0f, 3.0f, 0.0f));
			Scene.Child(keys.transform, "_text", Vector3.zero).AddComponent<TextMesh>();
			keys.AddComponent<KGUIKey>();
			scene.kCharacterList = new Transform[FirstScene.Characters];
			for (int i = 0; i < FirstScene.Characters; i++)
			{
				scene.kCharacterList[i] = Scene.Child(frame.transform, "_spy" + i, Vector3.zero).transform;
				KGUICharacterButton button = Scene.Button<KGUICharacterButton>(panel, "_character" + i, i, new Vector3(-4.5f + i * 3.0f, -3.0f, 0.0f));
				button.kName = "Agent " + i;
				Scene.Set(button, "kUnLockNumber", 3 * i);
				Scene.Child(button.transform, "_name_text", new Vector3(0.0f, -1.0f, 0.0f)).AddComponent<TextMesh>();
				GameObject locked = Scene.Child(Scene.Child(button.transform, "_button", Vector3.zero).transform, "Locked", Vector3.zero);
				Scene.Child(locked.transform, "_unlock_text", Vector3.zero).AddComponent<TextMesh>();
				KGUICharacterToggleEvent toggle = button.gameObject.AddComponent<KGUICharacterToggleEvent>();
				toggle.kNormalState = Scene.Child(button.transform, "_normal", Vector3.zero).transform;
				toggle.kSelectedState = Scene.Child(button.transform, "_selected", Vector3.zero).transform;
				toggle.kDisabledState = locked.transform;
			}
			Scene.Button<KGUISimpleButton>(panel, "_close", 99, new Vector3(-5.0f, 3.0f, 0.0f));
		}

		/// <summary>
		/// Builds a swipe list of three help pages, each 1024 by 768, the same size as the list, so
		/// a snap moves by one page width, as the help test checks.
		/// </summary>
		void BuildHelp(KGUIManager panel)
		{
			GameObject list = Scene.Child(panel.transform, "_help_list", Vector3.zero);
			list.AddComponent<SwipeControl>();
			HelpList = list.AddComponent<KSwipeControList>();
			HelpList.kListWidth = 1024.0f;
			HelpList.kListHeight = 768.0f;
			HelpList.kAutoBoundAxis = KEnumAutoBoundAxis.XY;
			HelpList.kFirstListItemStartAt = KGUIAlign.KGUI_TOP;
			HelpList.kSwipeSmoothFactor = 10.0f;
			GameObject container = Scene.Child(list.transform, "_container", Vector3.zero);
			HelpList.kListItems = new KGUIListItem[3];
			for (int i = 0; i < 3; i++)
			{
				KGUIListItem page = Scene.Child(container.transform, "_page" + i, Vector3.zero).AddComponent<KGUIListItem>();
				page.kItemWidth = 1024.0f;
				page.kItemHeight = 768.0f;
				HelpList.kListItems[i] = page;
			}
			Scene.Button<KGUISimpleButton>(panel, "_close", 99, new Vector3(5.0f, 3.0f, -1.0f));
		}

		public T Element<T>(int panel, int id) where T : KGUIElement
		{
			return Element<T>(Panels[panel], id);
		}

		/// <summary>
		/// Searches the manager's children for the first T whose kId matches; a missing id throws
		/// KeyNotFoundException naming the manager, so a wrong id fails the test at once instead of
		/// tapping nothing.
		/// </summary>
		public static T Element<T>(KGUIManager manager, int id) where T : KGUIElement
		{
			foreach (T element in manager.GetComponentsInChildren<T>())
			{
				if (element.kId == id)
					return element;
			}
			throw new KeyNotFoundException(manager.name + " has no element " + id);
		}

		public void Tap(KGUIElement element)
		{
			Scene.Tap(Camera, element.transform.position);
		}

		public void TapDialog(string button)
		{
			// FindChild looks only at the dialog's direct children by name, so button must be
			// "_ok", "_yes" or "_no".
			Tap(Dialog.transform.FindChild(button).GetComponent<KGUIElement>());
		}

		public void Tap(int panel, int id)
		{
			Tap(Element<KGUIControlElement>(panel, id));
		}

		/// <summary>The camera rests on the panel, which alone has focus.</summary>
		public void AssertAt(int panel)
		{
			Assert.Equal(panel * PanelSpacing, Camera.transform.position.x, 3);
			for (int i = 0; i < Panels.Length; i++)
				Assert.Equal(i == panel, Panels[i].kIsFocus);
		}
	}

	/// <summary>
	/// Creates a panel named after its event type at x = index * PanelSpacing; for example the help
	/// panel (6) lands at x = 120.
	/// </summary>
	static KGUIManager Panel<T>(int index) where T : KGUIEvents
	{
		return Scene.Panel<T>(typeof(T).Name, new Vector3(index * PanelSpacing, 0.0f, 0.0f));
	}

	static KGUIToggleButton Toggle(KGUIManager panel, string name, int id, Vector3 localPosition)
	{
		KGUIToggleButton toggle = Scene.Button<KGUIToggleButton>(panel, name, id, localPosition);
		toggle.kToggleOn = Scene.Child(toggle.transform, "_on", Vector3.zero).AddComponent<MeshRenderer>().transform;
		toggle.kToggleOff = Scene.Child(toggle.transform, "_off", Vector3.zero).AddComponent<MeshRenderer>().transform;
		return toggle;
	}

	/// <summary>The player booted, the logo shown, then the main menu scene loaded as the logo movie loads it.</summary>
	static MenuScene Open()
	{
		KApplication app = Scene.Boot();
		MenuScene menu = new MenuScene();
		// The loader builds the first scene for its own name and the menu for MainMenuScene; any
		// other name in FirstScene.SceneNames loads with nothing built.
		EngineHost.RegisterSceneLoader(FirstScene.SceneNames, name =>
		{
			if (name == FirstScene.SceneNames[0])
				FirstScene.Build();
			else if (name == "MainMenuScene")
				menu.Build();
		});
		// One frame moves on to the logo scene, which stays empty here, before the menu is loaded
		// directly through LoadScene.
		EngineHost.Step(Scene.Frame);
		app.LoadScene("MainMenuScene");
		EngineHost.Step(Scene.Frame);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Scene.Run(PanelChange);
		Assert.Empty(EngineHost.Exceptions);
		return menu;
	}

	static void Escape()
	{
		Scene.Press(KeyCode.Escape);
	}

	[Fact]
	public void MainMenuChangesPanelsOpensLinksQuitsAndPlays()
	{
		MenuScene menu = Open();
		menu.AssertAt(MainPanel);
		Assert.False(menu.Fade.enabled);

		// Button 2 on the main panel moves to the menu panel; the fade is on from the tap until
		// the move ends.
		menu.Tap(MainPanel, 2);
		Assert.True(menu.Fade.enabled);
		Scene.Run(PanelChange);
		menu.AssertAt(MenuPanel);
		Assert.False(menu.Fade.enabled);

		menu.Tap(MenuPanel, 1);
		Scene.Run(PanelChange);
		menu.AssertAt(AchievementsPanel);
		menu.Tap(AchievementsPanel, 99);
		Scene.Run(PanelChange);
		menu.AssertAt(MenuPanel);
		// Escape backs out one panel, here from the menu panel to the main panel, and from
		// characters further down.
		Escape();
		Scene.Run(PanelChange);
		menu.AssertAt(MainPanel);

		menu.Tap(MainPanel, 1);
		Scene.Run(PanelChange);
		menu.AssertAt(CharactersPanel);
		Escape();
		Scene.Run(PanelChange);
		menu.AssertAt(MainPanel);

		menu.Tap(MainPanel, 3);
		menu.Tap(MainPanel, 4);
		Assert.Equal(new[] { "http://www.facebook.com/examplestudio", "http://twitter.com/examplestudio" }, EngineHost.OpenedUrls);

		// Escape on the main panel opens the quit dialog and takes focus from the panel; No closes
		// it without quitting, and Yes requests quit and shows the preloader.
		Escape();
		Assert.True(menu.Dialog.IsShown);
		Assert.False(menu.Panels[MainPanel].kIsFocus);
		menu.TapDialog("_no");
		Assert.False(menu.Dialog.IsShown);
		Assert.False(EngineHost.QuitRequested);
		Escape();
		menu.TapDialog("_yes");
		Assert.True(EngineHost.QuitRequested);
		Assert.True(menu.Preloader.IsShown());

		// Button 0 loads kNextSceneToLoad, set to GameLevelScene in Build, within one frame.
		menu.Tap(MainPanel, 0);
		Scene.Run(Scene.Frame);
		Assert.Equal("GameLevelScene", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SettingsTogglesMuteOrPlayTheMusicAndAreSaved()
	{
		MenuScene menu = Open();
		AudioSource music = KApplication.kInstance.GetComponent<AudioSource>();
		menu.Tap(MainPanel, 2);
		Scene.Run(PanelChange);
		menu.Tap(MenuPanel, 2);
		Scene.Run(PanelChange);
		menu.AssertAt(SettingsPanel);
		KGUIToggleButton musicToggle = menu.Element<KGUIToggleButton>(SettingsPanel, 0);
		Assert.True(musicToggle.kToggleState);
		Assert.True(music.isPlaying);

		menu.Tap(musicToggle);
		Assert.False(music.isPlaying);
		menu.Tap(musicToggle);
		Assert.True(music.isPlaying);
		// Tapping the sound toggle turns it off, which the restart below reads back as SoundOn
		// false.
		menu.Tap(SettingsPanel, 1);
		// Selected with the arrow keys, the music toggle flips on Return.
		Scene.Press(KeyCode.RightArrow);
		Scene.Press(KeyCode.LeftArrow);
		// Right then Left lands back on the first cell of the 2 by 2 navigation grid, which holds
		// the music toggle.
		Assert.True(musicToggle.kIsFocused);
		Scene.Press(KeyCode.Return);
		Assert.False(music.isPlaying);
		Assert.False(musicToggle.kToggleState);
		Assert.Empty(EngineHost.Exceptions);

		// Restart starts the program again from saved settings, so these checks show both switches
		// were written out and not just held in memory.
		KApplication app = Scene.Restart();
		Assert.False(app.GetEnvironment().GetBool("MusicOn"));
		Assert.False(app.GetEnvironment().GetBool("SoundOn"));
	}

	[Fact]
	public void CharactersAreChosenOrUnlockedWithKeysThroughTheDialog()
	{
		MenuScene menu = Open();
		KApplicationEnvironment env = KApplication.kInstance.GetEnvironment();
		// Five keys: agent 1 costs 3 * 1 = 3, leaving 2 after the unlock below.
		env.SetInteger("Keys", 5);
		menu.Tap(MainPanel, 1);
		Scene.Run(PanelChange);
		menu.AssertAt(CharactersPanel);
		KGUICharacterButton agent1 = menu.Element<KGUICharacterButton>(CharactersPanel, 1);
		KGUICharacterToggleEvent agent1Look = agent1.GetComponent<KGUICharacterToggleEvent>();
		Assert.True(agent1.IsLocked());
		Assert.Equal(KEnumLockButtonState.Locked, agent1Look.GetState());

		// Tapping a locked agent asks through the dialog before spending keys; Yes unlocks it and
		// the key counter text follows the new count.
		menu.Tap(agent1);
		Assert.True(menu.Dialog.IsShown);
		menu.TapDialog("_yes");
		Assert.False(menu.Dialog.IsShown);
		Assert.False(agent1.IsLocked());
		Assert.Equal(2, env.GetInterger("Keys"));
		Assert.Equal("2", menu.Panels[CharactersPanel].GetComponentInChildren<KGUIKey>().transform.FindChild("_text").GetComponent<TextMesh>().text);

		// Tapping an unlocked agent selects it: CharacterID becomes its id, its look turns
		// Selected, agent 0 stays Normal and the big frame shows its kName.
		menu.Tap(agent1);
		Assert.Equal(1, env.GetInterger("CharacterID"));
		Assert.Equal(KEnumLockButtonState.Selected, agent1Look.GetState());
		Assert.Equal(KEnumLockButtonState.Normal, menu.Element<KGUICharacterButton>(CharactersPanel, 0).GetComponent<KGUICharacterToggleEvent>().GetState());
		Assert.Equal("Agent 1", menu.Panels[CharactersPanel].transform.FindChild("_character_big_frame/_spy_name_text").GetComponent<TextMesh>().text);
		Assert.Empty(EngineHost.Exceptions);

		// After a restart the saved key count is still 2.
		KApplication app = Scene.Restart();
		Assert.False(app.GetEnvironment().GetBool("character1"));
		Assert.Equal(2, app.GetEnvironment().GetInterger("Keys"));
	}

	[Fact]
	public void HelpPagesSwipeAndSnapAndCreditsShow()
	{
		MenuScene menu = Open();
		menu.Tap(MainPanel, 2);
		Scene.Run(PanelChange);
		menu.Tap(MenuPanel, 3);
		Scene.Run(PanelChange);
		menu.AssertAt(HelpPanel);
		Transform pages = menu.HelpList.transform.FindChild("_container");

		// A finger drawn 400 pixels to the left, less than a page, snaps to the next page.
		EngineHost.Touch(0, new Vector2(700.0f, 384.0f), TouchPhase.Began);
		EngineHost.Step(Scene.Frame);
		EngineHost.Touch(0, new Vector2(300.0f, 384.0f), TouchPhase.Moved);
		EngineHost.Step(Scene.Frame);
		EngineHost.Touch(0, new Vector2(300.0f, 384.0f), TouchPhase.Ended);
		EngineHost.Step(Scene.Frame);
		Scene.Run(PanelChange);
		// One page is 1024 pixels at 76.8 pixels per unit, about 13.33 units, so the container
		// snapped exactly one page to the left.
		Assert.Equal(-1024.0f / 76.8f, pages.localPosition.x, 2);

		// Escape from help returns to the menu panel, and the help list is expected back on its
		// first page.
		Escape();
		Scene.Run(PanelChange);
		menu.AssertAt(MenuPanel);
		Assert.Equal(0.0f, pages.localPosition.x, 2);

		menu.Tap(MenuPanel, 2);
		Scene.Run(PanelChange);
		// Settings button 2 opens credits; their close button returns to settings, not to the main
		// panel.
		menu.Tap(SettingsPanel, 2);
		Scene.Run(PanelChange);
		menu.AssertAt(CreditsPanel);
		menu.Tap(CreditsPanel, 99);
		Scene.Run(PanelChange);
		menu.AssertAt(SettingsPanel);
		Assert.Empty(EngineHost.Exceptions);
	}
}
