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
	public static string Fresh()
	{
		EngineHost.Reset();
		EngineHost.LogWriter = null;
		string path = Path.Combine(Path.GetTempPath(), "scripts-test-" + Guid.NewGuid().ToString("N"));
		EngineHost.SetPersistentDataPath(path);
		return path;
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
