// Stand-in for the Google Play Games plugin's PlayGamesPlatform (not the plugin's code): a sign-in service kept
// in memory. Authenticate signs in a local player at once; achievements are kept by id, scores by board, and the
// UI calls are recorded in UICalls instead of showing anything. Activate makes it the platform behind
// UnityEngine.Social. Reset discards the instance so that a test starts signed out with nothing stored.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform s_Instance;

		readonly PlayGamesLocalUser m_LocalUser = new PlayGamesLocalUser();
		readonly Dictionary<string, Achievement> m_Achievements = new Dictionary<string, Achievement>();
		readonly Dictionary<string, long> m_Scores = new Dictionary<string, long>();
		readonly List<string> m_UICalls = new List<string>();

		/// <summary>The one platform; made on first use and kept until Reset.</summary>
		public static PlayGamesPlatform Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new PlayGamesPlatform();
				}
				return s_Instance;
			}
		}

		/// <summary>Makes Instance the platform behind UnityEngine.Social. Calling it again keeps the same instance.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		/// <summary>For tests: forgets the instance (signed-in state, achievements, scores, UI calls); if it was
		/// Social's platform, Social goes back to having none.</summary>
		public static void Reset()
		{
			if (s_Instance != null && Social.Active == s_Instance)
			{
				Social.Active = null;
			}
			s_Instance = null;
		}

		public ILocalUser localUser
		{
			get { return m_LocalUser; }
		}

		/// <summary>The UI calls made, in order: "ShowAchievementsUI", "ShowLeaderboardUI", or
		/// "ShowLeaderboardUI:" + the board id. Every call is recorded, signed in or not.</summary>
		public IList<string> UICalls
		{
			get { return m_UICalls; }
		}

		/// <summary>Null while signed out. Once signed in, the achievement with this id; one never seen before is
		/// made on demand (named after its id, hidden and locked) and kept.</summary>
		public Achievement GetAchievement(string achievementId)
		{
			if (!m_LocalUser.authenticated || achievementId == null)
			{
				return null;
			}
			return Find(achievementId);
		}

		/// <summary>Fails while signed out. Otherwise reveals the achievement and unlocks it at 100 or more; an
		/// unlocked achievement stays unlocked.</summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!m_LocalUser.authenticated || achievementID == null)
			{
				Answer(callback, false);
				return;
			}
			Achievement achievement = Find(achievementID);
			achievement.IsRevealed = true;
			achievement.m_Progress = Math.Max(achievement.m_Progress, Math.Min(progress, 100.0));
			if (progress >= 100.0)
			{
				achievement.IsUnlocked = true;
			}
			Answer(callback, true);
		}

		/// <summary>Fails while signed out. Otherwise keeps the score if it beats the board's best.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!m_LocalUser.authenticated || board == null)
			{
				Answer(callback, false);
				return;
			}
			long best;
			if (!m_Scores.TryGetValue(board, out best) || score > best)
			{
				m_Scores[board] = score;
			}
			Answer(callback, true);
		}

		public void ShowAchievementsUI()
		{
			m_UICalls.Add("ShowAchievementsUI");
		}

		public void ShowLeaderboardUI()
		{
			m_UICalls.Add("ShowLeaderboardUI");
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			m_UICalls.Add("ShowLeaderboardUI:" + leaderboardId);
		}

		Achievement Find(string achievementId)
		{
			Achievement achievement;
			if (!m_Achievements.TryGetValue(achievementId, out achievement))
			{
				achievement = new Achievement();
				achievement.Name = achievementId;
				achievement.Description = "";
				m_Achievements[achievementId] = achievement;
			}
			return achievement;
		}

		static void Answer(Action<bool> callback, bool success)
		{
			if (callback != null)
			{
				callback(success);
			}
		}
	}

	/// <summary>The local player: signed out until Authenticate, which always succeeds.</summary>
	public class PlayGamesLocalUser : ILocalUser
	{
		bool m_Authenticated;

		public bool authenticated
		{
			get { return m_Authenticated; }
		}

		public void Authenticate(Action<bool> callback)
		{
			m_Authenticated = true;
			if (callback != null)
			{
				callback(true);
			}
		}
	}
}
