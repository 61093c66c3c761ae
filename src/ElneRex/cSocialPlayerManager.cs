using System;
using System.Collections.Generic;
using ElneRex.FFSocial;
using ElneRex.Sync;
using UnityEngine;

namespace ElneRex
{
	/// <summary>Holds the local player (high scores per leaderboard mode, game data) and passes cloud uploads on.</summary>
	public class cSocialPlayerManager : MonoBehaviour
	{
		private static cSocialPlayerManager m_Instance;

		[Tooltip("The game's leaderboards; the scores save data keeps one slot per mode, in this order.")]
		public List<cLeaderboardMode> m_LeaderboardModes = new List<cLeaderboardMode> { new cLeaderboardMode { m_LeaderboardName = "Main" } };

		private readonly cSocialPlayer m_Me = new cSocialPlayer();

		void Awake()
		{
			m_Instance = this;
		}

		public static cSocialPlayerManager GetInstance()
		{
			return m_Instance;
		}

		public cSocialPlayer GetMe()
		{
			return m_Me;
		}

		public int GetNumberOfLeaderboardModes()
		{
			return m_LeaderboardModes.Count;
		}

		public void RequestDatabaseUpload()
		{
			cFFDatabaseController.GetInstance().UploadDatabase();
		}
	}

	/// <summary>One leaderboard of the game.</summary>
	[Serializable]
	public class cLeaderboardMode
	{
		public string m_LeaderboardName;
	}

	/// <summary>The local player: best score per leaderboard and game data.</summary>
	public class cSocialPlayer
	{
		private readonly Dictionary<string, int> m_Highscores = new Dictionary<string, int>();
		private cSocialPlayerGameData m_GameData = new cSocialPlayerGameData();

		public int GetHighscore(string leaderboardName)
		{
			int score;
			return m_Highscores.TryGetValue(leaderboardName, out score) ? score : 0;
		}

		/// <summary>
		/// Keeps a better score and sends it to the native leaderboard. The last two are score
		/// details that this game's leaderboards do not take (callers pass -1).
		/// </summary>
		public void SetHighscore(int score, string leaderboardName, int detail1, int detail2)
		{
			if (score <= GetHighscore(leaderboardName))
			{
				return;
			}
			m_Highscores[leaderboardName] = score;
			if (cNativeSocial.AgentSet)
			{
				cNativeSocial.Agent.SubmitScore(leaderboardName, score);
			}
		}

		public void ResetAllData()
		{
			m_Highscores.Clear();
			m_GameData = new cSocialPlayerGameData();
		}

		public cSocialPlayerGameData GetPlayerGameData()
		{
			return m_GameData;
		}
	}
}
