/*
 * Lets the player continue a failed run by watching a rewarded video. AttemptToWatchVideo requests
 * a video tagged with the fail state; if one starts, it shows the loading page and sets
 * m_Attempted. Update then checks each frame until the ad framework is no longer active. A
 * positive ContinueRun reward logs analytics, counts a video continue and resumes the run in the
 * way that suits the fail state; no reward just hides the loading page. The flag is cleared on
 * each enable and after each outcome, so only one request is pending at a time.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class cContinueVideoAd : MonoBehaviour
{
    /// <summary>
    /// Currency name used both when requesting the video and when reading back its reward.
    /// </summary>
    const string                    m_AdCurrency = "ContinueRun";


    /// <summary>
    /// Analytics location for the continue; it keeps its previous value if the fail state matches
    /// no case.
    /// </summary>
    cAnalyticsManager.eContinueRunLocation      m_ContinueLocation = cAnalyticsManager.eContinueRunLocation.Time;
    bool                            m_Attempted = false;

    private void OnEnable()
    {
        m_Attempted = false;
    }

    private void Update()
    {

        // Acts only after a request made here has finished; while the framework is still active,
        // the request counts as ongoing.
        if( !AdFrameworkManager.GetInstance().IsActive() && m_Attempted )
        {
            //=============================
            // Did our request return a reward?
            //=============================
            if( AdFrameworkManager.GetInstance().GetLastReward(m_AdCurrency) > 0 )
            {
                m_Attempted = false;
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.VIDEO_LOADING);

                switch( cMasterManager.GetInstance().m_RunManager.GetFailedState() )
                {
                case cRunManager.eFailState.FAIL_PASS:                         
                    m_ContinueLocation = cAnalyticsManager.eContinueRunLocation.Passing;
                    break;
                case cRunManager.eFailState.FAIL_SHOOTING:
                    m_ContinueLocation = cAnalyticsManager.eContinueRunLocation.Shooting;
                    break;
                case cRunManager.eFailState.FAIL_TIME:
                    m_ContinueLocation = cAnalyticsManager.eContinueRunLocation.Time;
                    break;
                }
                cMasterManager.GetInstance().m_AnalyticsManager.LogContinueRunScreen(cAnalyticsManager.eContinueRun.Watch_Video, m_ContinueLocation);

                cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.VIDEO_CONTINUE,1);

                // Each fail state resumes differently. A pass failure restarts the level; a
                // shooting failure jumps to the success results with a gold time bonus; a time
                // failure continues with more time.
                switch( cMasterManager.GetInstance().m_RunManager.GetFailedState() )
                {
                case cRunManager.eFailState.FAIL_PASS:
                     cMasterManager.GetInstance().m_GameManager.RestartLevel();                           
                    break;
                case cRunManager.eFailState.FAIL_SHOOTING:
                     cMasterManager.GetInstance().m_ShootingManager.m_LastTimeBonus = cTimeManager.eTimeType.TIME_GOLD;
                     cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.RESULTS_SCREEN_SUCCESS);
                    break;
                case cRunManager.eFailState.FAIL_TIME:
                     cMasterManager.GetInstance().m_GameManager.ContinueWithMoreTime();
                    break;
                }
                // The continue page is hidden only after the run has been resumed.
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CONTINUE_SHOOTING_WITH_VIDEO);
            }
            else
            {
                //we are involved with the attempt and the ad is not available
                m_Attempted = false;
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.VIDEO_LOADING);
            }
        }


    }


    public void AttemptToWatchVideo()
    {
        if( !AdFrameworkManager.GetInstance().IsActive() && !m_Attempted )
        {
            // Fallback context, used if the fail state matches no case.
            string contextOnScene = "Continue";
            switch( cMasterManager.GetInstance().m_RunManager.GetFailedState() )
            {
            case cRunManager.eFailState.FAIL_PASS:
                contextOnScene = "ContinuePassing";
                break;
            case cRunManager.eFailState.FAIL_SHOOTING:
                contextOnScene = "ContinueShooting";
                break;
            case cRunManager.eFailState.FAIL_TIME:
                contextOnScene = "ContinueTime";
                break;
            }

            // The result of ShowRewardedVideo becomes the attempt flag. If no video starts, Update
            // stays idle and the player sees a native alert instead.
            m_Attempted = AdFrameworkManager.GetInstance().ShowRewardedVideo(contextOnScene,m_AdCurrency);
            if( m_Attempted ) 
            {
                cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.VIDEO_LOADING);
            }
            else
            {
                //advert not available
                cMasterManager.GetInstance().m_AnalyticsManager.LogVideoUnavailable(contextOnScene);
                ElneRex.FatApp.GetInstance().ShowNativeAlert(ElneRex.FatApp.eNativeMessageType.NATIVE_MESSAGE_STANDARD, ScriptLocalization.In_Game_UI.VideoUnavailableTitle, ScriptLocalization.In_Game_UI.VideoUnavailableDescription, ScriptLocalization.UI.OKButton);
            }
        }
    }
}
