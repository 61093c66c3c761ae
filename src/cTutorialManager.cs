/*
 * Runs at most one tutorial at a time, per level, skipping any already recorded as completed in
 * the player save. Each tutorial is a small state machine advanced by its Set*State method. Update
 * ticks delay timers toward SHOWN, and other callers move a tutorial to its next state. Showing a
 * prompt pauses characters, the field, particles or the game timer, depending on the tutorial, and
 * completing it undoes that and writes the completion to the save.
 */
using UnityEngine;

public class cTutorialManager : MonoBehaviour
{
	public enum eTutorialIndex
	{
		NONE = 0,
		RUNNING,
		SHOOTING,
		DEFENDER,
		LOCKERS
	}
	eTutorialIndex m_CurrentTutorial = eTutorialIndex.NONE;

	public enum eRunningState
	{
		HIDDEN = 0,
		NEXTROUND,
		SHOWING,
		SHOWN
	}
	eRunningState m_RunningState = eRunningState.HIDDEN;

	cUIManager m_UIManager = null;
	int m_iCounter = 0;
	float m_fTimer = 0;
	public cTutorialTapController m_TapController = null;

	public enum eDefenderState
	{
		WAITING_TO_ARRIVE = 0,
		SHOWING,
		SHOWN,
		DONE
	}
	eDefenderState m_DefenderState = eDefenderState.DONE;

	public enum eShootingState
	{
		WAITING_FOR_BAR = 0,
		SHOWING,
		SHOWN,
		DONE
	}
	eShootingState m_ShootingState = eShootingState.DONE;

	// Use this for initialization
	void Awake()
	{
		cMasterManager.GetInstance().m_TutorialManager = this;
		m_UIManager = cMasterManager.GetInstance().m_UIMAnager;
	}

	public void StartTutorial(eTutorialIndex index) // MUST be called when a level starts, depending on the level
	{
		if (cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetHasCompletedTutorial((int) index))
		{
			// Has already completed this tutorial, don't do it again
			return;
		}
		// A second start while one is running is dropped, not queued.
		if (m_CurrentTutorial != eTutorialIndex.NONE)
		{
			// Already on another tutorial!
			return;
		}

		m_CurrentTutorial = index;

		switch (m_CurrentTutorial)
		{
			case eTutorialIndex.RUNNING:
			{
				m_iCounter = 0;
				SetRunningState(eRunningState.NEXTROUND);
				break;
			}
			case eTutorialIndex.SHOOTING:
			{
				SetShootingState(eShootingState.WAITING_FOR_BAR);
				break;
			}
			case eTutorialIndex.DEFENDER:
			{
				SetDefenderState(eDefenderState.WAITING_TO_ARRIVE);
				break;
			}
			case eTutorialIndex.LOCKERS:
			{
				// Update has no case for LOCKERS, so it stays current until CompleteTutorial is
				// called.
				cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.TUTORIAL_LOCKERS);
				break;
			}
		}
	}

	/// <summary>
	/// Writes the current index as the completed save slot. If called while NONE is current, slot 0
	/// is marked.
	/// </summary>
	public void CompleteTutorial()
	{
		if (!cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetHasCompletedTutorial((int) m_CurrentTutorial))
		{
			cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetHasCompletedTutorial((int) m_CurrentTutorial, true);
		}
		m_CurrentTutorial = eTutorialIndex.NONE;
	}

	// Update is called once per frame
	void Update ()
	{
		if (m_CurrentTutorial == eTutorialIndex.NONE)
		{
			return;
		}

		switch (m_CurrentTutorial)
		{
			case eTutorialIndex.RUNNING:
			{
				UpdateRunningTutorial();
				break;
			}
			case eTutorialIndex.SHOOTING:
			{
				UpdateShootingTutorial();
				break;
			}
			case eTutorialIndex.DEFENDER:
			{
				UpdateDefenderTutorial();
				break;
			}
		}
	}

	// Check whether any tutorial is currently active
	public bool IsTutorialActive()
	{
		return (m_CurrentTutorial != eTutorialIndex.NONE);
	}

	public bool IsTutorialActive(eTutorialIndex index)
	{
		return (m_CurrentTutorial == index);
	}

	#region RUNNING MECHANIC TUT
	public void SetRunningState(eRunningState state)
	{
		// Calls made while another tutorial is current are ignored, so callers can call this
		// unconditionally.
		if (!IsTutorialActive(eTutorialIndex.RUNNING))
		{
			return;
		}

		m_RunningState = state;

		switch (m_RunningState)
		{
			case eRunningState.HIDDEN:
			{
				m_UIManager.HidePage(cPage.ePage.TUTORIAL_MOVE);
				break;
			}
			case eRunningState.NEXTROUND:
			{
				// The game timer runs between prompts and is stopped while a prompt shows.
				cMasterManager.GetInstance().m_TimeManager.EnableTimer(true);

				// StartTutorial resets the counter to 0, so the first NEXTROUND makes it 1. The
				// fifth NEXTROUND hides the page and completes the tutorial, so four prompts are
				// shown.
				m_iCounter++;
				if (m_iCounter >= 5)
				{
					SetRunningState(eRunningState.HIDDEN);
					CompleteTutorial();
				}

				// Still set after completion, but it is never read then because Update returns
				// while NONE is current.
				m_fTimer = 0.35f;
				break;
			}
			case eRunningState.SHOWING:
			{
				m_UIManager.ShowPage(cPage.ePage.TUTORIAL_MOVE);
				cMasterManager.GetInstance().m_TimeManager.EnableTimer(false);
				break;
			}
			case eRunningState.SHOWN:
			{
				break;
			}
		}
	}

	void UpdateRunningTutorial()
	{
		switch (m_RunningState)
		{
			case eRunningState.HIDDEN:
			{
				break;
			}
			case eRunningState.NEXTROUND:
			{
				// After the 0.35 s delay set in NEXTROUND, the prompt page is shown.
				if (m_fTimer >= 0)
				{
					m_fTimer -= Time.deltaTime;
					if (m_fTimer <= 0)
					{
						SetRunningState(eRunningState.SHOWING);
					}
				}
				break;
			}
			case eRunningState.SHOWING:
			{
				// Calculate which direction we need to be tapping.
				m_TapController.WorkOutDirection();

				// SHOWING lasts a single frame. Nothing here leaves SHOWN, so another caller must
				// set NEXTROUND for the next round.
				SetRunningState(eRunningState.SHOWN);
				break;
			}
			case eRunningState.SHOWN:
			{
				break;
			}
		}
	}

	public eRunningState GetRunningTutorialState()
	{
		return m_RunningState;
	}
	#endregion

	#region DEFENDER TUT
	public void SetDefenderState(eDefenderState state)
	{
		if (!IsTutorialActive(eTutorialIndex.DEFENDER))
		{
			return;
		}
		m_DefenderState = state;

		switch (m_DefenderState)
		{
			case eDefenderState.WAITING_TO_ARRIVE:
			{
				// Update does nothing in this state, so the timer stays off until a caller sets
				// SHOWING.
				cMasterManager.GetInstance().m_TimeManager.EnableTimer(false);
				break;
			}
			case eDefenderState.SHOWING:
			{
				m_UIManager.ShowPage(cPage.ePage.TUTORIAL_DEFENDER);
				cMasterManager.GetInstance().m_ObstaclesManager.PauseAllCharacters(true);
				cMasterManager.GetInstance().m_FieldManager.Pause(true);
				cMasterManager.GetInstance().m_ParticlesManager.PauseParticles(true);
				// SHOWN is reached after 0.5 s, counted down in UpdateDefenderTutorial.
				m_fTimer = 0.5f;
				break;
			}
			case eDefenderState.SHOWN:
			{
				break;
			}
			case eDefenderState.DONE:
			{
				// Clearing the current tutorial first does not stop the rest of this case, because
				// the unpause calls below do not check IsTutorialActive.
				CompleteTutorial();

				cMasterManager.GetInstance().m_ObstaclesManager.PauseAllCharacters(false);
				cMasterManager.GetInstance().m_FieldManager.Pause(false);
				cMasterManager.GetInstance().m_ParticlesManager.PauseParticles(false);
				m_UIManager.HidePage(cPage.ePage.TUTORIAL_DEFENDER);
				cMasterManager.GetInstance().m_TimeManager.EnableTimer(true);
				cMasterManager.GetInstance().m_AbovePlayerNumberManager.HideTutorialArrow();
				break;
			}
		}
	}

	void UpdateDefenderTutorial()
	{
		if (m_DefenderState == eDefenderState.SHOWING)
		{
			if (m_fTimer > 0)
			{
				m_fTimer -= Time.deltaTime;
			}
			// The timer may already be at or below zero when SHOWING is set, in which case SHOWN
			// follows on the next frame.
			if (m_fTimer <= 0)
			{
				SetDefenderState(eDefenderState.SHOWN);
			}
		}
	}

	public eDefenderState GetDefenderTutorialState()
	{
		return m_DefenderState;
	}
	#endregion

	#region SHOOTING TUT
	public void SetShootingState(eShootingState state)
	{
		if (!IsTutorialActive(eTutorialIndex.SHOOTING))
		{
			return;
		}
		m_ShootingState = state;

		switch (m_ShootingState)
		{
			case eShootingState.WAITING_FOR_BAR:
			{
				// Nothing happens until another caller sets SHOWING.
				break;
			}
			case eShootingState.SHOWING:
			{
				cMasterManager.GetInstance().m_ObstaclesManager.PauseAllCharacters(true);
				cMasterManager.GetInstance().m_FieldManager.Pause(true);
				m_UIManager.ShowPage(cPage.ePage.TUTORIAL_SHOOTING);
				// A 0.25 s delay, counted down in UpdateShootingTutorial, before SHOWN.
				m_fTimer = 0.25f;
				break;
			}
			case eShootingState.SHOWN:
			{
				break;
			}
			case eShootingState.DONE:
			{
				// Unlike the defender case, particles and the game timer are neither paused nor
				// resumed for this tutorial.
				CompleteTutorial();
				m_UIManager.HidePage(cPage.ePage.TUTORIAL_SHOOTING);

				cMasterManager.GetInstance().m_ObstaclesManager.PauseAllCharacters(false);
				cMasterManager.GetInstance().m_FieldManager.Pause(false);
				break;
			}
		}
	}

	void UpdateShootingTutorial()
	{
		if (m_ShootingState == eShootingState.SHOWING)
		{
			if (m_fTimer > 0)
			{
				m_fTimer -= Time.deltaTime;
			}
			if (m_fTimer <= 0)
			{
				SetShootingState(eShootingState.SHOWN);
			}
		}
	}

	public eShootingState GetShootingState()
	{
		return m_ShootingState;
	}
	#endregion
}
