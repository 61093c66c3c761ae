using UnityEngine;

/// <summary>
/// Colour data set in the scene: the defenders' kit and the skin and hair tones drawn for each
/// player.
/// </summary>
public class cColoursManager : MonoBehaviour
{
	public cTeamColours		m_EnemyTeamColours = new cTeamColours();
	public Color[]			m_SkinColours;
	public Color[]			m_HairColours;

	void Awake()
	{
		cMasterManager.GetInstance().m_ColoursManager = this;
	}

	public cTeamColours GetEnemyTeamColour()
	{
		return m_EnemyTeamColours;
	}

	public Color GetRandomSkinColour()
	{
		return m_SkinColours[Random.Range(0, m_SkinColours.Length)];
	}

	public Color GetRandomHairColour()
	{
		return m_HairColours[Random.Range(0, m_HairColours.Length)];
	}
}
