using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test side of a scene: a fresh engine with persistentDataPath in a new temporary folder, and the
/// serialized fields a scene would set.
/// </summary>
static class Scene
{
	public const float Frame = 1.0f / 30.0f;

	public static string Fresh()
	{
		EngineHost.Reset();
		// A new start of the program: the app's validity flag is static and only ever set false.
		typeof(KApplication).GetField("kIsInternalValid", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
		GooglePlayGames.PlayGamesPlatform.Reset();
		GreenThrottle.Reset();
		EngineHost.LogWriter = null;
		string path = Path.Combine(Path.GetTempPath(), "scripts-test-" + Guid.NewGuid().ToString("N"));
		EngineHost.SetPersistentDataPath(path);
		return path;
	}

	/// <summary>A fresh start of the program: the first scene loaded, as the player does it.</summary>
	public static KApplication Boot()
	{
		Fresh();
		return Restart();
	}

	/// <summary>The player started again on the same data folder.</summary>
	public static KApplication Restart()
	{
		EngineHost.Reset();
		GooglePlayGames.PlayGamesPlatform.Reset();
		FirstScene.Register();
		Application.LoadLevel(0);
		EngineHost.Step(Frame);
		return KApplication.kInstance;
	}

	public static void Run(float seconds)
	{
		EngineHost.Run(seconds, Frame);
	}

	/// <summary>A key pressed for a frame, then released for a frame.</summary>
	public static void Press(KeyCode key)
	{
		EngineHost.Key(key, true);
		EngineHost.Step(Frame);
		EngineHost.Key(key, false);
		EngineHost.Step(Frame);
	}

	/// <summary>A finger tapping the screen where the camera shows a world point.</summary>
	public static void Tap(Camera camera, Vector3 worldPoint)
	{
		EngineHost.Tap(camera.WorldToScreenPoint(worldPoint), Frame);
	}

	/// <summary>An object with a box collider, standing at a world position (under parent, where one is given).</summary>
	public static GameObject Box(string name, int layer, Vector3 position, Vector3 size, bool trigger = false, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		if (parent != null)
			go.transform.parent = parent;
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>An empty object under parent (none: at the root) at a local position.</summary>
	public static GameObject Child(Transform parent, string name, Vector3 localPosition = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>One ray of a character controller, offset (x, y) from its transform.</summary>
	public static RaycastCollider Ray(RC_Direction direction, float x, float y, float distance)
	{
		return new RaycastCollider { direction = direction, offset = new Vector3(x, y, 0), distance = distance };
	}

	/// <summary>A prefab asset: not part of the scene, so it is kept inactive and gets no messages.</summary>
	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	public static T Prefab<T>(string name) where T : Component
	{
		return Prefab(name).AddComponent<T>();
	}

	/// <summary>The orthographic camera tagged GUICAMERA that the KGUIManagers cast touches from.</summary>
	public static Camera GuiCamera(Vector3 position)
	{
		GameObject go = new GameObject("GUICamera");
		go.tag = "GUICAMERA";
		go.transform.position = position;
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5.0f;
		return camera;
	}

	/// <summary>The scene's GUI camera, found by its tag.</summary>
	public static Camera FindGuiCamera()
	{
		return GameObject.FindWithTag("GUICAMERA").GetComponent<Camera>();
	}

	/// <summary>A finger tapping the screen where the GUI camera shows the element.</summary>
	public static void Tap(Component element)
	{
		Tap(FindGuiCamera(), element.transform.position);
	}

	/// <summary>A GUI manager on touch input, on a new object at a world position.</summary>
	public static T Manager<T>(string name, Vector3 position) where T : KGUIManager
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		T manager = go.AddComponent<T>();
		manager.kInputType = KGUIInputType.K_TOUCH_ONLY;
		return manager;
	}

	/// <summary>A panel root: its KGUIManager (touch input, elements collected from its children) and its scene class.</summary>
	public static KGUIManager Panel<T>(string name, Vector3 position) where T : KGUIEvents
	{
		KGUIManager manager = Manager<KGUIManager>(name, position);
		manager.gameObject.AddComponent<T>();
		return manager;
	}

	/// <summary>A control with its id and a 2x2 hit box; its state scales are zero, as a scene sets them (they are
	/// added to the base scale).</summary>
	public static T Button<T>(Component parent, string name, int id, Vector3 localPosition) where T : KGUIControlElement
	{
		T button = Child(parent.transform, name, localPosition).AddComponent<T>();
		button.kId = id;
		button.kBoundOfTheElement = new Bounds(Vector3.zero, new Vector3(2.0f, 2.0f, 2.0f));
		KGUISimpleButton simple = button as KGUISimpleButton;
		if (simple != null)
			simple.kScaleOnNormal = simple.kScaleOnOver = simple.kScaleOnDown = Vector3.zero;
		return button;
	}

	/// <summary>A HUD widget under parent with its text meshes.</summary>
	public static T Widget<T>(Transform parent, string name, params string[] texts) where T : Component
	{
		Transform widget = Child(parent, name).transform;
		foreach (string text in texts)
			Child(widget, text).AddComponent<TextMesh>();
		return widget.gameObject.AddComponent<T>();
	}

	/// <summary>The text of the text mesh at path below root.</summary>
	public static string Text(Component root, string path)
	{
		return root.transform.Find(path).GetComponent<TextMesh>().text;
	}

	public static T Get<T>(object target, string name)
	{
		return FirstScene.Field<T>(target, name);
	}

	public static void Set(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
