// The engine stand-in's own host side, NOT part of Unity's API: what Unity's player does from outside the scripts.
// The start (player/) and the tests use it to register the scene loader, step frames, feed touches, mouse and keys,
// and set the screen size and persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		static string[] s_SceneNames = new string[0];
		static Action<string> s_SceneBuilder;
		static readonly List<Exception> s_Exceptions = new List<Exception>();

		/// <summary>Where Debug.Log and reported exceptions go; the console by default, null for silence.</summary>
		public static Action<string> LogWriter = Console.WriteLine;

		/// <summary>Exceptions that scripts threw inside engine calls (Unity logs them and goes on).</summary>
		public static IList<Exception> Exceptions { get { return s_Exceptions; } }

		/// <summary>URLs that Application.OpenURL was asked to open.</summary>
		public static IList<string> OpenedUrls { get { return Application.s_OpenedUrls; } }

		/// <summary>True once Application.Quit was called.</summary>
		public static bool QuitRequested { get { return Application.s_QuitRequested; } }

		/// <summary>The scenes in build order (their index is the level index) and the code that builds a scene by name.</summary>
		public static void RegisterSceneLoader(string[] sceneNames, Action<string> buildScene)
		{
			s_SceneNames = sceneNames;
			s_SceneBuilder = buildScene;
		}

		public static void SetPersistentDataPath(string path)
		{
			Directory.CreateDirectory(path);
			Application.s_PersistentDataPath = path;
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.s_Width = width;
			Screen.s_Height = height;
		}

		/// <summary>Creates objects as a scene holds them: Awake and OnEnable run after build returns, once the fields are set.</summary>
		public static void Build(Action build)
		{
			Engine.BeginDefer();
			try
			{
				build();
			}
			finally
			{
				Engine.EndDefer();
			}
		}

		/// <summary>Runs one frame of deltaTime unscaled seconds.</summary>
		public static void Step(float deltaTime)
		{
			Engine.Step(deltaTime);
		}

		/// <summary>Runs frames of deltaTime seconds until seconds have passed.</summary>
		public static void Run(float seconds, float deltaTime)
		{
			for (float t = 0.0f; t < seconds - 1e-6f; t += deltaTime)
				Engine.Step(deltaTime);
		}

		public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			Input.SetTouch(fingerId, position, phase);
		}

		/// <summary>A finger pressed at a screen point for one frame and lifted the next.</summary>
		public static void Tap(Vector2 position, float deltaTime)
		{
			Input.SetTouch(0, position, TouchPhase.Began);
			Engine.Step(deltaTime);
			Input.SetTouch(0, position, TouchPhase.Ended);
			Engine.Step(deltaTime);
		}

		public static void Key(KeyCode key, bool down)
		{
			Input.SetKey(key, down);
		}

		public static void MousePosition(Vector2 position)
		{
			Input.SetMousePosition(position);
		}

		public static void MouseButton(int button, bool down)
		{
			Input.SetMouseButton(button, down);
		}

		public static void ApplicationPause(bool paused)
		{
			Engine.SendToAll("OnApplicationPause", paused, true);
		}

		public static void ApplicationFocus(bool focused)
		{
			Engine.SendToAll("OnApplicationFocus", focused, true);
		}

		/// <summary>Destroys every object and resets time, input and application state, as a new start of the player.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Application.s_LoadedLevel = -1;
			Application.s_LoadedLevelName = "";
			Application.s_OpenedUrls.Clear();
			Application.s_QuitRequested = false;
			s_Exceptions.Clear();
			Social.Active = null;
			AudioListener.pause = false;
			AudioListener.volume = 1.0f;
		}

		#region engine side
		internal static int SceneCount { get { return s_SceneNames.Length; } }

		internal static string SceneName(int index)
		{
			return s_SceneNames[index];
		}

		internal static int SceneIndex(string name)
		{
			int index = Array.IndexOf(s_SceneNames, name);
			if (index < 0)
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return index;
		}

		internal static bool CheckLevel(int index)
		{
			if (index >= 0 && index < s_SceneNames.Length)
				return true;
			if (index >= 0)
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		internal static void BuildScene(string name)
		{
			if (s_SceneBuilder != null)
				s_SceneBuilder(name);
		}

		internal static void WriteLog(string kind, object message)
		{
			if (LogWriter != null)
				LogWriter(kind == "Log" ? Convert.ToString(message) : kind + ": " + message);
		}

		internal static void ReportException(Exception e)
		{
			s_Exceptions.Add(e);
			WriteLog("Exception", e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}
		#endregion
	}
}
