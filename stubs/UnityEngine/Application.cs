// Stand-in for the Unity engine (not Unity's code): Application, Screen, AsyncOperation and Debug.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;

		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_IsDone ? 1.0f : 0.0f; } }
		public bool allowSceneActivation = true;
		public int priority;
	}

	public static class Application
	{
		internal static int s_LoadedLevel = -1;
		internal static string s_LoadedLevelName = "";
		internal static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-stand-in");
		internal static readonly List<string> s_OpenedUrls = new List<string>();
		internal static bool s_QuitRequested;

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate = -1;
		public static bool runInBackground;

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static int loadedLevel { get { return s_LoadedLevel; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static int levelCount { get { return EngineHost.SceneCount; } }
		public static bool isLoadingLevel { get { return Engine.s_PendingLevel >= 0; } }
		public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
		public static string persistentDataPath { get { return s_PersistentDataPath; } }

		public static void LoadLevel(int index)
		{
			if (EngineHost.CheckLevel(index))
				Engine.RequestLoad(index, null);
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(EngineHost.SceneIndex(name));
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			if (EngineHost.CheckLevel(index))
				Engine.RequestLoad(index, op);
			return op;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return LoadLevelAsync(EngineHost.SceneIndex(name));
		}

		public static void OpenURL(string url)
		{
			s_OpenedUrls.Add(url);
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			if (s_QuitRequested)
				return;
			s_QuitRequested = true;
			Engine.SendToAll("OnApplicationQuit", null, false);
		}
	}

	public static class Screen
	{
		internal static int s_Width = 1024;
		internal static int s_Height = 768;

		public static bool fullScreen;
		public static int sleepTimeout;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return 160.0f; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { EngineHost.WriteLog("Log", message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { EngineHost.WriteLog("Warning", message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { EngineHost.WriteLog("Error", message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { EngineHost.ReportException(exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}
}
