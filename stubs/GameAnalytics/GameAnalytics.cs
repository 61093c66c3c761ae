// Stand-in for the analytics service's SDK (GameAnalyticsSDK.GameAnalytics): records and prints events; command-centre values come from command-center.json in the remote-data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Undefined,
		Start,
		Complete,
		Fail
	}

	/// <summary>
	/// Events are kept in RecordedEvents (e.g. "design Run:Start 1") and printed. The command centre is the
	/// JSON object of string values in command-center.json, in the folder GAME_REMOTE_DATA_URL names (a
	/// file:// URL or a path) or else the repo's stubs/remote-data.
	/// </summary>
	public class GameAnalytics : MonoBehaviour
	{
		private const string CommandCenterFileName = "command-center.json";
		private static readonly List<string> s_RecordedEvents = new List<string>();

		public static IReadOnlyList<string> RecordedEvents
		{
			get { return s_RecordedEvents; }
		}

		public static void NewDesignEvent(string eventName)
		{
			Record("design " + eventName);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Record("design " + eventName + " " + eventValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
		{
			Record("progression " + progressionStatus + " " + progression01);
		}

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
		{
			Record("progression " + progressionStatus + " " + progression01 + " " + score);
		}

		/// <summary>True once the command-centre file can be read.</summary>
		public static bool IsCommandCenterReady()
		{
			return ReadCommandCenter() != null;
		}

		public static string GetCommandCenterValueAsString(string key, string defaultValue)
		{
			Dictionary<string, string> values = ReadCommandCenter();
			return values != null && values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		private static void Record(string analyticsEvent)
		{
			s_RecordedEvents.Add(analyticsEvent);
			Debug.Log("GameAnalytics: " + analyticsEvent);
		}

		private static Dictionary<string, string> ReadCommandCenter()
		{
			string path = Path.Combine(RemoteDataFolder(), CommandCenterFileName);
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : null;
		}

		private static string RemoteDataFolder()
		{
			string url = Environment.GetEnvironmentVariable("GAME_REMOTE_DATA_URL");
			if (!string.IsNullOrEmpty(url))
			{
				if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				{
					return new Uri(url).LocalPath;
				}
				if (!url.Contains("://"))
				{
					return url;
				}
			}
			return Path.Combine(Application.RepoRoot, "stubs", "remote-data");
		}
	}
}
