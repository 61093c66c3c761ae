/*
 * Supplies the rate-me rules. SetupRules stores the first-play time as Unix seconds and counts
 * sessions in PlayerPrefs, and OnVersionUpgraded resets both. The first and new-version request
 * checks need enough sessions, enough completed runs from the player save, and a one-shot flag
 * that is set from outside. Re-requests depend only on the time since the manager last asked.
 */
using System;
using UnityEngine;

public class cRateMeRules_BlockyFootball : ElneRex.cRateMeRules
{
    //---------------------------------------------------------------------------------------
    //  Public Members
    //      Editor defined
    //---------------------------------------------------------------------------------------
    [Tooltip("The time between rate me requests in seconds. 86400 is 24 hours")]
    public int         m_TimeBetwenRequests         = 86400;

    [Tooltip("Don't show the Rate Me popup before this number of sessions")]
    public int         m_DontShowBeforePlaySessions = 2;

    /// <summary>
    /// Compared with the player save's completed-run count, and both it and the session threshold
    /// must be met.
    /// </summary>
    public int         m_MinimumNumberOfRuns        = 5;

    //  Keys
    public const string m_TimeFirstPlayedKey = "RateMe_FirstPlayedTime";      // when did the player first install/start playing
    /// <summary>
    /// Each SetupRules call adds one to this count, and a version upgrade sets it back to 0.
    /// </summary>
    public const string m_SessionsStartedKey = "RateMe_SessionsStarted";      // a count of how many times the player has completed a session

    //---------------------------------------------------------------------------------------
    //  Private Members
    //---------------------------------------------------------------------------------------
    private bool        m_PassedAdditionalConditions;

    public override void SetupRules()
    {
        // For the first opening
        if (!PlayerPrefs.HasKey(m_TimeFirstPlayedKey))
        {
            DateTime EpochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            // Seconds since the Unix epoch, with the (int) cast dropping any fractional second.
            int first_interval = (int)(System.DateTime.UtcNow - EpochStart).TotalSeconds;

            // Runs only when the key is absent, so later sessions keep the first value.
            PlayerPrefs.SetInt(m_TimeFirstPlayedKey, first_interval);
        }

        if (!PlayerPrefs.HasKey(m_SessionsStartedKey))
        {
            // The first call stores 1 and each later call adds one, so after three SetupRules
            // calls the count is 3.
            PlayerPrefs.SetInt(m_SessionsStartedKey, 1);
        }
        else
        {
            int count = PlayerPrefs.GetInt(m_SessionsStartedKey);
            ++count;
            PlayerPrefs.SetInt(m_SessionsStartedKey, count);
        }
    }

    public override void OnVersionUpgraded()
    {
        // Set to 0 here, so a following SetupRules call brings the count to 1.
        PlayerPrefs.SetInt(m_SessionsStartedKey, 0);

        DateTime EpochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        int first_interval = (int)(System.DateTime.UtcNow - EpochStart).TotalSeconds;

        // Unlike SetupRules, this overwrites the stored time even when the key exists.
        PlayerPrefs.SetInt(m_TimeFirstPlayedKey, first_interval);
    }

    public override bool PassRulesForFirstRequest()
    {
        // check the additional data
        bool addData = m_PassedAdditionalConditions;
        // Cleared on every call, pass or fail, so each passing request needs a fresh
        // SetHasPassedAdditionalConditions(true).
        m_PassedAdditionalConditions = false;

        // With the defaults, a count of 2 sessions and 5 completed runs passes this test, while 1
        // session or 4 runs fails.
        if (PlayerPrefs.GetInt(m_SessionsStartedKey) >= m_DontShowBeforePlaySessions && cMasterManager.GetInstance().m_PlayerSave.GetNumberOfCompletedRuns() >= m_MinimumNumberOfRuns)
        {
            if (addData)
                return true;
        }

        return false;
    }

    public override bool PassRulesForNewVersionRequest()
    {
        return PassRulesForFirstRequest();     // exactly the same as the first request
    }

    //---------------------------------------------------------------------------------------
    //   Call to re-ask if there have been more sessions and enough time has passed 
    //---------------------------------------------------------------------------------------
    public override bool PassRulesForReRequest()
    {
        int timeSinceLast = ElneRex.cRateMeManager.GetInstance().GetTimeSinceLastAsked();
        // At the default of 86400, a value of 86399 fails and 86400 passes.
        if (timeSinceLast < m_TimeBetwenRequests)
        {
            return false;
        }

        return true;
    }

    public void SetHasPassedAdditionalConditions(bool status)
    {
        m_PassedAdditionalConditions = status;
    }
}
