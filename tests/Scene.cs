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
		FirstScene.Register();
		Application.LoadLevel(0);
		EngineHost.Step(Frame);
		return KApplication.kInstance;
	}

	public static void Run(float seconds)
	{
		EngineHost.Run(seconds, Frame);
	}

	/// <summary>A finger tapping the screen where the camera shows a world point.</summary>
	public static void Tap(Camera camera, Vector3 worldPoint)
	{
		EngineHost.Tap(camera.WorldToScreenPoint(worldPoint), Frame);
	}

	static FieldInfo Find(Type type, string name)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null)
				return f;
		}
		throw new MissingFieldException(type.Name, name);
	}

	public static T Get<T>(object target, string name)
	{
		return (T)Find(target.GetType(), name).GetValue(target);
	}

	public static void Set(object target, string name, object value)
	{
		Find(target.GetType(), name).SetValue(target, value);
	}
}
