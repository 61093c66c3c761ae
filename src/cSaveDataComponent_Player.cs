/*
 * Keeps the player's persistent save data in one instance. This covers settings flags, tutorial
 * completion, per-run and lifetime stats, free-gift timing, pitch unlock states and a quality
 * value. Gameplay code adds up stats during a run through the component's pass-through methods.
 * When the run is committed, the whole-number part of each run stat is added to the lifetime
 * totals, achievement thresholds are checked, and the run stats move into the previous-run slots.
 * Most setters save the game straight away. After a load, the data is repaired, all run and
 * previous stats are cleared, and the advert and quality state are applied. Any market purchase
 * marks the player as a spender.
 */
using UnityEngine;
using System.Collections.Generic;
using ElneRex.SaveData;
using ElneRex.RemoteData;
using ElneRex.FFSocial;
using ElneRex.Sync;
using ElneRex.Store;
using Soomla.Store;

[RequireComponent(typeof(cSaveDataManager))]
public class cSaveDataComponent_Player : cSaveDataComponent
{
	/// <summary>
	/// The enum values index m_PlayerSettings. PLAYER_SETTINGS_COUNT is the bound used by the
	/// getter and setter.
	/// </summary>
	public enum ePlayerSettings
	{
		PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY = 0,
		PLAYER_HAS_DISABLED_ADVERTS,
		PLAYER_HAS_DISBLED_MUSIC,
		PLAYER_HAS_DISABLED_SFX,
		PLAYER_HAS_ENABLED_REPLAYKIT,
		PLAYER_HAS_LIKED_FB_PAGE,
		PLAYER_SETTINGS_COUNT
	};
	/// <summary>
	/// Chooses which of the three stat arrays a stat query reads.
	/// </summary>
	public enum eStatType
	{
		RUN_STAT = 0,
		SAVE_STAT,
		PREVIOUS_RUN_STAT
	}
    /// <summary>
    /// The enum values index the stat arrays. STAT_COUNT is the upper bound the stat methods check
    /// against.
    /// </summary>
    public enum eStats
    {
		PLAYER_SCORE = 0,
		PLAYER_PASSES,
		GOLDEN_GOALS,
		GREEN_GOALS,
		KEYS_COLLECTED,
		RETRIES,
		VIDEO_CONTINUE,
		LOCKER_GAMES_PLAYED,
		LOCKER_GAMES_SINCE_WIN,
		VIDEO_LOCKER,
		TIME_LEFT,
		TURNOVERS,
		BASKETS,
		LEVELS_COMPLETED,
		BASKET_POINTS,
		STAT_COUNT
	}
	[System.Serializable]
	public class cSaveDataPlayer : ElneRex.SaveData.cSaveDataComponent.cSaveData
	{
		/// <summary>
		/// The array sizes are larger than the matching enums, so the stored arrays have spare
		/// slots beyond the indices in use.
		/// </summary>
		private const int m_NumPlayerSettings   = 50;
		private const int m_NumStats            = 50;
		private const int m_NumTutorials        = 10;
		private const int m_NumPitches          = 50;
		
		[SerializeField]
		private int m_NumberOfRunsCompleted;
		
		[SerializeField]
		bool[] m_PlayerSettings = new bool[m_NumPlayerSettings];

		[SerializeField]
		bool[] m_TutorialState = new bool[m_NumTutorials];
		
		[SerializeField]
		float[] m_SaveStats = new float[m_NumStats];
		/// <summary>
		/// These two arrays have no [SerializeField] mark, unlike m_SaveStats.
		/// </summary>
		float[] m_RunStats = new float[m_NumStats];
		float[] m_PreviousStats = new float[m_NumStats];
		
		[SerializeField]
		int m_LastFreeGiftGiven = -1;
		[SerializeField]
		int m_LastFreeGiftIndex = -1;
		
		[SerializeField]
		int[] m_NewPitches = new int[m_NumPitches];

		/// <summary>
		/// A value of -1 means no quality has been stored yet.
		/// </summary>
		[SerializeField]
		int m_iCurrentQuality = -1;

        public cSaveDataPlayer()
        {
			ResetToDefault();
        }
		
		/// <summary>
		/// This does not save. Callers such as BeforeDelete and OnAcceptFBConflict rely on the save
		/// manager for persistence.
		/// </summary>
		public void ResetToDefault()
		{
			// reset player settings
			for(int i=0; i < m_NumPlayerSettings; ++i)
				m_PlayerSettings[i] = false;
			
			// reset all tutorial states
			for(int i=0; i < m_NumTutorials; ++i)
				m_TutorialState[i] = false;
			
			// reset all stats to 0
			for( int i=0; i < m_NumStats; ++i)
			{
				m_SaveStats[i]     =    0.0f;
				m_RunStats[i]      =    0.0f;
				m_PreviousStats[i] =    0.0f;
			}
			
			m_LastFreeGiftGiven = -1;
			m_LastFreeGiftIndex = -1;
			
			m_NumberOfRunsCompleted = 0;
			
			// reset new pitches; the first pitch is always seen (2)
			for ( int i = 0; i < m_NumPitches; ++i )
			{
				if ( i == 0 )
					m_NewPitches[ i ] = 2;
				else
					m_NewPitches[ i ] = 0;
			}

			m_iCurrentQuality = -1;
		}

		/// <summary>
		/// This rebuilds the pitch array only when it is null, for example when loaded data has no
		/// value for it. The default values match ResetToDefault.
		/// </summary>
		public void FixSaveData( )
		{
			if( m_NewPitches == null )
			{
				m_NewPitches = new int[ m_NumPitches ];
				for ( int i = 0; i < m_NumPitches; ++i )
				{
					if ( i == 0 )
						m_NewPitches[ i ] = 2;
					else
						m_NewPitches[ i ] = 0;
				}
			}
		}

		/// <summary>
		/// By default each run value is copied into the previous-run slot before it is zeroed, so
		/// the last run stays readable through PREVIOUS_RUN_STAT. With true, both arrays end up at
		/// zero.
		/// </summary>
		public void ResetRunStats(bool resetPrevStat = false)
		{
			for(int i=0; i < m_NumStats; ++i)
			{
				// Store current stat value into the "previous stat"
				if( resetPrevStat == true )
				{
					m_PreviousStats[i] = 0;
				}
				else
				{
					m_PreviousStats[i] = m_RunStats[i];
				}

				m_RunStats[i] = 0.0f;
			}
		}

		/// <summary>
		/// The order matters here. Achievements read m_RunStats before ResetRunStats clears it, and
		/// the save happens after the reset, so the saved data holds the zeroed run stats. The
		/// threshold checks are independent, so crossing a high threshold also sets every lower
		/// one. For example, a run score of 420 sets SCORE_50, SCORE_100, SCORE_250 and SCORE_400.
		/// </summary>
		public void CommitRunStatsToSaveData()
		{
			for(int i=0; i < m_NumStats; ++i)
			{
				// The int cast drops any fraction before adding. A run value of 2.7 adds 2 to the
				// lifetime total.
				m_SaveStats[i] += (int)m_RunStats[i];
			}	
			
			++m_NumberOfRunsCompleted;
			
			// Achievements
			cSaveDataComponent_Achievements achievementsManager = cSaveDataComponent_Achievements.GetInstance();
			if (achievementsManager != null)
			{
				// Score points
				int iStatBaskets = (int)m_SaveStats[ (int)eStats.BASKETS ];
				if( iStatBaskets >= 1 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_GOAL, 1.0f );
				}
				if( iStatBaskets >= 10 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_10_GOALS, 1.0f );
				}
				if( iStatBaskets >= 50 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_50_GOALS, 1.0f );
				}
				if( iStatBaskets >= 100 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_100_GOALS, 1.0f );
				}
				

				// Score and one-run time achievements use only this run's values.
				int iStatRunScore = (int)m_RunStats[ (int)eStats.PLAYER_SCORE ];
				if( iStatRunScore >= 50 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_50, 1.0f );
				}
				if( iStatRunScore >= 100 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_100, 1.0f );
				}
				if ( iStatRunScore >= 250 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_250, 1.0f );
				}
				if( iStatRunScore >= 400 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_400, 1.0f );
				}
				if( iStatRunScore >= 500 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_500, 1.0f );
				}
				if( iStatRunScore >= 750 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_750, 1.0f );
				}
				
				// Bonus Time
				int iStatTimeLeftOneRun = (int)m_RunStats[ (int)eStats.TIME_LEFT ];
				if( iStatTimeLeftOneRun >= 10 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.COLLECT_10_BONUS_SECONDS_ONE_RUN, 1.0f );
				}
				if( iStatTimeLeftOneRun >= 25 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.COLLECT_25_BONUS_SECONDS_ONE_RUN, 1.0f );
				}
				
				int iStatTimeLeft = (int)m_SaveStats[ (int)eStats.TIME_LEFT ];
				if( iStatTimeLeft >= 50 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.COLLECT_50_BONUS_SECONDS, 1.0f );
				}
				if( iStatTimeLeft >= 100 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.COLLECT_100_BONUS_SECONDS, 1.0f );
				}
				if ( iStatTimeLeft >= 500 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.COLLECT_500_BONUS_SECONDS, 1.0f );
				}

				int iStatTurnover = (int)m_SaveStats[ (int)eStats.TURNOVERS ];
				if( iStatTurnover >= 100 )
				{
					achievementsManager.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.TURNOVER, 1.0f );
				}
			}

			// Reset run saves
			ResetRunStats();
			
			// Immediately save the game.
			cSaveDataManager.GetInstance().SaveGame();
			
			// Immediately post any completed achivements, regardless of normal timer.
			if (achievementsManager != null)
				achievementsManager.ResubmitCompletedAchievements();
		}
		
		/// <summary>
		/// Index 0 is skipped because it starts as seen. This only changes a pitch from 0 to 1, so
		/// an already seen pitch is never reset to unseen, and it saves only when something
		/// changed.
		/// </summary>
		public void SetPitchUnlocked( int index )
	     {
	         if ( index < 0 || index >= m_NumPitches || index == 0 )
	             return;
	         
	         if ( m_NewPitches[ index ] == 0 )
	         {
	             m_NewPitches[ index ] = 1;

	             // Immediately save the game.
	             cSaveDataManager.GetInstance().SaveGame();
	         }
	     }
		
		/// <summary>
		/// This marks any pitch other than index 0 as seen, whether or not it was unlocked first.
		/// It saves only if the value changed.
		/// </summary>
		public void SetPitchUnlockedAndSeen( int index )
		{
			if ( index < 0 || index >= m_NumPitches || index == 0 )
			    return;
			
			if ( m_NewPitches[ index ] != 2 )
			{
			    m_NewPitches[ index ] = 2;

				// Immediately save the game.
				cSaveDataManager.GetInstance().SaveGame();
			}
		}
		
		public bool HasPitchBeenUnlockedAndNotSeen( int index )
		{
			if ( index < 0 || index >= m_NumPitches )
			    return false;
			
			return ( m_NewPitches[ index ] == 1 );
		}

		/// <summary>
		/// This returns true if any slot, including unused ones, holds 1.
		/// </summary>
		public bool HasAnyPitchBeenUnlockedAndNotSeen()
		{
			for ( int i = 0; i < m_NumPitches; ++i )
			{
				if ( m_NewPitches[ i ] == 1 )
					return true;
			}

			return false;
		}
		
		public bool GetPlayerSetting(ePlayerSettings playerSetting)
		{
			// Values outside the enum range read as false instead of throwing.
			if( playerSetting >= ePlayerSettings.PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY && playerSetting < ePlayerSettings.PLAYER_SETTINGS_COUNT )
				return m_PlayerSettings[(int)playerSetting];
			else
				return false;
		}
		
		public void SetPlayerSetting(ePlayerSettings playerSetting, bool setting)
		{
			if( playerSetting >= ePlayerSettings.PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY && playerSetting < ePlayerSettings.PLAYER_SETTINGS_COUNT )
			{
				m_PlayerSettings[(int)playerSetting] = setting;
				
				// immediately save the game.
				cSaveDataManager.GetInstance().SaveGame();
			}
		}	


		/// <summary>
		/// Indices outside 0 to 9 read as false, and setting them is ignored without saving.
		/// </summary>
		public bool GetHasCompletedTutorial(int tutorialIndex )
		{
			if( tutorialIndex >= 0 && tutorialIndex < m_NumTutorials )
			{
				return m_TutorialState[tutorialIndex];
			}
			else
			{
				return false;
			}
		}
		
		public void SetHasCompletedTutorial(int tutorialIndex, bool state = true)
		{
			if( tutorialIndex >= 0 && tutorialIndex < m_NumTutorials )
			{
				m_TutorialState[tutorialIndex] = state;
				
				// immediately save the game
				cSaveDataManager.GetInstance().SaveGame();
			}
		}
		
		
		
		/// <summary>
		/// Only the upper bound is checked. The int cast truncates toward zero, so 3.9 returns 3.
		/// </summary>
		public int GetStatAsInt(eStats stat, eStatType statType )
		{
			
			if((int)stat >= (int)eStats.STAT_COUNT) 
			{
				Debug.LogError("Trying to access an out of bounds stat");
				return 0;
			}
		
			switch(statType)
			{
				case eStatType.RUN_STAT:
				{
					return (int)m_RunStats[(int)stat];
				}
					
				case eStatType.SAVE_STAT:
				{
					return (int)m_SaveStats[(int)stat];
				}
				
				case eStatType.PREVIOUS_RUN_STAT:
				{
					return (int)m_PreviousStats[(int)stat];
				}
			}
			
			return 0;
		}
		
		public float GetStatAsFloat(eStats stat, eStatType statType )
		{
			
			if((int)stat >= (int)eStats.STAT_COUNT) 
			{
				Debug.LogError("Trying to access an out of bounds stat");
				return 0.0f;
			}
		
			switch(statType)
			{
				case eStatType.RUN_STAT:
				{
					return m_RunStats[(int)stat];
				}
					
				case eStatType.SAVE_STAT:
				{
					return m_SaveStats[(int)stat];
				}
				
				case eStatType.PREVIOUS_RUN_STAT:
				{
					return m_PreviousStats[(int)stat];
				}
			}
			
			return 0.0f;
		}
		
		/// <summary>
		/// This does not save. With overwriteSaveData, the lifetime value is replaced rather than
		/// added to. A later commit then adds the run value to it again.
		/// </summary>
		public void SetRunStat(eStats stat, float value, bool overwriteSaveData)
		{
			if((int)stat >= (int)eStats.STAT_COUNT) 
			{
				Debug.LogError("Trying to access an out of bounds stat");
				return;
			}
			
			m_RunStats[(int)stat] = value;	
			
			if(overwriteSaveData)
				m_SaveStats[(int)stat] = value;
		}
		
		public void SetRunStat(eStats stat, int value, bool overwriteSaveData)
		{
			SetRunStat(stat, (float)value, overwriteSaveData);
		}
	
		/// <summary>
		/// This changes only the run array. Lifetime totals change only in
		/// CommitRunStatsToSaveData.
		/// </summary>
		public void IncreaseRunStat(eStats stat, float increaseValue)
		{
			if((int)stat >= (int)eStats.STAT_COUNT) 
			{
				Debug.LogError("Trying to access an out of bounds stat");
				return;
			}
			
			m_RunStats[(int)stat] += increaseValue;
		}

		public void IncreaseRunStat(eStats stat, int increaseValue)
		{
			IncreaseRunStat(stat, (float)increaseValue);
		}
		
		public int GetNumberOfCompletedRuns()
		{
			return m_NumberOfRunsCompleted;
		}
		
		/// <summary>
		/// Times are whole seconds since the Unix epoch in UTC. With the current time 1000 and the
		/// last gift at 400, timeSinceLastGift is 600. If no gift was ever recorded, the stored
		/// value is -1, so the difference is the current time plus one.
		/// </summary>
		public void GetLastFreeGiftData(out int lastGivenTime, out int timeSinceLastGift, out int lastGivenIndex)
		{
			// Get current time
		    System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		    int cur_time = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
		
			lastGivenTime 		= m_LastFreeGiftGiven;
			timeSinceLastGift 	= cur_time - m_LastFreeGiftGiven;
			lastGivenIndex    	= m_LastFreeGiftIndex;
		}
		
		/// <summary>
		/// This stores the gift index and the current epoch seconds, then saves.
		/// </summary>
		public void SetLastFreeGiftData(int lastGivenIndex)
		{
			m_LastFreeGiftIndex = lastGivenIndex;
			
			// Get current time
		    System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		    int cur_time = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
			
			m_LastFreeGiftGiven = cur_time;

			// Immediately save the game.
			cSaveDataManager.GetInstance().SaveGame();
		}

		public int GetCurrentQuality()
		{
			return m_iCurrentQuality;
		}
		/// <summary>
		/// Unlike most setters, this does not save.
		/// </summary>
		public void SetCurrentQuality( int Quality )
		{
			m_iCurrentQuality = Quality;
		}
	};
	
	/// <summary>
	/// This holds the first instance created. GetInstance returns null before Awake runs.
	/// </summary>
	private static cSaveDataComponent_Player m_sInstance = null;
	
	// Remote data
	ElneRex.RemoteData.cRemoteData m_RemoteData;
	
	[Tooltip("Remote data is for downloadable XML which can be used to tweak settings.")]
	public string m_RemoteDataName = string.Empty;
	
	/// <summary>
	/// A second copy destroys its whole GameObject at once. Only the first instance creates save
	/// data and subscribes to market purchases.
	/// </summary>
	void Awake()
	{
		if( m_sInstance == null )
		{
			m_sInstance = this;
			m_SaveData = new cSaveDataPlayer();

			StoreEvents.OnMarketPurchase += onMarketPurchase;
		}
		else
		{
			DestroyImmediate(this.gameObject);
		}
	}
	
	private void Start()
	{
		
	    cFFDatabaseController.OnDownloadedNewDataAfterConflict += OnDownloadFBDataAfterNewDataConflict;
	    cFacebookManager.OnFBConflictContinue += OnAcceptFBConflict;
	}
	
	private void ResetData()
	{
		GetSaveData().ResetToDefault();
	}
	
	public static cSaveDataComponent_Player GetInstance()
	{
		return m_sInstance;
	}
	
	public cSaveDataPlayer GetSaveData()
	{
		return (cSaveDataPlayer)m_SaveData;
	}
	
	protected override void BeforeSave()
	{
		
	}
					
	/// <summary>
	/// If adverts were already removed, the ad framework is told on every load. Run and previous
	/// stats are cleared because they are not meant to carry across a load. The first boot time is
	/// written only once, as local time text.
	/// </summary>
	protected override void AfterLoad() 
	{
		if ( GetSaveData().GetPlayerSetting(ePlayerSettings.PLAYER_HAS_DISABLED_ADVERTS) == true )
		{
			AdFrameworkManager.GetInstance().SetPaymentMade();
		}

		GetSaveData().FixSaveData();
		GetSaveData().ResetRunStats( true );

		cMasterManager.GetInstance().SetSavedQuality();

		if( PlayerPrefs.HasKey("FirstBootTime") == false )
		{
			PlayerPrefs.SetString( "FirstBootTime", System.DateTime.Now.ToString() );
		}
	}
	
	protected override void BeforeDelete()
	{
		ResetData();
	}

	/// <summary>
	/// Remote data is linked only when a name is set and a remote data manager exists. The callback
	/// is registered only if a data set with that name was found.
	/// </summary>
	protected override void LinkRemoteData()
	{
		// ID could be null if we removed ID from component but not the data
		if(m_RemoteDataName.Length > 0 && cRemoteDataManager.GetInstance())
		{
			m_RemoteData = cRemoteDataManager.GetInstance().GetRemoteDataSetWithName(m_RemoteDataName);			
		}
		
		if(m_RemoteData != null)
		{
			Debug.Log("Registering for remote data callback");
			cRemoteDataManager.RegisterComponent(onRemoteDataProcessed, m_RemoteDataName);
		}
	}

	/// <summary>
	/// This replaces the whole save object with the loaded one. It must be a cSaveDataPlayer, or
	/// the cast throws.
	/// </summary>
	public override void ObjectToSaveData(object obj)
	{
		m_SaveData = (cSaveDataPlayer)obj;
	}
	
	protected override void ProcessDBSyncForUpload(Dictionary<string, object> dict)
	{
		
	}
	
	protected override void ProcessDBSyncForDownload(Dictionary<string, object> dict)
	{
		
		
	}
	
	/// <summary>
	/// Accepting the conflict resets the store state and all player data. Saving is left to other
	/// code.
	/// </summary>
	public void OnAcceptFBConflict()
	{
		cFatStoreManager.GetInstance().ResetStoreState();
	    GetSaveData().ResetToDefault();
	}
	
	public void OnDownloadFBDataAfterNewDataConflict()
	{
		
	}
	
	public void onRemoteDataProcessed(cRemoteData remoteData, string crcName)
	{
		Debug.Log("Received callback as remote data has been processed. You could now read in more values...");
	}
	
	/// <summary>
	/// Any purchase marks the player as having spent money. The flag is saved once, on the first
	/// purchase. Adverts are disabled only for the item ID "remove_adverts_01", and the ad
	/// framework is told only if it exists.
	/// </summary>
	public void onMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> dict)
	{
		if( GetSaveData().GetPlayerSetting(ePlayerSettings.PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY) == false )
		{
			GetSaveData().SetPlayerSetting( ePlayerSettings.PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY, true );
		}
		
		if( GetSaveData().GetPlayerSetting(ePlayerSettings.PLAYER_HAS_DISABLED_ADVERTS) == false 
			&& string.Compare( pvi.ItemId, "remove_adverts_01" ) == 0 )
		{
			GetSaveData().SetPlayerSetting( ePlayerSettings.PLAYER_HAS_DISABLED_ADVERTS, true );

			if( AdFrameworkManager.GetInstance() != null )
			{
				AdFrameworkManager.GetInstance().SetPaymentMade();
			}
		}
	}

	//	Stats Manager Interface
	public void ResetRunStats()
	{
		GetSaveData().ResetRunStats();
	}
	
	public void CommitRunStatsToSaveData()
	{
		GetSaveData().CommitRunStatsToSaveData();
	}
	
	public void SetRunStat(eStats stat, int value, bool overWriteSaveData = false)
	{
		SetRunStat( stat, (float)value, overWriteSaveData );
	}
	
	public void SetRunStat(eStats stat, float value, bool overWriteSaveData = false)
	{
		GetSaveData().SetRunStat(stat, value, overWriteSaveData);
	}
	
	public void IncreaseRunStat(eStats stat, int increaseValue)
	{
		IncreaseRunStat( stat, (float)increaseValue );
	}
	
	public void IncreaseRunStat(eStats stat, float increaseValue)
	{
		GetSaveData().IncreaseRunStat(stat, increaseValue);
	}
	
	public int GetStatAsInt(eStats stat, eStatType statType )
	{
		return GetSaveData().GetStatAsInt(stat, statType);
	}
	
	public float GetStatAsFloat(eStats stat, eStatType statType )
	{
		return GetSaveData().GetStatAsFloat(stat, statType);
	}

	public int GetNumberOfCompletedRuns()
	{
		return GetSaveData().GetNumberOfCompletedRuns();
	}
}
