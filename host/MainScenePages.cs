/*
 * Builds the game's whole UI in code. BuildUI makes the canvas and the in-game managers, then
 * calls one builder per group of pages. Each builder creates a page through Page and fills its
 * content with texts, images, buttons and game components. The builders set each new component's
 * fields to the objects made beside it and hand components to scene managers such as
 * m_GameManager, m_TimeManager, m_ShootingManager and m_TutorialManager, so BuildUI must run after
 * those exist. Buttons get closures from ShowPage, HidePage and StartState, or methods of
 * components built beside them.
 */
using ElneRex;
using ElneRex.Store;
using ElneRex.Sync;
using ElneRex.UI;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The UI canvas and its pages, one per cPage.ePage: each page object holds the cPage and its
	/// animator, its first child the content with the widgets, texts and buttons. Buttons are wired
	/// to the game's handlers as the scene's listeners are; positions are screen pixels (1080 x 1920).
	/// </summary>
	public partial class MainScene
	{
		/// <summary>
		/// Set by BuildUI before any page is built. Page uses it as the parent of every page, so a
		/// builder called before that assignment would get a null parent.
		/// </summary>
		Transform m_Canvas;

		/// <summary>
		/// Returns a closure instead of showing the page now, so the result can be handed to a
		/// button as its click handler. The page value is captured at build time.
		/// </summary>
		UnityAction ShowPage(cPage.ePage page)
		{
			return () => m_UI.ShowPage(page);
		}

		/// <summary>
		/// Same pattern as ShowPage: the page to hide is fixed when the button is built, not when
		/// it is clicked.
		/// </summary>
		UnityAction HidePage(cPage.ePage page)
		{
			return () => m_UI.HidePage(page);
		}

		/// <summary>
		/// Closure for buttons that move the game to another state rather than just showing or
		/// hiding a page.
		/// </summary>
		UnityAction StartState(cGameManager.eState state)
		{
			return () => m_GameManager.StartState(state);
		}

		/// <summary>
		/// A page (full screen) with its animator; returns the content, the page's first child. A
		/// page over others has a background that takes the touches meant for what lies under it.
		/// </summary>
		Transform Page(cPage.ePage page, string name, AnimationEvent[] onTransitionIn = null, params StateMachineBehaviour[] onCovered)
		{
			// The page root and its content both cover the whole reference screen: centred at
			// (540, 960), 1080 by 1920.
			RectTransform rt = Kit.Ui(name, m_Canvas, 540f, 960f, 1080f, 1920f);
			// Tags the root with its ePage, the value m_UI.ShowPage and HidePage are given.
			rt.gameObject.AddComponent<cPage>().m_Page = page;
			// A null onTransitionIn becomes an empty array, so Clips.Page is never handed null
			// events.
			Clips.Page(rt.gameObject, onTransitionIn ?? new AnimationEvent[0], onCovered);
			RectTransform content = Kit.Ui("Content", rt, 540f, 960f, 1080f, 1920f);
			// IndexOf returns -1 when the page is absent, so every page not listed gets a
			// full-screen Background image. For example, TITLE_SCREEN is listed and gets none;
			// END_RUN_TRANSITION and TUTORIAL_LOCKERS are not listed and get one.
			if (System.Array.IndexOf(s_SeeThroughPages, page) < 0)
			{
				Kit.Image("Background", content, 540f, 960f, 1080f, 1920f);
			}
			// Returns the content, not the root, so callers that need the page object or its
			// animator go through content.parent, as BuildGamePage does.
			return content;
		}

		/// <summary>The title, the in-game page and the tutorial hints leave the game under them in view.</summary>
		static readonly cPage.ePage[] s_SeeThroughPages =
		{
			cPage.ePage.TITLE_SCREEN, cPage.ePage.GAME_TEXT, cPage.ePage.TUTORIAL_MOVE, cPage.ePage.TUTORIAL_DEFENDER, cPage.ePage.TUTORIAL_SHOOTING,
		};

		/// <summary>
		/// Creates a text object and adds T to that same object. Callers that need the
		/// TextMeshProUGUI read it back with GetComponent on the returned component.
		/// </summary>
		static T Text<T>(string name, Transform parent, float x, float y) where T : Component
		{
			return Kit.Text(name, parent, x, y).gameObject.AddComponent<T>();
		}

		/// <summary>
		/// Every stat shown this way uses the INT display type. m_AlwaysRefresh is left unset here;
		/// callers that need it, like the in-game score, set it on the result.
		/// </summary>
		static cDisplayStat Stat(string name, Transform parent, float y, cSaveDataComponent_Player.eStats stat, cSaveDataComponent_Player.eStatType type)
		{
			TextMeshProUGUI text = Kit.Text(name, parent, 540f, y);
			cDisplayStat display = text.gameObject.AddComponent<cDisplayStat>();
			display.m_Text = text;
			display.m_StatToDisplay = stat;
			display.m_StatType = type;
			display.m_StatDisplayType = cDisplayStat.eStatDisplayType.INT;
			return display;
		}

		/// <summary>
		/// The same helper shows the keys currency and, on the courts page, each court's store
		/// item, since both are looked up by a store item id.
		/// </summary>
		static cItemBalanceDisplay Balance(string name, Transform parent, float x, float y, string itemId)
		{
			TextMeshProUGUI text = Kit.Text(name, parent, x, y);
			cItemBalanceDisplay display = text.gameObject.AddComponent<cItemBalanceDisplay>();
			display.m_Text = text;
			display.m_SoomlaItemId = itemId;
			return display;
		}

		/// <summary>Three key icons (with their effects) and the key count.</summary>
		static cKeyDisplay Keys(Transform parent, float x, float y)
		{
			// Child positions below are given in screen pixels like the holder's, not relative to
			// it. With x = 900 the icons sit at 810, 900 and 990, so moving the holder means
			// passing a new x and y rather than moving only the holder.
			RectTransform holder = Kit.Ui("Keys", parent, x, y, 300f, 90f);
			cKeyDisplay keys = holder.gameObject.AddComponent<cKeyDisplay>();
			// Both arrays are fixed at three. The locker page sizes its key start positions from
			// m_KeyIcons.Length, so it follows any change here.
			keys.m_KeyIcons = new GameObject[3];
			keys.m_KeyEffects = new ParticleSystem[3];
			for (int i = 0; i < 3; i++)
			{
				keys.m_KeyIcons[i] = Kit.Image("Key_" + (i + 1), holder, x - 90f + 90f * i, y, 80f, 80f).gameObject;
				keys.m_KeyEffects[i] = Kit.Particles("KeyEffect_" + (i + 1), keys.m_KeyIcons[i].transform, 0.5f);
			}
			keys.m_Animation = Clips.Animation(holder.gameObject, Clips.Clip("KeyDisplayOn", 0.3f, false));
			// The count sits 70 px below the icons, under the same holder.
			Balance("KeyCount", holder, x, y - 70f, FatStore.KEYS_CURRENCY_ITEM_ID);
			return keys;
		}

		void BuildUI()
		{
			// The root has no parent and takes the same 1080 by 1920 rectangle as every page.
			RectTransform canvas = Kit.Ui("UI", null, 540f, 960f, 1080f, 1920f);
			canvas.gameObject.AddComponent<Canvas>();
			// The scaler's reference resolution matches the pixel coordinates used throughout, so
			// layouts built here keep their proportions on other screens.
			canvas.gameObject.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1080f, 1920f);
			canvas.gameObject.AddComponent<cGetUIReferenceRes>();
			// Must be assigned before the first Page call below.
			m_Canvas = canvas;

			// Created before BuildGamePage, which writes m_InGameUIManager.m_Keys; swapping the
			// order would dereference a null manager.
			m_InGameUIManager = Kit.Obj<cInGameUIManager>("InGameUI", canvas);
			cScreenEdgeWarningManager warning = Kit.Obj<cScreenEdgeWarningManager>("ScreenEdgeWarning", canvas);
			// The countdown is a full-screen image under the warning manager's own object.
			warning.m_Countdown = Kit.Image("EdgeWarning", warning.transform, 540f, 960f, 1080f, 1920f, false).gameObject;

			// Each builder adds its pages as later children of the canvas. Under Unity UI's
			// sibling drawing order, pages built later draw over those built earlier, so the
			// transition and video-loading pages below end up on top.
			BuildTitlePage();
			BuildGamePage();
			BuildResultsPages();
			BuildAdsPages();
			BuildLockerPage();
			BuildNotificationsPage();
			BuildCharacterSelectPage();
			BuildCourtsPage();
			BuildSettingsPages();
			BuildMessagePages();
			BuildTutorialPages();

			// The transition page takes no transition-in events but gets
			// cTransitionScreenSwitchGameState as its on-covered behaviour. Not being see-through,
			// it has a Background with the Curtain over it.
			Transform transition = Page(cPage.ePage.END_RUN_TRANSITION, "TransitionPage", null, new cTransitionScreenSwitchGameState());
			Kit.Image("Curtain", transition, 540f, 960f, 1080f, 1920f);

			// The video-loading page is built and filled in one line, since its only content is
			// the text.
			Kit.Text("LoadingVideo", Page(cPage.ePage.VIDEO_LOADING, "VideoLoadingPage"), 540f, 960f, "LOADING VIDEO...");
		}

		#region Title and game
		void BuildTitlePage()
		{
			Transform content = Page(cPage.ePage.TITLE_SCREEN, "TitlePage");
			Kit.Text("TapToPlay", content, 540f, 960f, "TAP TO PLAY");
			// The same "Main" leaderboard feeds the best score on the game-over page.
			Text<cDisplayHighScore>("HighScore", content, 540f, 1500f).m_LeaderboardName = "Main";
			Text<cDisplayNumUnlockedCharacters>("CharactersUnlocked", content, 540f, 1400f);
			cTimeBonusCharacters timeBonus = Text<cTimeBonusCharacters>("CharacterTimeBonus", content, 540f, 1300f);
			// The component is given the text on its own object, which Text<T> created.
			timeBonus.m_Text = timeBonus.GetComponent<TextMeshProUGUI>();
			timeBonus.m_bTotal = true;
			Balance("Keys", content, 540f, 1650f, FatStore.KEYS_CURRENCY_ITEM_ID);

			// The four bottom buttons sit 240 px apart, at x = 180, 420, 660 and 900, all 200 by
			// 160 at y = 300.
			Button characters = Kit.Button("CharactersButton", content, 180f, 300f, 200f, 160f, ShowPage(cPage.ePage.CHARACTER_SELECT));
			// The courts button both shows the pitch page and calls
			// m_PitchManager.EnteredPitchScreen.
			Button courts = Kit.Button("CourtsButton", content, 420f, 300f, 200f, 160f, ShowPage(cPage.ePage.PITCH_SELECT), m_PitchManager.EnteredPitchScreen);
			cNewPitchExclamation exclamation = courts.gameObject.AddComponent<cNewPitchExclamation>();
			// The NEW! marker is a child of the courts button, placed 60 px right of and above its
			// centre (420, 300).
			exclamation.m_ExclamationMarker = Kit.Text("NewCourt", courts.transform, 480f, 360f, "NEW!").gameObject;
			Button settings = Kit.Button("SettingsButton", content, 660f, 300f, 200f, 160f, ShowPage(cPage.ePage.SETTINGS_SCREEN));
			Button noAds = Kit.Button("NoAdsButton", content, 900f, 300f, 200f, 160f, ShowPage(cPage.ePage.SHOW_ADS));

			// The holder and its button share one rectangle. cFreeGiftButtonDisplay goes on the
			// holder and is given the button object.
			RectTransform gift = Kit.Ui("FreeGift", content, 900f, 1550f, 220f, 160f);
			Button giftButton = Kit.Button("FreeGiftButton", gift, 900f, 1550f, 220f, 160f, ShowPage(cPage.ePage.FREE_GIFT_SCREEN));
			gift.gameObject.AddComponent<cFreeGiftButtonDisplay>().m_Button = giftButton.gameObject;

			// Taps on these start no game.
			content.gameObject.AddComponent<cTapToPlay>().m_ButtonRect = new[]
			{
				(RectTransform)characters.transform, (RectTransform)courts.transform, (RectTransform)settings.transform,
				(RectTransform)noAds.transform, (RectTransform)giftButton.transform,
			};
			// The list holds the pages the title page's buttons open, those reachable from
			// settings (quality, credits, message), and the rate-me, share-unlock and privacy
			// pages.
			content.gameObject.AddComponent<cBackButtonTitlePage>().m_CheckForActivePagesBeforeQuitting = new[]
			{
				cPage.ePage.CHARACTER_SELECT, cPage.ePage.PITCH_SELECT, cPage.ePage.SETTINGS_SCREEN, cPage.ePage.QUALITY_SCREEN,
				cPage.ePage.CREDITS_SCREEN, cPage.ePage.FREE_GIFT_SCREEN, cPage.ePage.SHOW_ADS, cPage.ePage.RATE_ME_SCREEN,
				cPage.ePage.FF_MESSAGE_SCREEN, cPage.ePage.SHARE_CHARACTER_UNLOCK, cPage.ePage.PRIVACY_SCREEN,
			};
		}

		/// <summary>The in-game page: score, level, the timer bar, the shooting bar, the keys and the shot messages.</summary>
		void BuildGamePage()
		{
			// These names serve twice: as the "Content/" paths of the hide events and as the names
			// of the texts made further down. A name changed in one place and not the other leaves
			// an event pointing at no object.
			string[] messages = { "ThreePointMessage", "DunkMessage", "MissedMessage" };
			var hideMessages = new AnimationEvent[messages.Length];
			for (int i = 0; i < messages.Length; i++)
			{
				// Each message gets a hide event at time 0, passed below as the page's
				// transition-in events.
				hideMessages[i] = Clips.Hide(0f, "Content/" + messages[i]);
			}
			Transform content = Page(cPage.ePage.GAME_TEXT, "GamePage", hideMessages);
			// Page returns the content, so the page root, which carries the animator, is its
			// parent.
			GameObject page = content.parent.gameObject;
			page.AddComponent<ActivationTrack>();
			// Reads the Animator that Page set up, so this call must come after Page.
			Clips.GameTextMessages(page.GetComponent<Animator>(), "Content", messages);

			cDisplayStat score = Stat("Score", content, 1780f, cSaveDataComponent_Player.eStats.PLAYER_SCORE, cSaveDataComponent_Player.eStatType.RUN_STAT);
			// The in-game score is the only stat display here marked to refresh every time.
			score.m_AlwaysRefresh = true;
			cInGameLevelTextHelper level = Text<cInGameLevelTextHelper>("Level", content, 150f, 1780f);
			level.m_Text = level.GetComponent<TextMeshProUGUI>();
			// The level number object is the text's own transform; the badge image sits at the
			// same point, (150, 1780).
			level.m_LevelNumberObject = (RectTransform)level.transform;
			level.m_LevelImage = Kit.Image("LevelBadge", content, 150f, 1780f, 120f, 120f);

			// The three message texts share one spot. Their names must match the messages array
			// above.
			Kit.Text("ThreePointMessage", content, 540f, 1250f, "THREE POINTER!", false);
			Kit.Text("DunkMessage", content, 540f, 1250f, "SLAM DUNK!", false);
			Kit.Text("MissedMessage", content, 540f, 1250f, "MISSED!", false);

			// Timer: the bar comes and goes with its clips; the readout shows the seconds, then the icon.
			RectTransform timer = Kit.Ui("TimerBar", content, 540f, 1620f, 560f, 80f);
			cTimerBar bar = timer.gameObject.AddComponent<cTimerBar>();
			// Both clips run for 0.3 s. The outro hides "Visual" at 0.25 s, so the bar stays in
			// view until near the end. The events name the child by the string "Visual", which
			// must stay in step with the object made next.
			bar.m_Animation = Clips.Activating(timer.gameObject, timer,
				Clips.Clip("TimerBarIntro", 0.3f, false, Clips.Show(0f, "Visual")),
				Clips.Clip("TimerBarOutro", 0.3f, false, Clips.Hide(0.25f, "Visual")));
			RectTransform visual = Kit.Ui("Visual", timer, 540f, 1620f, 560f, 80f, false);
			// The bar image is 476 px wide, the same value given to m_fMaxBarWidth below; the two
			// change together.
			bar.m_Bar = Kit.Image("Bar", visual, 540f, 1620f, 476f, 40f);
			// The icon at x = 290 sits 30 px inside the left edge of the 560 px holder, which
			// starts at 540 − 280 = 260.
			bar.m_Icon = Kit.Image("Icon", visual, 290f, 1620f, 64f, 64f);
			bar.m_Text = Kit.Text("TimeLeft", visual, 540f, 1620f);
			// The readout has its own animation on a separate object. Each clip shows one of
			// TimeLeft and Icon and hides the other at time 0, so only one is visible after either
			// clip.
			bar.m_TextAnimation = Clips.Activating(Kit.Obj("Readout", timer), timer,
				Clips.Clip("TimerBarShowText", 0.2f, false, Clips.Show(0f, "TimeLeft"), Clips.Hide(0f, "Icon")),
				Clips.Clip("TimerBarShowIcon", 0.2f, false, Clips.Show(0f, "Icon"), Clips.Hide(0f, "TimeLeft")));
			// Matches the width of the Bar image.
			bar.m_fMaxBarWidth = 476f;
			bar.m_fMinBarWidth = 83f;
			bar.m_fRedPercentage = 0.2f;
			// The time manager reaches the bar through this reference rather than by looking it
			// up.
			m_TimeManager.m_TimerBar = bar;

			// Placed right of the timer bar, so the icons land at x = 810, 900 and 990.
			cKeyDisplay keys = Keys(content, 900f, 1620f);
			// The same key display is handed to the shooting bar below.
			m_InGameUIManager.m_Keys = keys.gameObject;

			// Shooting bar: red across, green and gold in the middle, the arrow sweeping; a gold hit flies a key token.
			RectTransform shooting = Kit.Ui("ShootingBar", content, 540f, 520f, 900f, 80f);
			cShootingBar shootingBar = shooting.gameObject.AddComponent<cShootingBar>();
			// The outro hides BarVisual at 0.35 s of its 0.4 s, just before it ends.
			shootingBar.m_Animation = Clips.Activating(shooting.gameObject, shooting,
				Clips.Clip("ShootingBarIntro", 0.4f, false, Clips.Show(0f, "BarVisual")),
				Clips.Clip("ShootingBarOutro", 0.4f, false, Clips.Hide(0.35f, "BarVisual")));
			RectTransform barVisual = Kit.Ui("BarVisual", shooting, 540f, 520f, 900f, 80f, false);
			shootingBar.m_RedBar = (RectTransform)Kit.Image("RedBar", barVisual, 540f, 520f, 900f, 60f).transform;
			shootingBar.m_GreenBar = (RectTransform)Kit.Image("GreenBar", barVisual, 540f, 520f, 270f, 60f).transform;
			shootingBar.m_GoldBar = (RectTransform)Kit.Image("GoldBar", barVisual, 540f, 520f, 90f, 60f).transform;
			// The arrow sits 60 px above the bar's centre line.
			shootingBar.m_Arrow = (RectTransform)Kit.Image("Arrow", barVisual, 540f, 580f, 40f, 40f).transform;
			Kit.Text("TapToShoot", barVisual, 540f, 650f, "TAP TO SHOOT");
			// The token is a child of the shooting holder, not of BarVisual, so the outro's hide
			// of BarVisual does not take the token with it.
			shootingBar.m_Token = Kit.Image("Token", shooting, 540f, 520f, 60f, 60f, false).transform;
			shootingBar.m_GoldAnimation = Clips.Activating(Kit.Obj("TokenAnim", shooting), shooting,
				Clips.Clip("Gold_TokenAnim", 0.5f, false, Clips.Show(0f, "Token")));
			shootingBar.m_KeyDisplay = keys;
			m_ShootingManager.m_ShootingBar = shootingBar;
		}
		#endregion

		#region Results
		void BuildResultsPages()
		{
			// Level complete: the round-up reveals the time bonus, the key token, then tap to continue.
			Transform success = Page(cPage.ePage.RESULTS_SCREEN_SUCCESS, "LevelCompletePage");
			// The round-up component and its animations both live on the level-complete content.
			// The clips show TimeHolder and TokenHolder by name, matching the holders created
			// further down.
			cResultsRoundUpScreen roundUp = success.gameObject.AddComponent<cResultsRoundUpScreen>();
			roundUp.m_Anims = Clips.Activating(success.gameObject, success,
				Clips.Clip("Results_Show_Time", 0.3f, false, Clips.Show(0f, "TimeHolder")),
				Clips.Clip("Results_Show_Token", 0.3f, false, Clips.Show(0f, "TokenHolder")));
			Kit.Text("LevelComplete", success, 540f, 1700f, "LEVEL COMPLETE");
			// All five stats on this page read RUN_STAT values, stacked 100 to 150 px apart from y
			// = 1550 down to 1100.
			Stat("LevelScore", success, 1550f, cSaveDataComponent_Player.eStats.PLAYER_SCORE, cSaveDataComponent_Player.eStatType.RUN_STAT);
			Stat("PassPoints", success, 1400f, cSaveDataComponent_Player.eStats.PLAYER_PASSES, cSaveDataComponent_Player.eStatType.RUN_STAT);
			Stat("BasketPoints", success, 1300f, cSaveDataComponent_Player.eStats.BASKET_POINTS, cSaveDataComponent_Player.eStatType.RUN_STAT);
			Stat("LevelBonus", success, 1200f, cSaveDataComponent_Player.eStats.LEVELS_COMPLETED, cSaveDataComponent_Player.eStatType.RUN_STAT);
			Stat("TimeBonusPoints", success, 1100f, cSaveDataComponent_Player.eStats.TIME_LEFT, cSaveDataComponent_Player.eStatType.RUN_STAT);

			// Both holders are built with false, the same flag the message texts use, and the
			// round-up clips show them by name.
			RectTransform time = Kit.Ui("TimeHolder", success, 540f, 900f, 600f, 100f, false);
			cTimeBonusResult timeBonus = Text<cTimeBonusResult>("TimeBonus", time, 540f, 900f);
			timeBonus.m_Text = timeBonus.GetComponent<TextMeshProUGUI>();
			timeBonus.m_Icon = Kit.Image("TimeIcon", time, 300f, 900f, 80f, 80f);
			RectTransform token = Kit.Ui("TokenHolder", success, 540f, 780f, 600f, 100f, false);
			// Kit.Find looks up by name the object Text<T> just made, so "TokenReward" must stay
			// unique under the token holder.
			Text<cTokenRewardDisplay>("TokenReward", token, 540f, 780f).m_Text = Kit.Find(token, "TokenReward").GetComponent<TextMeshProUGUI>();
			// The tap area spans the full 1080 px width and 200 px of height around y = 400.
			RectTransform tap = Kit.Ui("TapToContinue", success, 540f, 400f, 1080f, 200f, false);
			tap.gameObject.AddComponent<cTapToContinue>();
			Kit.Text("TapToContinueText", tap, 540f, 400f, "TAP TO CONTINUE");
			// The round-up gets its three holders only after all of them exist.
			roundUp.m_TimeHolder = time.gameObject;
			roundUp.m_TokenHolder = token.gameObject;
			roundUp.m_TapToContinueHolder = tap.gameObject;
			// The game manager reaches this page's round-up through this field.
			m_GameManager.m_RoundUpScreen = roundUp;

			// Game over: the run's score and the best, and one offer (a character or no adverts).
			Transform failed = Page(cPage.ePage.RESULTS_SCREEN_FAILED, "GameOverPage");
			cResultsFailedScreen results = failed.gameObject.AddComponent<cResultsFailedScreen>();
			Kit.Text("GameOver", failed, 540f, 1700f, "GAME OVER");
			// Unlike the level-complete page, the final score reads the PREVIOUS_RUN_STAT value.
			Stat("FinalScore", failed, 1550f, cSaveDataComponent_Player.eStats.PLAYER_SCORE, cSaveDataComponent_Player.eStatType.PREVIOUS_RUN_STAT);
			Text<cDisplayHighScore>("Best", failed, 540f, 1450f).m_LeaderboardName = "Main";
			results.m_Confetti = Kit.Particles("Confetti", failed, 2f).gameObject;
			// The suggestion spans y = 700 to 1200 and the no-ads offer y = 350 to 650, so the two
			// do not overlap.
			results.m_SuggestedCharacterObject = Suggested(failed);
			results.m_NoAdsPopup = RemoveAds(failed, "NoAdsOffer", 500f, "BuyNoAdsButton");
			// Stored on the results component and used by its own code.
			results.m_ShowNoAdsPurchaseFrequency = 4;
			// Home starts the title state instead of hiding this page.
			Kit.Button("HomeButton", failed, 540f, 250f, 400f, 160f, StartState(cGameManager.eState.TITLE_SCREEN_MENU));

			// Continue by video after a failure.
			Transform more = Page(cPage.ePage.CONTINUE_SHOOTING_WITH_VIDEO, "ContinuePage");
			cContinueVideoAd continueAd = more.gameObject.AddComponent<cContinueVideoAd>();
			Text<cContinueText>("ContinueText", more, 540f, 1300f).m_Text = Kit.Find(more, "ContinueText").GetComponent<TextMeshProUGUI>();
			// Watching goes through the continue component. "No thanks" starts the
			// RESULTS_SCREEN_FAILED state, the state the game-over page belongs to.
			Kit.Button("WatchVideoButton", more, 540f, 900f, 500f, 180f, continueAd.AttemptToWatchVideo);
			Kit.Button("NoThanksButton", more, 540f, 500f, 400f, 140f, StartState(cGameManager.eState.RESULTS_SCREEN_FAILED));
		}

		/// <summary>A random locked character on a pedestal, with its name, price and buy button.</summary>
		cSuggestedPurchase Suggested(Transform parent)
		{
			RectTransform rt = Kit.Ui("SuggestedCharacter", parent, 540f, 950f, 800f, 500f);
			cSuggestedPurchase suggested = rt.gameObject.AddComponent<cSuggestedPurchase>();
			// The pedestal holds the character model, 100 px above the offer's centre.
			suggested.m_CharacterPrefabContainer = Kit.Ui("Pedestal", rt, 540f, 1050f, 300f, 300f);
			suggested.m_ItemName = Kit.Text("SuggestedName", rt, 540f, 850f);
			suggested.m_ItemCost = Kit.Text("SuggestedPrice", rt, 540f, 780f);
			// The buy button and the OWNED text share the spot (540, 700); OWNED is created with
			// false.
			suggested.m_BuyButton = Kit.Button("BuySuggestedButton", rt, 540f, 700f, 400f, 120f, suggested.PurchaseItem).gameObject;
			suggested.m_OwnedButton = Kit.Text("SuggestedOwned", rt, 540f, 700f, "OWNED", false).gameObject;
			return suggested;
		}

		/// <summary>The remove-adverts store item: name, description, price and buy button.</summary>
		static cRemoveAdsPurchase RemoveAds(Transform parent, string name, float y, string buttonName)
		{
			// Every child is placed relative to y. With y = 500 the name, description, price and
			// button sit at 600, 530, 460 and 390. With y = 800, on the adverts page, they sit at
			// 900, 830, 760 and 690.
			RectTransform rt = Kit.Ui(name, parent, 540f, y, 900f, 300f);
			cRemoveAdsPurchase item = rt.gameObject.AddComponent<cRemoveAdsPurchase>();
			item.m_SoomlaItemID = FatStore.REMOVE_ADVERTS_01_ITEM_ID;
			RectTransform inside = Kit.Ui(name + "Content", rt, 540f, y, 900f, 300f);
			// The component sits on the outer object, while removeAdsContainer is the inner one
			// holding the visible parts.
			item.removeAdsContainer = inside.gameObject;
			item.m_ItemName = Kit.Text(name + "Name", inside, 540f, y + 100f);
			item.m_ItemDescription = Kit.Text(name + "Description", inside, 540f, y + 30f);
			item.m_ItemPrice = Kit.Text(name + "Price", inside, 540f, y - 40f);
			// The holder name prefixes the text names and the button name is passed in, so the two
			// copies have differently named children.
			Kit.Button(buttonName, inside, 540f, y - 110f, 400f, 100f, item.ButtonPressed);
			return item;
		}
		#endregion

		#region Adverts, lockers, notifications
		void BuildAdsPages()
		{
			Transform ads = Page(cPage.ePage.SHOW_ADS, "AdsPage");
			cDisableAdsVideo video = ads.gameObject.AddComponent<cDisableAdsVideo>();
			Kit.Text("AdvertsTitle", ads, 540f, 1700f, "ADVERTS");
			// Same lookup-by-name pattern as the token reward: Kit.Find returns the object Text<T>
			// just created.
			Text<cDisableAdsText>("DisableAdsText", ads, 540f, 1450f).m_DisableText = Kit.Find(ads, "DisableAdsText").GetComponent<TextMeshProUGUI>();
			Kit.Button("WatchAdButton", ads, 540f, 1250f, 500f, 160f, video.AttemptToWatchVideo);
			// The returned component is not kept, since nothing else on this page needs it.
			RemoveAds(ads, "RemoveAdsOffer", 800f, "RemoveAdsButton");
			Kit.Button("CloseAdsButton", ads, 540f, 300f, 400f, 140f, HidePage(cPage.ePage.SHOW_ADS));

			Transform rate = Page(cPage.ePage.RATE_ME_SCREEN, "RateMePage");
			Kit.Text("RateMeText", rate, 540f, 1300f, "ENJOYING THE GAME? RATE IT!");
			// Each answer first reports the choice to the rate-me manager, then hides the page.
			Kit.Button("RateYesButton", rate, 540f, 900f, 400f, 160f, () => cRateMeManager.GetInstance().PlayerResponse_DoRateMe(), HidePage(cPage.ePage.RATE_ME_SCREEN));
			Kit.Button("RateNoButton", rate, 540f, 650f, 400f, 160f, () => cRateMeManager.GetInstance().PlayerResponse_DontRateMe(), HidePage(cPage.ePage.RATE_ME_SCREEN));
		}

		void BuildLockerPage()
		{
			Transform content = Page(cPage.ePage.LOCKER_SCREEN, "LockerPage");
			cLockerManager manager = content.gameObject.AddComponent<cLockerManager>();
			manager.m_TitleText = Kit.Text("LockerTitle", content, 540f, 1760f);
			manager.m_NumLockers = Kit.Text("LockersLeft", content, 540f, 1660f);
			manager.m_ShowContentsTime = 4f;
			manager.m_CloseDoorsTime = 2f;
			manager.m_BeforeShuffleTime = 1f;
			// Must be set before Clips.Lockers is called below, since that call reads
			// m_ShuffleTime.
			manager.m_ShuffleTime = 2f;

			RectTransform holder = Kit.Ui("Lockers", content, 540f, 950f, 1080f, 900f);
			manager.m_Animator = Clips.Lockers(holder.gameObject, manager.m_ShuffleTime);
			// The trigger on the lockers holder is given the manager.
			holder.gameObject.AddComponent<cShuffleEndedAnimTrigger>().m_LockerManager = manager;
			holder.gameObject.AddComponent<cTriggerSFX>().m_SFXList = new[] { cAudioManager.eSound.HOOP_CLOSING };

			// Six lockers in two rows of three. x = 200 + 340 × (i mod 3) gives 200, 540 and 880;
			// i < 3 puts the top row at y = 1150 and the rest at y = 750. For example, i = 4 lands
			// at (540, 750).
			manager.m_Lockers = new cLocker[6];
			for (int i = 0; i < 6; i++)
			{
				float x = 200f + 340f * (i % 3), y = i < 3 ? 1150f : 750f;
				RectTransform rt = Kit.Ui("Locker_" + (i + 1), holder, x, y, 280f, 360f);
				cLocker locker = rt.gameObject.AddComponent<cLocker>();
				locker.m_Door = (RectTransform)Kit.Image("Door", rt, x, y, 280f, 360f).transform;
				// The key icon starts hidden, 60 px square, centred on the door.
				locker.m_KeyIcon = (RectTransform)Kit.Image("Key", rt, x, y, 60f, 60f, false).transform;
				locker.m_OpenEffect = Kit.Particles("OpenEffect", rt, 1f, false);
				locker.m_HeadEffect = Kit.Particles("HeadEffect", rt, 1f, false);
				locker.m_LockerContentsContainer = Kit.Ui("Contents", rt, x, y, 200f, 200f);
				locker.m_BallAnim = Clips.Animation(Kit.Obj("Ball", rt), Clips.Clip("Hoop_Ball_Anim", 0.5f, false));
				locker.m_KeySpeed = 0.6f;
				manager.m_Lockers[i] = locker;
			}

			cKeyDisplay keys = Keys(content, 540f, 1500f);
			// Sized from the key display's icon count, currently three, so each start position is
			// a key icon's transform.
			manager.m_KeyStartPositions = new Transform[keys.m_KeyIcons.Length];
			for (int i = 0; i < keys.m_KeyIcons.Length; i++)
			{
				manager.m_KeyStartPositions[i] = keys.m_KeyIcons[i].transform;
			}

			// Won, lost and lost-again panels share the same place and size, and all are created
			// hidden.
			RectTransform won = Kit.Ui("LockerWon", content, 540f, 450f, 1000f, 300f, false);
			manager.m_SuccessObject = won.gameObject;
			manager.m_SuccessText = Kit.Text("LockerWonText", won, 540f, 500f);
			// From a win the player can open the share-unlock page.
			Kit.Button("ViewCharacterButton", won, 540f, 400f, 400f, 100f, ShowPage(cPage.ePage.SHARE_CHARACTER_UNLOCK));
			RectTransform lost = Kit.Ui("LockerLost", content, 540f, 450f, 1000f, 300f, false);
			manager.m_FailedObject = lost.gameObject;
			Kit.Text("LockerLostText", lost, 540f, 500f, "NO MATCH THIS TIME");
			// After a loss the manager's video method offers another key.
			Kit.Button("WatchVideoForKeyButton", lost, 540f, 400f, 500f, 100f, manager.AttemptToWatchVideo);
			RectTransform again = Kit.Ui("LockerLostAgain", content, 540f, 450f, 1000f, 300f, false);
			manager.m_FailedAgain = again.gameObject;
			Kit.Text("LockerLostAgainText", again, 540f, 500f, "UNLUCKY AGAIN");

			Kit.Button("LockerContinueButton", content, 540f, 200f, 400f, 120f, HidePage(cPage.ePage.LOCKER_SCREEN));
		}

		void BuildNotificationsPage()
		{
			// The prompt is enabled by cEnableOnGameState when the game is in the
			// ALLOW_NOTIFICATIONS_SCREEN state.
			Transform content = Page(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN, "NotificationsPage");
			RectTransform prompt = Kit.Ui("NotificationPrompt", content, 540f, 1200f, 900f, 300f);
			Kit.Text("NotificationText", prompt, 540f, 1200f, "GET TOLD WHEN YOUR FREE GIFT IS READY");
			cEnableOnGameState enable = content.gameObject.AddComponent<cEnableOnGameState>();
			enable.m_ObjectToEnable = prompt.gameObject;
			enable.m_EnableOnState = cGameManager.eState.ALLOW_NOTIFICATIONS_SCREEN;
			// Both buttons on this page start the TITLE_SCREEN_MENU state.
			Kit.Button("AllowNotificationsButton", content, 540f, 800f, 400f, 160f, StartState(cGameManager.eState.TITLE_SCREEN_MENU));
			Kit.Button("NotNowButton", content, 540f, 550f, 400f, 140f, StartState(cGameManager.eState.TITLE_SCREEN_MENU));
		}
		#endregion

		#region Characters and courts
		void BuildCharacterSelectPage()
		{
			Transform content = Page(cPage.ePage.CHARACTER_SELECT, "CharacterSelectPage");
			RectTransform view = Kit.Ui("CharacterSelect", content, 540f, 960f, 1080f, 900f);
			// The ScrollRect is set up so the view object is its own viewport and the Characters
			// container is the scrolled content.
			ScrollRect scroll = view.gameObject.AddComponent<ScrollRect>();
			cCharacterSelectScreen screen = view.gameObject.AddComponent<cCharacterSelectScreen>();
			RectTransform container = Kit.Ui("Characters", view, 540f, 960f, 1080f, 900f);
			scroll.content = container;
			scroll.viewport = view;
			// Drag and end-drag events from the view go to the select screen's OnDrag and DragEnd.
			DragEvents drag = view.gameObject.AddComponent<DragEvents>();
			drag.m_OnDrag.AddListener(screen.OnDrag);
			drag.m_OnEndDrag.AddListener(screen.DragEnd);

			screen.m_Panel = view;
			screen.m_CharacterContainer = container.gameObject;
			screen.m_CharacterCount = Kit.Text("CharacterCount", content, 540f, 1600f);
			screen.m_CharacterName = Kit.Text("CharacterName", content, 540f, 1500f);
			screen.m_LeftButton = Kit.Button("PreviousCharacterButton", content, 100f, 960f, 150f, 200f, screen.MoveToPreviousCharacter).gameObject;
			screen.m_RightButton = Kit.Button("NextCharacterButton", content, 980f, 960f, 150f, 200f, screen.MoveToNextCharacter).gameObject;
			// Buy, special buy, select and the LOCKED text all sit at (540, 300). The special buy
			// button is switched off right after it is made.
			Button buy = Kit.Button("BuyCharacterButton", content, 540f, 300f, 400f, 150f, screen.PurchaseCharacter);
			screen.m_PurchaseButton = buy.gameObject;
			// The price text is a child of the buy button.
			screen.m_CharacterPrice = Kit.Text("CharacterPrice", buy.transform, 540f, 300f);
			screen.m_SpecialPurchaseButton = Kit.Button("SpecialBuyButton", content, 540f, 300f, 400f, 150f, screen.SpecialPurchaseCharacter).gameObject;
			screen.m_SpecialPurchaseButton.SetActive(false);
			// Select runs three handlers: EquipCharacter, SelectCharacter, then hides the page.
			Button select = Kit.Button("SelectCharacterButton", content, 540f, 300f, 400f, 150f, screen.EquipCharacter, screen.SelectCharacter, HidePage(cPage.ePage.CHARACTER_SELECT));
			screen.m_SelectButton = select.gameObject;
			screen.m_CharacterOwned = Kit.Text("CharacterOwned", select.transform, 540f, 380f);
			screen.m_DevCharacter = Kit.Text("CharacterLocked", content, 540f, 300f, "LOCKED").gameObject;
			// The lock icon is not built here but found by name under m_Prefabs, so that object
			// must hold a child named "LockIcon".
			screen.m_LockIcon = Kit.Find(m_Prefabs, "LockIcon").gameObject;
			screen.m_StartSnapSpeed = 150f;
			screen.m_RotationSpeed = 90f;
			screen.m_RotationDelay = 1f;
			screen.m_SnapSpeed = 4f;
			screen.m_StepSize = 400f;
			Kit.Button("CloseCharacterSelectButton", content, 960f, 1780f, 160f, 160f, HidePage(cPage.ePage.CHARACTER_SELECT));
		}

		void BuildCourtsPage()
		{
			Transform content = Page(cPage.ePage.PITCH_SELECT, "CourtSelectPage");
			Kit.Text("CourtsTitle", content, 540f, 1760f, "COURTS");
			cPitchManager pitches = m_PitchManager;
			// The store gives each court's name and description once, when the row is built.
			cFatStoreManager store = cFatStoreManager.GetInstance();
			for (int i = 0; i < pitches.m_Pitches.Length; i++)
			{
				// The for-loop variable is shared by all iterations, so a closure capturing i
				// would see its final value. The per-iteration copy gives each button its own
				// index.
				int index = i;
				string id = pitches.m_Pitches[i].m_SoomlaID;
				// Rows are 240 px apart and 200 px tall, leaving 40 px gaps: i = 0 at y = 1500, i
				// = 1 at 1260, i = 2 at 1020.
				float y = 1500f - 240f * i;
				// The button name drops every "court_" from the id. The button equips the pitch,
				// marks it unlocked and seen by index, then updates the pitch model.
				Button court = Kit.Button("Court_" + id.Replace("court_", string.Empty), content, 540f, y, 900f, 200f,
					() => pitches.EquipPitch(id),
					() => cSaveDataComponent_Player.GetInstance().GetSaveData().SetPitchUnlockedAndSeen(index),
					pitches.UpdatePitchModel);
				// Leading '#' characters are trimmed from the name, which is joined to the
				// description with ": ".
				Kit.Text("CourtName_" + (i + 1), court.transform, 440f, y + 40f, store.GetItemName(id, false).TrimStart('#') + ": " + store.GetItemDescription(id, false));
				Balance("CourtOwned_" + (i + 1), court.transform, 440f, y - 40f, id);
			}
			Kit.Button("CloseCourtsButton", content, 960f, 1780f, 160f, 160f, HidePage(cPage.ePage.PITCH_SELECT));
		}
		#endregion

		#region Settings, credits, messages
		void BuildSettingsPages()
		{
			Transform content = Page(cPage.ePage.SETTINGS_SCREEN, "SettingsPage");
			Kit.Text("SettingsTitle", content, 540f, 1760f, "SETTINGS");

			// Declared before the button so its click lambda can refer to it. The lambda captures
			// the variable, not its null value, so it sees the component assigned on the next
			// line.
			cSoundEnabledText sound = null;
			Button soundButton = Kit.Button("SoundButton", content, 300f, 1500f, 400f, 150f, () => cAudioManager.GetInstance().ToggleAudio(), () => sound.UpdateButtonText());
			sound = Text<cSoundEnabledText>("SoundState", soundButton.transform, 300f, 1500f);
			sound.m_ButtonText = sound.GetComponent<TextMeshProUGUI>();

			RectTransform signIn = Kit.Ui("SignIn", content, 780f, 1500f, 400f, 150f);
			// The sign-in holder carries cDisableWithoutNativeSocial with the Google Play flag
			// set.
			signIn.gameObject.AddComponent<cDisableWithoutNativeSocial>().m_DisableWithoutGooglePlay = true;
			Button signInButton = Kit.Button("SignInButton", signIn, 780f, 1500f, 400f, 150f, () => cGoogleServicesManager.GetInstance().ToggleSignIn());
			cNativeServiceSigninButtonTextToggle signInText = Text<cNativeServiceSigninButtonTextToggle>("SignInText", signInButton.transform, 780f, 1500f);
			signInText.m_UseTranslation = true;
			signInText.m_RefreshDelay = 0.5f;

			RectTransform replay = Kit.Ui("ReplayKit", content, 540f, 1350f, 400f, 100f);
			// The replay holder carries cDisableOnDevice with the Android flag set.
			replay.gameObject.AddComponent<cDisableOnDevice>().m_DisableOnAndroid = true;
			cReplayKitEnabledText replayText = Text<cReplayKitEnabledText>("ReplayKitState", replay, 540f, 1350f);
			replayText.m_ButtonText = replayText.GetComponent<TextMeshProUGUI>();

			cRestorePurchases restore = content.gameObject.AddComponent<cRestorePurchases>();
			Kit.Button("RestorePurchasesButton", content, 300f, 1200f, 400f, 150f, restore.StartResorePurchases);
			Kit.Button("CreditsButton", content, 780f, 1200f, 400f, 150f, ShowPage(cPage.ePage.CREDITS_SCREEN));
			Kit.Button("QualityButton", content, 300f, 1000f, 400f, 150f, ShowPage(cPage.ePage.QUALITY_SCREEN));
			// The credits-page message button carries cDisableRemote.
			Kit.Button("FFButton", content, 780f, 1000f, 400f, 150f, ShowPage(cPage.ePage.FF_MESSAGE_SCREEN)).gameObject.AddComponent<cDisableRemote>();

			foreach (string language in new[] { "English", "Spanish" })
			{
				// English goes at x = 300 and Spanish at 780. The button is made with no handler,
				// and its listeners are added below.
				Button button = Kit.Button(language + "Button", content, language == "English" ? 300f : 780f, 800f, 400f, 150f);
				SetLanguage setter = button.gameObject.AddComponent<SetLanguage>();
				setter._Language = language;
				// Added before the text refreshes so the new language is applied first; a
				// UnityEvent runs runtime listeners in the order they were added.
				button.onClick.AddListener(setter.ApplyLanguage);
				button.onClick.AddListener(() => sound.UpdateButtonText());
				button.onClick.AddListener(() => replayText.UpdateButtonText());
			}

			RectTransform like = Kit.Ui("FacebookLike", content, 300f, 600f, 400f, 150f);
			cFBLikeButton likeButton = like.gameObject.AddComponent<cFBLikeButton>();
			// The like button's click calls back into its own holder's component.
			likeButton.m_FBLikeButton = Kit.Button("FacebookLikeButton", like, 300f, 600f, 400f, 150f, likeButton.UpdateButton).gameObject;

			// cGiveKeys, the debug menu's free key, has no place on the player's settings page.
			Kit.Button("UploadDataButton", content, 300f, 400f, 400f, 150f, content.gameObject.AddComponent<cDatabaseUpload>().TriggerDatabaseUpload);
			Kit.Button("ResetDataButton", content, 780f, 400f, 400f, 150f, content.gameObject.AddComponent<cResetData>().ResetData);
			Kit.Button("CloseSettingsButton", content, 960f, 1780f, 160f, 160f, HidePage(cPage.ePage.SETTINGS_SCREEN));

			Transform quality = Page(cPage.ePage.QUALITY_SCREEN, "QualityPage");
			Kit.Text("QualityTitle", quality, 540f, 1700f, "QUALITY");
			// Each quality button sets one of the three ANDROID levels on the master manager.
			Kit.Button("QualityLowButton", quality, 540f, 1300f, 400f, 150f, () => cMasterManager.GetInstance().SetQualityLevel(cMasterManager.eQuality.ANDROID_LOW));
			Kit.Button("QualityMediumButton", quality, 540f, 1100f, 400f, 150f, () => cMasterManager.GetInstance().SetQualityLevel(cMasterManager.eQuality.ANDROID_MEDIUM));
			Kit.Button("QualityHighButton", quality, 540f, 900f, 400f, 150f, () => cMasterManager.GetInstance().SetQualityLevel(cMasterManager.eQuality.ANDROID_HIGH));
			Kit.Button("CloseQualityButton", quality, 960f, 1780f, 160f, 160f, HidePage(cPage.ePage.QUALITY_SCREEN));

			Transform credits = Page(cPage.ePage.CREDITS_SCREEN, "CreditsPage");
			RectTransform scroll = Kit.Ui("CreditsScroll", credits, 540f, 960f, 1000f, 1600f);
			// The credits position component is given the scroll rectangle.
			credits.gameObject.AddComponent<cCreditsScreenPosition>().m_RectTransform = scroll;
			Kit.Text("CreditsText", scroll, 540f, 1300f, "THANKS FOR PLAYING!");
			Text<cGetVersionForCredits>("Version", scroll, 540f, 1150f);
			Kit.Button("CloseCreditsButton", credits, 960f, 1780f, 160f, 160f, HidePage(cPage.ePage.CREDITS_SCREEN));
		}

		void BuildMessagePages()
		{
			Transform ff = Page(cPage.ePage.FF_MESSAGE_SCREEN, "FFMessagePage");
			cFFMessageScreen message = ff.gameObject.AddComponent<cFFMessageScreen>();
			message.m_Title = Kit.Text("FFTitle", ff, 540f, 1500f);
			message.m_Body = Kit.Text("FFBody", ff, 540f, 1200f);
			RectTransform one = Kit.Ui("OneButton", ff, 540f, 600f, 600f, 200f);
			Kit.Button("FFOkButton", one, 540f, 600f, 400f, 150f, HidePage(cPage.ePage.FF_MESSAGE_SCREEN));
			// Two layouts share the same spot: the one-button layout is created visible, the
			// two-button one hidden. The message screen is given both.
			RectTransform two = Kit.Ui("TwoButtons", ff, 540f, 600f, 1000f, 200f, false);
			// Open calls the remote data manager's URL method, then hides the page.
			Kit.Button("FFOpenButton", two, 300f, 600f, 400f, 150f, () => ElneRex.RemoteData.cRemoteDataManager.GetInstance().OpenFFMessageUrl(), HidePage(cPage.ePage.FF_MESSAGE_SCREEN));
			Kit.Button("FFCloseButton", two, 780f, 600f, 400f, 150f, HidePage(cPage.ePage.FF_MESSAGE_SCREEN));
			message.m_OneButtonLayout = one.gameObject;
			message.m_TwoButtonLayout = two.gameObject;

			Transform gift = Page(cPage.ePage.FREE_GIFT_SCREEN, "FreeGiftPage");
			cFreeGiftScreen screen = gift.gameObject.AddComponent<cFreeGiftScreen>();
			Kit.Text("FreeGiftTitle", gift, 540f, 1760f, "FREE GIFT");
			RectTransform box = Kit.Ui("GiftBox", gift, 540f, 1000f, 400f, 400f);
			screen.m_Animator = Clips.GiftBox(box.gameObject);
			// The trigger on the gift box is given the screen.
			box.gameObject.AddComponent<cGiftAnimationTrigger>().m_FreeGiftScreen = screen;
			screen.m_TapToOpen = Kit.Text("TapToOpen", gift, 540f, 700f, "TAP TO OPEN").gameObject;
			screen.m_RewardText = Kit.Text("RewardText", gift, 540f, 1350f);
			screen.m_Keys = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				// The flying keys start over the box at x = 460, 540 and 620; the key display
				// above is centred at y = 1600.
				screen.m_Keys[i] = Kit.Image("FlyingKey_" + (i + 1), gift, 460f + 80f * i, 1000f, 60f, 60f).transform;
			}
			screen.m_KeyDisplay = Keys(gift, 540f, 1600f);
			screen.m_NextButton = Kit.Button("FreeGiftNextButton", gift, 540f, 300f, 400f, 150f, HidePage(cPage.ePage.FREE_GIFT_SCREEN)).gameObject;

			Transform unlocked = Page(cPage.ePage.SHARE_CHARACTER_UNLOCK, "CharacterUnlockedPage");
			Kit.Text("UnlockedTitle", unlocked, 540f, 1700f, "NEW CHARACTER!");
			RectTransform show = Kit.Ui("UnlockedCharacter", unlocked, 540f, 1100f, 800f, 600f);
			cCharacterUnlockedScreen unlockedScreen = show.gameObject.AddComponent<cCharacterUnlockedScreen>();
			unlockedScreen.m_TeamName = Kit.Text("TeamName", show, 540f, 800f);
			unlockedScreen.m_CharacterPrefabContainer = Kit.Ui("Pedestal", show, 540f, 1150f, 300f, 300f);
			Kit.Button("CloseUnlockedButton", unlocked, 540f, 300f, 400f, 150f, HidePage(cPage.ePage.SHARE_CHARACTER_UNLOCK));

			Transform privacy = Page(cPage.ePage.PRIVACY_SCREEN, "PrivacyPage");
			Kit.Text("PrivacyText", privacy, 540f, 1200f, "WE KEEP YOUR DATA ON THIS DEVICE. PLEASE ACCEPT TO PLAY.");
			// Accepting is the only button this page gets.
			Kit.Button("AcceptPrivacyButton", privacy, 540f, 700f, 400f, 160f, m_PrivacyScreen.AcceptPrivacy);
		}

		void BuildTutorialPages()
		{
			Transform move = Page(cPage.ePage.TUTORIAL_MOVE, "TutorialMovePage");
			Kit.Text("TutorialTapText", move, 540f, 1400f, "TAP ON THE SIDE OF YOUR FREE TEAMMATE");
			// The tap hint covers 600 px of height across the screen. LeftPos and RightPos sit at
			// 270 and 810, the centres of each half.
			cTutorialTapController tap = Kit.Ui("TapHint", move, 540f, 960f, 1080f, 600f).gameObject.AddComponent<cTutorialTapController>();
			tap.m_LeftPos = Kit.Ui("LeftPos", tap.transform, 270f, 960f, 10f, 10f);
			tap.m_RightPos = Kit.Ui("RightPos", tap.transform, 810f, 960f, 10f, 10f);
			// The background is 540 px wide, half the screen, and starts over the right half; the
			// finger sits 60 px below the hint's centre.
			tap.m_Background = Kit.Image("Background", tap.transform, 810f, 960f, 540f, 600f).transform;
			tap.m_Finger = Kit.Image("Finger", tap.transform, 810f, 900f, 120f, 120f).transform;
			// The tutorial manager is given the tap controller.
			m_TutorialManager.m_TapController = tap;

			cSwipeTutorialController swipe = Kit.Ui("SwipeHint", move, 540f, 600f, 1080f, 300f).gameObject.AddComponent<cSwipeTutorialController>();
			swipe.m_ArrowLeft = Kit.Image("ArrowLeft", swipe.transform, 300f, 600f, 120f, 80f);
			swipe.m_ArrowRight = Kit.Image("ArrowRight", swipe.transform, 780f, 600f, 120f, 80f);
			swipe.m_FingerImage = Kit.Image("SwipeFinger", swipe.transform, 540f, 600f, 120f, 120f);
			// Both finger clips last 1 s.
			swipe.m_FingerAnimation = Clips.Animation(swipe.m_FingerImage.gameObject, Clips.Clip("Tutorial_Swipe_Left", 1f, true), Clips.Clip("Tutorial_Swipe_Right", 1f, true));
			// Alpha rises from 0 to 1 over the first fifth, holds at 1 until 0.8, and falls back
			// to 0 at the end.
			swipe.m_FingerAlphaCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f), new Keyframe(0.8f, 1f), new Keyframe(1f, 0f));

			Kit.Text("TutorialDefenderText", Page(cPage.ePage.TUTORIAL_DEFENDER, "TutorialDefenderPage"), 540f, 1400f, "PASS BEFORE THE DEFENDER STEALS THE BALL!");
			Kit.Text("TutorialShootingText", Page(cPage.ePage.TUTORIAL_SHOOTING, "TutorialShootingPage"), 540f, 1400f, "TAP NOW TO SHOOT!");
			// Unlike the other tutorial pages, TUTORIAL_LOCKERS is not in s_SeeThroughPages, so it
			// gets a background.
			Kit.Text("TutorialLockersText", Page(cPage.ePage.TUTORIAL_LOCKERS, "TutorialLockersPage"), 540f, 1500f, "OPEN LOCKERS WITH KEYS: FIND THREE OF A TEAM TO WIN IT!");
		}
		#endregion
	}
}
