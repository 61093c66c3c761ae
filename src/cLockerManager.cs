/*
 * Runs one round of the locker game. Two teams are picked and their items are previewed, then the
 * doors close one after another, an animator shuffles them, and the contents are redrawn from a
 * shuffle bag. After that, the player spends keys to open lockers. Update is a timer-driven state
 * machine, and the cLocker instances call back through PlayerCanTouch, OpenedLocker, ShouldItCheat
 * and CheatTeam. OpenedLocker tallies opened items per team and triggers ShowResults, which awards
 * the character when one team reaches three. A rewarded video can grant one extra key, and Update
 * polls the ad framework for that reward.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ElneRex;
using ElneRex.SaveData;

public class cLockerManager : MonoBehaviour
{
	public enum eState
	{
		PREPARE,
		SHOW_CONTENTS,
		SHOWING_CONTENTS,
		CLOSE_DOORS,
		BEFORE_SHUFFLE,
		SHUFFLE,
		RANDOMISE_CONTENTS,
		PLAYER_CHOICE,
		RESULTS,
	}

	/// <summary>
	/// Selects which title text and panel SetupResults shows; NONE hides all three panels.
	/// </summary>
	public enum eResultsState
	{
		NONE = 0,
		SUCCESS,
		FAILED,
		FAILED_AFTER_WATCHING,
	}

	private const string m_AdLocation = "Locker";
	private const string m_AdCurrency = "LockerAds";
	private const int m_TutorialIndex = 4;

	private eState m_State = eState.PREPARE;

	[Header("Animator")]
	public Animator m_Animator = null;

	[Header("Lockers")]
	public cLocker[] m_Lockers = null;

	[Header("Title")]
	public TextMeshProUGUI m_TitleText = null;

	[Header("Num Lockers")]
	public TextMeshProUGUI m_NumLockers = null;

	[Header("Failed and Success Screens")]
	public GameObject m_SuccessObject = null;
	public TextMeshProUGUI m_SuccessText = null;
	public GameObject m_FailedObject = null;
	public GameObject m_FailedAgain = null;
	private float m_Timer = 0.0f;

	[Header("Key Icon")]
	public Transform[] m_KeyStartPositions = null;
	
	/// <summary>
	/// Start fills the bag with three 1s and three 2s. RANDOMISE_CONTENTS draws one value per
	/// locker, mapping 1 to m_TeamOne and 2 to m_TeamTwo.
	/// </summary>
	private cShuffleBag<int> m_ShuffleBag = new cShuffleBag<int>();

	private cCharacterManager.cCharacterItem m_TeamOne = null;
	private cCharacterManager.cCharacterItem m_TeamTwo = null;
	private cCharacterManager.cCharacterItem m_CheatTeam = null;
	/// <summary>
	/// Items opened per team in this round; three of one team is a win.
	/// </summary>
	private int m_TeamOneTotalCollected = 0;
	private int m_TeamTwoTotalCollected = 0;

	/// <summary>
	/// Set while a rewarded video has been requested but its reward not yet read. Update waits
	/// until the ad framework is inactive before checking it.
	/// </summary>
	private bool m_AttemptedToWatchAdvert = false;
	/// <summary>
	/// True once the video key has been granted this round. It selects FAILED_AFTER_WATCHING on a
	/// later loss and feeds ShouldItCheat.
	/// </summary>
	private bool m_GivenVideoReward = false;

	private bool m_WaitingForLockerPurchaseToComplete = false;

	[Header("Timings")]
	public float m_ShowContentsTime = 4.0f;
	public float m_CloseDoorsTime = 2.0f;
	public float m_BeforeShuffleTime = 1.0f;
	public float m_ShuffleTime = 2.0f;

	void Start()
	{
		m_WaitingForLockerPurchaseToComplete = false;

		// Let us put all of our shirt colours into a shuffle bag
		for(int i = 0; i < 3; i++)
		{
			m_ShuffleBag.Add(1);
		}
		for(int i = 0; i < 3; i++)
		{
			m_ShuffleBag.Add(2);
		}
	}

	/// <summary>
	/// Resets all per-round state, so every enable starts a fresh round that Update begins at
	/// SHOW_CONTENTS.
	/// </summary>
	void OnEnable()
	{
		m_State = eState.PREPARE;

		m_WaitingForLockerPurchaseToComplete = false;
		m_AttemptedToWatchAdvert = false;
		m_GivenVideoReward = false;

		m_Timer = 0;
		m_TeamOneTotalCollected = 0;
		m_TeamTwoTotalCollected = 0;
		SetupResults(eResultsState.NONE);
		
		UpdateNumberOfLockersLeftToOpen(-1);

		// Select the teams
		SelectTeams();

		// Enable them, and set their contents
		int numLockers = m_Lockers.Length;
		for(int i = 0; i < numLockers; i++)
		{
			m_Lockers[i].RegisterLockerManager(this);

			// Set our locker contents
			if(i < numLockers / 2)
			{
				m_Lockers[i].SetLockerContents(m_TeamOne);
			}
			else
			{
				m_Lockers[i].SetLockerContents(m_TeamTwo);
			}
		}

		// Hides every contents container without sound before the preview turns them back on.
		CloseAllLockers();

		// KPIs
		cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.LOCKER_GAMES_PLAYED, 1);

		m_State = eState.SHOW_CONTENTS;
	}

	void Update()
	{
		switch(m_State)
		{
		case eState.SHOW_CONTENTS:
			{
				int numLockers = m_Lockers.Length;
				for(int i = 0; i < numLockers; i++)
				{
					// ShowContents both shows the item and marks each locker OPEN for the preview.
					m_Lockers[i].ShowContents();
				}
				m_Timer = 0f;

				m_State = eState.SHOWING_CONTENTS;
			}
			break;
		case eState.SHOWING_CONTENTS:
			{
				m_Timer += Time.deltaTime;
				if(m_Timer >= m_ShowContentsTime)
				{
					m_Timer = 0f;
					m_State = eState.CLOSE_DOORS;
				}
			}
			break;
		case eState.CLOSE_DOORS:
			{
				// A close time of zero or less closes every door in a single frame.
				if(m_CloseDoorsTime <= 0)
					{
					int numLockers = m_Lockers.Length;
					for(int i = 0; i < numLockers; i++)
						{
						m_Lockers[i].CloseLocker(false);
						}
					m_Timer = 0f;
					m_State = eState.BEFORE_SHUFFLE;
					}
				else
					{
					int numLockers = m_Lockers.Length;
					// Doors close in order at even steps: locker i closes once the timer reaches i
					// times divider. With 2 seconds and 6 lockers, locker 0 closes on the first
					// frame and one more closes every third of a second. Repeating CloseLocker on
					// closed lockers each frame plays no extra sound.
					float divider = m_CloseDoorsTime / numLockers;

					m_Timer += Time.deltaTime;
					for (int i = 0; i < numLockers; i++) 
						{
						if (m_Timer >= (divider * i))
							{
							m_Lockers [i].CloseLocker (true);
							}
						}
				
				if(m_Timer >= m_CloseDoorsTime)
						{
							m_Timer = 0f;
							m_State = eState.BEFORE_SHUFFLE;
						}
					}
				}
			break;
		case eState.BEFORE_SHUFFLE:
			{
				m_Timer += Time.deltaTime;
				if(m_Timer >= m_BeforeShuffleTime)
				{
					m_Timer = 0f;

					// Start our animations for the shuffling
					if(m_Animator != null) {m_Animator.enabled = true; m_Animator.SetTrigger("Shuffle");}

					cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.HOOPS_SHUFFLE);

					m_State = eState.SHUFFLE;
				}
			}
			break;
		case eState.SHUFFLE:
			{
				m_Timer += Time.deltaTime;
				// Stops the shuffle sound once 80% of the shuffle time has passed, for example
				// after 1.6 s of 2 s. The call repeats every frame until the phase ends.
				if(m_Timer > (m_ShuffleTime * 0.8f))
				{
					cAudioManager.GetInstance().StopSound(cAudioManager.eSound.HOOPS_SHUFFLE);
				}

				// The timer ends the shuffle; ShuffleAnimEnded can also jump straight to
				// RANDOMISE_CONTENTS.
				if(m_Timer >= m_ShuffleTime)
				{
					m_State = eState.RANDOMISE_CONTENTS;
				}
			}
			break;
		case eState.RANDOMISE_CONTENTS:
			{
				// Runs for one frame and refills every locker from the shuffle bag, so a locker's
				// contents after the shuffle can differ from what it showed in the preview.
				m_Timer = 0f;

				// First disable the animator so we can actually set things
				if(m_Animator != null) {m_Animator.enabled = false;}

				// Cut off some of the parsing here.
				int nNumberOfLockers = m_Lockers.Length;
				for(int i = 0; i < nNumberOfLockers; i++)
				{
					int nClothingIndex = m_ShuffleBag.GetNext();

					// This is nasty but meh, it only happens once per game!
					switch(nClothingIndex)
					{
					case 1:
						{
							m_Lockers[i].SetLockerContents(m_TeamOne);
						}
						break;
					case 2:
						{
							m_Lockers[i].SetLockerContents(m_TeamTwo);
						}
						break;
					}
				}

				// Have we even seen the lockers tutorial yet
				if(cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetHasCompletedTutorial(m_TutorialIndex) == false)
				{
					cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.TUTORIAL_LOCKERS);
				}

				// Then move on
				m_State = eState.PLAYER_CHOICE;
			}
			break;
		}

		// Update the results page once we've checked for our reward
		if(m_AttemptedToWatchAdvert && m_GivenVideoReward == false && AdFrameworkManager.GetInstance().IsActive() == false)
		{
			if(AdFrameworkManager.GetInstance().GetLastReward(m_AdCurrency) > 0)
			{
				// Hide our pop up!
				cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.VIDEO_LOADING);

				// Give the key
				m_GivenVideoReward = true;

				// KPI
				cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.VIDEO_LOCKER, 1);

				if(m_TitleText != null)
				{
					m_TitleText.text = I2.Loc.ScriptLocalization.In_Game_UI.LastChance;
				}
				// The granted key and the refreshed counter come with a return to PLAYER_CHOICE,
				// so the player can open more lockers even after RESULTS was reached.
				cMasterManager.GetInstance().m_StoreManager.GiveItemForFree("currency_keys", 1, "Locker Screen Video Advert", false);
				UpdateNumberOfLockersLeftToOpen(-1);

				m_State = eState.PLAYER_CHOICE;
			}
			else // We failed to grant ourselves the reward
			{
				// Hide our pop up!
				cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.VIDEO_LOADING);

				// Set up the results again to show that this is the case
				m_AttemptedToWatchAdvert = false;
				SetupResults(eResultsState.FAILED);
			}
		}
	}

	public void ShuffleAnimEnded()
	{
		m_State = eState.RANDOMISE_CONTENTS;
	}

	public bool PlayerCanTouch()
	{
		return (m_State == eState.PLAYER_CHOICE);
	}

	public bool IsShuffling()
	{
		return (m_State == eState.SHUFFLE);
	}

	public void UpdateNumberOfLockersLeftToOpen(string overrideText)
	{
		if (m_NumLockers != null)
		{
			m_NumLockers.text = overrideText;
		}
	}

	/// <summary>
	/// A negative count reads the current key balance. A count of 0 leaves the label empty, and a
	/// positive count fills [amount] in the localised prompt.
	/// </summary>
	public void UpdateNumberOfLockersLeftToOpen(int numLockers = -1)
	{
		if (m_NumLockers != null)
		{
			// Grab the number if thats what was passed in.
			if(numLockers < 0)
			{
				numLockers = cMasterManager.GetInstance().m_StoreManager.GetItemBalance("currency_keys");
			}
			
			StringBuilder strings = new StringBuilder();
			if(numLockers > 0)
			{
				strings.Append(I2.Loc.ScriptLocalization.In_Game_UI.ChooseLocker);
				strings.Replace("[amount]", numLockers.ToString());
			}

			m_NumLockers.text = strings.ToString();
		}
	}

	/// <summary>
	/// Called by a locker after it has set itself OPEN. Any team other than m_TeamOne counts for
	/// team two. The round ends once at least three lockers are open and either no keys remain or
	/// one team has three. For example, 3 open lockers split 2 to 1 with a key left keeps play
	/// going.
	/// </summary>
	public void OpenedLocker(cCharacterManager.cCharacterItem team)
	{
		if (cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetHasCompletedTutorial(m_TutorialIndex) == false)
		{
			cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetHasCompletedTutorial(m_TutorialIndex, true);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.TUTORIAL_LOCKERS);
		}

		if (team == m_TeamOne)
		{
			m_TeamOneTotalCollected++;
		}
		else 
		{
			m_TeamTwoTotalCollected++;
		}

		int nBalence = cMasterManager.GetInstance().m_StoreManager.GetItemBalance("currency_keys");

		int nLockersWonTotal = 0;
		foreach(cLocker locker in m_Lockers)
		{
			if(locker.IsLockerOpen())
			{
				++nLockersWonTotal;
			}
		}

		if(nLockersWonTotal >= 3)
		{
			if (nBalence == 0 || m_TeamOneTotalCollected >= 3 || m_TeamTwoTotalCollected >= 3)
			{
				m_State = eState.RESULTS;
				ShowResults();
			}
		}

		UpdateNumberOfLockersLeftToOpen(nBalence);
	}

	/// <summary>
	/// Sets the title for the result and shows only the matching panel. FAILED and
	/// FAILED_AFTER_WATCHING share a title but use different panels.
	/// </summary>
	private void SetupResults(eResultsState state)
	{
		switch(state)
		{
		case eResultsState.NONE:
			if (m_TitleText != null)
			{
				m_TitleText.text = I2.Loc.ScriptLocalization.In_Game_UI.OpenLocker;
			}
			break;
		case eResultsState.SUCCESS:
			if (m_TitleText != null)
			{
				m_TitleText.text = I2.Loc.ScriptLocalization.UI.AllChars;
			}
			break;
		case eResultsState.FAILED:
			if (m_TitleText != null)
			{
				m_TitleText.text = I2.Loc.ScriptLocalization.In_Game_UI.LockerLose;
			}
			break;
		case eResultsState.FAILED_AFTER_WATCHING:

			if (m_TitleText != null)
			{
				m_TitleText.text = I2.Loc.ScriptLocalization.In_Game_UI.LockerLose;
			}
			break;
		}

		if (m_SuccessObject != null)
		{
			m_SuccessObject.SetActive(state == eResultsState.SUCCESS);
		}
		if (m_FailedObject != null)
		{
			m_FailedObject.SetActive(state == eResultsState.FAILED);
		}
		if (m_FailedAgain != null)
		{
			m_FailedAgain.SetActive(state == eResultsState.FAILED_AFTER_WATCHING);
		}
	}

	/// <summary>
	/// Team one is checked first. On a loss, the fail sound plays; unless the video key was used,
	/// LOCKER_GAMES_SINCE_WIN is increased and the door shakes. On a win, the counter is reset to 0
	/// and the character is granted unless the player already owns it.
	/// </summary>
	private void ShowResults()
	{
		// Did we won?
		cCharacterManager.cCharacterItem won = null;
		if (m_TeamOneTotalCollected >= 3) {
			won = m_TeamOne;
		} else if(m_TeamTwoTotalCollected >= 3) {
			won = m_TeamTwo;
		}

		if (won == null)
		{
			cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.FAILED_HOOPS_SCREEN);

			// Did the we try the video reward?
			if(m_GivenVideoReward)
			{
				SetupResults(eResultsState.FAILED_AFTER_WATCHING);
			}
			else
			{
				// Display some information in the title.
				SetupResults(eResultsState.FAILED);

				// KPIs
				cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN, 1);

				// Shake the door.
				if(m_Animator != null) {m_Animator.enabled = true; m_Animator.SetTrigger("LockerLost");}
			}

			UpdateNumberOfLockersLeftToOpen(string.Empty);
		}
		else
		{
			cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.SUCCESSFUL_HOOPS_STING);

			// Check if this character was won from the store in the past so we can notify the player if this is a duplicate
			bool isDuplicate = (cMasterManager.GetInstance().m_StoreManager.GetItemBalance(won.m_SoomlaID) > 0);
			if(isDuplicate == false)
			{
				cMasterManager.GetInstance().m_CharacterManager.GiveCharacterForFree(won.m_SoomlaID, "Won in Locker Game");
			}

			SetupResults(eResultsState.SUCCESS);

			// KPIs
			cMasterManager.GetInstance().m_PlayerSave.SetRunStat(cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN, 0, true);

			UpdateNumberOfLockersLeftToOpen(I2.Loc.ScriptLocalization.UI.AllChars);
			if (m_SuccessText != null)
			{
				StringBuilder strings = new StringBuilder();

				if(isDuplicate)
				{
					cMasterManager.GetInstance().m_Achievements.SetAchievementProgress(cSaveDataComponent_Achievements.cAchievements.eAchievements.DUPLICATE, 1.0f);
					strings.Append(I2.Loc.ScriptLocalization.In_Game_UI.LockerWinDuplicate);
				}
				else
				{
					strings.Append(I2.Loc.ScriptLocalization.In_Game_UI.LockerWin);
                    // A non-duplicate win during the mid-game locker screen also marks the rating
                    // rules' extra conditions as passed.
                    if (cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.LOCKER_SCREEN_DISPLAY_MID_GAME)
                    {
                        // the mid game prompt was clicked.
                        cRateMeRules_BlockyFootball nRateRules = (cRateMeRules_BlockyFootball)(cMasterManager.GetInstance().m_RateMeManager.GetRateMeRules());
                        nRateRules.SetHasPassedAdditionalConditions(true);
                    }
				}

				strings.Replace("[character]", cMasterManager.GetInstance().m_StoreManager.GetItemName(won.m_SoomlaID));
				m_SuccessText.text = strings.ToString();
			}
		}
	}

	private void CloseAllLockers()
	{
		int numLockers = m_Lockers.Length;

		for (int i = 0; i < numLockers; i++)
		{
			m_Lockers[i].CloseLocker(false);
		}
	}

	private void SelectTeams()
	{
		m_TeamOne = cMasterManager.GetInstance().m_CharacterManager.GetRandomCharacter();
		m_TeamTwo = cMasterManager.GetInstance().m_CharacterManager.GetSecondTeamForLocker(m_TeamOne);
	}

	/// <summary>
	/// Requests a video only when none is running and none was requested this round. On success,
	/// the title resets and a loading page stays up until Update reads the reward. Otherwise, the
	/// unavailability is logged and a native alert is shown.
	/// </summary>
	public void AttemptToWatchVideo()
	{
		if(AdFrameworkManager.GetInstance().IsActive() == false && m_AttemptedToWatchAdvert == false)
		{
			// Set this so we can show a big 'LOADING' pop up for the moment.
			// This function blocks and does lots of work so we can't do this within there.
			m_AttemptedToWatchAdvert = AdFrameworkManager.GetInstance().ShowRewardedVideo(m_AdLocation, m_AdCurrency);

			// Only penalise the player if they have not watched an ad recently
			if (m_AttemptedToWatchAdvert == true)
			{
				SetupResults(eResultsState.NONE);	
				cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.VIDEO_LOADING);
			}
			else
			{
                cMasterManager.GetInstance().m_AnalyticsManager.LogVideoUnavailable(m_AdLocation);
				FatApp.GetInstance().ShowNativeAlert(FatApp.eNativeMessageType.NATIVE_MESSAGE_STANDARD, I2.Loc.ScriptLocalization.In_Game_UI.VideoUnavailableTitle, I2.Loc.ScriptLocalization.In_Game_UI.VideoUnavailableDescription, I2.Loc.ScriptLocalization.UI.OKButton);
			}
		}
	}

	public bool IsWaitingForPurchaseToComplete()
	{
		return m_WaitingForLockerPurchaseToComplete;
	}

	public void SetIsWaitingForPurchaseToComplete(bool state)
	{
		m_WaitingForLockerPurchaseToComplete = state;
	}

	/// <summary>
	/// Returns true, so the opening locker holds the cheat team, in three cases. First, the saved
	/// LOCKER_GAMES_PLAYED is at most 0 and this run's count is at most 1. Second, saved plus run
	/// losses since the last win reach the tweakable limit, for example 2 saved plus 1 this run
	/// against a limit of 3. Third, the video key was given this round and the saved and run
	/// video-reward counts are at most 0 and 1.
	/// </summary>
	public bool ShouldItCheat()
	{
		// If this is the first game, always help the player
		{
			int nLockerGamesPlayed = cMasterManager.GetInstance().m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.LOCKER_GAMES_PLAYED, cSaveDataComponent_Player.eStatType.SAVE_STAT);
			
			int nLockerGamesPlayedSessionValue = cMasterManager.GetInstance().m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.LOCKER_GAMES_PLAYED, cSaveDataComponent_Player.eStatType.RUN_STAT);
			if(nLockerGamesPlayed <= 0 && nLockerGamesPlayedSessionValue <= 1)
			{
				return true;
			}
		}

		// Has the player lost enough times that they are due a win
		{
			int nAllowedFailures = cMasterManager.GetInstance().m_TweakablesManager.m_NumberOfLockerLossesToCheat;
		
			int nLockerLossesInARow = cMasterManager.GetInstance().m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN, cSaveDataComponent_Player.eStatType.SAVE_STAT);
			int nLockerLossesInARowSessionValue = cMasterManager.GetInstance().m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN, cSaveDataComponent_Player.eStatType.RUN_STAT);
			if(nLockerLossesInARow + nLockerLossesInARowSessionValue >= nAllowedFailures)
			{
				return true;
			}
		}

		// Has the player been given the video reward for the first time, then help them win
		{
			if(m_GivenVideoReward)
			{
				int nLockerVideoRewards = cMasterManager.GetInstance().m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.VIDEO_LOCKER, cSaveDataComponent_Player.eStatType.SAVE_STAT);
				
				int nLockerVideoRewardsSessionValue = cMasterManager.GetInstance().m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.VIDEO_LOCKER, cSaveDataComponent_Player.eStatType.RUN_STAT);
				if(nLockerVideoRewards <= 0 && nLockerVideoRewardsSessionValue <= 1)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Picks the team with more opened items so far, with ties going to team one. With team one at
	/// 1 and team two at 2, it returns team two.
	/// </summary>
	public cCharacterManager.cCharacterItem CheatTeam()
	{
		if (m_TeamTwoTotalCollected > m_TeamOneTotalCollected)
		{
			return m_TeamTwo;
		}
		else
		{
			return m_TeamOne;
		}
	}
}
