/*
 * xUnit tests of the GUI layer: each builds panels, lists, buttons and dialogs under a GUI camera,
 * drives them with taps, frame-by-frame touch drags, key presses or simulated gamepad buttons, and
 * checks focus, looks, reported events and scene loads. Boot registers a scene loader so that
 * app.LoadScene builds either the first scene or the test's own scene through a builder such as
 * BuildLevelSelectScene. ControlPanel starts a fresh engine with a single focused panel whose
 * RecordingEvents collects the reports in order. Element underlies every control helper; Look,
 * LevelButton and SimpleButton add state looks, and ButtonPages and PagedList lay elements out in
 * screen-wide pages.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Level and sub-level select, GUI controls, and gamepad and keyboard navigation, each driven through the GUI
/// camera, the KGUIManagers and their scene classes as a scene holds them.
/// </summary>
public class GuiTests
{
	#region scene helpers
	/// <summary>A GUI element with its id and a 2x2 hit box (the element's collider is half its bound).</summary>
	static T Element<T>(Transform parent, int id, Vector3 localPosition) where T : KGUIElement
	{
		// The child is named after the type plus the id, for example KGUISimpleButton1.
		Transform t = Scene.Child(parent, typeof(T).Name + id, localPosition).transform;
		T element = t.gameObject.AddComponent<T>();
		element.kId = id;
		// A 4 by 4 bound gives each element a 2 by 2 hit box, so a drag that ends 3 units from the
		// element's centre leaves it.
		element.kBoundOfTheElement = new Bounds(Vector3.zero, new Vector3(4.0f, 4.0f, 1.0f));
		return element;
	}

	/// <summary>A level button with its normal, over, down and disable looks; "..._text..." children are text meshes.</summary>
	static KGUIListItemButton LevelButton(Transform parent, int id, Vector3 localPosition, params string[] parts)
	{
		KGUIListItemButton button = Element<KGUIListItemButton>(parent, id, localPosition);
		button.kNormal = Look(button.transform, "_normal", parts);
		button.kOver = Look(button.transform, "_over", parts);
		button.kDown = Look(button.transform, "_down", parts);
		// The disable look gets no parts, so a disabled button shows only its bare renderer.
		button.kDisable = Look(button.transform, "_disable");
		return button;
	}

	static Transform Look(Transform button, string name, params string[] parts)
	{
		Transform look = Scene.Child(button, name).transform;
		look.gameObject.AddComponent<MeshRenderer>();
		foreach (string part in parts)
		{
			GameObject go = Scene.Child(look, part);
			// Names containing "text", such as _key_text, _text and _text_grade, get a TextMesh;
			// any other part, such as _key_image, gets a MeshRenderer.
			if (part.Contains("text"))
				go.AddComponent<TextMesh>();
			else
				go.AddComponent<MeshRenderer>();
		}
		return look;
	}

	/// <summary>A simple button keeping its own scale in every state (the scene's state scales are offsets of zero).</summary>
	static KGUISimpleButton SimpleButton(Transform parent, int id, Vector3 localPosition)
	{
		KGUISimpleButton button = Element<KGUISimpleButton>(parent, id, localPosition);
		button.kScaleOnNormal = button.kScaleOnOver = button.kScaleOnDown = Vector3.zero;
		return button;
	}

	/// <summary>The message dialog: title, message and the OK, Yes and No buttons (ids 0, 1, 2), parked off screen.</summary>
	static KGUIMessageDialog MessageDialog(Vector3 position)
	{
		GameObject go = new GameObject("MessageDialog");
		go.transform.position = position;
		KGUIMessageDialog dialog = go.AddComponent<KGUIMessageDialog>();
		// The dialog takes touch input only.
		dialog.kInputType = KGUIInputType.K_TOUCH_ONLY;
		go.AddComponent<TalreLorMessageDialogEvent>();
		Scene.Child(go.transform, "_title").AddComponent<TextMesh>();
		GameObject message = Scene.Child(go.transform, "_message");
		message.AddComponent<TextMesh>();
		message.AddComponent<KGUIMultilineTextMesh>();
		// OK sits at the centre below the message, with Yes to its left and No to its right. The
		// dialog test shows that YesOrNo hides OK and a toast hides Yes and No.
		SimpleButton(go.transform, 0, new Vector3(0.0f, -3.0f, 0.0f));
		SimpleButton(go.transform, 1, new Vector3(-3.0f, -3.0f, 0.0f));
		SimpleButton(go.transform, 2, new Vector3(3.0f, -3.0f, 0.0f));
		return dialog;
	}

	/// <summary>The player's start, with the scene of the given name built by build when it loads.</summary>
	static KApplication Boot(string sceneName, System.Action build)
	{
		KApplication app = Scene.Boot();
		// FirstScene.SceneNames[0] builds the first scene, sceneName runs the test's builder, and
		// any other registered name builds nothing.
		EngineHost.RegisterSceneLoader(FirstScene.SceneNames, name =>
		{
			if (name == FirstScene.SceneNames[0])
				FirstScene.Build();
			else if (name == sceneName)
				build();
		});
		return app;
	}

	/// <summary>A finger put down at one world point, moved in steps of a frame to another and lifted there.</summary>
	static void Drag(Vector3 from, Vector3 to, int steps)
	{
		// Both points are converted through the GUI camera. The implicit Vector3 to Vector2
		// conversion drops the depth.
		Vector2 start = Scene.FindGuiCamera().WorldToScreenPoint(from);
		Vector2 end = Scene.FindGuiCamera().WorldToScreenPoint(to);
		// Each touch phase is followed by one frame, so a drag takes steps + 2 frames. With steps
		// = 3, the finger moves to 1/3, 2/3 and then all of the way before it is lifted.
		EngineHost.Touch(0, start, TouchPhase.Began);
		EngineHost.Step(Scene.Frame);
		for (int i = 1; i <= steps; i++)
		{
			EngineHost.Touch(0, Vector2.Lerp(start, end, (float)i / steps), TouchPhase.Moved);
			EngineHost.Step(Scene.Frame);
		}
		EngineHost.Touch(0, end, TouchPhase.Ended);
		EngineHost.Step(Scene.Frame);
	}

	/// <summary>The scene class of a panel of plain controls: it records what they report.</summary>
	public class RecordingEvents : KGUIEvents
	{
		public readonly List<string> kReported = new List<string>();

		public override void OnButtonPressed(int buttonid) { kReported.Add("pressed " + buttonid); }
		public override void OnButtonReleased(int buttonid) { kReported.Add("released " + buttonid); }
		public override void OnToggle(int buttonid, bool state) { kReported.Add("toggle " + buttonid + " " + state); }
		/// <summary>
		/// Values are formatted with two decimals, so a half-way slider reports 0.50.
		/// </summary>
		public override void OnSliderChange(int elementid, float x, float y) { kReported.Add("slider " + elementid + " " + x.ToString("0.00")); }
		public override void OnSliderReleased(int elementid, float x, float y) { kReported.Add("slider released " + elementid + " " + x.ToString("0.00")); }
	}

	/// <summary>A focused panel with its recording scene class, seen by the GUI camera, in a fresh engine.</summary>
	static KGUIManager ControlPanel(System.Action<KGUIManager> build)
	{
		Scene.Fresh();
		KGUIManager panel = null;
		EngineHost.Build(() =>
		{
			Scene.GuiCamera(new Vector3(0.0f, 0.0f, -10.0f));
			panel = Scene.Panel<RecordingEvents>("ControlPanel", Vector3.zero);
			panel.kIsFocusOnLoad = true;
			build(panel);
		});
		// One frame is stepped after the build, so the panel has run once before the test touches
		// it.
		EngineHost.Step(Scene.Frame);
		return panel;
	}
	#endregion

	#region level and sub-level select
	/// <summary>
	/// The sub-level panel sits 20 units to the right of the world panel. Drags aimed at that panel
	/// are offset by this vector.
	/// </summary>
	static readonly Vector3 kSubLevelPanel = new Vector3(20.0f, 0.0f, 0.0f);

	/// <summary>A paged list (KSwipeControList with its SwipeControl and KSwipeDirection) of screen-wide list items holding the buttons;
	/// the buttons have no colliders of their own and take their touches through the list (child events).</summary>
	static KSwipeControList ButtonPages(Transform panel, int pages, int perPage, System.Func<Transform, int, Vector3, KGUIListItemButton> button)
	{
		KSwipeControList list = Element<KSwipeControList>(panel, 0, new Vector3(0.0f, 0.0f, 1.0f));
		list.kListWidth = 1024.0f;
		list.kListHeight = 768.0f;
		// The bound, 26.67 by 20, keeps the 1024:768 ratio of the list.
		list.kBoundOfTheElement = new Bounds(Vector3.zero, new Vector3(26.67f, 20.0f, 1.0f));
		list.kFirstListItemStartAt = KGUIAlign.KGUI_TOP;
		// The highest page index is pages - 1; the level select uses two sub-level pages.
		list.kMaxValueOfIndex = pages - 1;
		list.kEnableChildEvent = true;
		list.kSwipeSmoothFactor = 10.0f;
		list.gameObject.AddComponent<SwipeControl>();
		list.gameObject.AddComponent<KSwipeDirection>();
		Transform container = Scene.Child(list.transform, "_container").transform;
		list.kListItems = new KGUIListItem[pages];
		for (int p = 0; p < pages; p++)
		{
			KGUIListItem page = Scene.Child(container, "Page" + p).AddComponent<KGUIListItem>();
			page.kItemWidth = 1024.0f;
			page.kItemHeight = 768.0f;
			list.kListItems[p] = page;
			for (int i = 0; i < perPage; i++)
				button(page.transform, p * perPage + i, new Vector3((i % 4 - 1.5f) * 2.5f, 1.0f - (i / 4) * 2.5f, 0.0f)).kIsAutoCollider = false;
		}
		return list;
	}

	/// <summary>The level-select scene: the world panel (a page per world), the sub-level panel (two pages of eight,
	/// navigable by controller), the camera tween between them, the message dialog and the preloader.</summary>
	static void BuildLevelSelectScene()
	{
		Camera camera = Scene.GuiCamera(new Vector3(0.0f, 0.0f, -10.0f));
		KGUIManager worlds = Scene.Panel<TalreLorLevelScene>("LevelPanel", Vector3.zero);
		worlds.GetComponent<TalreLorLevelScene>().kNextSceneToLoad = "MainMenuScene";
		// Each world gets one page and one button, with ids 0 to Worlds - 1.
		ButtonPages(worlds.transform, FirstScene.Worlds, 1, (page, id, position) =>
		{
			KGUIListItemButton world = LevelButton(page, id, position, "_key_text");
			world.gameObject.AddComponent<KGUISectorLevelInfo>();
			return world;
		});
		SimpleButton(worlds.transform, 99, new Vector3(-5.0f, 4.0f, 0.0f));

		KGUIManager subLevels = Scene.Panel<TalreLorSubLevelScene>("SubLevelPanel", kSubLevelPanel);
		List<KGUIElement> elements = new List<KGUIElement>();
		// Two pages hold SubLevels / 2 buttons each, so the buttons on the second page continue
		// the ids from SubLevels / 2.
		KSwipeControList subList = ButtonPages(subLevels.transform, 2, FirstScene.SubLevels / 2, (page, id, position) =>
		{
			KGUIListItemButton sub = LevelButton(page, id, position, "_text", "_text_grade", "_key_image");
			sub.gameObject.AddComponent<KGUISubLevelInfo>();
			elements.Add(sub);
			return sub;
		});
		// kElements holds the sub-level buttons first, then the list and then the back button with
		// id 99. The 4 by 4 navigation grid set below is used with these elements.
		elements.Add(subList);
		elements.Add(SimpleButton(subLevels.transform, 99, new Vector3(-6.0f, 4.5f, 0.0f)));
		subLevels.kInputType = KGUIInputType.K_MOUSE_TOUCH;
		subLevels.kElements = elements.ToArray();
		subLevels.kIsRegisterForGameController = true;
		subLevels.kNavigationRowAndColumn = new KIntVector2 { x = 4, y = 4 };

		camera.gameObject.AddComponent<KCamera>().kInitOnAwake = true;
		KGUICameraTween tween = camera.gameObject.AddComponent<KGUICameraTween>();
		tween.kEnabled = true;
		// The tween's targets are the world panel and then the sub-level panel.
		tween.kGUITargets.Add(worlds);
		tween.kGUITargets.Add(subLevels);
		camera.gameObject.AddComponent<TalreLorLevelSceneTweenEvent>();
		camera.gameObject.AddComponent<KGUICameraEvents>().kGUIManager = worlds;

		// The dialog is parked at y=100, out of the camera's view, until it is shown.
		MessageDialog(new Vector3(0.0f, 100.0f, 0.0f));
		GameObject preloader = new GameObject("PreLoader");
		preloader.AddComponent<KGUIPreLoader>().kDisableOnStart = true;
		new GameObject("KKeyBoardController").AddComponent<KKeyBoardController>();
	}

	[Fact]
	public void LevelSelectShowsSavedProgressAndLoadsThePickedSubLevel()
	{
		KApplication app = Boot("GameLevelScene", BuildLevelSelectScene);
		KLevelSave save = app.GetLevelInfo().GetUser().GetInfo();
		// With world 1 unlocked, the test expects worlds 0 and 1 enabled and worlds 2 and 3
		// disabled.
		save.GetLevelOf(1).SetState(KEnumLevelSaveGameState.K_UNLOCKED);
		// Sub-level 0 is completed with rank 1 and the key. The test reads these back as the text
		// "1", the grade "B" and a shown key image; in the finished dialog, rank 0 shows as "A".
		KLevelSaveGameInfo first = save.GetLevelOf(0).GetSubLevelOf(0).GetGameInfo();
		first.SetState(KEnumLevelSaveGameState.K_COMPLETED);
		first.SetRank(1);
		first.SetLevelItem((int)KEnums.KEnumSpecialItem.Key, true);
		save.GetLevelOf(0).GetSubLevelOf(1).GetGameInfo().SetState(KEnumLevelSaveGameState.K_UNLOCKED);
		// Sub-levels 1 and 9 are unlocked; others, such as 3, stay locked and must show their
		// disable look.
		save.GetLevelOf(0).GetSubLevelOf(9).GetGameInfo().SetState(KEnumLevelSaveGameState.K_UNLOCKED);
		// With fromWhat 1, the loaded scene must focus the world panel. The keyboard test sets 3
		// and expects the sub-level panel to be focused.
		app.GetEnvironment().SetInteger("fromWhat", 1);

		app.LoadScene("GameLevelScene");
		Scene.Run(1.5f);
		KGUIManager worlds = GameObject.Find("LevelPanel").GetComponent<KGUIManager>();
		KGUIListItemButton[] worldButtons = worlds.GetComponentsInChildren<KGUIListItemButton>();
		Assert.True(worlds.kIsFocus);
		Assert.Equal(new[] { false, false, true, true }, System.Array.ConvertAll(worldButtons, b => b.kIsDiabled));
		Assert.Equal("1/15", Scene.Text(worldButtons[0], "_normal/_key_text"));

		Scene.Tap(worldButtons[0]);
		Scene.Run(1.5f);
		KGUIManager subLevels = GameObject.Find("SubLevelPanel").GetComponent<KGUIManager>();
		KGUIListItemButton[] subButtons = subLevels.GetComponentsInChildren<KGUIListItemButton>();
		Assert.True(subLevels.kIsFocus);
		Assert.Equal("1", Scene.Text(subButtons[0], "_normal/_text"));
		Assert.Equal("B", Scene.Text(subButtons[0], "_normal/_text_grade"));
		Assert.True(subButtons[0].transform.Find("_normal/_key_image").gameObject.activeSelf);
		Assert.Equal("", Scene.Text(subButtons[1], "_normal/_text_grade"));
		Assert.False(subButtons[1].transform.Find("_normal/_key_image").gameObject.activeSelf);
		Assert.True(subButtons[3].kIsDiabled);
		Assert.True(subButtons[3].kDisable.GetComponent<Renderer>().enabled);
		Assert.False(subButtons[3].kNormal.GetComponent<Renderer>().enabled);

		// A short swipe across an open sub-level's button does not pick it.
		Drag(subButtons[1].transform.position - new Vector3(0.3f, 0.0f, 0.0f), subButtons[1].transform.position + new Vector3(0.3f, 0.0f, 0.0f), 3);
		Scene.Run(1.2f);
		Assert.Equal("GameLevelScene", Application.loadedLevelName);

		// A swipe to the left turns to the second page, sub-levels 9 to 16.
		Drag(kSubLevelPanel + new Vector3(4.0f, 0.0f, 0.0f), kSubLevelPanel + new Vector3(-4.0f, 0.0f, 0.0f), 3);
		Scene.Run(2.0f);
		Assert.Equal(kSubLevelPanel.x, subButtons[9].transform.parent.position.x, 1);

		// The locked bonus explains itself in the message dialog; OK closes it and gives the panel back.
		Scene.Tap(subButtons[15]);
		KGUIMessageDialog dialog = Object.FindObjectOfType(typeof(KGUIMessageDialog)) as KGUIMessageDialog;
		Assert.True(dialog.IsShown);
		Assert.False(subLevels.kIsFocus);
		Assert.StartsWith("Clear all 15 levels", Scene.Text(dialog, "_message"));
		Scene.Tap(dialog.kElements[0]);
		Assert.False(dialog.IsShown);
		Assert.True(subLevels.kIsFocus);

		// Scene.Get reads the scene class's kPreLoader; the preloader must appear as soon as an
		// open sub-level is tapped.
		KGUIPreLoader preLoader = Scene.Get<KGUIPreLoader>(subLevels.GetComponent<TalreLorSubLevelScene>(), "kPreLoader");
		Assert.False(preLoader.IsShown());
		Scene.Tap(subButtons[9]);
		Assert.True(preLoader.IsShown());
		Scene.Run(1.2f);
		// Picking sub-level 9 loads scene index FirstLevelScene + 9 and stores 9 under SubLevel.
		Assert.Equal(FirstScene.FirstLevelScene + 9, Application.loadedLevel);
		Assert.Equal(9, app.GetEnvironment().GetInterger("SubLevel"));
		Assert.Empty(EngineHost.Exceptions);
	}
	#endregion

	#region GUI controls
	/// <summary>A panel holding a paged swipe list of three screen-wide pages with its page dots; the panel takes the
	/// pad's page buttons (kAutoEventReceiveEnabled) and has focus from the start.</summary>
	static KGUISwipeList PagedList(Vector3 position)
	{
		KGUIManager panel = new GameObject("PagePanel").AddComponent<KGUIManager>();
		panel.transform.position = position;
		panel.kInputType = KGUIInputType.K_TOUCH_ONLY;
		panel.kIsFocusOnLoad = true;
		panel.kIsRegisterForGameController = true;
		panel.kAutoEventReceiveEnabled = true;
		// The list is placed at (-6.67, 5), half of a 13.33 by 10 area. 13.33 units is also the
		// page step that the swipe tests measure.
		KGUISwipeList list = Element<KGUISwipeList>(panel.transform, 0, new Vector3(-6.67f, 5.0f, 0.0f));
		list.kListWidth = list.kSnapGridWidth = 1024.0f;
		list.kListHeight = 768.0f;
		list.kFirstListItemStartAt = KGUIAlign.KGUI_TOP;
		list.kIsSwipeEnabled = list.kIsSwipeSnapEnabled = true;
		list.kSnapGridEase = 2.0f;
		list.kTouchSensitivity = 0.4f;
		// A swipe counts only after at least 0.5 s and 50 of distance, and its speed is capped at
		// 5.
		list.kSwipeControl = new KGUISwipeControl { kTouchMinTime = 0.5f, kTouchMinDistance = 50.0f, kMaxSwipeSpeed = 5.0f };
		list.kListItems = new KGUILinkedListItem[3];
		KGUIScrollPageNavigator dots = Scene.Child(panel.transform, "_dots").AddComponent<KGUIScrollPageNavigator>();
		for (int i = 0; i < 3; i++)
		{
			list.kListItems[i] = Scene.Child(list.transform, "Page" + i).AddComponent<KGUILinkedListItem>();
			list.kListItems[i].kItemWidth = 1024.0f;
			KGUISimpleNavigatorItem dot = Scene.Child(dots.transform, "Dot" + i).AddComponent<KGUISimpleNavigatorItem>();
			// Each dot shows its selection through the _selected child, whose activeSelf DotShown
			// reads.
			dot.kSelected = Scene.Child(dot.transform, "_selected");
			dots.kNavigatorItems.Add(dot);
		}
		list.kPageNavigator = dots;
		return list;
	}

	static bool DotShown(KGUISwipeList list, int page)
	{
		return ((KGUISimpleNavigatorItem)list.kPageNavigator.kNavigatorItems[page]).kSelected.activeSelf;
	}

	[Fact]
	public void ButtonToggleAndSliderReportTheirTouchesToThePanel()
	{
		KGUISimpleButton button = null;
		KGUIToggleButton toggle = null;
		KGUISimpleSlider slider = null;
		KGUIManager panel = ControlPanel(p =>
		{
			button = SimpleButton(p.transform, 1, new Vector3(-4.0f, 2.0f, 0.0f));
			toggle = Element<KGUIToggleButton>(p.transform, 2, new Vector3(0.0f, 2.0f, 0.0f));
			toggle.kToggleOn = Look(toggle.transform, "_on");
			toggle.kToggleOff = Look(toggle.transform, "_off");
			slider = Element<KGUISimpleSlider>(p.transform, 3, new Vector3(-2.0f, -2.0f, 0.0f));
			slider.kBoundOfTheElement = new Bounds(Vector3.zero, new Vector3(8.0f, 4.0f, 1.0f));
			// The draggable area is 4 wide and 0 high, so the knob moves only along x. A 2-unit
			// drag in two steps reports 0.25, then 0.50.
			slider.kDraggableArea = new Rect(0.0f, 0.0f, 4.0f, 0.0f);
		});
		// The toggle starts off, with its on look hidden.
		Assert.False(toggle.kToggleOn.GetComponent<Renderer>().enabled);

		Scene.Tap(button);
		Scene.Tap(toggle);
		Drag(slider.transform.position, slider.transform.position + new Vector3(2.0f, 0.0f, 0.0f), 2);

		Assert.True(toggle.kToggleState);
		Assert.True(toggle.kToggleOn.GetComponent<Renderer>().enabled);
		Assert.False(toggle.kToggleOff.GetComponent<Renderer>().enabled);
		Assert.Equal(0.5f, slider.GetVaule().x, 3);
		Assert.Equal(new[] { "pressed 1", "released 1", "toggle 2 True", "slider 3 0.25", "slider 3 0.50", "slider released 3 0.50" },
			panel.GetComponent<RecordingEvents>().kReported);

		// A touch that leaves the toggle before it ends keeps its state.
		Drag(toggle.transform.position, new Vector3(3.0f, 2.0f, 0.0f), 1);
		Assert.True(toggle.kToggleState);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AHorizontalTouchDragMovesTheSliderAlongItsTrackLikeTheMouse()
	{
		KGUISlider slider = null;
		KGUIManager panel = ControlPanel(p =>
		{
			slider = Element<KGUISlider>(p.transform, 4, new Vector3(0.0f, -2.0f, 0.0f));
			slider.kNormal = Look(slider.transform, "_normal");
			slider.kOver = Look(slider.transform, "_over");
			slider.kDown = Look(slider.transform, "_down");
			slider.kDisable = Look(slider.transform, "_disable");
			slider.kSliderValueRange = new Vector2(0.0f, 1.0f);
			slider.kSliderTouchSensitivity = 1.0f;
		});

		Drag(slider.transform.position, slider.transform.position + new Vector3(2.0f, 0.0f, 0.0f), 2);

		// After the 2-unit drag, the slider is expected at x=0 with z raised to 0.1. The released
		// value is the top of its 0 to 1 range.
		Assert.Equal(new Vector3(0.0f, -2.0f, 0.1f), slider.transform.localPosition);
		Assert.Contains("slider released 4 1.00", panel.GetComponent<RecordingEvents>().kReported);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AVerticalListPlacesItsFirstItemAndPagesByItsHeight()
	{
		KSwipeControListY list = null;
		ControlPanel(p =>
		{
			GameObject go = Scene.Child(p.transform, "List");
			go.AddComponent<SwipeControlY>();
			list = go.AddComponent<KSwipeControListY>();
			list.kListWidth = 384.0f;
			list.kListHeight = 768.0f;
			Transform container = Scene.Child(go.transform, "_container").transform;
			list.kListItems = new[] { Scene.Child(container, "Item0").AddComponent<KGUIListItem>() };
		});

		// The first item is expected 10 units above the list, and SwipeControlY's part width must
		// equal the screen height.
		Assert.Equal(10.0f, list.kListItems[0].transform.localPosition.y, 3);
		Assert.Equal(Screen.height, list.GetComponent<SwipeControlY>().partWidth, 1);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ASwipeSnapsThePagedListToTheNextPageAndAShortDragSnapsBack()
	{
		Scene.Fresh();
		KGUISwipeList list = null;
		EngineHost.Build(() =>
		{
			Scene.GuiCamera(new Vector3(0.0f, 0.0f, -10.0f));
			list = PagedList(Vector3.zero);
		});
		EngineHost.Step(Scene.Frame);
		Transform firstPage = list.kListItems[0].transform;

		// A 6-unit swipe to the left must move the first page from 0 to -13.33 and switch the
		// shown dot from 0 to 1.
		Drag(new Vector3(3.0f, 0.0f, 0.0f), new Vector3(-3.0f, 0.0f, 0.0f), 3);
		Scene.Run(1.0f);
		Assert.Equal(-13.33f, firstPage.localPosition.x, 2);
		Assert.True(DotShown(list, 1));
		Assert.False(DotShown(list, 0));

		// A 0.3-unit drag spread over ten frames must snap back to page 1, leaving the first page
		// at -13.33.
		Drag(Vector3.zero, new Vector3(0.3f, 0.0f, 0.0f), 10);
		Scene.Run(1.0f);
		Assert.Equal(-13.33f, firstPage.localPosition.x, 2);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MessageDialogAnswersItsCallerAndTheToastHidesItself()
	{
		KGUIMessageDialog dialog = null;
		KGUIManager panel = ControlPanel(p => dialog = MessageDialog(new Vector3(0.0f, 100.0f, 0.0f)));
		int answer = -1;
		dialog.SetParent(panel);
		// The handler records the id of the button released in the dialog.
		dialog.OnButtonReleasedEvent = (buttonId, requestId, data) => answer = buttonId;

		// YesOrNo takes focus from the parent panel, hides OK and shows No. Tapping No (id 2)
		// closes the dialog and returns focus.
		dialog.ShowDialog(new Vector3(0.0f, 0.0f, -5.0f), "Unlock", "Spend 3 keys?", KEnumGUIMessageDialog.YesOrNo);
		Assert.False(panel.kIsFocus);
		Assert.Equal("Unlock", Scene.Text(dialog, "_title"));
		Assert.False(dialog.kElements[0].gameObject.activeSelf);
		Assert.True(dialog.kElements[2].gameObject.activeSelf);
		Scene.Tap(dialog.kElements[2]);
		Assert.Equal(2, answer);
		Assert.False(dialog.IsShown);
		Assert.True(panel.kIsFocus);

		// A toast with a 2 s lifetime shows no Yes or No. After 2.1 s it must be hidden and back
		// at its parked y=100.
		dialog.ShowToast(new Vector3(0.0f, 4.0f, -5.0f), "Achievement", "First steps", 2.0f);
		Assert.True(dialog.IsShown);
		Assert.False(dialog.kElements[1].gameObject.activeSelf);
		Assert.False(dialog.kElements[2].gameObject.activeSelf);
		Scene.Run(2.1f);
		Assert.False(dialog.IsShown);
		Assert.Equal(100.0f, dialog.transform.position.y);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void FinishedDialogShowsTimeBestTimeRankStarsTriesAndKeys()
	{
		TalreLorHudFinishedEvent finished = null;
		KGUIHudStar stars = null;
		KGUIKey keys = null;
		Scene.Fresh();
		EngineHost.Build(() =>
		{
			Scene.GuiCamera(new Vector3(0.0f, 0.0f, -10.0f));
			GameObject go = new GameObject("FinishedDialog");
			go.transform.position = new Vector3(0.0f, 100.0f, 0.0f);
			go.AddComponent<KGUIDialog>().kInputType = KGUIInputType.K_TOUCH_ONLY;
			finished = go.AddComponent<TalreLorHudFinishedEvent>();
			Element<KGUIButton>(go.transform, 0, new Vector3(-4.0f, -3.0f, 0.0f)).name = "Mainmenu";
			Element<KGUIButton>(go.transform, 1, new Vector3(0.0f, -3.0f, 0.0f)).name = "Restart";
			Element<KGUIButton>(go.transform, 2, new Vector3(4.0f, -3.0f, 0.0f)).name = "_next";
			Scene.Widget<KGUIHudTime>(go.transform, "Time", "_text");
			Scene.Widget<KGUIHudBestTime>(go.transform, "BestTime", "_text");
			Scene.Widget<KGUIHudRank>(go.transform, "Rank", "_text");
			Scene.Widget<KGUIHudTries>(go.transform, "Tries", "_try_text", "_try");
			keys = Scene.Widget<KGUIKey>(go.transform, "Keys", "_text");
			foreach (string widget in new[] { "BestTime", "Rank" })
				Scene.Child(go.transform.Find(widget), "_blink_green").AddComponent<Animator>();
			stars = Scene.Widget<KGUIHudStar>(go.transform, "Stars");
			stars.kStarGameObjects = new GameObject[3];
			stars.kStarOutLineGameObjects = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				stars.kStarGameObjects[i] = Look(stars.transform, "_star" + i).gameObject;
				stars.kStarOutLineGameObjects[i] = Look(stars.transform, "_outline" + i).gameObject;
			}
		});
		EngineHost.Step(Scene.Frame);
		KGUIDialog dialog = finished.GetComponent<KGUIDialog>();

		dialog.ShowDialog(new Vector3(0.0f, 0.0f, -1.0f));
		// 12.5 and 10.25 s are expected as "12:50" and "10:25". With the final flag true, the
		// best-time blink is shown until it turns off again within the 6.1 s run below.
		finished.ShowTime(12.5f, 10.25f, true);
		finished.ShowRank(0, true);
		// Two stars show the first two star objects and leave only the third outline visible.
		finished.ShowStar(2);
		finished.ShowTries(1);
		keys.SetKeyCount(3);

		Assert.True(dialog.IsShown);
		Assert.Equal("12:50", Scene.Text(dialog, "Time/_text"));
		Assert.Equal("10:25", Scene.Text(dialog, "BestTime/_text"));
		Assert.Equal("A", Scene.Text(dialog, "Rank/_text"));
		Assert.Equal("Try", Scene.Text(dialog, "Tries/_try_text"));
		Assert.Equal("1", Scene.Text(dialog, "Tries/_try"));
		Assert.Equal("3", Scene.Text(dialog, "Keys/_text"));
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(stars.kStarGameObjects, s => s.GetComponent<Renderer>().enabled));
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(stars.kStarOutLineGameObjects, s => s.GetComponent<Renderer>().enabled));
		Assert.True(dialog.transform.Find("Rank/_blink_green").gameObject.activeSelf);
		Scene.Run(6.1f);
		Assert.False(dialog.transform.Find("Rank/_blink_green").gameObject.activeSelf);
		Assert.False(dialog.transform.Find("BestTime/_blink_green").gameObject.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}
	#endregion

	#region gamepad and keyboard navigation
	[Fact]
	public void KeyboardArrowsMoveTheSelectionAndReturnPicksTheSubLevel()
	{
		KApplication app = Boot("GameLevelScene", BuildLevelSelectScene);
		app.GetLevelInfo().GetUser().GetInfo().GetLevelOf(0).GetSubLevelOf(1).GetGameInfo().SetState(KEnumLevelSaveGameState.K_UNLOCKED);
		// With fromWhat 3, the level select opens on the sub-level panel with button 0 focused.
		app.GetEnvironment().SetInteger("fromWhat", 3);

		app.LoadScene("GameLevelScene");
		Scene.Run(1.5f);
		KGUIManager subLevels = GameObject.Find("SubLevelPanel").GetComponent<KGUIManager>();
		KGUIListItemButton[] subButtons = subLevels.GetComponentsInChildren<KGUIListItemButton>();
		Assert.True(subLevels.kIsFocus);
		Assert.True(subButtons[0].kIsFocused);

		// The right arrow moves focus from button 0 to button 1, and Return loads scene index
		// FirstLevelScene + 1.
		Scene.Press(KeyCode.RightArrow);
		Assert.False(subButtons[0].kIsFocused);
		Assert.True(subButtons[1].kIsFocused);
		Scene.Press(KeyCode.Return);
		Scene.Run(1.2f);
		Assert.Equal(FirstScene.FirstLevelScene + 1, Application.loadedLevel);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PadPageButtonsTurnTheSwipeListPages()
	{
		KGUISwipeList list = null;
		GameObject padHint = null;
		KApplication app = Boot("MainMenuScene", () =>
		{
			Scene.GuiCamera(new Vector3(0.0f, 0.0f, -10.0f));
			list = PagedList(Vector3.zero);
			padHint = new GameObject("PadHint");
			padHint.AddComponent<TalreLorControllerElement>();
			new GameObject("KGTAtlasController").AddComponent<KGTAtlasController>();
		});
		app.LoadScene("MainMenuScene");
		Scene.Run(0.2f);
		// The pad hint stays inactive until pad 1 is reported as connected.
		Assert.False(padHint.activeSelf);
		GreenThrottle.Instance.SetConnected(1, true);
		Assert.True(padHint.activeSelf);

		// A press and release of R1 on pad 1 turns to page 1, putting the first page at -13.33. L1
		// turns back to page 0.
		GreenThrottle.Instance.SetButton((int)TalreLorButton.talreLorButtonR1, 1, true);
		GreenThrottle.Instance.SetButton((int)TalreLorButton.talreLorButtonR1, 1, false);
		Scene.Run(1.0f);
		Assert.Equal(-13.33f, list.kListItems[0].transform.localPosition.x, 2);
		Assert.True(DotShown(list, 1));

		GreenThrottle.Instance.SetButton((int)TalreLorButton.talreLorButtonL1, 1, true);
		GreenThrottle.Instance.SetButton((int)TalreLorButton.talreLorButtonL1, 1, false);
		Scene.Run(1.0f);
		Assert.Equal(0.0f, list.kListItems[0].transform.localPosition.x, 2);
		Assert.True(DotShown(list, 0));
		Assert.Empty(EngineHost.Exceptions);
	}
	#endregion
}
