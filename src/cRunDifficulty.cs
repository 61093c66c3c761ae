/*
 * Serializable run difficulty: pass count, time bonus, up to 20 runners, runner time-limit range.
 */
using UnityEngine;
[System.Serializable]
public class cRunDifficulty {
    public int m_NumberOfPasses;
    public float m_LevelTimeBonus;
    [Range(0,20)] public int m_NumberOfRunners;
    public float m_RunnerMinTimeLimit;
    public float m_RunnerMaxTimeLimit;

    public cRunDifficulty() {
    }
}
