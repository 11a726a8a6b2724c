// Stand-in for the Unity engine (not Unity's code): Social and the SocialPlatforms interfaces that it routes to.
// Until a platform is activated (PlayGamesPlatform.Activate), the active platform has no service: sign-in fails.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	/// <summary>The platform Social starts with: no service, so nothing signs in and every report fails.</summary>
	internal sealed class NoSocialPlatform : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return false; } }
		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
		public void ShowAchievementsUI() { }
		public void ShowLeaderboardUI() { }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		static ISocialPlatform s_Active = new NoSocialPlatform();

		public static ISocialPlatform Active
		{
			get { return s_Active; }
			set { s_Active = value ?? new NoSocialPlatform(); }
		}

		public static ILocalUser localUser { get { return s_Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { s_Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { s_Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { s_Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { s_Active.ShowLeaderboardUI(); }
	}
}
