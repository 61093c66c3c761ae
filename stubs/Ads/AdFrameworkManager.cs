// Stand-in for the ad network's SDK (AdFrameworkManager): rewarded videos and interstitials.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A rewarded video stays active for VideoLength seconds of game time; once it ends, GetLastReward gives the
/// reward the settings hold for its currency. Interstitials print and are skipped while blocked (see
/// AdFrameworkInterface) or once a payment was made. Shown ads are listed in ShownAds.
/// </summary>
public class AdFrameworkManager : MonoBehaviour
{
	/// <summary>The reward a finished rewarded video gives for one ad currency.</summary>
	[Serializable]
	public class CurrencyReward
	{
		public string currency;
		public int reward;
	}

	public const float VideoLength = 1f;

	/// <summary>Settings (scene): ContinueRun and LockerAds are granted when above 0; DisableAds is minutes without interstitials.</summary>
	public CurrencyReward[] rewards =
	{
		new CurrencyReward { currency = "ContinueRun", reward = 1 },
		new CurrencyReward { currency = "DisableAds", reward = 30 },
		new CurrencyReward { currency = "LockerAds", reward = 1 },
	};

	private static AdFrameworkManager s_Instance;

	private readonly List<string> m_ShownAds = new List<string>();
	private string m_VideoCurrency;
	private float m_VideoEndTime;
	private bool m_PaymentMade;

	/// <summary>Each ad shown, in order: "rewarded video LOCATION (CURRENCY)" or "interstitial LOCATION".</summary>
	public IReadOnlyList<string> ShownAds
	{
		get { return m_ShownAds; }
	}

	void Awake()
	{
		s_Instance = this;
	}

	public static AdFrameworkManager GetInstance()
	{
		return s_Instance;
	}

	/// <summary>True while a rewarded video plays.</summary>
	public bool IsActive()
	{
		return m_VideoCurrency != null && Time.time < m_VideoEndTime;
	}

	/// <summary>Starts a rewarded video; false (nothing shown) while one plays or when the settings have no reward for the currency.</summary>
	public bool ShowRewardedVideo(string location, string currency)
	{
		if (IsActive() || RewardFor(currency) <= 0)
		{
			Debug.Log("Ads: no rewarded video for " + location + " (" + currency + ")");
			return false;
		}
		m_VideoCurrency = currency;
		m_VideoEndTime = Time.time + VideoLength;
		Show("rewarded video " + location + " (" + currency + ")");
		return true;
	}

	/// <summary>The reward of the last rewarded video once it has ended, if it was for this currency; else 0.</summary>
	public int GetLastReward(string currency)
	{
		return !IsActive() && currency == m_VideoCurrency ? RewardFor(currency) : 0;
	}

	public void ShowInterstitial(string location)
	{
		if (m_PaymentMade || AdFrameworkInterface.GetInstance().GetInterstitialBlockTime() > 0)
		{
			Debug.Log("Ads: interstitial " + location + " skipped (" + (m_PaymentMade ? "payment made" : "blocked") + ")");
			return;
		}
		Show("interstitial " + location);
	}

	/// <summary>The player paid to remove ads: interstitials are skipped from now on.</summary>
	public void SetPaymentMade()
	{
		m_PaymentMade = true;
		Debug.Log("Ads: payment made, interstitials off");
	}

	internal int RewardFor(string currency)
	{
		foreach (CurrencyReward setting in rewards)
		{
			if (setting.currency == currency)
			{
				return setting.reward;
			}
		}
		return 0;
	}

	private void Show(string ad)
	{
		m_ShownAds.Add(ad);
		Debug.Log("Ads: showing " + ad);
	}
}
