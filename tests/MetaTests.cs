/*
 * Drives the whole game through GameSession and the host's Game calls (taps, presses, waits,
 * restarts) to check the features around a run and the rules beneath them. The static helpers at
 * the top script common paths: Press lets a page come in, PlayAndLose and LoseTheRun play one
 * failing run, StartLockerGame and TapLocker drive the locker page, and Server gives a test its
 * own editable copy of the remote content. Each test opens its own GameSession, and a Restart
 * stands in for a second launch on the same data, so whatever is asserted after one was read back
 * from what the game saved. Billing, NotificationService, SignInService and CloudSaveServer are
 * static, and the tests that read them reset them first.
 */
using ElneRex.Store;
using Host;
using Services;
using Soomla.Store;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Stats = cSaveDataComponent_Player.eStats;

/// <summary>The game around the runs: characters, lockers, gifts, courts, adverts, settings, rate-me, FF message, back key, remote data, cloud and sign-in.</summary>
public class MetaTests
{
	/// <summary>
	/// Shortcuts read the live game at each call, so they follow the new instances a Restart boots.
	/// </summary>
	static cMasterManager M => GameSession.Master;
	static bool Page(cPage.ePage page) => GameSession.IsPage(page);

	/// <summary>Presses a button and lets the page it opens or closes come in.</summary>
	static void Press(string button)
	{
		// The failure message carries Game.Show(), a dump of the screen, so a missing button shows
		// what was there instead.
		Assert.True(Game.Press(button), "no active button " + button + "\n" + Game.Show());
		// Half a second lets the page transition finish; a press during it can land on a page that
		// is still moving.
		Game.Wait(0.5f);
	}

	/// <summary>A second launch on the same data, its title page in.</summary>
	static void Restart(GameSession session)
	{
		// GameSession.Restart already waits for the title page; the extra half second lets it
		// settle before the next press.
		session.Restart();
		Game.Wait(0.5f);
	}

	static void SkipTutorials()
	{
		// The loop bound is inclusive, so every tutorial from RUNNING through LOCKERS is marked
		// done and the first tap starts a run instead of a tutorial.
		for (int i = (int)cTutorialManager.eTutorialIndex.RUNNING; i <= (int)cTutorialManager.eTutorialIndex.LOCKERS; i++)
		{
			M.m_PlayerSave.GetSaveData().SetHasCompletedTutorial(i, true);
		}
	}

	/// <summary>A game played to its end: tap to play, one right pass, one wrong; no video; home to the title.</summary>
	static void PlayAndLose()
	{
		SkipTutorials();
		Game.Tap(540f, 960f);
		LoseTheRun();
	}

	/// <summary>The run starting or running loses: one right pass, one wrong; no video; home to the title.</summary>
	static void LoseTheRun()
	{
		// The state must be RUNNING before GetStepDirection means anything; the failure message is
		// the screen dump.
		Assert.True(Game.WaitUntil(() => M.m_RunManager.GetState() == cRunManager.eState.RUNNING, 5f), Game.Show());
		// A tap on the side the path turns to is a right pass: x 900 for a right step, x 180 for a
		// left one.
		bool right = M.m_PathManager.GetStepDirection() == cPathManager.ePathDirection.RIGHT;
		Game.Tap(right ? 900f : 180f, 960f);
		// The 0.3 seconds let the path move on, so the direction is read again for the second
		// step.
		Game.Wait(0.3f);
		right = M.m_PathManager.GetStepDirection() == cPathManager.ePathDirection.RIGHT;
		// The sides are swapped here on purpose: this tap goes against the path, which ends the
		// run.
		Game.Tap(right ? 180f : 900f, 960f);
		Assert.True(Game.WaitUntil(() => Page(cPage.ePage.CONTINUE_SHOOTING_WITH_VIDEO), 10f));
		Game.Wait(0.5f);
		// Declining the video is what leads on to the failed-results page instead of a continued
		// run.
		Press("NoThanksButton");
		Assert.True(Game.WaitUntil(() => Page(cPage.ePage.RESULTS_SCREEN_FAILED), 5f));
		Game.Wait(0.5f);
		Press("HomeButton");
	}

	/// <summary>Opens the locker page as the game does after a level, with that many keys.</summary>
	static void StartLockerGame(int keys)
	{
		// Keys are given straight into the store, so no purchase or reward flow runs.
		M.m_StoreManager.GiveItemForFree(FatStore.KEYS_CURRENCY_ITEM_ID, keys, "test");
		// The mid-game state opens the locker page as it opens between levels, not from the title.
		M.m_GameManager.StartState(cGameManager.eState.LOCKER_SCREEN_DISPLAY_MID_GAME);
		Assert.True(Game.WaitUntil(() => Page(cPage.ePage.LOCKER_SCREEN), 1f));
		Game.Wait(10f); // the reveal, the doors closing and the shuffle
	}

	static void TapLocker(int i)
	{
		// Lockers sit in two rows of three: x = 200 + 340 × column, so index 0 gives 200, 1 gives
		// 540, 2 gives 880; indexes 0 to 2 are on the row at y 1150 and 3 to 5 on the row at y
		// 750, so TapLocker(4) taps 540, 750.
		Game.Tap(200f + 340f * (i % 3), i < 3 ? 1150f : 750f);
		// A second and a half lets the locker open and its outcome show before the next tap.
		Game.Wait(1.5f);
	}

	/// <summary>A copy of the content server (stubs/remote-data) for a test to change; GAME_REMOTE_DATA_URL points at it until disposed.</summary>
	sealed class Server : IDisposable
	{
		/// <summary>
		/// A fresh folder per Server, so tests that change the content never share files.
		/// </summary>
		readonly string m_Dir = Path.Combine(Path.GetTempPath(), "game-server-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Read as a field initialiser, before the constructor sets the variable, so Dispose can
		/// put back whatever was there before.
		/// </summary>
		readonly string m_OldUrl = Environment.GetEnvironmentVariable("GAME_REMOTE_DATA_URL");

		public Server()
		{
			string source = Path.Combine(Application.RepoRoot, "stubs", "remote-data");
			// The whole tree is copied, keeping the subfolders relative to the source.
			foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(m_Dir, Path.GetRelativePath(source, file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			Environment.SetEnvironmentVariable("GAME_REMOTE_DATA_URL", new Uri(m_Dir).AbsoluteUri);
		}

		public void Replace(string file, string text, string with)
		{
			string path = Path.Combine(m_Dir, file);
			string old = File.ReadAllText(path);
			// Asserting the text is there first makes a changed fixture fail here, instead of a
			// Replace that changes nothing and a test that passes for the wrong reason.
			Assert.Contains(text, old);
			File.WriteAllText(path, old.Replace(text, with));
		}

		public void Delete(string file) => File.Delete(Path.Combine(m_Dir, file));

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GAME_REMOTE_DATA_URL", m_OldUrl);
			Directory.Delete(m_Dir, true);
		}
	}

	/// <summary>
	/// Passes of the first run difficulty: the value the remote asset changes, so the tests use it
	/// to tell which asset, if any, was applied.
	/// </summary>
	static int FirstLevelPasses => M.m_DifficultyManager.m_RunDifficulties[0].m_NumberOfPasses;

	/// <summary>Opens and closes the character page; returns the adverts shown meanwhile.</summary>
	static List<string> VisitCharacters()
	{
		// The adverts list only grows, so counting it first and skipping that many afterwards
		// returns just the adverts this visit showed.
		int before = AdFrameworkManager.GetInstance().ShownAds.Count;
		Press("CharactersButton");
		Press("CloseCharacterSelectButton");
		return AdFrameworkManager.GetInstance().ShownAds.Skip(before).ToList();
	}

	/// <summary>
	/// The cast throws InvalidCastException if the rate-me manager holds other rules, which fails
	/// the test at once.
	/// </summary>
	static cRateMeRules_BlockyFootball RateRules => (cRateMeRules_BlockyFootball)M.m_RateMeManager.GetRateMeRules();

	/// <summary>Whether the rate-me request may show now, the locker win it also needs being there or not.</summary>
	static bool CanAskToRate(bool lockerWin)
	{
		// The extra condition is set before the check, and, as RateMeFirstAsksAfterTwoSessions
		// shows, one check uses it up.
		RateRules.SetHasPassedAdditionalConditions(lockerWin);
		return M.m_RateMeManager.CanShowRateMePopup();
	}

	static void CompleteRuns(int runs)
	{
		for (int i = 0; i < runs; i++)
		{
			// Each commit counts as one completed run, so CompleteRuns(5) stands for five games
			// played without playing them.
			M.m_PlayerSave.CommitRunStatsToSaveData();
		}
	}

	/// <summary>
	/// Seconds since the Unix epoch, the form the rate-me prefs are set in below; the int cast
	/// holds until 2038.
	/// </summary>
	static int Now => (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

	#region The game around the runs
	[Fact]
	public void CharacterSelectBrowsesEquipsAnOwnedCharacterKeptAfterRestartAndAPurchaseEndsUnpaid()
	{
		Billing.Reset();
		using (GameSession session = new GameSession())
		{
			M.m_StoreManager.GiveItemForFree(FatStore.CHARACTER_ATLANTA_ITEM_ID, 1, "test");
			// A second part is added before the page is built, so the copies it shows must carry
			// the mesh as well as the rig.
			GameSession.AddAModelPart();
			Press("CharactersButton");
			// The literal is 1\67: the counter shown is compared as it stands.
			Assert.Equal("1\\67", Game.Text("CharacterCount"));
			foreach (Transform model in UnityEngine.Object.FindObjectsOfType<cCharacterSelectScreen>().Single().m_CharacterContainer.transform)
			{
				GameSession.AssertAnimatesEveryPart(model);
			}
			Press("NextCharacterButton");
			Assert.Equal("#Atlanta", Game.Text("CharacterName"));
			Press("NextCharacterButton");
			Assert.Equal("#Boston", Game.Text("CharacterName"));
			Assert.Equal("0.99", Game.Text("CharacterPrice"));

			Press("BuyCharacterButton");
			Assert.Contains("purchase bb_boston: cancelled", Billing.Requests);
			Assert.Equal(0, M.m_StoreManager.GetItemBalance(FatStore.CHARACTER_BOSTON_ITEM_ID));
			Assert.False(M.m_CharacterManager.IsWaitingForPurchaseToComplete());
			Assert.Contains(Game.ActiveButtons(), b => b.name == "BuyCharacterButton");

			Press("PreviousCharacterButton");
			Press("SelectCharacterButton");
			// Selecting an owned character closes the page and equips it in the store's Characters
			// category.
			Assert.False(Page(cPage.ePage.CHARACTER_SELECT));
			Assert.Equal(FatStore.CHARACTER_ATLANTA_ITEM_ID, M.m_StoreManager.GetEquippedItem("Characters"));

			Restart(session);
			// Read after the restart, so the equipped character came back from the saved data.
			Assert.Equal(FatStore.CHARACTER_ATLANTA_ITEM_ID, M.m_CharacterManager.m_EquippedCharacter.m_SoomlaID);
			Press("CharactersButton");
			Assert.Equal("#Atlanta", Game.Text("CharacterName"));

			// A character of another model: the team's blockers take it, all its parts animated.
			GameSession.AddAModelPart();
			M.m_StoreManager.GiveItemForFree(FatStore.CHARACTER_BLUEDRESS_ITEM_ID, 1, "test");
			M.m_CharacterManager.EquipCharacter(FatStore.CHARACTER_BLUEDRESS_ITEM_ID);
			// Every pooled blocker is checked, not just those in play, since all take the newly
			// equipped model.
			foreach (cObstacle blocker in M.m_ObstaclesManager.m_TeamBlockerPool.m_PooledObstacles)
			{
				GameSession.AssertAnimatesEveryPart(blocker.m_CharacterInstance.transform);
			}
		}
	}

	[Fact]
	public void LockerKeysOpenLockersThreeOfATeamWinItAndTheVideoGivesOneMoreKey()
	{
		using (GameSession session = new GameSession())
		{
			// The first locker game: three keys, three lockers, three of a team (a first game is helped to a win).
			StartLockerGame(3);
			Assert.Equal("Choose a locker! Keys: 3", Game.Text("LockersLeft"));
			TapLocker(0);
			Assert.Equal(2, M.m_StoreManager.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));
			TapLocker(4);
			TapLocker(2);
			Assert.Equal(0, M.m_StoreManager.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));
			// The character won is read from the manager, as the game picks it at the time, then
			// checked as owned and named on screen.
			string won = M.m_CharacterManager.GetLastAwardedCharacter().m_SoomlaID;
			Assert.Equal(1, M.m_StoreManager.GetItemBalance(won));
			Assert.Equal("You unlocked " + M.m_StoreManager.GetItemName(won) + "!", Game.Text("LockerWonText"));
			GameSession.AddAModelPart();
			Press("ViewCharacterButton");
			Transform pedestal = UnityEngine.Object.FindObjectsOfType<cCharacterUnlockedScreen>().Single().m_CharacterPrefabContainer;
			// The last child of the pedestal is the copy shown for the character just won.
			GameSession.AssertAnimatesEveryPart(pedestal.GetChild(pedestal.childCount - 1));

			// Later games, unhelped, until one ends with no match (the lockers are shuffled at random);
			// then the video gives a key for one more locker, which (after a video) is helped to a win.
			Restart(session);
			// One locker game already played, so the next games are no longer the first one that
			// is helped to a win.
			M.m_PlayerSave.SetRunStat(Stats.LOCKER_GAMES_PLAYED, 1, true);
			// The lockers are shuffled at random, so games are played until one is lost; the bound
			// of six games keeps a run of wins from looping for ever.
			for (int game = 0; Game.Text("LockerLostText") == null; game++)
			{
				Assert.True(game < 6, "no locker game was lost");
				// Back to the title before each new game, so StartLockerGame opens a fresh locker
				// page.
				M.m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
				Game.Wait(0.5f);
				StartLockerGame(3);
				TapLocker(0);
				TapLocker(1);
				TapLocker(3);
			}
			Assert.Equal("NO MATCH THIS TIME", Game.Text("LockerLostText"));
			Press("WatchVideoForKeyButton");
			// The video takes its time before the key is given.
			Game.Wait(1.5f);
			Assert.Equal(1, M.m_StoreManager.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));
			Assert.Equal("Choose a locker! Keys: 1", Game.Text("LockersLeft"));
			TapLocker(5);
			Assert.Equal(0, M.m_StoreManager.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));
			Assert.NotNull(Game.Text("LockerWonText"));
		}
	}

	[Theory]
	[InlineData(1, "You got 1 key!")]
	[InlineData(4, "You got 4 keys!")] // more keys than the screen has keys to fly
	public void FreeGiftWhenReadyGivesItsKeysThenIsNotReadyAndPausingSchedulesTheReminders(int keys, string reward)
	{
		NotificationService.Reset();
		using (GameSession session = new GameSession())
		{
			M.m_FreeGiftManager.m_Gifts[0].m_NumItems = keys;
			Press("FreeGiftButton");
			Assert.Equal("TAP TO OPEN", Game.Text("TapToOpen"));
			// A tap on the gift opens it; the wait below needs both the reward text and the next
			// button, since the text comes first.
			Game.Tap(540f, 1000f);
			Assert.True(Game.WaitUntil(() => Game.Text("RewardText") != null && Game.ActiveButtons().Exists(b => b.name == "FreeGiftNextButton"), 5f), Game.Show());
			Assert.Equal(reward, Game.Text("RewardText"));
			Press("FreeGiftNextButton");
			// The keys reach the balance and the on-screen counter only after the next button is
			// pressed.
			Assert.Equal(keys, M.m_StoreManager.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));
			Assert.Equal(keys.ToString(), Game.Text("Keys"));
			Assert.DoesNotContain(Game.ActiveButtons(), b => b.name == "FreeGiftButton");
			Assert.False(M.m_FreeGiftManager.IsFreeGiftReady());

			// In the background: a reminder when the gift's 10 minutes are up, another three hours later.
			Game.Pause();
			Assert.Equal(2, NotificationService.Scheduled.Count);
			// The first reminder falls when the 10-minute cool-down ends: 600 seconds, less the
			// few that passed while the test ran.
			Assert.InRange(NotificationService.Scheduled[0].SecondsFromNow, 590, 600);
			// The second comes exactly 180 × 60 = 10800 seconds after the first, with a different
			// message.
			Assert.Equal(NotificationService.Scheduled[0].SecondsFromNow + 180 * 60, NotificationService.Scheduled[1].SecondsFromNow);
			Assert.NotEqual(NotificationService.Scheduled[0].Body, NotificationService.Scheduled[1].Body);
			Game.Resume();
			// Resuming cancels the scheduled reminders.
			Assert.Empty(NotificationService.Scheduled);
		}
	}

	[Fact]
	public void CourtsUnlockByCharactersOwnedAndAreEquipped()
	{
		using (GameSession session = new GameSession())
		{
			Assert.Null(Game.Text("NewCourt"));
			foreach (string id in new[] { FatStore.CHARACTER_ATLANTA_ITEM_ID, FatStore.CHARACTER_BOSTON_ITEM_ID, FatStore.CHARACTER_BROOKLYN_ITEM_ID, FatStore.CHARACTER_CHARLOTTE_ITEM_ID })
			{
				M.m_StoreManager.GiveItemForFree(id, 1, "test");
			}
			// The title counts the owned characters and unlocks a court by that count: here the
			// concrete court is unlocked, the green asphalt not yet.
			Game.Wait(1.5f); // the title counts the characters, then marks the new court
			Assert.Equal("5/67", Game.Text("CharactersUnlocked"));
			Assert.Equal("NEW!", Game.Text("NewCourt"));
			Assert.Equal(1, M.m_StoreManager.GetItemBalance(FatStore.COURT_CONCRETE_ITEM_ID));
			Assert.Equal(0, M.m_StoreManager.GetItemBalance(FatStore.COURT_GREEN_ASPHALT_ITEM_ID));

			Press("CourtsButton");
			// The owned marker of the third court in the list.
			Assert.Equal("1", Game.Text("CourtOwned_2"));
			Press("Court_concrete");
			// Pressing a court that is not owned leaves the equipped court as it was.
			Press("Court_ice"); // not owned: stays on concrete
			Assert.Equal(FatStore.COURT_CONCRETE_ITEM_ID, M.m_StoreManager.GetEquippedItem("Courts"));
			Assert.Equal(FatStore.COURT_CONCRETE_ITEM_ID, M.m_PitchManager.m_EquippedPitch.m_SoomlaID);
			Press("CloseCourtsButton");
			Game.Wait(1f);
			// Opening and closing the courts page marks the new court as seen, and that stays so
			// after the restart.
			Assert.Null(Game.Text("NewCourt"));

			Restart(session);
			Assert.Equal(FatStore.COURT_CONCRETE_ITEM_ID, M.m_PitchManager.m_EquippedPitch.m_SoomlaID);
			Assert.Null(Game.Text("NewCourt"));

			// A court given by the store is unlocked and new at once.
			M.m_StoreManager.GiveItemForFree(FatStore.COURT_BLUE_ASPHALT_ITEM_ID, 1, "test");
			Game.Wait(1.5f);
			Assert.Equal("NEW!", Game.Text("NewCourt"));
		}
	}

	[Fact]
	public void AdvertsShowWhenDueRemovingThemEndsUnpaidTheVideoBlocksThemForItsTimeAndRestoreFindsNothing()
	{
		Billing.Reset();
		using (GameSession session = new GameSession())
		{
			// A new player gets no interstitial; three retries make the next one due, and visiting
			// the characters page shows it.
			Assert.Empty(VisitCharacters()); // a new player sees none
			M.m_PlayerSave.SetRunStat(Stats.RETRIES, 3, true);
			Assert.Equal(new[] { "interstitial CharacterSelect" }, VisitCharacters());

			Press("NoAdsButton");
			// Thread.Sleep lets real time pass, where Game.Wait only advances game frames.
			Thread.Sleep(500); // the buy button takes no press in its first half second
			Press("RemoveAdsButton");
			// The purchase is cancelled, so adverts stay on.
			Assert.Equal(new[] { "purchase bb_noads: cancelled" }, Billing.Requests);
			Assert.Equal(0, M.m_StoreManager.GetItemBalance(FatStore.REMOVE_ADVERTS_01_ITEM_ID));
			Assert.True(M.ShouldShowAdverts());

			// Watching the video closes the advert page and blocks interstitials, so the next
			// visit shows none.
			Press("WatchAdButton");
			Game.Wait(1.5f);
			Assert.True(Page(cPage.ePage.TITLE_SCREEN) && !Page(cPage.ePage.SHOW_ADS));
			Assert.Empty(VisitCharacters());
			// The block starts at 30 × 60 = 1800 seconds; the lower end of the range allows a few
			// seconds to pass before it is read.
			Assert.InRange(AdFrameworkInterface.GetInstance().GetInterstitialBlockTime(), 30 * 60 - 5, 30 * 60); // the video's reward: 30 minutes

			Press("SettingsButton");
			Press("RestorePurchasesButton");
			// Restoring finds nothing, so the balance stays 0.
			Assert.Equal("restore: 0 found", Billing.Requests.Last());
			Assert.Equal(0, M.m_StoreManager.GetItemBalance(FatStore.REMOVE_ADVERTS_01_ITEM_ID));
		}
	}

	[Fact]
	public void SettingsKeepSoundAndQualitySwitchLanguageShowTheVersionResetTheSaveAndFollowSignIn()
	{
		using (GameSession session = new GameSession())
		{
			Press("SettingsButton");
			Assert.Equal("ON", Game.Text("SoundState"));
			Press("SoundButton");
			Assert.Equal("OFF", Game.Text("SoundState"));
			Press("QualityButton");
			Press("QualityLowButton");
			Press("CloseQualityButton");
			// The low-quality setting halves the screen to 540 pixels wide, and that holds after
			// the restart too.
			Assert.Equal(540, Screen.width);

			// The session starts signed in, so the first press signs out and the second signs back
			// in.
			Assert.Equal("Sign Out", Game.Text("SignInText"));
			Press("SignInButton");
			Assert.Equal("Sign In", Game.Text("SignInText"));
			Press("SignInButton");
			Assert.Equal("Sign Out", Game.Text("SignInText"));

			Press("SpanishButton");
			// The sound state still reads off, now in Spanish; switching back to English shows OFF
			// again.
			Assert.Equal("NO", Game.Text("SoundState"));
			Assert.Equal("Cerrar sesión", Game.Text("SignInText"));
			Press("EnglishButton");
			Assert.Equal("OFF", Game.Text("SoundState"));

			// Destroying the page's animator checks that a page with no transition still opens and
			// closes.
			UnityEngine.Object.DestroyImmediate(M.m_UIMAnager.GetPageAnimator(cPage.ePage.CREDITS_SCREEN)); // a page with no transition
			Press("CreditsButton");
			// The version text shows the application version and the build number.
			Assert.Equal("1.0 - 1", Game.Text("Version"));
			Press("CloseCreditsButton");

			Restart(session);
			Assert.Equal(cMasterManager.eQuality.ANDROID_LOW, M.GetCurrentQualityLevel());
			Assert.Equal(540, Screen.width);
			Press("SettingsButton");
			Assert.Equal("OFF", Game.Text("SoundState"));

			M.m_StoreManager.GiveItemForFree(FatStore.KEYS_CURRENCY_ITEM_ID, 1, "test");
			Assert.Equal(1, M.m_StoreManager.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));
			// Resetting clears the store, the settings and the quality, deletes the player's save
			// file and removes the first-boot pref.
			Press("ResetDataButton");
			Assert.Equal(0, M.m_StoreManager.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));
			Assert.False(M.m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC));
			Assert.Equal(-1, M.m_PlayerSave.GetSaveData().GetCurrentQuality());
			Assert.False(File.Exists(Path.Combine(session.DataDir, "cSaveDataComponent_Player.json")));
			Assert.False(PlayerPrefs.HasKey("FirstBootTime"));
		}
	}

	[Fact]
	public void RateMeIsAskedOnceItsRulesPassAndTheAnswerIsKept()
	{
		using (GameSession session = new GameSession())
		{
			// The restart makes a second session; the four runs here and the run PlayAndLose plays
			// make five runs.
			Restart(session); // a second session
			CompleteRuns(4);
			M.m_FreeGiftManager.MarkGiftAsCollected();
			PlayAndLose();
			// Sessions and runs are enough, but with no locker win yet the request does not show.
			Assert.False(Page(cPage.ePage.RATE_ME_SCREEN)); // no locker win yet

			// A new character won in the locker game between levels, then the game lost.
			SkipTutorials();
			StartLockerGame(3);
			TapLocker(0);
			TapLocker(1);
			TapLocker(2);
			// Three keys opened three lockers; continuing goes on to the run, which is then lost.
			Press("LockerContinueButton");
			LoseTheRun();
			// Sessions, runs and the locker win now all pass, so the request shows after the lost
			// game.
			Assert.True(Page(cPage.ePage.RATE_ME_SCREEN), Game.Show());
			Game.Wait(0.5f);
			// Saying no is kept: after the restart the rating counts as denied.
			Press("RateNoButton");
			Assert.False(Page(cPage.ePage.RATE_ME_SCREEN));

			Restart(session);
			Assert.True(M.m_RateMeManager.HasRatingBeenDenied());
			// The locker win is set by hand, so only the day's wait after a denial keeps the
			// request away.
			RateRules.SetHasPassedAdditionalConditions(true);
			PlayAndLose();
			Assert.False(Page(cPage.ePage.RATE_ME_SCREEN)); // asked again only a day later
		}
	}

	[Fact]
	public void FFMessageOpensAfterAGameFromTheSecondSessionAndItsButtonOpensTheLink()
	{
		using (Server server = new Server())
		{
			// The link is empty in the fixture; filling it gives the open button a URL to check.
			server.Replace("ff_message.xml", "<url></url>", "<url>https://example.com/courts</url>");
			using (GameSession session = new GameSession())
			{
				CompleteRuns(4);
				M.m_FreeGiftManager.MarkGiftAsCollected();
				PlayAndLose();
				Assert.False(Page(cPage.ePage.FF_MESSAGE_SCREEN)); // the first session shows none

				Restart(session);
				PlayAndLose();
				Assert.True(Page(cPage.ePage.FF_MESSAGE_SCREEN), Game.Show());
				Game.Wait(0.5f);
				Assert.Equal("New courts", Game.Text("FFTitle"));
				Assert.Equal("Unlock characters to open new courts.", Game.Text("FFBody"));
				// Console output is captured around the press, since opening the link is only
				// printed there.
				TextWriter console = Console.Out;
				StringWriter output = new StringWriter();
				Console.SetOut(output);
				Press("FFOpenButton");
				// The console is put back before asserting, so what comes after is printed as
				// usual.
				Console.SetOut(console);
				Assert.Contains("[app] open url https://example.com/courts", output.ToString());
				Assert.False(Page(cPage.ePage.FF_MESSAGE_SCREEN));
				// Once shown, the message is not shown again in the next session.
				Restart(session);
				Assert.False(M.m_RemoteDataManager.HasFFMessageToShow());
			}
		}
	}

	[Fact]
	public void BackKeyQuitsFromTheTitleUnlessAListedPageIsOpen()
	{
		using (GameSession session = new GameSession())
		{
			Press("SettingsButton");
			// With the settings page open, the back key does not quit and the page stays open.
			Game.Back();
			Assert.False(Game.HasQuit);
			Assert.True(Page(cPage.ePage.SETTINGS_SCREEN));
			Press("CloseSettingsButton");
			// From the bare title page the back key quits the game.
			Game.Back();
			Assert.True(Game.HasQuit);
		}
	}

	[Fact]
	public void RemoteTweakablesAndTheRemoteAssetAreAppliedCachedAndSwitchedByTheAnalyticsVariant()
	{
		using (Server server = new Server())
		{
			// The changed value must reach the running game, which shows the downloaded tweakables
			// were applied.
			server.Replace("tweakables.xml", "<MaxRunningSpeed>7.5<", "<MaxRunningSpeed>9<");
			using (GameSession session = new GameSession())
			{
				Assert.Equal(9f, M.m_TweakablesManager.m_MaxRunningSpeed);
				// The downloaded asset in the command centre's variant B: 3 passes (the base asset has 4, the scene 5).
				Assert.Equal(3, FirstLevelPasses);
				SkipTutorials();
				Game.Tap(540f, 960f);
				Game.Wait(1.5f);
				// The screen shows the run's steps, so the three passes are used in play, not only
				// stored.
				Assert.Contains("(step 1 of 3)", Game.Show());

				// Cached: the server no longer lists it.
				server.Delete("remote_data.json");
				Restart(session);
				Assert.Equal(3, FirstLevelPasses);

				// No variant from the command centre: the base asset.
				server.Replace("command-center.json", "\"ab_remote_data\": \"B\"", string.Empty);
				Restart(session);
				Assert.Equal(4, FirstLevelPasses);
			}
		}
	}

	[Fact]
	public void CloudUploadReachesTheServerAndAchievementsAndABestMadeSignedOutReachSignInAfterARestart()
	{
		SignInService.Reset();
		CloudSaveServer.Reset();
		using (GameSession session = new GameSession())
		{
			const string service = "Google Play Games";
			string keysAchievement = ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.achievementIDs[(int)ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.COLLECT_3_KEYS];
			M.m_StoreManager.GiveItemForFree(FatStore.KEYS_CURRENCY_ITEM_ID, 3, "test");
			// Three keys complete the keys achievement, which the sign-in service records as 100.
			Assert.Equal(100, SignInService.GetAchievement(service, keysAchievement));

			Press("SettingsButton");
			// The session starts signed in; this press signs it out before the game is played.
			Press("SignInButton");
			Press("CloseSettingsButton");
			PlayAndLose();
			int best = M.m_SocialManager.GetMe().GetHighscore("Main");
			Assert.True(best > 0);
			// While signed out the best score is not sent; it reaches the service after the
			// restart, once signed in again.
			Assert.Equal(0, SignInService.GetScore(service, "Main")); // signed out, kept for later
			Restart(session);
			Assert.Equal(best, SignInService.GetScore(service, "Main"));

			Press("SettingsButton");
			Press("UploadDataButton");
			// Exactly one upload; the save holds each component as a JSON string, so the scores
			// are parsed a second time.
			Assert.Single(CloudSaveServer.Uploads);
			using (JsonDocument upload = JsonDocument.Parse(CloudSaveServer.Latest))
			using (JsonDocument scores = JsonDocument.Parse(upload.RootElement.GetProperty("cSaveDataComponent_Scores").GetString()))
			{
				Assert.Equal(best, scores.RootElement.GetProperty("m_Scores")[0].GetInt32());
			}
		}
	}
	#endregion

	#region The rules these rest on
	[Fact]
	public void LockersLeftUnopenedTakeTheirTutorialWithThem()
	{
		using (new GameSession())
		{
			StartLockerGame(3);
			// The first locker page comes with its tutorial.
			Assert.True(Page(cPage.ePage.TUTORIAL_LOCKERS));
			Press("LockerContinueButton");
			// The locker page goes out first, then its tutorial; both are gone after the wait.
			Game.Wait(0.5f);   // the lockers' page goes out, then their tutorial
			Assert.False(Page(cPage.ePage.LOCKER_SCREEN));
			Assert.False(Page(cPage.ePage.TUTORIAL_LOCKERS));
		}
	}

	[Fact]
	public void SaveDataIgnoresIndexesOutOfRangeAndKeepsPitchesNewUntilSeen()
	{
		using (GameSession session = new GameSession())
		{
			cSaveDataComponent_Player.cSaveDataPlayer save = M.m_PlayerSave.GetSaveData();
			// STAT_COUNT is one past the last stat, so setting and increasing it are ignored and
			// it reads 0; the setting count, tutorial 10, pitch 50 and pitch -1 are out of range
			// the same way.
			M.m_PlayerSave.SetRunStat(Stats.STAT_COUNT, 5);
			M.m_PlayerSave.IncreaseRunStat(Stats.STAT_COUNT, 5);
			Assert.Equal(0, M.m_PlayerSave.GetStatAsInt(Stats.STAT_COUNT, cSaveDataComponent_Player.eStatType.RUN_STAT));
			save.SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_COUNT, true);
			Assert.False(save.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_COUNT));
			save.SetHasCompletedTutorial(10, true);
			Assert.False(save.GetHasCompletedTutorial(10));

			save.SetPitchUnlocked(0);
			save.SetPitchUnlocked(50);
			// Unlocking pitch 0 does not mark any pitch new.
			Assert.False(save.HasAnyPitchBeenUnlockedAndNotSeen());
			Assert.False(save.HasPitchBeenUnlockedAndNotSeen(-1));
			save.SetPitchUnlocked(2);
			Assert.True(save.HasPitchBeenUnlockedAndNotSeen(2));
			save.SetPitchUnlockedAndSeen(2);
			// A pitch already seen stays seen when it is unlocked again.
			save.SetPitchUnlocked(2);
			Assert.False(save.HasAnyPitchBeenUnlockedAndNotSeen());
		}
	}

	[Fact]
	public void CommittedRunStatsAddWholeValuesAndAreKeptWhileRunStatsAreNot()
	{
		using (GameSession session = new GameSession())
		{
			M.m_PlayerSave.SetRunStat(Stats.TIME_LEFT, 3.7f);
			// The run stat is committed as a whole value: 3.7 adds 3, then 2.5 adds 2, so the
			// saved stat is 5 after the restart.
			M.m_PlayerSave.CommitRunStatsToSaveData();
			M.m_PlayerSave.IncreaseRunStat(Stats.TIME_LEFT, 2.5f);
			M.m_PlayerSave.CommitRunStatsToSaveData();
			// The previous-run stat keeps the fraction of the last committed run: 2.5.
			Assert.Equal(2.5f, M.m_PlayerSave.GetStatAsFloat(Stats.TIME_LEFT, cSaveDataComponent_Player.eStatType.PREVIOUS_RUN_STAT));
			// This 9 is never committed, so it is lost at the restart and the run stat reads 0.
			M.m_PlayerSave.IncreaseRunStat(Stats.TIME_LEFT, 9f);

			Restart(session);
			Assert.Equal(5, M.m_PlayerSave.GetStatAsInt(Stats.TIME_LEFT, cSaveDataComponent_Player.eStatType.SAVE_STAT));
			Assert.Equal(0f, M.m_PlayerSave.GetStatAsFloat(Stats.TIME_LEFT, cSaveDataComponent_Player.eStatType.RUN_STAT));
			Assert.Equal(0f, M.m_PlayerSave.GetStatAsFloat(Stats.TIME_LEFT, cSaveDataComponent_Player.eStatType.PREVIOUS_RUN_STAT));
			// Two commits, two completed runs.
			Assert.Equal(2, M.m_PlayerSave.GetNumberOfCompletedRuns());
		}
	}

	[Fact]
	public void StoreTakesKeysOnlyWhenThereAreEnoughAndEquipsOnlyWhatIsOwnedOneACategory()
	{
		using (GameSession session = new GameSession())
		{
			cFatStoreManager store = M.m_StoreManager;
			string result = null;
			// Opening a door costs a key: with none the purchase fails, with two it takes one and
			// leaves 1.
			store.StartPurchaseItem(FatStore.DOOR_OPEN_01_ITEM_ID, false, () => { }, () => result = "paid", () => result = "failed");
			Assert.Equal("failed", result);
			Assert.Equal(0, store.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));
			store.GiveItemForFree(FatStore.KEYS_CURRENCY_ITEM_ID, 2, "test");
			store.StartPurchaseItem(FatStore.DOOR_OPEN_01_ITEM_ID, false, () => { }, () => result = "paid", () => result = "failed");
			Assert.Equal("paid", result);
			Assert.Equal(1, store.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));

			// Equipping an item not owned throws; equipping a character not owned through the
			// character manager is ignored and the rookie stays.
			Assert.Throws<NotEnoughGoodsException>(() => store.EquipItem(FatStore.CHARACTER_BOSTON_ITEM_ID, false));
			M.m_CharacterManager.EquipCharacter(FatStore.CHARACTER_BOSTON_ITEM_ID);
			Assert.Equal(FatStore.CHARACTER_ROOKIE_ITEM_ID, store.GetEquippedItem("Characters"));
			Assert.Equal(FatStore.CHARACTER_ROOKIE_ITEM_ID, M.m_CharacterManager.m_EquippedCharacter.m_SoomlaID);
			// Passing true gives the item before equipping it.
			store.EquipItem(FatStore.CHARACTER_BOSTON_ITEM_ID, true); // given first
			Assert.Equal(FatStore.CHARACTER_BOSTON_ITEM_ID, store.GetEquippedItem("Characters"));
			// Equipping in one category leaves the others as they were: the courts keep the
			// hardwood.
			Assert.Equal(FatStore.COURT_HARDWOOD_ITEM_ID, store.GetEquippedItem("Courts"));

			Restart(session);
			Assert.Equal(1, M.m_StoreManager.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));
			Assert.Equal(FatStore.CHARACTER_BOSTON_ITEM_ID, M.m_CharacterManager.m_EquippedCharacter.m_SoomlaID);
		}
	}

	[Fact]
	public void PaidAdvertRemovalTurnsInterstitialsOffForGood()
	{
		Billing.Reset();
		try
		{
			using (GameSession session = new GameSession())
			{
				Billing.MarkPaid(FatStore.REMOVE_ADVERTS_01_PRODUCT_ID);
				M.m_PlayerSave.SetRunStat(Stats.RETRIES, 3, true);
				Press("NoAdsButton");
				Thread.Sleep(500);
				Press("RemoveAdsButton");
				Assert.False(Page(cPage.ePage.SHOW_ADS));
				Assert.False(M.ShouldShowAdverts());
				Assert.Empty(VisitCharacters());

				// Billing is reset before the restart, so the advert removal seen after it comes
				// from the saved setting, not from billing.
				Billing.Reset();
				Restart(session);
				Assert.True(M.m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISABLED_ADVERTS));
				Assert.Empty(VisitCharacters());
			}
		}
		finally
		{
			// Billing state is static; resetting it in finally keeps a paid product from reaching
			// later tests even when this one fails.
			Billing.Reset();
		}
	}

	[Theory]
	[InlineData("-961442834", "1", 4)] // the variant is refused: the base asset applies
	[InlineData("1", "1", 5)]           // both refused: the scene's own values stay
	public void RemoteAssetFailingItsChecksumIsNeitherAppliedNorCached(string baseCrc, string variantCrc, int passes)
	{
		using (Server server = new Server())
		{
			server.Replace("remote_data.json", "\"1227190929\"", "\"" + variantCrc + "\"");
			server.Replace("remote_data.json", "\"-961442834\"", "\"" + baseCrc + "\"");
			using (GameSession session = new GameSession())
			{
				Assert.Equal(passes, FirstLevelPasses);
				// After the restart without the server's list, the same count shows that a refused
				// asset was not cached either.
				server.Delete("remote_data.json");
				Restart(session);
				Assert.Equal(passes, FirstLevelPasses);
			}
		}
	}

	[Theory]
	[InlineData(1, 5, true, false)]
	[InlineData(2, 4, true, false)]
	[InlineData(2, 5, false, false)]
	[InlineData(2, 5, true, true)]
	public void RateMeFirstAsksAfterTwoSessionsFiveRunsAndALockerWin(int sessions, int runs, bool lockerWin, bool asked)
	{
		using (GameSession session = new GameSession())
		{
			for (int i = 1; i < sessions; i++)
			{
				Restart(session);
			}
			CompleteRuns(runs);
			Assert.Equal(asked, CanAskToRate(lockerWin));
			// Asked a second time with the locker win not set again, the answer is no, even in the
			// row that was asked.
			Assert.False(M.m_RateMeManager.CanShowRateMePopup()); // the locker win counts once
		}
	}

	[Fact]
	public void RateMeAsksAgainADayAfterADenialNeverAfterARatingUntilAnUpdate()
	{
		using (GameSession session = new GameSession())
		{
			Restart(session);
			CompleteRuns(5);
			// Denying stops the request; the last-asked time set back by 86401 seconds, one day
			// and one second, asks again after the restart, this time without the locker win.
			Assert.True(CanAskToRate(true));
			M.m_RateMeManager.PlayerResponse_DontRateMe();
			Assert.False(CanAskToRate(true));
			PlayerPrefs.SetInt("RateMeLastAsked", Now - 86401);
			Restart(session);
			Assert.True(CanAskToRate(false));

			M.m_RateMeManager.PlayerResponse_DoRateMe();
			PlayerPrefs.SetInt("RateMeLastAsked", Now - 86401);
			Restart(session);
			// A rating stops the request even after a day, until the stored version differs.
			Assert.False(CanAskToRate(true));
			Assert.True(M.m_RateMeManager.HasRatingBeenGiven());

			// A new version asks again, after two sessions of it.
			PlayerPrefs.SetInt("RateMeP4Version", 0);
			Restart(session);
			Assert.False(CanAskToRate(true));
			Restart(session);
			Assert.True(CanAskToRate(true));
		}
	}

	[Fact]
	public void FreeGiftsFollowTheirTableAndEveryTwoThenFiveAskForNotifications()
	{
		using (GameSession session = new GameSession())
		{
			// Keys and cool-down minutes of gifts 1 to 8; from the fourth on the table repeats its
			// last entry.
			int[] keys = { 1, 2, 2, 3, 3, 3, 3, 3 };
			int[] minutes = { 10, 30, 60, 120, 120, 120, 120, 120 };
			var asks = new List<int>();
			for (int gift = 0; gift < keys.Length; gift++)
			{
				if (gift == 1)
				{
					// The restart after the first gift shows that the gift count is kept.
					Restart(session); // the counts are kept
				}
				string id;
				int items;
				M.m_FreeGiftManager.GetAndAwardFreeGift(out id, out items, true);
				Assert.Equal(keys[gift], items);
				Assert.Equal(minutes[gift], M.m_FreeGiftManager.GetTimeTillNextFreeGift(false));
				Assert.False(M.m_FreeGiftManager.IsFreeGiftReady());
				if (M.m_FreeGiftManager.m_NotificationRules.PassRulesForFirstRequest())
				{
					asks.Add(gift + 1);
				}
			}
			// Notifications are first asked for after gift 2, then five gifts later, after gift 7.
			Assert.Equal(new[] { 2, 7 }, asks);
			// The keys of all gifts: 1 + 2 + 2 + 3 × 5 = 20.
			Assert.Equal(20, M.m_StoreManager.GetItemBalance(FatStore.KEYS_CURRENCY_ITEM_ID));
		}
	}

	[Fact]
	public void RemindersSkipAReadyGiftAndWaitAtLeastThreeMinutes()
	{
		NotificationService.Reset();
		using (GameSession session = new GameSession())
		{
			// A ready gift has no cool-down left to remind of, so only the reminder three hours on
			// is scheduled.
			Game.Pause(); // the gift is ready: only the later reminder
			Assert.Equal(new[] { 180 * 60 }, NotificationService.Scheduled.Select(n => n.SecondsFromNow));
			Game.Resume();

			// Twenty seconds of the cool-down left: the first reminder comes in three minutes.
			M.m_FreeGiftManager.MarkGiftAsCollected();
			Game.Quit(); // (the save is written at quit; the clock is turned back after)
			string file = Path.Combine(session.DataDir, "cSaveDataComponent_Player.json");
			// The gift time is moved back by 580 seconds, so of the 600-second cool-down 20 are
			// left; the first reminder still waits 180 seconds and the second comes 180 × 60 after
			// it.
			File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), "\"m_LastFreeGiftGiven\":(-?\\d+)", m => "\"m_LastFreeGiftGiven\":" + (int.Parse(m.Groups[1].Value) - 580)));
			Restart(session);
			Game.Pause();
			Assert.Equal(new[] { 180, 180 + 180 * 60 }, NotificationService.Scheduled.Select(n => n.SecondsFromNow));
		}
	}
	#endregion
}
