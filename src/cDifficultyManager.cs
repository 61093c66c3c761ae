using UnityEngine;
using ElneRex.RemoteData;

/// <summary>
/// Per-level difficulty set in the scene. The level is the number of levels completed in the
/// current game; past the last entry the last one repeats.
/// </summary>
public class cDifficultyManager : MonoBehaviour
{
	public cRunDifficulty[]			m_RunDifficulties;
	public cShootingDifficulty[]	m_ShootingDifficulties;

	void Awake()
	{
		cMasterManager.GetInstance().m_DifficultyManager = this;
	}

	/// <summary>
	/// The arrays can be tuned remotely: the "remote_data" asset named after this object overwrites them.
	/// </summary>
	void Start()
	{
		cRemoteAssetData remoteAssets = cMasterManager.GetInstance().m_RemoteDataManager.GetRemoteDataSetWithName("remote_data") as cRemoteAssetData;
		if (remoteAssets != null)
		{
			remoteAssets.RegisterAsset(this);
		}
	}

	/// <summary>
	/// Levels completed so far in this game; run stats are cleared when a game is committed.
	/// </summary>
	public int GetNumberOfRuns()
	{
		return cMasterManager.GetInstance().m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.LEVELS_COMPLETED, cSaveDataComponent_Player.eStatType.RUN_STAT);
	}

	public cRunDifficulty GetRunDifficultySettings()
	{
		return m_RunDifficulties[Mathf.Clamp(GetNumberOfRuns(), 0, m_RunDifficulties.Length - 1)];
	}

	public int GetShootingDifficultyCatagory()
	{
		return Mathf.Clamp(GetNumberOfRuns(), 0, m_ShootingDifficulties.Length - 1);
	}

	public cShootingDifficulty GetShootingDifficulty()
	{
		return m_ShootingDifficulties[GetShootingDifficultyCatagory()];
	}

	/// <summary>
	/// How long a defender takes to reach the player, between the level's limits.
	/// </summary>
	public float GetRandomRunnerTime()
	{
		cRunDifficulty difficulty = GetRunDifficultySettings();
		return Random.Range(difficulty.m_RunnerMinTimeLimit, difficulty.m_RunnerMaxTimeLimit);
	}
}
