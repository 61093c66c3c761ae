/*
 * Keeps three persisted rate-me values: a status, the Unix second last asked and the build number
 * last asked. Whether a rating popup may show is decided together with a sibling cRateMeRules
 * component. Start loads or seeds those PlayerPrefs values. If the stored build differs from the
 * current one, it resets the status and time and notifies the rules. CanShowRateMePopup picks a
 * rule set by status and stamps time and build on a pass; the player's response then records RATED
 * or DENIED.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

namespace ElneRex
{
	public class cRateMeManager : MonoBehaviour
	{
		private const string m_RateMeVersionKey 		= "RateMeP4Version";
		private const string m_RateMeStatusKey 			= "RateMeStatus";
		private const string m_RateMeLastAskedKey 		= "RateMeLastAsked";
		
		private cRateMeRules m_RateMeRules;
		private int m_RateMeVersion;
		private int m_RateMeLastAsked;
		private bool m_IsAppUpdate;
		/// <summary>
		/// Stored in PlayerPrefs as these ints, so changing the numbers would reinterpret saved
		/// statuses.
		/// </summary>
		public enum eRateMeStatus
		{
			NOT_ASKED = -1,
			RATED = 0,
			DENIED = 1,
		}
		private eRateMeStatus m_Status = eRateMeStatus.NOT_ASKED;
		
		public UnityEvent m_RequestRateMeAction;

		private static cRateMeManager m_Instance = null;
		/// <summary>
		/// The first instance wins; later copies destroy their whole GameObject at once.
		/// </summary>
		void Awake()
		{
			if(m_Instance == null)
			{
				m_Instance = this;
			}
			else
			{
				DestroyImmediate(gameObject);
			}
		}
	
		void Start()
		{
			m_RateMeRules = GetComponent<cRateMeRules>();

			SetupRateMeManager();
			// SetupRateMeManager runs first and needs m_RateMeRules, since an app update calls
			// OnVersionUpgraded before the rules are set up.
			m_RateMeRules.SetupRules();
		}

		public static cRateMeManager GetInstance()
		{
			return m_Instance;
		}

		public cRateMeRules GetRateMeRules()
		{
			if(m_Instance != null && m_RateMeRules != null)
				return m_RateMeRules;

			return null;
		}

		public bool HasRatingBeenGiven()
		{
			return m_Status == eRateMeStatus.RATED;
		}

		public bool HasRatingBeenDenied()
		{
			return m_Status == eRateMeStatus.DENIED;
		}

		public bool IsWaitingToBeAsked()
		{
			return m_Status == eRateMeStatus.NOT_ASKED;
		}

		public int GetTimeLastAsked()
		{
			return m_RateMeLastAsked;
		}

		/// <summary>
		/// Example: never asked means m_RateMeLastAsked is 0, so this returns the full seconds
		/// since 1970.
		/// </summary>
		public int GetTimeSinceLastAsked()
		{
			DateTime UnixDateTimeStart 		= new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			int CurrentUtcTimeInSeconds 	= (int)(DateTime.UtcNow - UnixDateTimeStart).TotalSeconds;
			return CurrentUtcTimeInSeconds - m_RateMeLastAsked;
		}

		private void UpdateTimeAsked()
		{
			DateTime UnixDateTimeStart 		= new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			int CurrentUtcTimeInSeconds 	= (int)(DateTime.UtcNow - UnixDateTimeStart).TotalSeconds;
			m_RateMeLastAsked = CurrentUtcTimeInSeconds;
			PlayerPrefs.SetInt(m_RateMeLastAskedKey, m_RateMeLastAsked);
		}

		private void UpdateVersionAsked()
		{
			int p4Version = FatApp.GetInstance().GetP4Version();
			m_RateMeVersion = p4Version;
			PlayerPrefs.SetInt(m_RateMeVersionKey, m_RateMeVersion);
		}

		private void UpdateStatus(eRateMeStatus status)
		{
			m_Status = status;
			PlayerPrefs.SetInt(m_RateMeStatusKey, (int)m_Status);
		}

		private void SetupRateMeManager()
		{
			int p4Version = FatApp.GetInstance().GetP4Version();
			if(PlayerPrefs.HasKey(m_RateMeLastAskedKey))
			{
				m_RateMeLastAsked = PlayerPrefs.GetInt(m_RateMeLastAskedKey);
			}
			else
			{
				m_RateMeLastAsked = 0;

				PlayerPrefs.SetInt(m_RateMeLastAskedKey, m_RateMeLastAsked);
			}

			if(PlayerPrefs.HasKey(m_RateMeVersionKey))
			{
				m_RateMeVersion = PlayerPrefs.GetInt(m_RateMeVersionKey);
			}
			else
			{
				m_RateMeVersion = p4Version;

				PlayerPrefs.SetInt(m_RateMeVersionKey, m_RateMeVersion);
			}

			if(PlayerPrefs.HasKey(m_RateMeStatusKey))
			{
				m_Status = (eRateMeStatus) PlayerPrefs.GetInt(m_RateMeStatusKey);
			}
			else
			{
				m_Status = eRateMeStatus.NOT_ASKED;

				PlayerPrefs.SetInt(m_RateMeStatusKey, (int)m_Status);
			}

			//check for app update
			if(p4Version != m_RateMeVersion)
			{
				// Stays true for the whole session, so NOT_ASKED keeps using the new-version rules
				// until restart.
				m_IsAppUpdate = true;

				m_Status = eRateMeStatus.NOT_ASKED;
				m_RateMeLastAsked = 0;
				PlayerPrefs.SetInt(m_RateMeLastAskedKey, m_RateMeLastAsked);
				PlayerPrefs.SetInt(m_RateMeStatusKey, (int)m_Status);
				UpdateVersionAsked();

				m_RateMeRules.OnVersionUpgraded();
			}
		}

		private bool IsAppUpdate()
		{
			return m_IsAppUpdate;
		}
		
		/// <summary>
		/// RATED never shows again; DENIED uses re-request rules; NOT_ASKED uses new-version or
		/// first-request rules.
		/// </summary>
		private bool CheckRules()
		{
			switch(m_Status)
			{
			case eRateMeStatus.RATED:
				return false;
			case eRateMeStatus.NOT_ASKED:
				if(IsAppUpdate())
				{
					return m_RateMeRules.PassRulesForNewVersionRequest();
				}
				else
				{
					return m_RateMeRules.PassRulesForFirstRequest();
				}
			case eRateMeStatus.DENIED:
					return m_RateMeRules.PassRulesForReRequest();
			}
			return false;
		}

		/// <summary>
		/// A pass counts as asking immediately, stamping time and build before the player answers.
		/// </summary>
		public bool CanShowRateMePopup()
		{
			if(m_Instance != null && m_RateMeRules != null)
			{
				if(CheckRules())
				{
					UpdateTimeAsked();
					UpdateVersionAsked();
					return true;
				}
			}
			return false;
		}

		public void PlayerResponse_DontRateMe()
		{
			UpdateStatus(eRateMeStatus.DENIED);
		}

		public void PlayerResponse_DoRateMe()
		{
			UpdateStatus(eRateMeStatus.RATED);

			//open rateme hudl
			OpenRateMeViaURL();
		}

		private void OpenRateMeViaURL()
		{
			string rateMeHudlURL = FatApp.GetInstance().RATE_APP_URL;
			// An empty URL means nothing is opened, though the status is already RATED.
			if (rateMeHudlURL.Length > 0)
			{
				Application.OpenURL(rateMeHudlURL);
			}
		}
		
		private void OpenRateMeViaGameCenter()
		{
		}
	}
}
