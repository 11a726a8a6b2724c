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

		/// <summary>
		/// Always true in this stub; in Unity it is false in the editor outside Play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get { return s_LoadedLevel; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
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

		/// <summary>
		/// Only records and logs the URL, whereas Unity hands it to the system to open.
		/// </summary>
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

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }

		/// <summary>
		/// Applies the size at once and ignores fullscreen, whereas Unity also switches fullscreen
		/// mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.WriteLog("Log", message); }
		public static void LogWarning(object message) { EngineHost.WriteLog("Warning", message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { EngineHost.WriteLog("Error", message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
