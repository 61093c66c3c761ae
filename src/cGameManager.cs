using UnityEngine;

/// <summary>
/// The screen-level flow: title, kick-off, running, results, the continue offer and what shows
/// between levels and after a game. Each state shows its own page and hides the others.
/// </summary>
public class cGameManager : MonoBehaviour
{
	/// <summary>
	/// Serialized by cEnableOnGameState, so values keep their order.
	/// </summary>
	public enum eState
	{
		NONE,
		TITLE_SCREEN_MENU,
		TITLE_SCREEN_GAME_START,
		RUNNING,
		RESULTS_SCREEN_SUCCESS,
		RESULTS_SCREEN_FAILED,
		CONTINUE_BY_WATCHING_VIDEO_SCREEN,
		SHOWING_ADS_MID_GAME,
		LOCKER_SCREEN_DISPLAY_MID_GAME,
		ALLOW_NOTIFICATIONS_SCREEN
	}

	/// <summary>
	/// The pages the flow switches between; the other pages open over them.
	/// </summary>
	private static readonly cPage.ePage[] m_FlowPages =
	{
		cPage.ePage.TITLE_SCREEN,
		cPage.ePage.GAME_TEXT,
		cPage.ePage.RESULTS_SCREEN_SUCCESS,
		cPage.ePage.RESULTS_SCREEN_FAILED,
		cPage.ePage.CONTINUE_SHOOTING_WITH_VIDEO,
		cPage.ePage.SHOW_ADS,
		cPage.ePage.LOCKER_SCREEN,
		cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN,
	};

	[HideInInspector]
	public eState						m_State = eState.NONE;

	#region inspector_variables
	public cResultsRoundUpScreen		m_RoundUpScreen;
	/// <summary>
	/// Seconds from the tap to play (or the next level) until the run starts.
	/// </summary>
	public float						m_KickOffTime = 1.0f;
	/// <summary>
	/// Keys that send the player to the locker game between levels.
	/// </summary>
	public int							m_KeysForLockerGame = 3;
	public string						m_LeaderboardName = "Main";
	#endregion

	private float						m_fTimer;
	private float						m_fAdsPageClosedTime = float.MinValue;
	private bool						m_bGameEnded;

	private const string				m_SessionsKey = "FFMessage_Sessions";
	private const string				m_UpdateSessionsKey = "FFMessage_UpdateSessions";
	private const string				m_VersionKey = "FFMessage_P4Version";
	private int							m_iSessions;
	private int							m_iUpdateSessions;

	#region mono_behaviour
	void Awake()
	{
		cMasterManager.GetInstance().m_GameManager = this;
	}

	void Start()
	{
		CountSession();
		StartState(eState.TITLE_SCREEN_MENU);
	}

	/// <summary>
	/// Counts this session, and this session since the app's version last changed, for the FF
	/// message's rules.
	/// </summary>
	void CountSession()
	{
		int version = cMasterManager.GetInstance().m_FatApp.GetP4Version();
		m_iSessions = PlayerPrefs.GetInt(m_SessionsKey, 0) + 1;
		m_iUpdateSessions = PlayerPrefs.GetInt(m_VersionKey, version) == version ? PlayerPrefs.GetInt(m_UpdateSessionsKey, 0) + 1 : 1;
		PlayerPrefs.SetInt(m_SessionsKey, m_iSessions);
		PlayerPrefs.SetInt(m_UpdateSessionsKey, m_iUpdateSessions);
		PlayerPrefs.SetInt(m_VersionKey, version);
	}

	void Update()
	{
		cMasterManager mm = cMasterManager.GetInstance();
		switch (m_State)
		{
			case eState.TITLE_SCREEN_MENU:
			{
				// The notification request the gift rules queued shows once the gift page is shut.
				cLocalNotificationRules_BF rules = mm.m_FreeGiftManager.m_NotificationRules;
				if (rules != null && !mm.m_UIMAnager.IsPageActive(cPage.ePage.FREE_GIFT_SCREEN) && rules.PassRulesForFirstRequest())
				{
					StartState(eState.ALLOW_NOTIFICATIONS_SCREEN);
				}
				break;
			}
			case eState.TITLE_SCREEN_GAME_START:
			{
				m_fTimer -= Time.deltaTime;
				if (m_fTimer <= 0.0f)
				{
					StartState(eState.RUNNING);
				}
				break;
			}
			case eState.RESULTS_SCREEN_SUCCESS:
			{
				if (m_RoundUpScreen.CanSkip() && mm.m_InputManager.IsPressed())
				{
					ContinueAfterLevel();
				}
				break;
			}
			case eState.LOCKER_SCREEN_DISPLAY_MID_GAME:
			{
				if (!mm.m_UIMAnager.IsPageActive(cPage.ePage.LOCKER_SCREEN))
				{
					// The lockers' tutorial goes with them when they are left unopened.
					mm.m_UIMAnager.HidePage(cPage.ePage.TUTORIAL_LOCKERS);
					ContinueAfterLevel();
				}
				break;
			}
			case eState.SHOWING_ADS_MID_GAME:
			{
				// Shut without removing the adverts: the advert plays, then the next level.
				if (!mm.m_UIMAnager.IsPageActive(cPage.ePage.SHOW_ADS))
				{
					AdFrameworkManager.GetInstance().ShowInterstitial("MidGame");
					StartState(eState.TITLE_SCREEN_GAME_START);
				}
				break;
			}
		}
	}
	#endregion

	#region states
	public void StartState(eState state)
	{
		cMasterManager mm = cMasterManager.GetInstance();
		m_State = state;

		switch (state)
		{
			case eState.TITLE_SCREEN_MENU:
			{
				ShowOnly(cPage.ePage.TITLE_SCREEN);
				mm.m_RunManager.PrepareRun();
				if (m_bGameEnded)
				{
					m_bGameEnded = false;
					ShowAfterGamePage();
				}
				break;
			}
			case eState.TITLE_SCREEN_GAME_START:
			{
				ShowOnly(cPage.ePage.GAME_TEXT);
				mm.m_RunManager.KickOff();
				m_fTimer = m_KickOffTime;
				break;
			}
			case eState.RUNNING:
			{
				ShowOnly(cPage.ePage.GAME_TEXT);
				mm.m_RunManager.StartRunning();
				break;
			}
			case eState.RESULTS_SCREEN_SUCCESS:
			{
				// Reached from a continue after a missed shot too, which counts as scored.
				if (mm.m_RunManager.GetState() != cRunManager.eState.COMPLETED_LEVEL)
				{
					mm.m_RunManager.CompleteLevelAfterMissedShot();
				}
				// Taps wait for the round-up: its tap-to-continue prompt enables this again.
				enabled = false;
				ShowOnly(cPage.ePage.RESULTS_SCREEN_SUCCESS);
				break;
			}
			case eState.RESULTS_SCREEN_FAILED:
			{
				EndGame();
				ShowOnly(cPage.ePage.RESULTS_SCREEN_FAILED);
				break;
			}
			case eState.CONTINUE_BY_WATCHING_VIDEO_SCREEN:
			{
				ShowOnly(cPage.ePage.CONTINUE_SHOOTING_WITH_VIDEO);
				break;
			}
			case eState.SHOWING_ADS_MID_GAME:
			{
				// The offer to remove adverts shows at most once per m_DisableAdsPopupTime seconds;
				// otherwise the advert plays straight away.
				if (Time.time - m_fAdsPageClosedTime >= mm.m_TweakablesManager.m_DisableAdsPopupTime)
				{
					ShowOnly(cPage.ePage.SHOW_ADS);
				}
				else
				{
					AdFrameworkManager.GetInstance().ShowInterstitial("MidGame");
					StartState(eState.TITLE_SCREEN_GAME_START);
				}
				break;
			}
			case eState.LOCKER_SCREEN_DISPLAY_MID_GAME:
			{
				ShowOnly(cPage.ePage.LOCKER_SCREEN);
				break;
			}
			case eState.ALLOW_NOTIFICATIONS_SCREEN:
			{
				ShowOnly(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN);
				break;
			}
		}
	}

	/// <summary>
	/// Called by the run manager behind the end-of-run transition.
	/// </summary>
	public void RunFinished(bool bSuccess)
	{
		if (bSuccess)
		{
			StartState(eState.RESULTS_SCREEN_SUCCESS);
		}
		// One continue by video per game.
		else if (cMasterManager.GetInstance().m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.VIDEO_CONTINUE, cSaveDataComponent_Player.eStatType.RUN_STAT) == 0)
		{
			StartState(eState.CONTINUE_BY_WATCHING_VIDEO_SCREEN);
		}
		else
		{
			StartState(eState.RESULTS_SCREEN_FAILED);
		}
	}

	/// <summary>
	/// After a level: the locker game when the player has the keys for it, then the adverts, then
	/// the next level.
	/// </summary>
	void ContinueAfterLevel()
	{
		cMasterManager mm = cMasterManager.GetInstance();

		if (m_State == eState.RESULTS_SCREEN_SUCCESS && mm.m_StoreManager.GetItemBalance(ElneRex.Store.FatStore.KEYS_CURRENCY_ITEM_ID) >= m_KeysForLockerGame)
		{
			StartState(eState.LOCKER_SCREEN_DISPLAY_MID_GAME);
		}
		else if (mm.ShouldShowAdverts())
		{
			StartState(eState.SHOWING_ADS_MID_GAME);
		}
		else
		{
			StartState(eState.TITLE_SCREEN_GAME_START);
		}
	}

	public void RestartLevel()
	{
		StartState(eState.TITLE_SCREEN_GAME_START);
	}

	public void ContinueWithMoreTime()
	{
		m_State = eState.RUNNING;
		ShowOnly(cPage.ePage.GAME_TEXT);
		cMasterManager.GetInstance().m_RunManager.ContinueWithMoreTime();
	}

	public void ContinueGameAfterPurchaseNoAds()
	{
		StartState(eState.TITLE_SCREEN_GAME_START);
	}

	public void SetAdsPageClosedTime()
	{
		m_fAdsPageClosedTime = Time.time;
	}
	#endregion

	#region helpers
	void ShowOnly(cPage.ePage page)
	{
		cUIManager ui = cMasterManager.GetInstance().m_UIMAnager;
		for (int i = 0; i < m_FlowPages.Length; i++)
		{
			if (m_FlowPages[i] != page)
			{
				ui.HidePage(m_FlowPages[i]);
			}
		}
		ui.ShowPage(page);
	}

	/// <summary>
	/// The game is over: the retry is counted, the high score kept and the run's stats committed
	/// (the results page shows them as the previous run's).
	/// </summary>
	void EndGame()
	{
		cMasterManager mm = cMasterManager.GetInstance();

		mm.m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.RETRIES, 1);

		// SetHighscore keeps only a better score.
		mm.m_SocialManager.GetMe().SetHighscore(mm.m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.PLAYER_SCORE, cSaveDataComponent_Player.eStatType.RUN_STAT), m_LeaderboardName, -1, -1);

		mm.m_PlayerSave.CommitRunStatsToSaveData();
		mm.m_MultiplierManager.ResetMultiplier();
		m_bGameEnded = true;
	}

	/// <summary>
	/// Back on the title after a game, at most one page opens over it: the free gift when ready,
	/// else the rate-me request, else the FF message once enough games and sessions are played.
	/// </summary>
	void ShowAfterGamePage()
	{
		cMasterManager mm = cMasterManager.GetInstance();
		int runs = mm.m_PlayerSave.GetNumberOfCompletedRuns();

		if (mm.m_FreeGiftManager.IsFreeGiftReady())
		{
			mm.m_UIMAnager.ShowPage(cPage.ePage.FREE_GIFT_SCREEN);
		}
		else if (runs >= mm.m_TweakablesManager.m_NumberOfRunsForRateMe && mm.m_RateMeManager.CanShowRateMePopup())
		{
			mm.m_UIMAnager.ShowPage(cPage.ePage.RATE_ME_SCREEN);
		}
		else if (runs >= mm.m_TweakablesManager.m_NumberOfRunsBeforeFFMessage && m_iSessions >= mm.m_TweakablesManager.m_NumberOfSessionsBeforeFFMessage &&
			m_iUpdateSessions >= mm.m_TweakablesManager.m_NumberOfPostUpdateSessionsBeforeFFMessage && mm.m_RemoteDataManager.HasFFMessageToShow())
		{
			mm.m_UIMAnager.ShowPage(cPage.ePage.FF_MESSAGE_SCREEN);
		}
	}
	#endregion
}
