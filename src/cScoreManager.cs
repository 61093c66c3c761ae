/*
 * Turns scoring events into run statistics on the player save. In Awake it registers itself with
 * the master manager and for tweakable updates, then copies the point values from the tweakables
 * manager, replacing the field defaults. Every AddPoints call ends by adding its points to
 * PLAYER_SCORE.
 */
using UnityEngine;

public class cScoreManager : MonoBehaviour, ITweakable
{
	public enum eScoreType
	{
		PASS,
		GOLD_SHOT,
		GREEN_SHOT,
		END_OF_LEVEL,
		TIME_BONUS
	}

	private int m_PointsPass = 1;
	private int  m_PointsGoldShot = 3;
	private int  m_PointsGreenShot = 2;
	private int  m_PointsLevelComplete = 10;
	private int m_PointsTimeBonus = 1;
	private float m_PointsTimeAmount = 0.1f;

	void Awake()
	{
		cMasterManager.GetInstance().m_ScoreManager = this;

		cMasterManager.GetInstance().m_TweakablesManager.RegisterForTweakablesUpdate(this);

		UpdateTweakables();
	}	
	
	public void AddPoints(eScoreType type)
	{
		// Stays 1 only for a type no case handles.
		int scoreToAdd = 1;

		var mm = cMasterManager.GetInstance();
		
		switch(type)
		{
			case eScoreType.PASS:
				scoreToAdd = m_PointsPass;
				break;

			case eScoreType.GOLD_SHOT:
				float multi = mm.m_MultiplierManager.GetMultiplier();
				
				// The product is truncated: 3 points at multiplier 1.5 gives 4. The multiplier is
				// raised after use, so the increase counts from the next gold shot.
				scoreToAdd = (int)(m_PointsGoldShot * multi);
                cMasterManager.GetInstance().m_MultiplierManager.ShowMultiplier(cMasterManager.GetInstance().m_ShootingManager.m_HoopPosition.position);
                cMasterManager.GetInstance().m_MultiplierManager.IncreaseMultiplier();
					
				cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.BASKET_POINTS, scoreToAdd);
                break;

			case eScoreType.GREEN_SHOT:
				scoreToAdd = m_PointsGreenShot;
				
				cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.BASKET_POINTS, scoreToAdd);
                break;

			case eScoreType.END_OF_LEVEL:
				scoreToAdd = m_PointsLevelComplete;
				break;

			case eScoreType.TIME_BONUS:
				// Remaining time divided by m_PointsTimeAmount and truncated: 2.37 s / 0.1 gives
				// 23, saved as TIME_LEFT and scored as 23 points at the default bonus.
				int timeToAdd = (int)(cMasterManager.GetInstance().m_TimeManager.GetTime() / m_PointsTimeAmount);

				cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.TIME_LEFT, timeToAdd);

				scoreToAdd = m_PointsTimeBonus * timeToAdd;
				break;
		}
		
		cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.PLAYER_SCORE, scoreToAdd);
	}

	public void UpdateTweakables()
	{
		var t = cMasterManager.GetInstance().m_TweakablesManager;

		m_PointsPass = t.m_PointsPass;
		m_PointsGoldShot = t.m_PointsGoldShot;
		m_PointsGreenShot = t.m_PointsGreenShot;
		m_PointsLevelComplete = t.m_PointsLevelComplete;
		m_PointsTimeBonus = t.m_PointsTimeBonus;
		m_PointsTimeAmount = t.m_PointsTimeAmount;
	}
}
