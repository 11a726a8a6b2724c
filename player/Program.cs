using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start, as Unity's player: points persistentDataPath at a folder, registers the scenes, loads
/// the first one and runs frames, printing what happens.
/// Usage: player [data folder] [seconds to run]
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string path = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".scripts-player");
		// Parsed with the invariant culture so "2.5" means two and a half seconds in any locale; a
		// malformed value throws before anything runs.
		float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 3.0f;
		const float frame = 1.0f / 30.0f;

		EngineHost.SetPersistentDataPath(path);
		Console.WriteLine("persistentDataPath: " + path);
		string settings = Path.Combine(path, "com.gardalia.gamename");
		// Checked before the first scene loads, so it tells whether both files existed before this
		// run.
		bool hadSettings = File.Exists(settings) && File.Exists(Path.Combine(path, "com.gardalia.users"));

		FirstScene.Register();
		// This only requests the load; the scene is built at the end of the first Step.
		Application.LoadLevel(0);
		string scene = "";
		string music = "silent";
		// At 1/30 s per frame the default 3 seconds is about 90 frames; a quit request ends the
		// loop early.
		for (float t = 0.0f; t < seconds && !EngineHost.QuitRequested; t += frame)
		{
			EngineHost.Step(frame);
			if (Application.loadedLevelName != scene)
			{
				scene = Application.loadedLevelName;
				Console.WriteLine("scene loaded: " + scene + " (" + Application.loadedLevel + ")");
				if (Application.loadedLevel == 0)
					Report(hadSettings, settings);
			}
			AudioSource source = KApplication.kInstance.GetComponent<AudioSource>();
			string now = source != null && source.isPlaying ? source.clip.name + " playing" : "silent";
			if (now != music)
			{
				music = now;
				Console.WriteLine("music: " + music);
			}
		}
		// Exit code 1 if the engine reported any exception during the run.
		return EngineHost.Exceptions.Count == 0 ? 0 : 1;
	}

	static void Report(bool hadSettings, string settings)
	{
		Console.WriteLine((hadSettings ? "settings and level file loaded: " : "settings and level file first written: ") + settings + ", com.gardalia.users");
		KApplication app = KApplication.kInstance;
		KApplicationEnvironment env = app.GetEnvironment();
		Console.WriteLine("settings: MusicOn=" + env.GetBool("MusicOn") + " SoundOn=" + env.GetBool("SoundOn") + " Keys=" + env.GetInterger("Keys"));
		KLevelUser user = app.GetLevelInfo().GetUser();
		Console.WriteLine("level user: " + (user == null ? "none" : user.kUserName + ", " + user.GetInfo().GetLevelCount() + " worlds"));
		Console.WriteLine("achievements: " + app.GetAchievement().Count);
		Console.WriteLine("play games active: " + (Social.Active is GooglePlayGames.PlayGamesPlatform));
	}
}
