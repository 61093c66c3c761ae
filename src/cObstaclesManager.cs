/*
 * Spawns and recycles the characters along the run path. Two growable pools cloned from the same
 * template supply ENEMY and PLAYER characters; run characters are tracked in m_Obstacles with the
 * path step they belong to, while characters at shooting positions go into a separate list. A run
 * is set up by PrepareForPreRun, which clears everything and places the first-person player, then
 * StartPreRun, which makes it the current player and spawns the first round. After each step
 * NextRound spawns that step's round and frees characters more than two steps behind.
 */
using UnityEngine;
using System.Collections.Generic;

public class cObstaclesManager : MonoBehaviour
{
	public GameObject m_StandardTemplate;
	public GameObject m_AnimationTemplate;
	
	[HideInInspector]
	public cObstaclePooler m_EnemyAttackerPool;
	
	[HideInInspector]
	public cObstaclePooler m_TeamBlockerPool;

	[HideInInspector]
	public cObstacle m_CurrentPlayer;
	bool m_bFinishedSpawning = false;

	private List<cObstacle> m_Obstacles = new List<cObstacle>();
	private List<cObstacle> m_ShootingObstacles = new List<cObstacle>();

	private bool m_bInitialised = false;
	int m_RoundsToSpawnAtBeginning = 1;
	int m_AmountToFillPools = 5;

	/// <summary>
	/// Without a cMasterManager the method returns before creating the pools, leaving both null.
	/// </summary>
	void Awake()
	{
		if(cMasterManager.GetInstance() == null)
			return;
			
		cMasterManager.GetInstance().m_ObstaclesManager = this;

		// Both pools clone m_StandardTemplate and differ only in the type they stamp on their
		// characters; each is pre-filled with m_AmountToFillPools (5) and flagged to grow.
		m_EnemyAttackerPool = gameObject.AddComponent<cObstaclePooler>();
		m_EnemyAttackerPool.m_SourceObject = m_StandardTemplate;
		m_EnemyAttackerPool.m_bWillGrow = true;
		m_EnemyAttackerPool.m_Type = cObstacle.eType.ENEMY;
		m_EnemyAttackerPool.Initialise(m_AmountToFillPools);

		m_TeamBlockerPool = gameObject.AddComponent<cObstaclePooler>();
		m_TeamBlockerPool.m_SourceObject = m_StandardTemplate;
		m_TeamBlockerPool.m_bWillGrow = true;
		m_TeamBlockerPool.m_Type = cObstacle.eType.PLAYER;
		m_TeamBlockerPool.Initialise(m_AmountToFillPools);
	}

	/// <summary>
	/// Guarded so StartPreRun can run it early if Unity has not called Start yet; any later call
	/// does nothing.
	/// </summary>
	void Start()
	{
		if(m_bInitialised)
			return;
		
		m_bInitialised = true;

		m_bFinishedSpawning = false;
	}

	public void AddObstacle(cObstacle obstacle)
	{
		m_Obstacles.Add(obstacle);
	}

	public void AddShootingObstacle(cObstacle obstacle)
	{
		m_ShootingObstacles.Add(obstacle);
	}

	/// <summary>
	/// Frees every character owned by both pools, not only those in the tracking lists, so shooting
	/// characters are released too.
	/// </summary>
	public void ClearOutObstacles()
	{
		for(int i = 0; i < m_EnemyAttackerPool.m_PooledObstacles.Count; i++)
		{
			m_EnemyAttackerPool.m_PooledObstacles[i].FreeObstacle();
		}

		for(int i = 0; i < m_TeamBlockerPool.m_PooledObstacles.Count; i++)
		{
			m_TeamBlockerPool.m_PooledObstacles[i].FreeObstacle();
		}

		m_Obstacles.Clear();
		m_ShootingObstacles.Clear();
	}

	public void PrepareForPreRun()
	{
		ClearOutObstacles();
		SpawnObstacle(cObstacle.eType.PLAYER, -1, true);
		UpdateColours();
	}

	/// <summary>
	/// Relies on PrepareForPreRun having run first so that m_Obstacles[0] is the first-person
	/// player. With m_RoundsToSpawnAtBeginning at 1 only round 0 is spawned here; NextRound spawns
	/// the rest.
	/// </summary>
	public void StartPreRun()
	{
		if(!m_bInitialised)
			Start();
		
		m_Obstacles[0].PlayAnim(cObstacle.eAnims.BEGIN_DRIBBLING);
		m_CurrentPlayer = m_Obstacles[0];
		m_bFinishedSpawning = false;
		
		for(int i = 0; i < m_RoundsToSpawnAtBeginning; i++)
		{
			if(!m_bFinishedSpawning)
				SpawnRound(i);
		}
	}

	void Update()
	{

	}

	public cObstacle SpawnShootingObstacle(cObstacle.eType type, cShootingPosition shootingPos)
	{
		cObstacle obstacle = null;
		
		if(type == cObstacle.eType.ENEMY)
		{
			obstacle = m_EnemyAttackerPool.GetPooledObstacle();
		}
		else if(type == cObstacle.eType.PLAYER)
		{
			obstacle = m_TeamBlockerPool.GetPooledObstacle();
		}
		
		obstacle.Initialise();
		obstacle.transform.parent.gameObject.SetActive(true);

		if(shootingPos)
		{
			obstacle.transform.parent.position = shootingPos.transform.position;
		}
		else
		{
			obstacle.transform.parent.position = new Vector3(0, 0, 0);
		}

		obstacle.transform.parent.localEulerAngles = new Vector3(-90, 0, 0);

		// Round -1 and the separate list keep shooting characters out of FreeUpObstacles,
		// MakePlayersReact and ResetRunners; PauseAllCharacters and ClearOutObstacles still reach
		// them.
		obstacle.m_iRoundIndex = -1;
		
		obstacle.SetShootingPosMarker(shootingPos);
		AddShootingObstacle(obstacle);
		
		return obstacle;
	}

	/// <summary>
	/// type must be ENEMY or PLAYER, naming the pool the character comes from. A first-person spawn
	/// ignores index for placement, stands at the origin turned 180 degrees, idles and binds the
	/// ball to its marker; other spawns stand at their step and dribble backwards.
	/// </summary>
	private void SpawnObstacle( cObstacle.eType type, int index, bool firstPerson )
	{
		cObstacle obstacle = null;
		
		if(type == cObstacle.eType.ENEMY)
		{
			obstacle = m_EnemyAttackerPool.GetPooledObstacle();
		}
		else if(type == cObstacle.eType.PLAYER)
		{
			obstacle = m_TeamBlockerPool.GetPooledObstacle();
		}

		cPathManager pathManager = cMasterManager.GetInstance().m_PathManager;
		
		cPathManager.ePathDirection direction = cPathManager.ePathDirection.LEFT;
		Vector3 position = new Vector3(0, 0, 0);

		if(!firstPerson)
		{
			direction = pathManager.GetStepDirection((index));
			position = new Vector3(pathManager.GetWidthPosition(index), 0, pathManager.GetLengthPosition(index));
			
			// The step's two characters sit on opposite sides of the step point, one player width
			// each: for a LEFT step the enemy is at +width and the team player at -width, and a
			// RIGHT step mirrors this.
			if(type == cObstacle.eType.ENEMY)
			{
				position += new Vector3(direction == cPathManager.ePathDirection.LEFT ? pathManager.m_PlayerWidth : -pathManager.m_PlayerWidth, 0, 0);
			}
			else
			{
				position += new Vector3(direction == cPathManager.ePathDirection.LEFT ? -pathManager.m_PlayerWidth : pathManager.m_PlayerWidth, 0, 0);
			}
		}
		
		obstacle.Initialise();
		obstacle.transform.parent.gameObject.SetActive(true);
		obstacle.transform.parent.position = position;
		obstacle.transform.parent.localEulerAngles = new Vector3(-90, firstPerson ? 180 : 0, 0);
		obstacle.m_iRoundIndex = index;
		
		if(firstPerson)
		{
			obstacle.SetIdling(true);
		}
		else
		{
			obstacle.PlayAnim(cObstacle.eAnims.DRIBBLE_BACKWARDS);

			// Only team players get a number above their head, showing the remaining steps at
			// spawn time.
			if(type == cObstacle.eType.PLAYER)
			obstacle.m_AboveNumberIndex = cMasterManager.GetInstance().m_AbovePlayerNumberManager.ShowText(obstacle, pathManager.GetRemainingSteps().ToString());
		}

		m_Obstacles.Add(obstacle);
		
		if(firstPerson)
		{
			cMasterManager.GetInstance().m_BallManager.gameObject.SetActive(true);
			if (obstacle.GetBallMarker() != null)
			{
				cMasterManager.GetInstance().m_BallManager.SetMarker(obstacle.GetBallMarker());
				Debug.Log("Set the ball marker");
			}
			else
			{
				Debug.Log("Dont Set the ball marker");
			}
			obstacle.ActivateFireEffect();
		}
	}

	private cObstacle SpawnRunnerObstacle( int index )
	{
		cObstacle obstacle = null;
		
		obstacle = m_EnemyAttackerPool.GetPooledObstacle();
		
		obstacle.Initialise();
		obstacle.transform.parent.gameObject.SetActive(true);

		cPathManager pathManager = cMasterManager.GetInstance().m_PathManager;

		// Runners stand one unit back along z from their step point, and every runner spawn asks
		// the tutorial manager to start the DEFENDER tutorial.
		Vector3 position = new Vector3(pathManager.GetWidthPosition(index), 0, pathManager.GetLengthPosition(index)) + new Vector3(0, 0, -1.0f);
		
		obstacle.transform.parent.localEulerAngles = new Vector3(-90, 0, 0);
		obstacle.m_iRoundIndex = index;
		
		obstacle.transform.parent.position = position;
		
		AddObstacle(obstacle);

		cMasterManager.GetInstance().m_TutorialManager.StartTutorial(cTutorialManager.eTutorialIndex.DEFENDER);
		
		obstacle.SetAsRunner();
		
		return obstacle;
	}

	private void SpawnRound( int index )
	{
		cPathManager pathManager = cMasterManager.GetInstance().m_PathManager;
		
		// The last step index (step count minus 1) marks spawning finished, which StartPreRun and
		// NextRound read.
		if(index == pathManager.GetNumberOfSteps() - 1)
			m_bFinishedSpawning = true;
		
		SpawnObstacle(cObstacle.eType.PLAYER, index, false);
		SpawnObstacle(cObstacle.eType.ENEMY, index, false);

		// Never in round 0, only in later rounds the path manager allows.
		if(pathManager.CanSpawnRunner() && index > 0)
		{
			SpawnRunnerObstacle(index);
		}
	}

	public bool NextRound()
	{
		cPathManager pathManager = cMasterManager.GetInstance().m_PathManager;
		
		// Steps below m_RoundsToSpawnAtBeginning were spawned by StartPreRun, so starting from
		// there avoids spawning a round twice.
		if(pathManager.GetCurrentStep() >= m_RoundsToSpawnAtBeginning)
		{
			SpawnRound(pathManager.GetCurrentStep());
		}
		
		FreeUpObstacles();
		
		return m_bFinishedSpawning;
	}

	public void UpdateColours()
	{
		if(m_TeamBlockerPool == null)
			return;
			
		int listSize = m_TeamBlockerPool.m_PooledObstacles.Count;
		for(int i = 0; i < listSize; i++)
		{
			m_TeamBlockerPool.m_PooledObstacles[i].SetTeamColours();
		}
	}

	public void UpdateEnemyModel(GameObject model)
	{
		cMasterManager.GetInstance().m_AbovePlayerNumberManager.GatherNumbers();

		int listSize = m_EnemyAttackerPool.m_PooledObstacles.Count;
		for(int i = 0; i < listSize; i++)
		{
			m_EnemyAttackerPool.m_PooledObstacles[i].SwitchModel(model);
		}
	}

	public void UpdatePlayerModel(GameObject model)
	{
		cMasterManager.GetInstance().m_AbovePlayerNumberManager.GatherNumbers();
		int listSize = m_TeamBlockerPool.m_PooledObstacles.Count;
		for(int i = 0; i < listSize; i++)
		{
			m_TeamBlockerPool.m_PooledObstacles[i].SwitchModel(model);
		}
	}

	/// <summary>
	/// Success moves a full player length forward and a full width sideways (-x for LEFT, +x for
	/// RIGHT); failure moves half of each with the sideways sign flipped. Example: LEFT, width 1,
	/// length 2 gives x-1, z+2 on success and x+0.5, z+1 on failure.
	/// </summary>
	public Vector3 GetNextPlayerPosition(bool success)
	{
		cPathManager pathManager = cMasterManager.GetInstance().m_PathManager;

		Vector3 position = new Vector3(pathManager.GetWidthPosition(), 0, pathManager.GetLengthPosition());

		if(success)
		{
			position.z += pathManager.m_PlayerLength;
		}
		else
		{
			position.z += pathManager.m_PlayerLength / 2.0f;
		}

		if(pathManager.GetStepDirection() == cPathManager.ePathDirection.LEFT)
		{
			position.x += success ? -pathManager.m_PlayerWidth : pathManager.m_PlayerWidth * 0.5f;
		}
		else
		{
			position.x += success ? pathManager.m_PlayerWidth : -pathManager.m_PlayerWidth * 0.5f;
		}

		return position;
	}

	private void FreeUpObstacles()
	{
		cPathManager pathManager = cMasterManager.GetInstance().m_PathManager;

		int currentStep = pathManager.GetCurrentStep();
		
		for(int i = 0; i < m_Obstacles.Count; i++)
		{
			if(m_Obstacles[i] != null && m_Obstacles[i].isActiveAndEnabled)
			{
				// At step 5 rounds 0 to 2 are freed and 3 to 5 stay; the first-person player
				// (round -1) is freed from step 2 on. Entries are not removed from the list here.
				if(m_Obstacles[i].m_iRoundIndex < currentStep-2)
				{
					m_Obstacles[i].FreeObstacle();
				}
			}
		}
	}

	/// <summary>
	/// Current-step characters react to the pass, and on a correct pass that step's team player
	/// becomes m_CurrentPlayer; the previous step's team player plays the pass animation for the
	/// step's direction.
	/// </summary>
	public void MakePlayersReact(bool correct)
	{
		cPathManager pathManager = cMasterManager.GetInstance().m_PathManager;

		int currentStep = pathManager.GetCurrentStep();
		
		cPathManager.ePathDirection direction = cMasterManager.GetInstance().m_PathManager.GetStepDirection();
		
		for(int i = 0; i < m_Obstacles.Count; i++)
		{
			if(m_Obstacles[i] != null && m_Obstacles[i].isActiveAndEnabled)
			{
				if(m_Obstacles[i].m_iRoundIndex == currentStep)
				{
					m_Obstacles[i].ReactToPass(correct);

					if(correct && m_Obstacles[i].m_Type == cObstacle.eType.PLAYER)
						m_CurrentPlayer = m_Obstacles[i];
				}
				else if (m_Obstacles[i].m_iRoundIndex == (currentStep-1) && m_Obstacles[i].m_Type == cObstacle.eType.PLAYER)
				{
					if(direction == cPathManager.ePathDirection.LEFT)
					{
						m_Obstacles[i].PlayAnim(cObstacle.eAnims.PASS_LEFT);
					}
					else
					{
						m_Obstacles[i].PlayAnim(cObstacle.eAnims.PASS_RIGHT);
					}
						
					m_Obstacles[i].AfterPassingBall();
				}
			}
		}
	}

	public void PauseAllCharacters(bool pause)
	{
		for(int i = 0; i < m_Obstacles.Count; i++)
		{
			m_Obstacles[i].Pause(pause);
		}

		for(int i = 0; i < m_ShootingObstacles.Count; i++)
		{
			m_ShootingObstacles[i].Pause(pause);
		}
	}

	public void ResetRunners()
	{
		for(int i = 0; i < m_Obstacles.Count; i++)
		{
			if(m_Obstacles[i] != null && m_Obstacles[i].isActiveAndEnabled )
			{
				m_Obstacles[i].ResetRunner();
			}
		}
	}

	public void RemoveObstacle(cObstacle obstacle)
	{
		m_Obstacles.Remove(obstacle);
	}
}
