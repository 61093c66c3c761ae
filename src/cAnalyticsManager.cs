using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// Sends the game's own events to the analytics service as design events ("Part:Part:Part").
/// </summary>
public class cAnalyticsManager : MonoBehaviour
{
	public enum eContinueRunLocation
	{
		Time,
		Passing,
		Shooting,
	}

	public enum eContinueRun
	{
		Watch_Video,
	}

	public enum eAdvertRemoval
	{
		Video,
		IAP,
	}

	private static cAnalyticsManager m_Instance;
	private bool m_bABStatusRefreshed;

	void Awake()
	{
		m_Instance = this;
	}

	/// <summary>
	/// Once the analytics service's command centre is ready, its A/B value picks the remote asset
	/// variant.
	/// </summary>
	void Update()
	{
		if (!m_bABStatusRefreshed && cMasterManager.GetInstance().m_GameAnalyticsHelper != null)
		{
			m_bABStatusRefreshed = cMasterManager.GetInstance().m_GameAnalyticsHelper.RefreshABStatus();
		}
	}

	public static cAnalyticsManager GetInstance()
	{
		return m_Instance;
	}

	/// <summary>
	/// One shot at the hoop: golden, green or missed, with the shooting difficulty it was taken at.
	/// </summary>
	public void LogGoalAttempt(bool bSuccess, bool bGolden, int difficultyCategory)
	{
		string result = bSuccess ? (bGolden ? "Golden" : "Green") : "Missed";
		GameAnalytics.NewDesignEvent("Goal:" + result + ":Difficulty" + difficultyCategory);
	}

	public void LogContinueRunScreen(eContinueRun type, eContinueRunLocation location)
	{
		GameAnalytics.NewDesignEvent("ContinueRun:" + type + ":" + location);
	}

	public void LogVideoUnavailable(string location)
	{
		GameAnalytics.NewDesignEvent("VideoUnavailable:" + location);
	}

	public void LogAdvertRemovalScreen(eAdvertRemoval type)
	{
		GameAnalytics.NewDesignEvent("AdvertRemoval:" + type);
	}
}
