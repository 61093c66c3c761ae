// Stand-in for the analytics service's SDK (GameAnalyticsSDK.GameAnalytics): records and prints events; command-centre values come from command-center.json in the remote-data folder.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameAnalyticsSDK
{
	/// <summary>
	/// Events are kept in RecordedEvents (e.g. "design Run:Start 1") and printed. The command centre is the
	/// JSON object of string values in command-center.json on the remote-data server
	/// (Application.RemoteDataUrl), fetched once when the SDK's object wakes at launch.
	/// </summary>
	public class GameAnalytics : MonoBehaviour
	{
		private const string CommandCenterFileName = "command-center.json";
		private static readonly List<string> s_RecordedEvents = new List<string>();
		private static Dictionary<string, string> s_CommandCenter;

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

		/// <summary>True once the command centre was fetched without error.</summary>
		public static bool IsCommandCenterReady()
		{
			return s_CommandCenter != null;
		}

		public static string GetCommandCenterValueAsString(string key, string defaultValue)
		{
			return s_CommandCenter != null && s_CommandCenter.TryGetValue(key, out string value) ? value : defaultValue;
		}

		private void Awake()
		{
			WWW request = new WWW(Application.RemoteDataUrl + CommandCenterFileName);
			s_CommandCenter = string.IsNullOrEmpty(request.error) ? JsonSerializer.Deserialize<Dictionary<string, string>>(request.text) : null;
		}

		private static void Record(string analyticsEvent)
		{
			s_RecordedEvents.Add(analyticsEvent);
			Debug.Log("GameAnalytics: " + analyticsEvent);
		}
	}
}
