// Stand-in for the device's sign-in services (Google Play Games, Game Center, GameCircle, Facebook) with their achievements and leaderboards.
using System;
using System.Collections.Generic;

namespace Services
{
	/// <summary>Records and prints each request; sign-in succeeds when asked (no account exists to check), scores and achievements are kept and read back.</summary>
	public static class SignInService
	{
		static readonly HashSet<string> s_SignedIn = new HashSet<string>();
		static readonly Dictionary<string, double> s_Achievements = new Dictionary<string, double>();
		static readonly Dictionary<string, long> s_Scores = new Dictionary<string, long>();

		public static void SignIn(string service)
		{
			s_SignedIn.Add(service);
			Print(service, "signed in");
		}

		public static void SignOut(string service)
		{
			s_SignedIn.Remove(service);
			Print(service, "signed out");
		}

		public static bool IsSignedIn(string service) => s_SignedIn.Contains(service);

		/// <summary>Progress in percent (0-100); a service keeps the highest it was sent.</summary>
		public static void ReportAchievement(string service, string achievementId, double percent)
		{
			string key = service + "/" + achievementId;
			s_Achievements[key] = Math.Max(GetAchievement(service, achievementId), percent);
			Print(service, "achievement " + achievementId + " at " + percent + "%");
		}

		public static double GetAchievement(string service, string achievementId)
		{
			double percent;
			return s_Achievements.TryGetValue(service + "/" + achievementId, out percent) ? percent : 0;
		}

		public static void ResetAchievements(string service)
		{
			foreach (string key in new List<string>(s_Achievements.Keys))
			{
				if (key.StartsWith(service + "/", StringComparison.Ordinal))
					s_Achievements.Remove(key);
			}
			Print(service, "achievements reset");
		}

		/// <summary>A leaderboard keeps the player's best score.</summary>
		public static void SubmitScore(string service, string leaderboard, long score)
		{
			s_Scores[service + "/" + leaderboard] = Math.Max(GetScore(service, leaderboard), score);
			Print(service, "score " + score + " to leaderboard " + leaderboard);
		}

		public static long GetScore(string service, string leaderboard)
		{
			long score;
			return s_Scores.TryGetValue(service + "/" + leaderboard, out score) ? score : 0;
		}

		/// <summary>Forgets every sign-in, score and achievement (a test starts afresh).</summary>
		public static void Reset()
		{
			s_SignedIn.Clear();
			s_Achievements.Clear();
			s_Scores.Clear();
		}

		static void Print(string service, string what) => Console.Out.WriteLine("[sign-in] " + service + ": " + what);
	}
}
