// Stand-in for Unity Social (UnityEngine.Social, UnityEngine.SocialPlatforms, .GameCenter): one local platform that records reports in memory and prints them.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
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

	// The local player's platform: Authenticate always signs in; achievements keep their highest progress, boards their latest score.
	public class Local : ISocialPlatform
	{
		class User : ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				if (callback != null) callback(true);
			}
		}

		readonly User user_ = new User();
		readonly Dictionary<string, double> achievements_ = new Dictionary<string, double>();
		readonly Dictionary<string, long> scores_ = new Dictionary<string, long>();

		public ILocalUser localUser { get { return user_; } }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			double old;
			if (!achievements_.TryGetValue(achievementID, out old) || progress > old) achievements_[achievementID] = progress;
			Console.WriteLine("[social] achievement " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
			if (callback != null) callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores_[board] = score;
			Console.WriteLine("[social] score " + board + " " + score.ToString(CultureInfo.InvariantCulture));
			if (callback != null) callback(true);
		}

		/// <summary>
		/// Unity opens the platform's achievements screen; this stub opens nothing and only prints
		/// the count and each stored progress to the console.
		/// </summary>
		public void ShowAchievementsUI()
		{
			Console.WriteLine("[social] achievements " + achievements_.Count);
			foreach (KeyValuePair<string, double> a in achievements_)
				Console.WriteLine("[social] achievement " + a.Key + " " + a.Value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Likewise prints the stored scores to the console instead of opening a leaderboard screen
		/// as Unity does.
		/// </summary>
		public void ShowLeaderboardUI()
		{
			Console.WriteLine("[social] leaderboards " + scores_.Count);
			foreach (KeyValuePair<string, long> s in scores_)
				Console.WriteLine("[social] score " + s.Key + " " + s.Value.ToString(CultureInfo.InvariantCulture));
		}

		internal void ResetAchievements()
		{
			achievements_.Clear();
			Console.WriteLine("[social] achievements reset");
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ResetAllAchievements(Action<bool> callback)
		{
			Social.local_.ResetAchievements();
			if (callback != null) callback(true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		internal static readonly Local local_ = new Local();
		static ISocialPlatform active_ = local_;

		public static ISocialPlatform Active { get { return active_; } set { active_ = value ?? local_; } }
		public static ILocalUser localUser { get { return active_.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { active_.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { active_.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { active_.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { active_.ShowLeaderboardUI(); }
	}
}
