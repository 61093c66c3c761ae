/*
 * Central singleton that survives scene loads and hands out references to the game's managers.
 * Scene managers register themselves into its public fields from their own Awake, while service
 * singletons are fetched lazily through cached getters. On Awake it seeds Unity's random generator
 * and applies a fixed quality preset, which sets frame rate, screen resolution and Unity quality
 * level and records the choice in the player save. Only then does it publish itself as the
 * instance. Other code can later restore the saved preset through SetSavedQuality and ask whether
 * interstitial adverts may be shown.
 */
using System;
using UnityEngine;

using ElneRex;
using ElneRex.SaveData;
using ElneRex.RemoteData;
using ElneRex.Store;
using ElneRex.UI;

public class cMasterManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so GetInstance returns null until a cMasterManager has awoken and afterwards
	/// returns the most recently awoken one.
	/// </summary>
	private static cMasterManager	m_Instance;
	
	public cUIManager				m_UIMAnager;
	public ElneRex.FatApp			m_FatApp;

	#region Game Managers
	public cRunManager				m_RunManager;
	public cBallManager				m_BallManager;
	public cGameManager				m_GameManager;
	public cPathManager				m_PathManager;
	public cTimeManager				m_TimeManager;
	public cScoreManager			m_ScoreManager;
	public cInputManager			m_InputManager;
	public cFieldManager			m_FieldManager;
	public cPitchManager			m_PitchManager;
	public cCameraManager			m_CameraManager;
	public cPrivacyScreen			m_PrivacyScreen;
	public cColoursManager			m_ColoursManager;
	public cTutorialManager			m_TutorialManager;
	public cFreeGiftManager			m_FreeGiftManager;
	public cInGameUIManager			m_InGameUIManager;
	public cShootingManager			m_ShootingManager;
	public cCharacterManager		m_CharacterManager;
	public cParticlesManager		m_ParticlesManager;
	public cObstaclesManager		m_ObstaclesManager;
	public cTweakablesManager		m_TweakablesManager;
	public cDifficultyManager		m_DifficultyManager;
	public cMultiplierManager		m_MultiplierManager;
	public cObstacleNumbersManager 	m_ObstacleNumbersManager;
	public cSwipeTutorialController	m_SwipeTutorialController;
	public cScreenEdgeWarningManager m_ScreenEdgeWarningManager;
	public cAbovePlayerNumberManager m_AbovePlayerNumberManager;
	public ElneRex.RemoteData.cGameAnalyticsHelper m_GameAnalyticsHelper;
	#endregion

	#region Private Stuff
	private cAnalyticsManager		m_PrivateAnalyticsManager;
	private cRateMeManager			m_PrivateRateMeManager;
	private cSaveDataComponent_Player		m_PrivatePlayerSave;
	private cFatStoreManager		m_PrivateStoreManager;
	private cUIBackButtonManager	m_PrivateBackButtonManager;
	private cSocialPlayerManager	m_PrivateSocialManager;
	private cUserNotificationManager		m_PrivateNotificationManager;
	private cGameCenterManager		m_PrivateGameCenterManager;
	private cRemoteDataManager		m_PrivateRemoteDataManager;
	private cGoogleServicesManager	m_PrivateGoogleServicesManager;
	private cSaveDataComponent_Achievements m_PrivateAchievements;
	#endregion

	/// <summary>
	/// Native resolution captured on the first SetScreenResolution call, with zero meaning not yet
	/// captured; every later scale is taken from these, so repeated quality changes do not shrink
	/// the screen step by step.
	/// </summary>
	private int						m_StartingScreenWidth;
	private int						m_StartingScreenHeight;
	
	/// <summary>
	/// Each member's integer is passed to QualitySettings.SetQualityLevel as the level index and
	/// stored in the player save, so renumbering members changes which Unity level is applied and
	/// how saved values are read back.
	/// </summary>
	public enum eQuality
	{
		IOS_LOW		= 0,
		IOS_MEDIUM	= 1,
		IOS_HIGH	= 2,
		ANDROID_LOW	= 3,
		ANDROID_MEDIUM = 4,
		ANDROID_HIGH	= 5,
	}
	
	public enum eQualityCategory
	{
		LOW = 0,	
		MEDIUM,
		HIGH,
	}
	
	private eQuality				m_CurrentQuality = eQuality.IOS_HIGH;
	
	#region Public Getters
	/// <summary>
	/// Each getter fetches its singleton on first use and caches it; if GetInstance returns null
	/// nothing is cached and the next access tries again.
	/// </summary>
	public cAnalyticsManager		m_AnalyticsManager { get { if(m_PrivateAnalyticsManager == null)			m_PrivateAnalyticsManager = cAnalyticsManager.GetInstance();		return m_PrivateAnalyticsManager; } }
	public cRateMeManager			m_RateMeManager { get { if (m_PrivateRateMeManager == null)					m_PrivateRateMeManager = cRateMeManager.GetInstance();				return m_PrivateRateMeManager; } }
	public cSaveDataComponent_Player			m_PlayerSave { get { if (m_PrivatePlayerSave == null)					m_PrivatePlayerSave = cSaveDataComponent_Player.GetInstance();						return m_PrivatePlayerSave; } }
	public cFatStoreManager			m_StoreManager { get { if (m_PrivateStoreManager == null)					m_PrivateStoreManager = cFatStoreManager.GetInstance();				return m_PrivateStoreManager; } }
	public cUIBackButtonManager		m_BackButtonManager { get { if(m_PrivateBackButtonManager == null)			m_PrivateBackButtonManager = cUIBackButtonManager.GetInstance();	return m_PrivateBackButtonManager; } }
	public cSocialPlayerManager		m_SocialManager { get { if(m_PrivateSocialManager == null)					m_PrivateSocialManager = cSocialPlayerManager.GetInstance();		return m_PrivateSocialManager; } }
	public cGameCenterManager		m_GameCenterManager { get { if(m_PrivateGameCenterManager == null)			m_PrivateGameCenterManager = cGameCenterManager.GetInstance();		return m_PrivateGameCenterManager; } }
	public cGoogleServicesManager	m_GoogleServicesManager { get { if(m_PrivateGoogleServicesManager == null)	m_PrivateGoogleServicesManager = cGoogleServicesManager.GetInstance();	return m_PrivateGoogleServicesManager; } }
	public cSaveDataComponent_Achievements		m_Achievements { get { if (m_PrivateAchievements == null)							m_PrivateAchievements = cSaveDataComponent_Achievements.GetInstance();					return m_PrivateAchievements; } }
	public cRemoteDataManager		m_RemoteDataManager { get { if (m_PrivateRemoteDataManager == null)			m_PrivateRemoteDataManager = cRemoteDataManager.GetInstance();		return m_PrivateRemoteDataManager; } }
	public cUserNotificationManager			m_NotificationManager { get { if (m_PrivateNotificationManager == null)			m_PrivateNotificationManager = cUserNotificationManager.GetInstance();	return m_PrivateNotificationManager; } }
	#endregion
	
	#region Event Methods
	void Awake() 
	{
		UnityEngine.Random.seed = DateTime.Now.Millisecond;
		// Runs before m_Instance is assigned, so anything reached from here that calls GetInstance
		// sees the previous value, which is null on first launch.
		SetupQuality();
		
		DontDestroyOnLoad(gameObject);
		m_Instance = this;
	}
	#endregion
	
	#region Game State
	public static cMasterManager GetInstance()
	{
		return m_Instance;
	}
	
	/// <summary>
	/// Disabling the two components stops Unity calling their Update; nothing else is paused here.
	/// </summary>
	public void SetGamePaused( bool bPaused )
	{
		m_InputManager.enabled = !bPaused;
		m_GameManager.enabled = !bPaused;
	}
	
	/// <summary>
	/// True only with at least 3 saved retries, adverts not turned off in settings, a zero balance
	/// of the "remove_adverts_01" store item and no interstitial block time left; for example, 2
	/// retries gives false whatever the rest says.
	/// </summary>
	public bool ShouldShowAdverts()
	{
		if (GetInstance().m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.RETRIES, cSaveDataComponent_Player.eStatType.SAVE_STAT) < 3)
		{
			return false;
		}
		
		if(!m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISABLED_ADVERTS) && 
		   m_StoreManager.GetItemBalance("remove_adverts_01") == 0 &&
		   AdFrameworkInterface.GetInstance().GetInterstitialBlockTime() <= 0)
		{
			return true;
		}
		
		return false;
	}
	
	#endregion
	#region Quality Methods
	/// <summary>
	/// Always applies ANDROID_MEDIUM (30 fps, full resolution); a stored preset is applied only
	/// when SetSavedQuality is called.
	/// </summary>
	private void SetupQuality()
	{
		SetQuality(eQuality.ANDROID_MEDIUM);
	}

	/// <summary>
	/// LOW presets halve the resolution at 30 fps, MEDIUM presets keep full resolution at 30 fps,
	/// and HIGH presets keep full resolution at 60 fps.
	/// </summary>
	private void SetQuality(eQuality newQuality)
	{
		m_CurrentQuality = newQuality;

		switch(m_CurrentQuality)
		{
		case eQuality.IOS_LOW:
			Application.targetFrameRate = 30;
			SetScreenResolution(0.5f);
			break;
		case eQuality.IOS_MEDIUM:
			Application.targetFrameRate = 30;
			SetScreenResolution(1.0f);
			break;
		case eQuality.IOS_HIGH:
			Application.targetFrameRate = 60;
			SetScreenResolution(1.0f);
			break;
		case eQuality.ANDROID_LOW:
			Application.targetFrameRate = 30;
			SetScreenResolution(0.5f);
			break;
		case eQuality.ANDROID_MEDIUM:
			Application.targetFrameRate = 30;
			SetScreenResolution(1.0f);
			break;
		case eQuality.ANDROID_HIGH:
			Application.targetFrameRate = 60;
			SetScreenResolution(1.0f);
			break;
		default:
			Application.targetFrameRate = 60;
			SetScreenResolution(1.0f);
			break;
		}

		QualitySettings.SetQualityLevel((int)m_CurrentQuality, true);

		// Reading m_PlayerSave triggers its lazy fetch; if the save singleton is not available the
		// preset is applied but not recorded.
		if(m_PlayerSave != null)
		{
			m_PlayerSave.GetSaveData().SetCurrentQuality((int)m_CurrentQuality);
		}
		
		if(m_FieldManager != null)
		{
			m_FieldManager.CheckQualityReflections();
		}
	}
	
	/// <summary>
	/// Example: from a 1920x1080 start, 0.5 requests 960x540 and 1.0 restores 1920x1080; the screen
	/// is always set fullscreen.
	/// </summary>
	private void SetScreenResolution(float sizePercentage)
	{
		Resolution res = Screen.currentResolution;
		
		if (m_StartingScreenWidth == 0)
		{ m_StartingScreenWidth = res.width; }
		
		if (m_StartingScreenHeight == 0)
		{ m_StartingScreenHeight = res.height; }

		res.width = (int)(m_StartingScreenWidth * sizePercentage);
		res.height = (int)(m_StartingScreenHeight * sizePercentage);
		
		Screen.SetResolution(res.width, res.height, true);
	}

	public eQuality GetCurrentQualityLevel()	{ return m_CurrentQuality; }

	/// <summary>
	/// Both HIGH presets give HIGH, both MEDIUM presets give MEDIUM, and anything else, including
	/// the LOW presets, gives LOW.
	/// </summary>
	public eQualityCategory GetQualityCategory()
	{
		if(m_CurrentQuality == eQuality.IOS_HIGH || m_CurrentQuality == eQuality.ANDROID_HIGH)
			return eQualityCategory.HIGH;
			
		if(m_CurrentQuality == eQuality.IOS_MEDIUM || m_CurrentQuality == eQuality.ANDROID_MEDIUM)
			return eQualityCategory.MEDIUM;
		
		return eQualityCategory.LOW;
	}

	public void SetQualityLevel(eQuality newQuality)
	{
		SetQuality(newQuality);
	}
	
	/// <summary>
	/// A stored -1 means no preset was saved and the current quality is kept; otherwise the integer
	/// is cast back to eQuality and reapplied, which writes it to the save again.
	/// </summary>
	public void SetSavedQuality()
	{
		if (m_PlayerSave.GetSaveData().GetCurrentQuality() != -1)
		{
			SetQuality((eQuality)m_PlayerSave.GetSaveData().GetCurrentQuality());
		}
	}
	
	#endregion
}
