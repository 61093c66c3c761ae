using UnityEngine;

/// <summary>
/// One level: the kick-off, the passes along the path, the shot, and the end-of-run transition
/// that hands the result to the game manager.
/// </summary>
public class cRunManager : MonoBehaviour
{
	public enum eState
	{
		INACTIVE,
		RUNNING,
		SHOOTING,
		COMPLETED_LEVEL,
		GAME_OVER_DELAY
	}

	public enum eFailState
	{
		FAIL_PASS,
		FAIL_SHOOTING,
		FAIL_TIME
	}

	#region inspector_variables
	public cReferee				m_Referee;
	public float				m_CameraLerpTime = 0.3f;
	/// <summary>
	/// Seconds between a failed run and the end-of-run transition, so the loss can be seen.
	/// </summary>
	public float				m_GameOverDelay = 1.5f;
	public float				m_StealShakeIntensity = 0.3f;
	public float				m_StealShakeDecay = 0.02f;
	#endregion

	private eState				m_State = eState.INACTIVE;
	private eFailState			m_FailedState = eFailState.FAIL_PASS;
	private float				m_fTimer;
	private bool				m_bAwaitingTransition;
	private bool				m_bTransitionReady;

	#region mono_behaviour
	void Awake()
	{
		cMasterManager.GetInstance().m_RunManager = this;
	}

	void Update()
	{
		cMasterManager mm = cMasterManager.GetInstance();

		// Handled here rather than in the animator's callback, which may come while the page is
		// still being shown.
		if (m_bTransitionReady)
		{
			m_bTransitionReady = m_bAwaitingTransition = false;
			mm.m_UIMAnager.HidePage(cPage.ePage.END_RUN_TRANSITION);
			mm.m_GameManager.RunFinished(m_State == eState.COMPLETED_LEVEL);
		}

		switch (m_State)
		{
			case eState.RUNNING:
			{
				UpdateRunning();
				break;
			}
			case eState.SHOOTING:
			{
				if (mm.m_InputManager.IsPressed())
				{
					mm.m_ShootingManager.ScreenTapped();
				}
				break;
			}
			case eState.GAME_OVER_DELAY:
			{
				if (m_fTimer > 0.0f)
				{
					m_fTimer -= Time.deltaTime;
					if (m_fTimer <= 0.0f)
					{
						BeginTransition();
					}
				}
				break;
			}
		}
	}
	#endregion

	#region state
	public eState GetState()
	{
		return m_State;
	}

	/// <summary>
	/// The shooting manager ends the level here: COMPLETED_LEVEL keeps the time left for the next
	/// level and starts the transition at once, GAME_OVER_DELAY starts it after the delay.
	/// </summary>
	public void SetState(eState state)
	{
		m_State = state;

		switch (state)
		{
			case eState.COMPLETED_LEVEL:
			{
				cMasterManager.GetInstance().m_TimeManager.CalculateTimeToCarryOver();
				BeginTransition();
				break;
			}
			case eState.GAME_OVER_DELAY:
			{
				m_fTimer = m_GameOverDelay;
				break;
			}
		}
	}

	public eFailState GetFailedState()
	{
		return m_FailedState;
	}

	public void SetFailedState(eFailState state)
	{
		m_FailedState = state;
	}
	#endregion

	#region level
	/// <summary>
	/// Lays out the start of a level as the title shows it: field, first player with the ball,
	/// cameras at the menu position.
	/// </summary>
	public void PrepareRun()
	{
		cMasterManager mm = cMasterManager.GetInstance();

		m_State = eState.INACTIVE;
		m_bAwaitingTransition = m_bTransitionReady = false;

		mm.m_CameraManager.ActivateShootingCamera(false);
		mm.m_CameraManager.SetCameraToMenuPos();
		mm.m_CameraManager.SetSize(cCameraManager.eCameraSize.NORMAL);

		mm.m_FieldManager.StartShootingSection(false);
		mm.m_FieldManager.PrepareFieldForKickOut();

		mm.m_BallManager.TurnOn(true);
		mm.m_BallManager.StopAllEffects();
		mm.m_BallManager.ActivateGravity(false);

		mm.m_ObstaclesManager.PrepareForPreRun();
		mm.m_MultiplierManager.HideMultiplier();
		m_Referee.ResetAnimation();
	}

	/// <summary>
	/// A new path for the level being played, its time, the first round and the camera moving in.
	/// </summary>
	public void KickOff()
	{
		cMasterManager mm = cMasterManager.GetInstance();

		PrepareRun();
		mm.m_PathManager.GenerateNewPath();

		mm.m_TimeManager.SetUpForLevel(mm.m_ShootingManager.m_LastTimeBonus);
		mm.m_TimeManager.ShowTimer();

		mm.m_ObstaclesManager.StartPreRun();
		mm.m_ShootingManager.PreRun();
		mm.m_CameraManager.LerpToRunningPos(Vector3.zero, m_CameraLerpTime);
		m_Referee.PlayAnimation();
	}

	public void StartRunning()
	{
		cMasterManager mm = cMasterManager.GetInstance();

		mm.m_InputManager.ResetInput();
		mm.m_FieldManager.PrepareFieldForRun();
		mm.m_TimeManager.EnableTimer(true);
		mm.m_InGameUIManager.EnableRunning();

		// A running tutorial hidden by a failed run prompts again.
		mm.m_TutorialManager.StartTutorial(cTutorialManager.eTutorialIndex.RUNNING);
		if (mm.m_TutorialManager.GetRunningTutorialState() == cTutorialManager.eRunningState.HIDDEN)
		{
			mm.m_TutorialManager.SetRunningState(cTutorialManager.eRunningState.NEXTROUND);
		}

		m_State = eState.RUNNING;
	}

	/// <summary>
	/// After the clock ran out: the continue time is added and the defenders start their runs
	/// again.
	/// </summary>
	public void ContinueWithMoreTime()
	{
		cMasterManager mm = cMasterManager.GetInstance();

		mm.m_TimeManager.AddTime(cTimeManager.eTimeType.TIME_CONTINUE);
		mm.m_TimeManager.ShowTimer();
		mm.m_ObstaclesManager.ResetRunners();
		mm.m_CameraManager.SetSize(cCameraManager.eCameraSize.NORMAL, m_CameraLerpTime);
		StartRunning();
	}

	/// <summary>
	/// After a missed shot, continuing counts the level as completed, as a scored shot would.
	/// </summary>
	public void CompleteLevelAfterMissedShot()
	{
		cMasterManager mm = cMasterManager.GetInstance();

		mm.m_ScoreManager.AddPoints(cScoreManager.eScoreType.END_OF_LEVEL);
		mm.m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.LEVELS_COMPLETED, 1);
		mm.m_ScoreManager.AddPoints(cScoreManager.eScoreType.TIME_BONUS);
		mm.m_TimeManager.CalculateTimeToCarryOver();
		m_State = eState.COMPLETED_LEVEL;
	}
	#endregion

	#region running
	void UpdateRunning()
	{
		cMasterManager mm = cMasterManager.GetInstance();

		if (mm.m_TimeManager.IsTimerFinished())
		{
			FailRun(eFailState.FAIL_TIME);
			return;
		}

		bool bRight;
		if (!mm.m_InputManager.GetPass(out bRight))
		{
			return;
		}

		cTutorialManager tutorial = mm.m_TutorialManager;
		bool bCorrect = (bRight ? cPathManager.ePathDirection.RIGHT : cPathManager.ePathDirection.LEFT) == mm.m_PathManager.GetStepDirection();

		// The defender tutorial waits for the pass it asks for; the running tutorial only takes
		// the pass its finger points at.
		if (tutorial.IsTutorialActive(cTutorialManager.eTutorialIndex.DEFENDER))
		{
			if (tutorial.GetDefenderTutorialState() != cTutorialManager.eDefenderState.SHOWN)
			{
				return;
			}
			tutorial.SetDefenderState(cTutorialManager.eDefenderState.DONE);
		}
		else if (tutorial.IsTutorialActive(cTutorialManager.eTutorialIndex.RUNNING) &&
			(tutorial.GetRunningTutorialState() != cTutorialManager.eRunningState.SHOWN || !bCorrect))
		{
			return;
		}

		// Players react and the camera moves before the step advances, as both read the step
		// being passed.
		mm.m_ObstaclesManager.MakePlayersReact(bCorrect);
		mm.m_CameraManager.LerpToRunningPos(mm.m_ObstaclesManager.GetNextPlayerPosition(bCorrect), m_CameraLerpTime);

		if (!bCorrect)
		{
			FailRun(eFailState.FAIL_PASS);
			return;
		}

		mm.m_ScoreManager.AddPoints(cScoreManager.eScoreType.PASS);
		mm.m_TimeManager.AddTime(cTimeManager.eTimeType.TIME_PASS);
		mm.m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.PLAYER_PASSES, 1);

		if (mm.m_PathManager.GetCurrentStep() >= mm.m_PathManager.GetNumberOfSteps() - 1)
		{
			StartShooting();
			return;
		}

		mm.m_PathManager.IncreaseStep();
		tutorial.SetRunningState(cTutorialManager.eRunningState.NEXTROUND);
		mm.m_ObstaclesManager.NextRound();
	}

	void StartShooting()
	{
		cMasterManager mm = cMasterManager.GetInstance();

		m_State = eState.SHOOTING;
		mm.m_TimeManager.EnableTimer(false);
		mm.m_TimeManager.HideTimer();
		mm.m_TutorialManager.SetRunningState(cTutorialManager.eRunningState.HIDDEN);
		// The shooting camera has to be on before the intro plays its camera animation.
		mm.m_CameraManager.ActivateShootingCamera(true);
		mm.m_ShootingManager.SetShootingState(cShootingManager.eShootingState.INTRO);
	}

	/// <summary>
	/// A defender running in took the ball.
	/// </summary>
	public void RunningDefenderWon(Vector3 position)
	{
		if (m_State != eState.RUNNING)
		{
			return;
		}

		cMasterManager mm = cMasterManager.GetInstance();
		mm.m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.TURNOVERS, 1);
		mm.m_CameraManager.ShakeCamera(m_StealShakeDecay, m_StealShakeIntensity);
		FailRun(eFailState.FAIL_PASS);
	}

	void FailRun(eFailState failState)
	{
		cMasterManager mm = cMasterManager.GetInstance();

		m_FailedState = failState;
		SetState(eState.GAME_OVER_DELAY);

		mm.m_TimeManager.EnableTimer(false);
		mm.m_FieldManager.SetTargetSpeed(0.0f, 0.5f);
		mm.m_CameraManager.SetSize(cCameraManager.eCameraSize.FAILED_RUN, 1.0f);
		mm.m_TutorialManager.SetRunningState(cTutorialManager.eRunningState.HIDDEN);
	}
	#endregion

	#region transition
	void BeginTransition()
	{
		m_bAwaitingTransition = true;
		cMasterManager.GetInstance().m_TimeManager.HideTimer();
		cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.END_RUN_TRANSITION);
	}

	/// <summary>
	/// The transition page covers the screen: next frame the game manager switches pages behind it.
	/// </summary>
	public void TransitionCanBegin()
	{
		m_bTransitionReady = m_bAwaitingTransition;
	}
	#endregion
}
