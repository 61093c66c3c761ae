/*
 * Keeps the level countdown, which time bonuses extend, and draws the fraction left on a timer
 * bar. Reward amounts are copied from the tweakables manager in Awake and again each time
 * UpdateTweakables is called. SetUpForLevel loads the level's base time plus either the
 * unlocked-character bonus (when the run count is zero or less) or the carried-over time and the
 * given bonus, then pauses; EnableTimer starts the countdown. CalculateTimeToCarryOver has to run
 * before the next SetUpForLevel for leftover time to carry.
 */
using UnityEngine;

public class cTimeManager : MonoBehaviour, ITweakable 
{
	public cTimerBar m_TimerBar;

	private float m_fTimer = 0.0f;
	private bool m_bIsPaused = false;

	private float m_fTimeToCarryOver = 0.0f;
	/// <summary>
	/// Denominator of the bar fill, reset only on the first-run branch, so later levels can fill
	/// past 1: with a start of 10 and a timer of 12, the fill is 1.2.
	/// </summary>
	private float m_fStartingTimer = 10.0f;

	//Stats that get modified through tweakable
	private float m_fTimeRewardForPass = 0.5f;
	private float m_fTimeRewardForGoldShot = 3.0f;
	private float m_fTimeRewardForGreenShot = 1.0f;
	private float m_fTimePercentageCarriedOver = 1.0f;
	private float m_fTimeRewardPerUnlockedCharacter = 0.1f;
	private float m_fTimeRewardForContinue = 5.0f;
	private float m_fTimeRewardPercentageForDefender = 0.5f;

	#region time_types
	public enum eTimeType
	{
		TIME_PASS,
		TIME_GOLD,
		TIME_GREEN,
		TIME_CHARACTERS,
		TIME_CONTINUE,
		TIME_NONE
	}
	#endregion

	#region mono_behaviour
	private void Awake()
	{
		cMasterManager.GetInstance().m_TimeManager = this;
		cMasterManager.GetInstance().m_TweakablesManager.RegisterForTweakablesUpdate(this);
		UpdateTweakables();
	}

	public void UpdateTweakables()
	{
		cTweakablesManager tweakablesManager = cMasterManager.GetInstance().m_TweakablesManager;
		m_fTimeRewardForPass = tweakablesManager.m_TimeRewardForPass;
		m_fTimeRewardForGoldShot = tweakablesManager.m_TimeRewardForGoldShot;
		m_fTimeRewardForGreenShot = tweakablesManager.m_TimeRewardForGreenShot;
		m_fTimePercentageCarriedOver = tweakablesManager.m_TimePercentageCarriedOver;
		m_fTimeRewardPerUnlockedCharacter = tweakablesManager.m_TimeRewardPerUnlockedCharacter;
		m_fTimeRewardForContinue = tweakablesManager.m_TimeRewardForContinue;
		m_fTimeRewardPercentageForDefender = tweakablesManager.m_TimeRewardPercentageForDefender;
	}

	private void Update()
	{
		if (!m_bIsPaused)
		{
			// A timer at exactly 0 stays put; a negative value from SetTime is clamped to 0 on the
			// next unpaused frame.
			if (m_fTimer != 0.0f)
			{
				m_fTimer -= Time.deltaTime;

				if (m_fTimer <= 0.0f)
				{
					m_fTimer = 0.0f;
				}
			}

			float barFill = m_fTimer / m_fStartingTimer;
			m_TimerBar.UpdateBar(barFill);
		}
	}
	#endregion

	#region code
	#region functions
	public void AddTime(eTimeType type)
	{
		m_fTimer += GetTimeBonusFromType(type);
	}

	public void AddRunnerBonusTime(float amount)
	{
		// An amount of 2 at a 0.5 percentage adds 1 second.
		float defenderBonus = amount * m_fTimeRewardPercentageForDefender;
		m_fTimer += defenderBonus;
	}

	public void SetTime(float time)
	{
		m_fTimer = time;
	}

	/// <summary>
	/// For a later run with a base of 20, a carry-over of 3 and TIME_GOLD worth 3, the timer
	/// becomes 26.
	/// </summary>
	public void SetUpForLevel(eTimeType type)
	{
		//Set up time manager for next level
		SetTime(cMasterManager.GetInstance().m_DifficultyManager.GetRunDifficultySettings().m_LevelTimeBonus);

		if (cMasterManager.GetInstance().m_DifficultyManager.GetNumberOfRuns() <= 0)
		{
			m_fTimeToCarryOver = 0;
			AddTime(eTimeType.TIME_CHARACTERS);

			m_fStartingTimer = m_fTimer;
		}
		else
		{
			m_fTimer += m_fTimeToCarryOver;
			AddTime(type);
		}

		m_bIsPaused = true;
	}

	public bool IsTimerFinished()
	{
		return m_fTimer <= 0.0f;
	}

	public void EnableTimer(bool enable)
	{
		m_bIsPaused = !enable;
	}
	#endregion

	#region functions_returns
	public float GetTimeToCarryOver()
	{
		return m_fTimeToCarryOver;
	}

	public void CalculateTimeToCarryOver()
	{
		// With 8 s left at a percentage of 1.0, 8 s carries over.
		m_fTimeToCarryOver = m_fTimer * m_fTimePercentageCarriedOver;
	}

	/// <summary>
	/// TIME_NONE falls through to 0. TIME_CHARACTERS scales with the unlocked count: 0.1 × 12 gives
	/// 1.2.
	/// </summary>
	public float GetTimeBonusFromType(eTimeType type)
	{
		float timeBonus = 0.0f;

		switch (type)
		{
			case eTimeType.TIME_PASS:
			{
				timeBonus = m_fTimeRewardForPass;
				break;
			}
			case eTimeType.TIME_GOLD:
			{
				timeBonus = m_fTimeRewardForGoldShot;
				break;
			}
			case eTimeType.TIME_GREEN:
			{
				timeBonus = m_fTimeRewardForGreenShot;
				break;
			}
			case eTimeType.TIME_CHARACTERS:
			{
				int numberUnlockedChars = cMasterManager.GetInstance().m_CharacterManager.GetNumUnlockedCharacters(false);
				timeBonus = m_fTimeRewardPerUnlockedCharacter * numberUnlockedChars;
				break;
			}
			case eTimeType.TIME_CONTINUE:
			{
				timeBonus = m_fTimeRewardForContinue;
				break;
			}
		}

		return timeBonus;
	}

	public float GetTime()
	{
		return m_fTimer;
	}

	public void ShowTimer()
	{
		m_TimerBar.Show();
	}

	public void HideTimer()
	{
		m_TimerBar.Hide();
	}
	#endregion
	#endregion
}
