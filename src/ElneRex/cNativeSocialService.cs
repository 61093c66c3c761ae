using System.Collections.Generic;
using ElneRex.FFSocial;
using Services;
using UnityEngine;

namespace ElneRex
{
	/// <summary>
	/// Base of the native sign-in agents: hands sign-in, achievements and scores to the device's
	/// sign-in service under the agent's service name. Only a signed-in player's progress is sent;
	/// the save data keeps it for a later resubmit.
	/// </summary>
	public abstract class cNativeSocialService : MonoBehaviour, NativeSocialAgent
	{
		protected abstract string ServiceName { get; }

		public bool IsLoggedIn()
		{
			return SignInService.IsSignedIn(ServiceName);
		}

		public void SignIn()
		{
			SignInService.SignIn(ServiceName);
		}

		/// <summary>The sign-in button: signs out a signed-in player, else signs in.</summary>
		public void ToggleSignIn()
		{
			if (IsLoggedIn())
			{
				SignInService.SignOut(ServiceName);
			}
			else
			{
				SignIn();
			}
		}

		/// <summary>Values are progress in percent, or fractions of 1 when valuesArePercent is false.</summary>
		public void SubmitAchievements(Dictionary<string, double> achievements, bool valuesArePercent)
		{
			if (!IsLoggedIn())
			{
				return;
			}
			foreach (KeyValuePair<string, double> achievement in achievements)
			{
				SignInService.ReportAchievement(ServiceName, achievement.Key, valuesArePercent ? achievement.Value : achievement.Value * 100);
			}
		}

		public void ResetAchievements()
		{
			if (IsLoggedIn())
			{
				SignInService.ResetAchievements(ServiceName);
			}
		}

		public void SubmitScore(string leaderboardName, int score)
		{
			if (IsLoggedIn())
			{
				SignInService.SubmitScore(ServiceName, leaderboardName, score);
			}
		}
	}

	/// <summary>Google Play Games, the native social agent of this Android device: signs in at start.</summary>
	public class cGoogleServicesManager : cNativeSocialService
	{
		private static cGoogleServicesManager m_Instance;

		protected override string ServiceName
		{
			get { return "Google Play Games"; }
		}

		void Awake()
		{
			m_Instance = this;
			cNativeSocial.Agent = this;
			SignIn();
		}

		public static cGoogleServicesManager GetInstance()
		{
			return m_Instance;
		}
	}

	/// <summary>Game Center, the native social agent of iOS devices.</summary>
	public class cGameCenterManager : cNativeSocialService
	{
		private static cGameCenterManager m_Instance;

		protected override string ServiceName
		{
			get { return "Game Center"; }
		}

		void Awake()
		{
			m_Instance = this;
		}

		public static cGameCenterManager GetInstance()
		{
			return m_Instance;
		}
	}

	/// <summary>GameCircle, the native social agent of Amazon devices.</summary>
	public class cGameCircleManager : cNativeSocialService
	{
		protected override string ServiceName
		{
			get { return "GameCircle"; }
		}
	}
}
