/*
 * Runs the end-of-level basketball shot as a per-frame state machine. SetShootingState does the
 * one-time entry work for a state and then records it, and Update calls UpdateShoootingState each
 * frame to count down m_fAnimDelayTimer or poll animation state before moving on. The flow goes
 * INTRO, then WAITING_FOR_INPUT until ScreenTapped maps the shooting bar (or a debug override) to
 * a golden, green or failed shot, then RESULTS, which after a delay hands control to the run
 * manager and settles in NONE. SpawnPeople fills the teammate and defender lists in step, so one
 * index pairs a teammate with its defender. Hoop and backboard colliders are switched per shot and
 * can be switched back on after a delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class cShootingManager : MonoBehaviour
{
	#region debug_variables
	/// <summary>
	/// Debug override for the green-shot scoring animation: NONE lets UpdateShoootingState pick at
	/// random, and the others force a plain shot, the main fancy animation or the alternate one.
	/// </summary>
	public enum eForceAnim
	{
		FORCE_SHOOT,
		FORCE_ANIM,
		FORCE_ALT_ANIM,
		NONE
	}
	public eForceAnim m_ForceAnim = eForceAnim.NONE;

	/// <summary>
	/// Debug override for the tap result; any value but RESULT_NONE skips the shooting bar entirely
	/// in ScreenTapped.
	/// </summary>
	public enum eForceResult
	{
		RESULT_GOLD,
		RESULT_GREEN,
		RESULT_FAIL,
		RESULT_NONE
	}
	public eForceResult m_ForceResult = eForceResult.RESULT_NONE;

	public enum eForce3PointerAnim
	{
		ANIM_1,
		ANIM_2,
		ANIM_3,
		ANIM_4,
		ANIM_5,
		NONE,
	}
	public eForce3PointerAnim m_Force3PointerAnim = eForce3PointerAnim.NONE;

	/// <summary>
	/// Any value other than NONE is cast to int and used directly as the index into both position
	/// lists, so A_LEFT is index 0 and E is index 5.
	/// </summary>
	public enum eForceSpawnPos
	{
		NONE = -1,
		A_LEFT,
		A_RIGHT,
		B,
		C,
		D,
		E
	}
	public eForceSpawnPos m_ForceSpawnPos = eForceSpawnPos.NONE;
	#endregion

	#region inspector_variables
	public cShootingPlayerPosition m_PlayerShootingPositions;
	public GameObject m_TeamPositions;
	public GameObject m_EnemyPositions;
	public Transform m_HoopPosition;

	public cShootingBar m_ShootingBar;
	public Animation m_HoopAnimation;
	public cMissedShotPositions m_MissedShotPositions;
	public SphereCollider m_HoopCollision;
	public BoxCollider m_BackboardCollision;
	#endregion

	#region variables
	[HideInInspector]
	public int m_LastTokenReward;
	/// <summary>
	/// Each shot state writes the bonus it earned here; RESULTS reads it to pick who celebrates:
	/// teammates on gold, defenders on none, nobody on green.
	/// </summary>
	[HideInInspector]
	public cTimeManager.eTimeType m_LastTimeBonus = cTimeManager.eTimeType.TIME_NONE;

	private cShootingManager.eShootingDirection m_Direction;
	public enum eShootingDirection
	{
		LEFT = 0,
		RIGHT = 1,
	}

	public enum eShootingState
	{
		INTRO,
		WAITING_FOR_INPUT,
		GOLDEN_SHOT,
		GREEN_SHOT,
		FAIL_SHOT,
		RESULTS,
		NONE
	}
	/// <summary>
	/// Assigned only at the end of SetShootingState, after the entry work for the new state has
	/// run.
	/// </summary>
	private cShootingManager.eShootingState m_ShootingState = eShootingState.NONE;
	/// <summary>
	/// Hoop clip that PlayHoopAnim should play; null means the hoop plays nothing.
	/// </summary>
	private string m_HoopAnim;
	/// <summary>
	/// One countdown shared by INTRO, GREEN_SHOT and RESULTS; each state's entry in
	/// SetShootingState sets it and UpdateShoootingState runs it down.
	/// </summary>
	private float m_fAnimDelayTimer = 0.0f;

	private bool m_bSuccess = true;

	/// <summary>
	/// Indexes both m_PlayerObstacles and m_EnemyObstacles: the teammate who receives the pass on a
	/// green shot, and that teammate's defender.
	/// </summary>
	private int m_iChosenPlayerIndex = 0;
	private cObstacle m_Player;

	private List<cObstacle> m_PlayerObstacles = new List<cObstacle>();
	private List<cObstacle> m_EnemyObstacles = new List<cObstacle>();

	private List<cShootingPosition> m_TeamShootingPositions = new List<cShootingPosition>();
	private List<cShootingPosition> m_EnemyShootingPositions = new List<cShootingPosition>();

	/// <summary>
	/// Bags of indices into m_TeamShootingPositions, sorted in Awake by the side each position is
	/// available from; SpawnPeople draws from the bag that matches m_Direction.
	/// </summary>
	private cShuffleBag<int> m_LeftAvailablePos = new cShuffleBag<int>();
	private cShuffleBag<int> m_RightAvailablePos = new cShuffleBag<int>();

	/// <summary>
	/// Count of teammate/defender pairs SpawnPeople creates, and the exclusive upper bound for the
	/// random pass target.
	/// </summary>
	private int m_NumberOfPlayers = 1;
	#endregion

	#region monobehaviour
	/// <summary>
	/// Registers with the master manager and collects child positions. A team position that is
	/// neither LEFT nor RIGHT goes into neither bag. The same index is later used on the enemy
	/// list, so that list needs at least as many entries, in matching order.
	/// </summary>
	private void Awake()
	{
		cMasterManager.GetInstance().m_ShootingManager = this;

		m_TeamPositions.GetComponentsInChildren<cShootingPosition>(m_TeamShootingPositions);
		m_EnemyPositions.GetComponentsInChildren<cShootingPosition>(m_EnemyShootingPositions);

		for (int i = 0; i < m_TeamShootingPositions.Count; i++)
		{
			if (m_TeamShootingPositions[i].m_AvailableFrom == cShootingPosition.eAvailableFrom.LEFT)
				m_LeftAvailablePos.Add(i);

			if (m_TeamShootingPositions[i].m_AvailableFrom == cShootingPosition.eAvailableFrom.RIGHT)
				m_RightAvailablePos.Add(i);
		}
	}

	private void Update()
	{
		UpdateShoootingState();

		// hoop collision
		if (m_HoopCollisionTimer > 0.0f)
		{
			m_HoopCollisionTimer -= Time.deltaTime;
			if (m_HoopCollisionTimer <= 0.0f)
			{
				SetHoopCollision(true);
			}
		}

	}
	#endregion

	#region code
	#region shooting_function
	/// <summary>
	/// Calling this with the current state runs that state's entry actions again; INTRO does so
	/// when shooting repeats.
	/// </summary>
	public void SetShootingState(cShootingManager.eShootingState state)
	{
		cMasterManager masterManager = cMasterManager.GetInstance();
		switch (state)
		{
			case cShootingManager.eShootingState.INTRO:
			{
				masterManager.m_TutorialManager.StartTutorial(cTutorialManager.eTutorialIndex.SHOOTING);

				// A final lane above zero shoots from the right, and zero or below shoots from the
				// left.
				m_Direction = masterManager.m_PathManager.GetFinalLane() > 0 ? eShootingDirection.RIGHT : eShootingDirection.LEFT;

				m_LastTimeBonus = cTimeManager.eTimeType.TIME_NONE;

				int laneToStartIn = masterManager.m_PathManager.GetFinalLane();

				// SpawnPeople below has to run before the player is placed, because a fresh spawn
				// is what sets m_Player from the obstacles manager.
				masterManager.m_FieldManager.StartShootingSection(true);

				// spawn people
				SpawnPeople();

				// set player position
				m_Player.transform.parent.transform.localPosition = m_PlayerShootingPositions.GetPosition(m_Direction, false);
				m_Player.PlayAnim(cObstacle.eAnims.SHOOTING_IDLE, false, 0.0f);
				m_Player.ActivateFireEffect();

				//rotation
				Quaternion hoopRotation = Quaternion.LookRotation(m_HoopPosition.position - m_Player.m_Parent.transform.position);
				// Only the yaw of the player-to-hoop look rotation, turned 180 degrees, becomes
				// the target over 0.25 s; a yaw of 30 gives a target of 210.
				Vector3 playerRotaiton = hoopRotation.eulerAngles;
				playerRotaiton.x = 270.0f;
				playerRotaiton.y += 180.0f;
				m_Player.SetTargetRotation(playerRotaiton.y, 0.25f);

				// The bar appears after 0.4 s, and UpdateShoootingState then moves to
				// WAITING_FOR_INPUT.
				m_fAnimDelayTimer = 0.4f;
				cMasterManager.GetInstance().m_CameraManager.PlayShootingAnim(m_Direction == eShootingDirection.LEFT ? "Camera_Anim_Intro_Left" : "Camera_Anim_Intro_Right", 0.0f, false);

				break;
			}
			case cShootingManager.eShootingState.WAITING_FOR_INPUT:
			{
				// The arrow starts in tutorial mode while the shooting tutorial is active.
				bool isTutorial = false;
				if (cMasterManager.GetInstance().m_TutorialManager.IsTutorialActive(cTutorialManager.eTutorialIndex.SHOOTING))
					isTutorial = true;

				m_ShootingBar.StartArrow(isTutorial);
				break;
			}
			// The player shoots straight at the net with no hoop clip, the colliders are switched
			// off and every teammate stops idling.
			case cShootingManager.eShootingState.GOLDEN_SHOT:
			{
				cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.GOLDEN_GOALS, 1);
				cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.BASKETS, 1);

				m_HoopAnim = null;

				m_Player.ShootAtNet(true);
				SetHoopCollision(false);

				for (int i = 0; i < m_PlayerObstacles.Count; ++i)
				{
					m_PlayerObstacles[i].SetShootingIdling(false);
				}

				m_LastTimeBonus = cTimeManager.eTimeType.TIME_GOLD;

				m_bSuccess = true;

				break;
			}
			// The player passes to a random teammate, who starts scoring 0.25 s later in
			// UpdateShoootingState; the ball marker gets the same delay and the camera follows the
			// ball. With one player, Random.Range(0, 1) always gives 0.
			case cShootingManager.eShootingState.GREEN_SHOT:
			{
				cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.GREEN_GOALS, 1);
				cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.BASKETS, 1);

				m_Player.PlayAnim(cObstacle.eAnims.PASS_LEFT, false, 0.0f);
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.PLAYER_PASS, null, true);
				SetHoopCollision(false);

				m_iChosenPlayerIndex = UnityEngine.Random.Range(0, m_NumberOfPlayers);

				m_fAnimDelayTimer = 0.25f;

				cMasterManager.GetInstance().m_BallManager.SetMarker(m_PlayerObstacles[m_iChosenPlayerIndex].GetBallMarker(), m_fAnimDelayTimer, 1.0f, false);
				cMasterManager.GetInstance().m_CameraManager.SetFollowTransform(cMasterManager.GetInstance().m_BallManager.transform);

				m_bSuccess = true;

				m_LastTimeBonus = cTimeManager.eTimeType.TIME_GREEN;
				break;
			}
			// Unlike the scoring states this switches the colliders on. It flags the run as failed
			// at once, but the state change to GAME_OVER_DELAY waits until RESULTS runs out.
			case cShootingManager.eShootingState.FAIL_SHOT:
			{
				SetHoopCollision(true);
				cMasterManager.GetInstance().m_RunManager.SetFailedState(cRunManager.eFailState.FAIL_SHOOTING);

				m_Player.ShootAtNetAndMiss();
				m_bSuccess = false;
				m_LastTimeBonus = cTimeManager.eTimeType.TIME_NONE;

				for (int i = 0; i < m_PlayerObstacles.Count; ++i)
				{
					m_PlayerObstacles[i].SetShootingIdling(false);
				}

				break;
			}
			// A green shot (TIME_GREEN) sets off no celebration. The 1.0 s delay gives the results
			// time before the hand-off.
			case cShootingManager.eShootingState.RESULTS:
			{
				if (m_LastTimeBonus == cTimeManager.eTimeType.TIME_GOLD)
				{
					for (int i = 0; i < m_PlayerObstacles.Count; i++)
					{
						m_PlayerObstacles[i].PlayRandomTeammateCelebration();
					}
				}
				else if (m_LastTimeBonus == cTimeManager.eTimeType.TIME_NONE)
				{
					for (int i = 0; i < m_EnemyObstacles.Count; i++)
					{
						m_EnemyObstacles[i].PlayRandomTeammateCelebration();
					}
				}

				cMasterManager.GetInstance().m_ScreenEdgeWarningManager.Hide();
				cMasterManager.GetInstance().m_CameraManager.RemoveFollowTransform();

				m_ShootingBar.Hide();

				m_fAnimDelayTimer = 1.0f;
				break;
			}
			case cShootingManager.eShootingState.NONE:
				break;
		}

		m_ShootingState = state;
	}

	public void UpdateShoootingState()
	{
		switch (m_ShootingState)
		{
			case cShootingManager.eShootingState.INTRO:
			{
				// When the countdown crosses zero it is clamped to exactly 0, so the equality test
				// below moves to WAITING_FOR_INPUT in the same frame the bar is shown. Entering
				// with a timer already at 0 would skip Show and EnableShooting.
				if (m_fAnimDelayTimer > 0.0f)
				{
					m_fAnimDelayTimer -= Time.deltaTime;
					if (m_fAnimDelayTimer <= 0.0f)
					{
						m_fAnimDelayTimer = 0.0f;
						m_ShootingBar.Show();
						cMasterManager.GetInstance().m_InGameUIManager.EnableShooting();
					}
				}

				if (m_fAnimDelayTimer == 0.0f)
				{
					SetShootingState(eShootingState.WAITING_FOR_INPUT);
				}
				break;
			}
			case cShootingManager.eShootingState.WAITING_FOR_INPUT:
				break;

			// Golden and failed shots both wait for the player's own shot to reach
			// FINISHED_LERPING.
			case cShootingManager.eShootingState.GOLDEN_SHOT:
			{
				if (m_Player.GetShootingAnimState() == cObstacle.eShootingAnimState.FINISHED_LERPING)
				{
					SetShootingState(cShootingManager.eShootingState.RESULTS);
				}
				break;
			}
			case cShootingManager.eShootingState.GREEN_SHOT:
			{
				// After the pass delay, the receiving teammate's scoring animation starts once;
				// the timer is then set to 0 so this block does not run again.
				if (m_fAnimDelayTimer > 0.0f)
				{
					m_fAnimDelayTimer -= Time.deltaTime;
					if (m_fAnimDelayTimer <= 0.0f)
					{
						cShootingPosition playerIdlePosMarker = m_PlayerObstacles[m_iChosenPlayerIndex].m_ShootingPosMarker;
						cShootingPosition enemyIdlePosMarker  = m_EnemyObstacles[m_iChosenPlayerIndex].m_ShootingPosMarker;

						switch (m_ForceAnim)
						{
							case eForceAnim.FORCE_SHOOT:
								{
									m_PlayerObstacles[m_iChosenPlayerIndex].ShootAtNet(false);
									m_HoopAnim = null;
								}
								break;
							case eForceAnim.FORCE_ANIM:
								{
									// The facing is the marker's local yaw plus 180, so a marker
									// at 90 gives 270. The defender uses its own marker in the
									// same way.
									m_PlayerObstacles[m_iChosenPlayerIndex].StartFancyScoringAnim(playerIdlePosMarker.transform.localEulerAngles.y + 180.0f, playerIdlePosMarker.m_Anim, playerIdlePosMarker.GetCamAnim(m_Direction, false));
									m_EnemyObstacles[m_iChosenPlayerIndex].StartDefenderAnim(enemyIdlePosMarker.transform.localEulerAngles.y + 180.0f, enemyIdlePosMarker.m_Anim);

									m_HoopAnim = playerIdlePosMarker.m_HoopAnim;
								}
								break;

							case eForceAnim.FORCE_ALT_ANIM:
								{
									m_PlayerObstacles[m_iChosenPlayerIndex].StartFancyScoringAnim(playerIdlePosMarker.transform.localEulerAngles.y + 180.0f, playerIdlePosMarker.m_AltAnim, playerIdlePosMarker.GetCamAnim(m_Direction, true));

									m_EnemyObstacles[m_iChosenPlayerIndex].StartDefenderAnim(enemyIdlePosMarker.transform.localEulerAngles.y + 180.0f, enemyIdlePosMarker.m_AltAnim);

									m_HoopAnim = playerIdlePosMarker.m_HoopAltAnim;
								}
								break;
							case eForceAnim.NONE:
								{
									// Random.Range gives 0 to 99; values 0 to 49 choose the main
									// animation and 50 to 99 the alternate one, about half each.
									int randomAnim = UnityEngine.Random.Range(0, 100);

									if (randomAnim < 0)
									{
										m_PlayerObstacles[m_iChosenPlayerIndex].ShootAtNet(false);
										m_HoopAnim = null;
									}
									else if (randomAnim < 50)
									{
										m_PlayerObstacles[m_iChosenPlayerIndex].StartFancyScoringAnim(playerIdlePosMarker.transform.localEulerAngles.y + 180.0f, playerIdlePosMarker.m_Anim, playerIdlePosMarker.GetCamAnim(m_Direction, false));
										m_EnemyObstacles[m_iChosenPlayerIndex].StartDefenderAnim(enemyIdlePosMarker.transform.localEulerAngles.y + 180.0f, enemyIdlePosMarker.m_Anim);

										m_HoopAnim = playerIdlePosMarker.m_HoopAnim;
									}
									else
									{
										m_PlayerObstacles[m_iChosenPlayerIndex].StartFancyScoringAnim(playerIdlePosMarker.transform.localEulerAngles.y + 180.0f, playerIdlePosMarker.m_AltAnim, playerIdlePosMarker.GetCamAnim(m_Direction, true));
										m_EnemyObstacles[m_iChosenPlayerIndex].StartDefenderAnim(enemyIdlePosMarker.transform.localEulerAngles.y + 180.0f, enemyIdlePosMarker.m_AltAnim);

										m_HoopAnim = playerIdlePosMarker.m_HoopAltAnim;
									}
								}
								break;
						}


						m_fAnimDelayTimer = 0.0f;
					}
				}

				// Normally this goes to RESULTS. With m_bRepeatShooting it instead waits until the
				// teammate's animation has stopped and then restarts INTRO, which reuses the
				// people already spawned.
				if (m_PlayerObstacles[m_iChosenPlayerIndex].GetShootingAnimState() == cObstacle.eShootingAnimState.FINISHED_LERPING)
				{
					if (cMasterManager.GetInstance().m_TweakablesManager.m_bRepeatShooting == false)
						SetShootingState(cShootingManager.eShootingState.RESULTS);
					else if (m_PlayerObstacles[m_iChosenPlayerIndex].IsAnimationPlaying() == false)
						SetShootingState(cShootingManager.eShootingState.INTRO);
				}

				break;
			}
			case cShootingManager.eShootingState.FAIL_SHOT:
			{
				if (m_Player.GetShootingAnimState() == cObstacle.eShootingAnimState.FINISHED_LERPING)
				{
					SetShootingState(cShootingManager.eShootingState.RESULTS);
				}
				break;
			}
			case cShootingManager.eShootingState.RESULTS:
			{
				// After 1 s a success awards end-of-level and time-bonus points and completes the
				// level, while a failure goes to the game-over delay; NONE then makes later
				// updates do nothing.
				if (m_fAnimDelayTimer > 0.0f)
				{
					m_fAnimDelayTimer -= Time.deltaTime;
					if (m_fAnimDelayTimer <= 0.0f)
					{
						if (m_bSuccess)
						{
							cMasterManager.GetInstance().m_ScoreManager.AddPoints(cScoreManager.eScoreType.END_OF_LEVEL);
							cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.LEVELS_COMPLETED, 1);

							cMasterManager.GetInstance().m_ScoreManager.AddPoints(cScoreManager.eScoreType.TIME_BONUS);
							cMasterManager.GetInstance().m_RunManager.SetState(cRunManager.eState.COMPLETED_LEVEL);
						}
						else
						{
							cMasterManager.GetInstance().m_RunManager.SetState(cRunManager.eState.GAME_OVER_DELAY);
						}

						SetShootingState(cShootingManager.eShootingState.NONE);
					}
				}
				break;
			}
			case cShootingManager.eShootingState.NONE:
				break;
		}
	}

	/// <summary>
	/// With m_bRepeatShooting and people already present, they are only reset to idle and m_Player
	/// is not refreshed. Otherwise the lists are emptied, the player is taken from the obstacles
	/// manager, and m_NumberOfPlayers pairs are spawned.
	/// </summary>
	private void SpawnPeople()
	{
		if (cMasterManager.GetInstance().m_TweakablesManager.m_bRepeatShooting && m_PlayerObstacles.Count > 0)
		{
			//Reset them to idle states
			for (int i = 0; i < m_PlayerObstacles.Count; ++i)
			{
				m_PlayerObstacles[i].SetShootingIdling(true);
				m_PlayerObstacles[i].SetLookAtTransform(m_Player.transform, new Vector3(0.0f, 180.0f, 0.0f));
			}
			for (int i = 0; i < m_EnemyObstacles.Count; ++i)
			{
				m_EnemyObstacles[i].PlayAnim(cObstacle.eAnims.ENEMY_SHOOTING_IDLE, false, 0.0f);
				m_EnemyObstacles[i].SetLookAtTransform(m_Player.transform, new Vector3(0.0f, 180.0f, 0.0f));
			}
		}
		else
		{
			//Get rid of any old units from previous shooting sections
			m_PlayerObstacles.Clear();
			m_EnemyObstacles.Clear();

			cObstaclesManager obstaclesManager = cMasterManager.GetInstance().m_ObstaclesManager;
			m_Player = obstaclesManager.m_CurrentPlayer;

			cObstacle obstacle = null;

			for (int i = 0; i < m_NumberOfPlayers; i++)
			{
				// An index is drawn from the bag even when m_ForceSpawnPos replaces it below. The
				// teammate and defender share that index, so each defender stands at the matching
				// enemy slot.
				int index = m_Direction == eShootingDirection.LEFT ? m_LeftAvailablePos.GetNext() : m_RightAvailablePos.GetNext();
				
				//team
				obstacle = obstaclesManager.SpawnShootingObstacle(cObstacle.eType.PLAYER, m_TeamShootingPositions[m_ForceSpawnPos == eForceSpawnPos.NONE ? index : (int)m_ForceSpawnPos]);
				obstacle.SetShootingIdling(true);
				obstacle.SetLookAtTransform(m_Player.transform, new Vector3(0.0f, 180.0f, 0.0f));
				m_PlayerObstacles.Add(obstacle);

				obstacle = obstaclesManager.SpawnShootingObstacle(cObstacle.eType.ENEMY, m_EnemyShootingPositions[m_ForceSpawnPos == eForceSpawnPos.NONE ? index : (int)m_ForceSpawnPos]);
				obstacle.PlayAnim(cObstacle.eAnims.ENEMY_SHOOTING_IDLE, false, 0.0f);
				obstacle.SetLookAtTransform(m_Player.transform, new Vector3(0.0f, 180.0f, 0.0f));
				m_EnemyObstacles.Add(obstacle);
			}
		}
	}
	#endregion

	#region functions_returns
	/// <summary>
	/// While the shooting tutorial is active, a tap counts only when the tutorial state is SHOWN:
	/// it marks the tutorial DONE and forces a golden shot whatever the bar shows. Outside the
	/// tutorial only WAITING_FOR_INPUT accepts taps, so taps after the shot has started are
	/// ignored.
	/// </summary>
	public void ScreenTapped()
	{
		if (cMasterManager.GetInstance().m_TutorialManager.IsTutorialActive(cTutorialManager.eTutorialIndex.SHOOTING))
		{   
			if (cMasterManager.GetInstance().m_TutorialManager.GetShootingState() == cTutorialManager.eShootingState.SHOWN)
            {
				cMasterManager.GetInstance().m_TutorialManager.SetShootingState(cTutorialManager.eShootingState.DONE);

                SetShootingState(eShootingState.GOLDEN_SHOT);
				m_ShootingBar.SpawnAToken();
            }
        }
		else if (m_ShootingState == cShootingManager.eShootingState.WAITING_FOR_INPUT)
		{
			switch (m_ForceResult)
			{
				case eForceResult.RESULT_GOLD:
				{
					SetShootingState(eShootingState.GOLDEN_SHOT);
					break;
				}
				case eForceResult.RESULT_GREEN:
				{
					SetShootingState(eShootingState.GREEN_SHOT);
					break;
				}
				case eForceResult.RESULT_FAIL:
				{
					SetShootingState(eShootingState.FAIL_SHOT);
					break;
				}
				case eForceResult.RESULT_NONE:
				{
					// A bar result outside the three cases below leaves the state at
					// WAITING_FOR_INPUT.
					cShootingBar.eBarStates barResult = m_ShootingBar.StopArrow();

					switch (barResult)
					{
						case cShootingBar.eBarStates.BAR_GOLD:
							{
								SetShootingState(eShootingState.GOLDEN_SHOT);
								break;
							}
						case cShootingBar.eBarStates.BAR_GREEN:
							{
								SetShootingState(eShootingState.GREEN_SHOT);
								break;
							}
						case cShootingBar.eBarStates.BAR_RED:
							{
								SetShootingState(eShootingState.FAIL_SHOT);
								break;
							}
					}

					break;
				}
			}

			// The state is read after the transition: success means not FAIL_SHOT, and golden
			// means GOLDEN_SHOT.
			cAnalyticsManager.GetInstance().LogGoalAttempt(m_ShootingState != eShootingState.FAIL_SHOT, m_ShootingState == eShootingState.GOLDEN_SHOT, cMasterManager.GetInstance().m_DifficultyManager.GetShootingDifficultyCatagory());
		}
	}

	public void PreRun()
	{

	}

	public cShootingManager.eShootingState GetShootingState()
	{
		return m_ShootingState;
	}

	/// <summary>
	/// Returns null when the index is outside the list, for example before anyone has been spawned.
	/// </summary>
	public cObstacle GetChosenPlayer()
	{
		if (m_iChosenPlayerIndex >= 0 && m_iChosenPlayerIndex < m_PlayerObstacles.Count)
			return m_PlayerObstacles[m_iChosenPlayerIndex];

		return null;
	}
	#endregion

	#region functions
	/// <summary>
	/// Plays the clip chosen by the last green-shot animation; it does nothing after a golden or
	/// plain shot, which set the clip to null.
	/// </summary>
	public void PlayHoopAnim()
	{
		if (m_HoopAnim != null)
		{
			m_HoopAnimation.Play(m_HoopAnim);
		}
	}

	public void PlayHoopAnim3Pointer()
	{
		m_HoopAnimation.Play("bball_hoop_three_Pointer");
	}

	/// <summary>
	/// The amount the bar missed by and the shooting side together select the miss target.
	/// </summary>
	public Transform GetMissPosition()
	{
		cMissedShotPositions.eMissAmount missedAmount = m_ShootingBar.GetMissedAmount();
		return m_MissedShotPositions.GetMissedPosition(missedAmount, m_Direction);
	}

	float m_HoopCollisionTimer = 0.0f;
	public void ActivateHoopCollisionWithDelay()
	{
		m_HoopCollisionTimer = 0.5f;
	}

	/// <summary>
	/// Also switches collision on the chosen teammate, indexed by m_iChosenPlayerIndex. That index
	/// keeps its last value between shots (0 at first), and m_PlayerObstacles must not be empty.
	/// </summary>
	public void SetHoopCollision(bool active)
	{
		m_BackboardCollision.enabled = active;
		m_HoopCollision.enabled = active;

		if (m_iChosenPlayerIndex >= 0)
			m_PlayerObstacles[m_iChosenPlayerIndex].ActivateCollision(active);
	}

	#endregion
	#endregion
}
