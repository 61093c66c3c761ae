/*
 * Builds a random left/right step sequence for a run, marks some steps for runner spawns, and
 * tracks the player's step along it. GenerateNewPath fills m_CurrentPath from the difficulty
 * settings and resets m_CurrentStep, so it must run before any step query. IncreaseStep advances
 * the cursor, and the width, length and lane getters derive offsets from step directions or
 * m_PlayerLength.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cPathManager : MonoBehaviour
{
    public enum eForceDirection
    {
        FORCE_LEFT,
        FORCE_RIGHT,
        NONE
    };

	public enum ePathDirection
	{
		RIGHT,
		LEFT,
	};

	public struct sPathStepInfo
	{
		public ePathDirection pathDirection;
		public bool spawnRunner;
	};

	[HideInInspector]
	public List<sPathStepInfo> m_CurrentPath = new List<sPathStepInfo>();
	private int m_CurrentStep = 0;
	public float m_PlayerWidth = 2.0f;
    public float m_PlayerLength = 10.0f;
    public eForceDirection m_ForceDirection = eForceDirection.NONE;
	
	bool m_bSpawnRunner = false;

	void Awake()
	{
		cMasterManager.GetInstance().m_PathManager = this;
	}

	public void GenerateNewPath()
	{
		cRunDifficulty difficultySettings = cMasterManager.GetInstance().m_DifficultyManager.GetRunDifficultySettings();
		
		int numPasses = difficultySettings.m_NumberOfPasses;
		
		m_CurrentPath.Clear();

		int maxDrift = 3;
		int numRight = 0;
		int numLeft = 0;
		for( int i = 0; i < numPasses; i++ )
		{
			// A forced direction replaces this flip but is still subject to the drift cap below,
			// so forcing right gives three rights, then a left.
			bool bLeft = UnityEngine.Random.value > 0.5f;

            if (m_ForceDirection == eForceDirection.NONE)
            {
                // Keep the random direction
            }
            else if (m_ForceDirection == eForceDirection.FORCE_RIGHT)
            {
                bLeft = false;
            }
            else
            {
                bLeft = true;
            }

			// Caps drift: numRight/numLeft rise by one on their own side and fall by one on the
			// other, so with maxDrift 3 a run of four same-side steps is flipped.
			if (bLeft == false && numRight >= maxDrift)
			{
				bLeft = true;
			}
			else if (bLeft == true && numLeft >= maxDrift)
			{
				bLeft = false;
			}
			
			numRight += bLeft == false ? 1 : -1;
			numLeft += bLeft == true ? 1 : -1;
			
			sPathStepInfo stepInfo = new sPathStepInfo();
			stepInfo.pathDirection = bLeft ? ePathDirection.LEFT : ePathDirection.RIGHT;
			stepInfo.spawnRunner = false;
			
			m_CurrentPath.Add(stepInfo);
		}
		
		m_CurrentStep = 0;
		int numRunners = difficultySettings.m_NumberOfRunners;

		// Indices 1 to Count-1 are shuffled and the first m_NumberOfRunners of them get a runner,
		// so step 0 never spawns one and surplus runners are dropped.
		int[] spawnArray = new int[m_CurrentPath.Count - 1];

		for( int i = 0; i < spawnArray.Length; i++ )
		{
			spawnArray[i] = i + 1;
		}

		for( int i = 0; i < spawnArray.Length; i++ )
		{
			int currentElement = spawnArray[i];

			int randomIndex = UnityEngine.Random.Range(i, spawnArray.Length);

			spawnArray[i] = spawnArray[randomIndex];

			spawnArray[randomIndex] = currentElement;
		}

		for( int i = 0; i < spawnArray.Length; i++ )
		{
			if (numRunners > 0)
			{
				// The list indexer returns a copy of the struct, so the flag is set on the copy
				// and written back.
				sPathStepInfo stepInfo = m_CurrentPath[spawnArray[i]];
				stepInfo.spawnRunner = true;
				m_CurrentPath[spawnArray[i]] = stepInfo;
				numRunners--;
			}

		}
	}

	public int GetCurrentStep()
	{
		return m_CurrentStep;
	}

	public int GetRemainingSteps()
	{
		return m_CurrentPath.Count - m_CurrentStep;
	}

	public int GetNumberOfSteps()
	{
		return m_CurrentPath.Count;
	}

	public ePathDirection GetStepDirection(int index)
	{
		return m_CurrentPath[index].pathDirection;
	}

	public ePathDirection GetStepDirection()
	{
		return GetStepDirection(m_CurrentStep);
	}

	public bool IsHalfway()
	{
		return m_CurrentStep >= (m_CurrentPath.Count / 2);
	}

	public void IncreaseStep()
	{
		m_CurrentStep++;

		// Clamps at the last index, and m_bSpawnRunner is set only when the cursor actually moved.
		if (m_CurrentStep > (m_CurrentPath.Count - 1))
		{
			m_CurrentStep = (m_CurrentPath.Count - 1);
		}
		else
		{
			m_bSpawnRunner = true;
		}
	}

	public bool CanSpawnRunner()
	{
		return m_CurrentPath[m_CurrentStep].spawnRunner;
	}

	public float GetWidthPosition(int index)
	{
		float pos = 0;
		
		if (index <= 0)
			return 0.0f;
		
		// Right adds the width and left subtracts it: with width 2 and steps R, R, L, index 3
		// gives 2 + 2 - 2 = 2.
		for( int i = 0; i < (index); i++)
		{
			pos +=  (GetStepDirection(i) == ePathDirection.RIGHT ? m_PlayerWidth : -m_PlayerWidth);
		}
		
		return pos;
	}

	public float GetWidthPosition()
	{
		return GetWidthPosition(m_CurrentStep);
	}

	public float GetLengthPosition(int index)
	{
		// Equals m_PlayerLength * (index + 1); with length 10, the overload below at step 3 passes
		// 2 and gets 30.
		return m_PlayerLength + (m_PlayerLength * index);
	}

	public float GetLengthPosition()
	{
		return GetLengthPosition(m_CurrentStep - 1);
	}

	public int GetFinalLane()
	{
		// Passes one past the current step, so the current step's own direction is counted.
		return GetLane(m_CurrentStep + 1);
	}

	public int GetLane(int index)
	{
		float pos = GetWidthPosition(index);
		// Gives the net number of right steps minus left steps among the first index steps.
		return (int)(pos / m_PlayerWidth);
	}
}
