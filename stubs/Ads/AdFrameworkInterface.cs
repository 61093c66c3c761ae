// Stand-in for the ad network's SDK (AdFrameworkInterface): the interstitial block timer and reward look-up.
using System;
using UnityEngine;

/// <summary>Interstitials are blocked for a number of seconds of game time; rewards come from AdFrameworkManager's settings.</summary>
public class AdFrameworkInterface : MonoBehaviour
{
	private static AdFrameworkInterface s_Instance;

	private float m_BlockEndTime;

	void Awake()
	{
		s_Instance = this;
	}

	public static AdFrameworkInterface GetInstance()
	{
		return s_Instance;
	}

	public void SetInterstitialBlockTime(int seconds)
	{
		m_BlockEndTime = Time.time + seconds;
		Debug.Log("Ads: interstitials blocked for " + seconds + " s");
	}

	/// <summary>Whole seconds of the block left (0 when not blocked).</summary>
	public int GetInterstitialBlockTime()
	{
		return Math.Max(0, (int)Math.Ceiling(m_BlockEndTime - Time.time));
	}

	public int GetRewardForNonPremiumCurrency(string name)
	{
		return AdFrameworkManager.GetInstance().RewardFor(name);
	}
}
