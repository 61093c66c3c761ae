/*
 * Lets the player block interstitial ads for a time by watching a rewarded video.
 * AttemptToWatchVideo starts the video and sets m_Attempted. Update waits for the ad framework to
 * go idle and then reads the DisableAds reward. A positive reward sets the interstitial block
 * time, logs analytics, and either resumes the interrupted game or returns to the title menu,
 * hiding the ads page in both cases.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class cDisableAdsVideo : MonoBehaviour
{
    const string                    m_AdLocation = "DisableAds";
    const string                    m_AdCurrency = "DisableAds";
   
    bool                            m_Attempted = false;

    private void OnEnable()
    {
        m_Attempted = false;
    }

    private void Update()
    {
        if( !AdFrameworkManager.GetInstance().IsActive() && m_Attempted )
        {
            int reward = AdFrameworkManager.GetInstance().GetLastReward(m_AdCurrency);
            //=============================
            // Did our request return a reward?
            //=============================
            if( reward > 0 )
            {
                m_Attempted = false;                
                // The reward is multiplied by 60 before being passed as the block time; a reward
                // of 5 gives 300.
                AdFrameworkInterface.GetInstance().SetInterstitialBlockTime(reward*60);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.VIDEO_LOADING);
                cMasterManager.GetInstance().m_AnalyticsManager.LogAdvertRemovalScreen(cAnalyticsManager.eAdvertRemoval.Video);

                // If the ads page interrupted a game, that game carries on; otherwise play returns
                // to the title menu.
                if(cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.SHOWING_ADS_MID_GAME )
                {
                    cMasterManager.GetInstance().m_GameManager.ContinueGameAfterPurchaseNoAds();
                    cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SHOW_ADS);
                }
                else
                {
                    //pop up to the MENU!
                    cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                    cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SHOW_ADS);
                }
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
            // The flag is set only when the video actually starts, so Update has nothing to wait
            // for otherwise.
            m_Attempted = AdFrameworkManager.GetInstance().ShowRewardedVideo(m_AdLocation,m_AdCurrency);
            if( m_Attempted ) 
            {
                cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.VIDEO_LOADING);
            }
            else
            {
                //advert not available
                cMasterManager.GetInstance().m_AnalyticsManager.LogVideoUnavailable(m_AdLocation);
                ElneRex.FatApp.GetInstance().ShowNativeAlert(ElneRex.FatApp.eNativeMessageType.NATIVE_MESSAGE_STANDARD, ScriptLocalization.In_Game_UI.VideoUnavailableTitle, ScriptLocalization.In_Game_UI.VideoUnavailableDescription, ScriptLocalization.UI.OKButton);
            }
        }
    }
}
