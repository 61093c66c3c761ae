/*
 * Builds the game scene in a fixed order: the UI manager and its camera, an inactive holder for
 * templates, the early managers, the world, the managers that look things up in the world and
 * templates, and then the UI. Instance fields carry objects from one step to the next, so a later
 * step reads what an earlier step stored; for example, BuildLateManagers finds the Referee under
 * m_World, which BuildWorld made. The difficulty tables are plain arrays filled by the Run and
 * Shot helpers.
 */
using ElneRex.RemoteData;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The game's scene: the UI manager first, then the managers cMasterManager has fields for (in
	/// the order their Awake and Start read each other), the field, characters and their
	/// placeholder art, and the UI canvas with one page per cPage.ePage. The parts are in
	/// MainSceneField.cs (world and art) and MainScenePages.cs (pages).
	/// </summary>
	public partial class MainScene
	{
		public const string Name = "MainScene";

		/// <summary>Set by the host: GAME_SEED, applied as the scene's scripts wake.</summary>
		public static int? Seed;

		// Made here, filled in as the parts are built.
		Transform m_Prefabs;
		cUIManager m_UI;
		Camera m_UICamera;
		cPitchManager m_PitchManager;
		cCharacterManager m_CharacterManager;
		cTimeManager m_TimeManager;
		cTutorialManager m_TutorialManager;
		cInGameUIManager m_InGameUIManager;
		cShootingManager m_ShootingManager;
		cFreeGiftManager m_FreeGiftManager;
		cPrivacyScreen m_PrivacyScreen;
		cRunManager m_RunManager;
		cGameManager m_GameManager;

		/// <summary>
		/// Each call makes a new instance, so no field carries over between builds. Seed is written
		/// to the engine's random seed only when it has a value; a null Seed leaves the random
		/// state as it was.
		/// </summary>
		public static void Build()
		{
			new MainScene().BuildScene();
			if (Seed.HasValue)
			{
				UnityEngine.Random.seed = Seed.Value;
			}
		}

		void BuildScene()
		{
			m_UI = Kit.Obj<cUIManager>("UIManager");
			m_UICamera = Kit.Obj<Camera>("UICamera");
			// Centres the UI camera on the default screen, pulls it back on z, and sets its
			// orthographic size to half the default height, so the view is exactly one default
			// height tall (a height of H gives a size of H/2).
			m_UICamera.transform.position = new Vector3(Screen.DefaultWidth / 2f, Screen.DefaultHeight / 2f, -100f);
			m_UICamera.orthographicSize = Screen.DefaultHeight / 2f;
			m_UI.m_UICamera = m_UICamera;

			// Prefabs are kept under an inactive holder: they never run, Instantiate brings copies to life.
			m_Prefabs = Kit.Obj("Prefabs", null, false).transform;
			// Must run before the managers: Characters and BuildLateManagers look up models and
			// templates by name under m_Prefabs.
			BuildPrefabs();

			// BuildWorld must come before BuildLateManagers, which needs the Referee under
			// m_World. BuildWorld also creates m_ShootingManager, which the later parts use.
			BuildManagers();
			BuildWorld();
			BuildLateManagers();
			BuildUI();
		}

		void BuildManagers()
		{
			cColoursManager colours = Kit.Obj<cColoursManager>("ColoursManager");
			// The enemy kit is fixed here; each player kit is derived from its index in
			// Characters.
			colours.m_EnemyTeamColours = new cTeamColours { JerseyMain = new Color(0.1f, 0.1f, 0.12f), JerseyAlt = new Color(0.85f, 0.1f, 0.1f), Shorts = new Color(0.1f, 0.1f, 0.12f), Shoe = Color.white, Number = Color.white };
			colours.m_SkinColours = new[] { new Color(1f, 0.86f, 0.73f), new Color(0.94f, 0.76f, 0.6f), new Color(0.78f, 0.57f, 0.4f), new Color(0.55f, 0.38f, 0.26f), new Color(0.36f, 0.24f, 0.16f) };
			colours.m_HairColours = new[] { new Color(0.08f, 0.06f, 0.05f), new Color(0.35f, 0.2f, 0.1f), new Color(0.85f, 0.7f, 0.35f), new Color(0.6f, 0.25f, 0.1f), new Color(0.5f, 0.5f, 0.5f) };

			m_CharacterManager = Kit.Obj<cCharacterManager>("CharacterManager");
			// Characters reads the models under m_Prefabs, so BuildPrefabs has to have run first.
			m_CharacterManager.m_Characters = Characters();
			m_CharacterManager.m_EnemyCharacterIndex = 1;

			BuildPitchManager();

			cDifficultyManager difficulty = Kit.Obj<cDifficultyManager>("DifficultyManager");
			// Six rows whose arguments are passes, level time bonus, runners, and the runner
			// time-limit range. For example, the fourth row asks for 8 passes with a time bonus of
			// 8.5, 2 runners and limits between 2.2 and 3.0.
			difficulty.m_RunDifficulties = new[]
			{
				Run(5, 10f, 0, 2.5f, 3.5f),
				Run(6, 9f, 1, 2.5f, 3.5f),
				Run(7, 9f, 1, 2.2f, 3.2f),
				Run(8, 8.5f, 2, 2.2f, 3.0f),
				Run(9, 8f, 2, 2.0f, 2.8f),
				Run(10, 8f, 3, 1.8f, 2.6f),
			};
			// Six rows of gold percentage, green percentage and arrow speed. The windows shrink
			// and the arrow speeds up from row to row, from 12/40 at 1.0 to 6/25 at 2.0. Game.Show
			// reports the gold and green values beside the arrow.
			difficulty.m_ShootingDifficulties = new[]
			{
				Shot(12, 40, 1.0f),
				Shot(10, 35, 1.2f),
				Shot(9, 32, 1.4f),
				Shot(8, 30, 1.6f),
				Shot(7, 28, 1.8f),
				Shot(6, 25, 2.0f),
			};

			Kit.Obj<cInputManager>("InputManager");
			BuildParticles();
			BuildNumbers();

			Kit.Obj<cScoreManager>("ScoreManager");
			m_TimeManager = Kit.Obj<cTimeManager>("TimeManager");
			cPathManager path = Kit.Obj<cPathManager>("PathManager");
			path.m_PlayerWidth = 2f;
			path.m_PlayerLength = 10f;

			GameObject freeGift = Kit.Obj("FreeGiftManager");
			m_FreeGiftManager = freeGift.AddComponent<cFreeGiftManager>();
			// Four gifts, each with an item count and a cooldown in seconds: 600 is 10 minutes,
			// 1800 is 30 minutes, 3600 is an hour and 7200 is two hours.
			m_FreeGiftManager.m_Gifts = new[]
			{
				new cFreeGiftManager.cFreeGift { m_NumItems = 1, m_CoolDownSeconds = 600 },
				new cFreeGiftManager.cFreeGift { m_NumItems = 2, m_CoolDownSeconds = 1800 },
				new cFreeGiftManager.cFreeGift { m_NumItems = 2, m_CoolDownSeconds = 3600 },
				new cFreeGiftManager.cFreeGift { m_NumItems = 3, m_CoolDownSeconds = 7200 },
			};
			// The rules and reminders are components on the gift object itself; the rules are also
			// handed to the gift manager through m_NotificationRules.
			cLocalNotificationRules_BF rules = freeGift.AddComponent<cLocalNotificationRules_BF>();
			rules.m_GiftsBetweenRequests = new[] { 2, 5 };
			m_FreeGiftManager.m_NotificationRules = rules;
			cLocalNotificationFreeGift reminders = freeGift.AddComponent<cLocalNotificationFreeGift>();
			reminders.m_NotificationOptions = new[] { "Your free gift is waiting!", "Free keys are ready to collect!", "Come back for your free gift!" };
			// 180 * 60 is 10800 seconds, three hours.
			reminders.m_SecondRequestTime = 180 * 60;
		}

		/// <summary>Managers whose Awake or Start reads the ones above and the world: obstacles, tutorial, flow.</summary>
		void BuildLateManagers()
		{
			// The obstacle templates come from the inactive prefab holder, so they are found by
			// name beneath it rather than among live objects.
			cObstaclesManager obstacles = Kit.Obj<cObstaclesManager>("ObstaclesManager");
			obstacles.m_StandardTemplate = Kit.Find(m_Prefabs, "StandardTemplate").gameObject;
			obstacles.m_AnimationTemplate = Kit.Find(m_Prefabs, "AnimationTemplate").gameObject;

			m_TutorialManager = Kit.Obj<cTutorialManager>("TutorialManager");
			m_PrivacyScreen = Kit.Obj<cPrivacyScreen>("PrivacyScreen");
			Kit.Obj<cGameAnalyticsHelper>("GameAnalyticsHelper");

			m_RunManager = Kit.Obj<cRunManager>("RunManager");
			m_RunManager.m_Referee = Kit.Find(m_World, "Referee").GetComponent<cReferee>();
			m_GameManager = Kit.Obj<cGameManager>("GameManager");
			// Kick-off delay in seconds, the keys needed for the locker game, and the leaderboard
			// name.
			m_GameManager.m_KickOffTime = 1.0f;
			m_GameManager.m_KeysForLockerGame = 3;
			m_GameManager.m_LeaderboardName = "Main";
		}

		static cRunDifficulty Run(int passes, float time, int runners, float minTime, float maxTime)
		{
			return new cRunDifficulty { m_NumberOfPasses = passes, m_LevelTimeBonus = time, m_NumberOfRunners = runners, m_RunnerMinTimeLimit = minTime, m_RunnerMaxTimeLimit = maxTime };
		}

		static cShootingDifficulty Shot(int gold, int green, float speed)
		{
			return new cShootingDifficulty { m_GoldPercentage = gold, m_GreenPercentage = green, m_ArrowSpeed = speed };
		}
	}
}
