using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using FailState = cRunManager.eFailState;
using GameState = cGameManager.eState;
using Stats = cSaveDataComponent_Player.eStats;
using StatType = cSaveDataComponent_Player.eStatType;
using Tutorial = cTutorialManager.eTutorialIndex;

/// <summary>Playing the game (a level, failing, the shot, level complete, game over, continue by video, tutorials), then the rules it rests on.</summary>
public class PlayTests
{
	static cMasterManager M => GameSession.Master;

	static cTweakablesManager Tweak => M.m_TweakablesManager;

	static int RunStat(Stats stat) => M.m_PlayerSave.GetStatAsInt(stat, StatType.RUN_STAT);

	static int SaveStat(Stats stat) => M.m_PlayerSave.GetStatAsInt(stat, StatType.SAVE_STAT);

	static int Keys => M.m_StoreManager.GetItemBalance("currency_keys");

	static float Clock => M.m_TimeManager.GetTime();

	/// <summary>The running, shooting and defender tutorials recorded as done, so levels play without them (all but the ones named).</summary>
	static void SkipTutorials(params Tutorial[] keep)
	{
		foreach (Tutorial t in new[] { Tutorial.RUNNING, Tutorial.SHOOTING, Tutorial.DEFENDER }.Except(keep))
		{
			M.m_PlayerSave.GetSaveData().SetHasCompletedTutorial((int)t);
		}
	}

	/// <summary>Tap to play on the title page (or to continue on the round-up), then wait for the run to start.</summary>
	static void TapToPlay()
	{
		Game.Tap(540, 960);
		Assert.True(Game.WaitUntil(() => M.m_RunManager.GetState() == cRunManager.eState.RUNNING, 3f), "the run never started");
	}

	/// <summary>A tap on the side of the free teammate that the field line names, or on the other side.</summary>
	static void Pass(bool correct = true)
	{
		bool right = Game.Show().Contains("field: pass RIGHT") == correct;
		Game.Tap(right ? 900 : 180, 960);
	}

	static void PassToTheShot()
	{
		while (M.m_RunManager.GetState() == cRunManager.eState.RUNNING)
		{
			Pass();
		}
	}

	/// <summary>The arrow's distance from the bar's centre in percent of its half-width, as the host shows it.</summary>
	static float ArrowPercent()
	{
		cShootingBar bar = M.m_ShootingManager.m_ShootingBar;
		return Math.Abs(bar.m_Arrow.localPosition.x) / (bar.m_RedBar.sizeDelta.x / 2f) * 100f;
	}

	/// <summary>Waits until the arrow is well inside that band, then taps to shoot.</summary>
	static void Shoot(string band)
	{
		cShootingDifficulty d = M.m_DifficultyManager.GetShootingDifficulty();
		Func<float, bool> inBand = band == "gold" ? p => p < d.m_GoldPercentage - 3
			: band == "green" ? p => p > d.m_GoldPercentage + 3 && p < d.m_GreenPercentage - 3
			: p => p > d.m_GreenPercentage + 3;
		Assert.True(Game.WaitUntil(() => M.m_ShootingManager.GetShootingState() == cShootingManager.eShootingState.WAITING_FOR_INPUT && inBand(ArrowPercent()), 10f), "the arrow never reached " + band);
		Game.Tap(540, 960);
	}

	static void WaitForState(GameState state, float seconds = 15f)
	{
		Assert.True(Game.WaitUntil(() => M.m_GameManager.m_State == state, seconds), "never reached " + state + ", at " + M.m_GameManager.m_State);
	}

	/// <summary>From the continue offer (once its page is in), a button: the video or no thanks.</summary>
	static void AtTheOffer(string button)
	{
		WaitForState(GameState.CONTINUE_BY_WATCHING_VIDEO_SCREEN);
		Game.Wait(0.3f);
		Assert.True(Game.Press(button), button);
	}

	#region Playing a level
	[Fact]
	public void TapToPlayThenRightPassesScoreAddTimeAndAdvanceThePath()
	{
		using (new GameSession())
		{
			SkipTutorials();
			TapToPlay();
			Assert.Contains("page GAME_TEXT", Game.Show());
			for (int step = 1; step <= 3; step++)
			{
				Assert.Contains("(step " + step + " of 3)", Game.Show());
				float before = Clock;
				Pass();
				Assert.Equal((step * Tweak.m_PointsPass).ToString(), Game.Text("Score"));
				// The pass adds its time while the tap's two frames run off the clock.
				Assert.Equal(before + Tweak.m_TimeRewardForPass - 2 * EnginePlayer.FrameTime, Clock, 3);
			}
			Assert.Equal(cRunManager.eState.SHOOTING, M.m_RunManager.GetState());
			Assert.Equal(3, RunStat(Stats.PLAYER_PASSES));
		}
	}

	/// <summary>Each way to fail, then the video continues the run as the kind of failure says.</summary>
	[Theory]
	[InlineData("wrong pass", FailState.FAIL_PASS, "ContinuePassing")]
	[InlineData("steal", FailState.FAIL_PASS, "ContinuePassing")]
	[InlineData("clock", FailState.FAIL_TIME, "ContinueTime")]
	[InlineData("missed shot", FailState.FAIL_SHOOTING, "ContinueShooting")]
	public void AFailedRunIsContinuedByTheVideoAsItsKindSays(string how, FailState kind, string videoLocation)
	{
		using (new GameSession())
		{
			SkipTutorials();
			if (how == "steal")
			{
				M.m_PlayerSave.SetRunStat(Stats.LEVELS_COMPLETED, 1);   // level 2, where a defender runs in
			}
			TapToPlay();
			float levelTime = Clock;
			Pass();
			switch (how)
			{
				case "wrong pass":
					Pass(false);
					break;
				case "steal":
					while (!M.m_PathManager.CanSpawnRunner())
					{
						Pass();
					}
					break;
				case "missed shot":
					PassToTheShot();
					Shoot("red");
					break;
			}
			int score = RunStat(Stats.PLAYER_SCORE), step = M.m_PathManager.GetCurrentStep();
			AtTheOffer("WatchVideoButton");
			Assert.Equal(kind, M.m_RunManager.GetFailedState());
			Assert.Equal(how == "steal" ? 1 : 0, RunStat(Stats.TURNOVERS));
			Assert.Equal("rewarded video " + videoLocation + " (ContinueRun)", AdFrameworkManager.GetInstance().ShownAds.Last());

			Game.Wait(AdFrameworkManager.VideoLength + 0.1f);
			Assert.Equal(1, RunStat(Stats.VIDEO_CONTINUE));
			switch (kind)
			{
				case FailState.FAIL_PASS:   // the level again, from its start
					Assert.True(Game.WaitUntil(() => M.m_RunManager.GetState() == cRunManager.eState.RUNNING, 3f));
					Assert.Equal(0, M.m_PathManager.GetCurrentStep());
					Assert.Equal(levelTime, Clock, 3);
					Assert.Equal(score, RunStat(Stats.PLAYER_SCORE));
					break;
				case FailState.FAIL_TIME:   // on from the same step, with the continue's time
					Assert.Equal(cRunManager.eState.RUNNING, M.m_RunManager.GetState());
					Assert.Equal(step, M.m_PathManager.GetCurrentStep());
					Assert.InRange(Clock, Tweak.m_TimeRewardForContinue - 0.2f, Tweak.m_TimeRewardForContinue);
					Assert.Equal(score, RunStat(Stats.PLAYER_SCORE));
					break;
				case FailState.FAIL_SHOOTING:   // scored as a gold shot
					WaitForState(GameState.RESULTS_SCREEN_SUCCESS, 1f);
					Assert.Equal(1, RunStat(Stats.LEVELS_COMPLETED));
					Assert.True(Game.WaitUntil(() => Game.Text("TimeBonus") != null, 2f));
					Assert.Equal("+" + Tweak.m_TimeRewardForGoldShot.ToString("0.0") + " SECONDS", Game.Text("TimeBonus"));
					break;
			}
			Assert.True(Game.WaitUntil(() => !GameSession.IsPage(cPage.ePage.CONTINUE_SHOOTING_WITH_VIDEO), 0.5f));
		}
	}

	[Theory]
	[InlineData("gold", 1, 2)]
	[InlineData("green", 0, 0)]
	[InlineData("red", 0, 0)]
	public void StoppingTheArrowInABandGivesItsPointsMultiplierAndKeys(string band, int multiplierRises, int keys)
	{
		using (new GameSession())
		{
			SkipTutorials();
			TapToPlay();
			PassToTheShot();
			Shoot(band);
			Assert.True(Game.WaitUntil(() => M.m_RunManager.GetState() != cRunManager.eState.SHOOTING, 10f));
			int points = band == "gold" ? Tweak.m_PointsGoldShot : band == "green" ? Tweak.m_PointsGreenShot : 0;
			Assert.Equal(points, RunStat(Stats.BASKET_POINTS));
			Assert.Equal(1f + multiplierRises * Tweak.m_PointsMultiplierIncrease, M.m_MultiplierManager.GetMultiplier());
			Assert.Equal(keys, Keys);
			Assert.Equal(keys, RunStat(Stats.KEYS_COLLECTED));
			if (band == "red")
			{
				Assert.Equal(FailState.FAIL_SHOOTING, M.m_RunManager.GetFailedState());
				Assert.Equal(cRunManager.eState.GAME_OVER_DELAY, M.m_RunManager.GetState());
			}
			else
			{
				WaitForState(GameState.RESULTS_SCREEN_SUCCESS, 1f);
				Assert.True(Game.WaitUntil(() => Game.Text("BasketPoints") != null, 1f));
				Assert.Equal(points.ToString(), Game.Text("BasketPoints"));
			}
		}
	}

	[Fact]
	public void ACompletedLevelRoundsUpThenTheNextLevelStartsWithTheCarriedOverTime()
	{
		using (new GameSession())
		{
			SkipTutorials();
			TapToPlay();
			PassToTheShot();
			Shoot("gold");
			WaitForState(GameState.RESULTS_SCREEN_SUCCESS);
			float left = Clock;
			// A tap while the round-up is still coming in is ignored.
			Game.Tap(540, 960);
			Assert.Equal(GameState.RESULTS_SCREEN_SUCCESS, M.m_GameManager.m_State);
			Assert.True(Game.WaitUntil(() => M.m_GameManager.m_RoundUpScreen.CanSkip(), 3f));
			string screen = Game.Show();
			Assert.Contains("LevelComplete: LEVEL COMPLETE", screen);
			Assert.Contains("TokenReward: +2", screen);
			Assert.Contains("TapToContinueText: TAP TO CONTINUE", screen);

			TapToPlay();
			Assert.Contains("Level: <sprite=2>", Game.Show());
			Assert.Contains("(step 1 of 6)", Game.Show());
			float expected = M.m_DifficultyManager.GetRunDifficultySettings().m_LevelTimeBonus + left * Tweak.m_TimePercentageCarriedOver + Tweak.m_TimeRewardForGoldShot;
			Assert.Equal(expected, Clock, 3);
		}
	}

	[Fact]
	public void GameOverShowsTheResultsCommitsTheRunAndKeepsTheHighScoreAfterARestart()
	{
		using (GameSession session = new GameSession())
		{
			SkipTutorials();
			TapToPlay();
			Pass();
			Pass();
			Pass(false);
			GameSession.AddAModelPart();
			AtTheOffer("NoThanksButton");
			Assert.True(Game.WaitUntil(() => Game.Text("Best") != null, 1f));
			GameSession.AssertAnimatesEveryPart(UnityEngine.Object.FindObjectsOfType<cSuggestedPurchase>().Single().m_CharacterItem);
			string screen = Game.Show();
			Assert.Contains("GameOver: GAME OVER", screen);
			Assert.Contains("FinalScore: 4", screen);
			Assert.Contains("Best: 4", screen);
			Assert.Equal(4, SaveStat(Stats.PLAYER_SCORE));
			Assert.Equal(2, SaveStat(Stats.PLAYER_PASSES));
			Assert.Equal(1, SaveStat(Stats.RETRIES));
			Assert.Equal(0, RunStat(Stats.PLAYER_SCORE));
			Assert.Equal(1, M.m_PlayerSave.GetNumberOfCompletedRuns());

			session.Restart();
			Assert.Equal("4", Game.Text("HighScore"));
			Assert.Equal(4, SaveStat(Stats.PLAYER_SCORE));
			Assert.Equal(1, M.m_PlayerSave.GetNumberOfCompletedRuns());
		}
	}

	[Fact]
	public void TheRunningTutorialShowsOnTheFirstPlayIsRecordedAndNotShownAgain()
	{
		using (GameSession session = new GameSession())
		{
			cTutorialManager tutorial = M.m_TutorialManager;
			Func<bool> prompting = () => tutorial.GetRunningTutorialState() == cTutorialManager.eRunningState.SHOWN;
			TapToPlay();
			Assert.True(Game.WaitUntil(prompting, 1f));
			Assert.Contains("TutorialTapText: TAP ON THE SIDE OF YOUR FREE TEAMMATE", Game.Show());
			// While it prompts the clock stands still and a pass to the wrong side is ignored.
			float clock = Clock;
			Pass(false);
			Game.Wait(1f);
			Assert.Equal(clock, Clock);
			Assert.Equal(cRunManager.eState.RUNNING, M.m_RunManager.GetState());
			Assert.Equal(0, M.m_PathManager.GetCurrentStep());

			// It prompts each pass of level 1 and the first of level 2.
			while (M.m_RunManager.GetState() == cRunManager.eState.RUNNING)
			{
				Assert.True(Game.WaitUntil(prompting, 1f));
				Pass();
			}
			Shoot("gold");
			WaitForState(GameState.RESULTS_SCREEN_SUCCESS);
			Assert.True(Game.WaitUntil(() => M.m_GameManager.m_RoundUpScreen.CanSkip(), 3f));
			TapToPlay();
			Assert.True(Game.WaitUntil(prompting, 1f));
			Assert.False(M.m_PlayerSave.GetSaveData().GetHasCompletedTutorial((int)Tutorial.RUNNING));
			Pass();
			Assert.True(M.m_PlayerSave.GetSaveData().GetHasCompletedTutorial((int)Tutorial.RUNNING));
			Game.Wait(0.5f);
			Assert.False(GameSession.IsPage(cPage.ePage.TUTORIAL_MOVE));

			session.Restart();
			Game.Wait(0.5f);   // the title page comes in
			TapToPlay();
			Game.Wait(1f);
			Assert.False(GameSession.IsPage(cPage.ePage.TUTORIAL_MOVE));
			Pass();
			Assert.Equal(1, M.m_PathManager.GetCurrentStep());
		}
	}
	#endregion

	#region Rules
	/// <summary>
	/// cPathManager: the level's number of passes, no side drifting more than three steps ahead of
	/// the other, and the level's runners on distinct steps after the first.
	/// </summary>
	[Theory]
	[InlineData(0, 3, 0)]
	[InlineData(1, 6, 1)]
	[InlineData(5, 10, 3)]
	[InlineData(9, 10, 3)]   // past the table the last level repeats
	public void PathsKeepTheDriftCapAndPlaceTheLevelsRunners(int levelsCompleted, int passes, int runners)
	{
		using (new GameSession())
		{
			cPathManager path = M.m_PathManager;
			M.m_PlayerSave.SetRunStat(Stats.LEVELS_COMPLETED, levelsCompleted);
			for (int n = 0; n < 100; n++)
			{
				path.GenerateNewPath();
				Assert.Equal(passes, path.GetNumberOfSteps());
				Assert.Equal(0, path.GetCurrentStep());
				int drift = 0;
				for (int i = 0; i < passes; i++)
				{
					drift += path.GetStepDirection(i) == cPathManager.ePathDirection.RIGHT ? 1 : -1;
					Assert.InRange(drift, -3, 3);
				}
				Assert.False(path.m_CurrentPath[0].spawnRunner);
				Assert.Equal(runners, path.m_CurrentPath.Count(step => step.spawnRunner));
			}
			// A forced side still yields to the cap: three steps, then a zig-zag.
			path.m_ForceDirection = cPathManager.eForceDirection.FORCE_RIGHT;
			path.GenerateNewPath();
			Assert.Equal("RRRLRLRLRL".Substring(0, passes), string.Concat(path.m_CurrentPath.Select(step => step.pathDirection.ToString()[0])));
		}
	}

	/// <summary>
	/// cTimeManager: the first level gets its time plus the characters' bonus and drops any
	/// carry-over; later levels add the carried share of the time left and the last shot's bonus.
	/// The clock waits for the run to start it.
	/// </summary>
	[Theory]
	[InlineData(0, cTimeManager.eTimeType.TIME_GOLD, 10f + 0.2f)]
	[InlineData(2, cTimeManager.eTimeType.TIME_GOLD, 9f + 0.8f * 4f + 3.5f)]
	[InlineData(2, cTimeManager.eTimeType.TIME_GREEN, 9f + 0.8f * 4f + 1.5f)]
	[InlineData(2, cTimeManager.eTimeType.TIME_NONE, 9f + 0.8f * 4f)]
	public void TheLevelsTimeCarriesOverTheLeftTimeAndTheShotsBonus(int levelsCompleted, cTimeManager.eTimeType lastShot, float expected)
	{
		using (new GameSession())
		{
			cTimeManager time = M.m_TimeManager;
			time.SetTime(4f);
			time.CalculateTimeToCarryOver();
			M.m_PlayerSave.SetRunStat(Stats.LEVELS_COMPLETED, levelsCompleted);
			time.SetUpForLevel(lastShot);
			Game.Wait(0.5f);
			Assert.Equal(expected, Clock, 3);
			Assert.Equal(levelsCompleted == 0 ? 0f : 0.8f * 4f, time.GetTimeToCarryOver(), 3);
		}
	}

	/// <summary>
	/// cScoreManager and cMultiplierManager: a gold shot is worth its points times the multiplier,
	/// which rises for the next one; the time bonus counts whole steps of time left; the game's
	/// end resets the multiplier and commits the score.
	/// </summary>
	[Fact]
	public void GoldShotsScoreTimesTheRisingMultiplierUntilTheGameEnds()
	{
		using (new GameSession())
		{
			SkipTutorials();
			int gold = Tweak.m_PointsGoldShot;
			float rise = Tweak.m_PointsMultiplierIncrease;
			int expected = 0;
			for (int shot = 0; shot < 3; shot++)
			{
				M.m_ScoreManager.AddPoints(cScoreManager.eScoreType.GOLD_SHOT);
				expected += (int)(gold * (1f + shot * rise));
				Assert.Equal(expected, RunStat(Stats.BASKET_POINTS));
			}
			Assert.Equal("3x", M.m_MultiplierManager.m_Text.text);

			M.m_TimeManager.SetTime(2.35f);
			M.m_ScoreManager.AddPoints(cScoreManager.eScoreType.TIME_BONUS);
			int steps = (int)(2.35f / Tweak.m_PointsTimeAmount);
			Assert.Equal(steps, RunStat(Stats.TIME_LEFT));
			Assert.Equal(expected + steps * Tweak.m_PointsTimeBonus, RunStat(Stats.PLAYER_SCORE));

			TapToPlay();
			Pass(false);
			AtTheOffer("NoThanksButton");
			Assert.Equal(1f, M.m_MultiplierManager.GetMultiplier());
			Assert.Equal(expected + steps * Tweak.m_PointsTimeBonus, SaveStat(Stats.PLAYER_SCORE));
		}
	}

	/// <summary>cGameManager.RunFinished: one continue by video per game; the next game offers it again.</summary>
	[Fact]
	public void OnlyTheFirstFailureOfAGameOffersTheVideo()
	{
		using (new GameSession())
		{
			SkipTutorials();
			TapToPlay();
			Pass(false);
			AtTheOffer("WatchVideoButton");
			Game.Wait(AdFrameworkManager.VideoLength + 0.1f);
			Assert.True(Game.WaitUntil(() => M.m_RunManager.GetState() == cRunManager.eState.RUNNING, 3f));
			Pass(false);
			WaitForState(GameState.RESULTS_SCREEN_FAILED);
			Game.Wait(0.3f);
			Assert.True(Game.Press("HomeButton"));
			Game.Wait(0.5f);
			// Back on the title the free gift, ready since the first launch, opens over it: take it.
			Assert.True(GameSession.IsPage(cPage.ePage.FREE_GIFT_SCREEN));
			Game.Tap(540, 960);
			Assert.True(Game.WaitUntil(() => Game.ActiveButtons().Any(b => b.name == "FreeGiftNextButton"), 5f));
			Assert.True(Game.Press("FreeGiftNextButton"));
			Game.Wait(0.5f);
			TapToPlay();
			Pass(false);
			WaitForState(GameState.CONTINUE_BY_WATCHING_VIDEO_SCREEN);
		}
	}

	/// <summary>cInputManager: a swipe passes toward its side wherever it starts (the host's swipe starts at the centre).</summary>
	[Fact]
	public void ASwipePassesTowardItsSide()
	{
		using (new GameSession())
		{
			SkipTutorials();
			TapToPlay();
			bool left = Game.Show().Contains("field: pass LEFT");
			Game.Swipe(false);
			Assert.Equal(left ? 1 : 0, M.m_PathManager.GetCurrentStep());
			Assert.Equal(left ? cRunManager.eState.RUNNING : cRunManager.eState.GAME_OVER_DELAY, M.m_RunManager.GetState());
		}
	}

	/// <summary>cObstacle: a pass made while a defender runs in dodges him, and the run he had left earns time.</summary>
	[Fact]
	public void PassingBeforeTheDefenderArrivesDodgesHimForBonusTime()
	{
		using (new GameSession())
		{
			SkipTutorials();
			M.m_PlayerSave.SetRunStat(Stats.LEVELS_COMPLETED, 1);
			TapToPlay();
			while (!M.m_PathManager.CanSpawnRunner())
			{
				Pass();
			}
			cRunDifficulty level = M.m_DifficultyManager.GetRunDifficultySettings();
			Game.Wait(1f);
			float before = Clock;
			Pass();
			float gained = Clock - before - Tweak.m_TimeRewardForPass + 2 * EnginePlayer.FrameTime;
			float share = Tweak.m_TimeRewardPercentageForDefender;
			Assert.InRange(gained, share * (level.m_RunnerMinTimeLimit - 1.1f), share * (level.m_RunnerMaxTimeLimit - 1f));
			Game.Wait(level.m_RunnerMaxTimeLimit);
			Assert.Equal(cRunManager.eState.RUNNING, M.m_RunManager.GetState());
			Assert.Equal(0, RunStat(Stats.TURNOVERS));
		}
	}

	/// <summary>cShootingBar: a gold hit's keys are capped so the balance reaches three, but always at least one.</summary>
	[Theory]
	[InlineData(2, 3)]
	[InlineData(3, 4)]
	public void AGoldHitsKeysAreCappedAtThreeButGiveAtLeastOne(int held, int after)
	{
		using (new GameSession())
		{
			SkipTutorials();
			M.m_StoreManager.GiveItemForFree("currency_keys", held, "test");
			TapToPlay();
			PassToTheShot();
			Shoot("gold");
			Assert.True(Game.WaitUntil(() => M.m_RunManager.GetState() != cRunManager.eState.SHOOTING, 10f));
			Assert.Equal(after, Keys);
			Assert.Equal(after - held, RunStat(Stats.KEYS_COLLECTED));
		}
	}

	/// <summary>cTutorialManager and cShootingBar: the first shot's tutorial stops the arrow in the centre, the tap scores gold, and it is recorded.</summary>
	[Fact]
	public void TheShootingTutorialStopsTheArrowInGoldAndIsRecorded()
	{
		using (new GameSession())
		{
			SkipTutorials(Tutorial.SHOOTING);
			TapToPlay();
			PassToTheShot();
			Assert.True(Game.WaitUntil(() => GameSession.IsPage(cPage.ePage.TUTORIAL_SHOOTING), 10f));
			Assert.Contains("TutorialShootingText: TAP NOW TO SHOOT!", Game.Show());
			Assert.Equal(0f, ArrowPercent());
			Game.Wait(0.5f);
			Game.Tap(540, 960);
			Assert.Equal(cShootingManager.eShootingState.GOLDEN_SHOT, M.m_ShootingManager.GetShootingState());
			Assert.True(M.m_PlayerSave.GetSaveData().GetHasCompletedTutorial((int)Tutorial.SHOOTING));
			WaitForState(GameState.RESULTS_SCREEN_SUCCESS);
			Assert.Equal(2, Keys);
		}
	}

	/// <summary>cTutorialManager and cObstacle: the first defender, coming in at level 2's first pass, which ends the move tutorial, halts short of the player and the game waits for the pass, which dodges him and is recorded.</summary>
	[Fact]
	public void TheDefenderTutorialHaltsTheFirstDefenderUntilThePass()
	{
		using (new GameSession())
		{
			SkipTutorials(Tutorial.RUNNING, Tutorial.DEFENDER);
			TapToPlay();
			PassToTheShot();
			Shoot("gold");
			WaitForState(GameState.RESULTS_SCREEN_SUCCESS);
			Assert.True(Game.WaitUntil(() => M.m_GameManager.m_RoundUpScreen.CanSkip(), 3f));
			TapToPlay();
			cPathManager.sPathStepInfo second = M.m_PathManager.m_CurrentPath[1];
			second.spawnRunner = true;   // a defender comes in at step 2
			M.m_PathManager.m_CurrentPath[1] = second;
			Assert.True(Game.WaitUntil(() => M.m_TutorialManager.GetRunningTutorialState() == cTutorialManager.eRunningState.SHOWN, 1f));
			Pass();
			Assert.True(Game.WaitUntil(() => M.m_TutorialManager.GetDefenderTutorialState() == cTutorialManager.eDefenderState.SHOWN, 5f));
			Assert.Contains("TutorialDefenderText: PASS BEFORE THE DEFENDER STEALS THE BALL!", Game.Show());
			float clock = Clock;
			Game.Wait(2f);
			Assert.Equal(clock, Clock);
			Pass();
			Assert.True(M.m_PlayerSave.GetSaveData().GetHasCompletedTutorial((int)Tutorial.DEFENDER));
			Game.Wait(2f);
			Assert.False(GameSession.IsPage(cPage.ePage.TUTORIAL_DEFENDER));
			Assert.Equal(cRunManager.eState.RUNNING, M.m_RunManager.GetState());
			Assert.Equal(0, RunStat(Stats.TURNOVERS));
		}
	}

	/// <summary>cShuffleBag, which deals the shooting positions and the lockers: each round gives every item once, in an order drawn anew.</summary>
	[Fact]
	public void AShuffleBagDealsEachRoundInANewRandomOrder()
	{
		var bag = new cShuffleBag<int>();
		bag.Add(0);
		bag.Add(1);
		var firsts = new List<int>();
		for (int round = 0; round < 20; round++)
		{
			int first = bag.GetNext();
			Assert.Equal(1 - first, bag.GetNext());
			firsts.Add(first);
		}
		// Not a fixed sequence of orders: some round starts as the one before it did.
		Assert.Contains(firsts.Zip(firsts.Skip(1)), pair => pair.First == pair.Second);
	}
	#endregion
}
