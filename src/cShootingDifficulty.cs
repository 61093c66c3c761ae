/*
 * Serializable shooting settings: gold and green percentages (0–100 each), arrow speed.
 */
using UnityEngine;
[System.Serializable]
public class cShootingDifficulty {
    [Range(0,100)] public int m_GoldPercentage;
    [Range(0,100)] public int m_GreenPercentage;
    public float m_ArrowSpeed;

    public cShootingDifficulty() {
    }
}
