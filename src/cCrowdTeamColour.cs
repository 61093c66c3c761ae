/*
 * Awake finds the shared materials named TeamColour1 and TeamColour2 on this renderer, and
 * UpdateColours writes the equipped character's jersey main and alt colours into their _Colour
 * property.
 */
using UnityEngine;

public class cCrowdTeamColour : MonoBehaviour
{
	private Material m_Material_01;
	private Material m_Material_02;

	void Awake()
	{
		var r = GetComponent<Renderer>();

		for(int i = 0; i < r.sharedMaterials.Length; ++i)
		{
			if( r.sharedMaterials[i].name == "TeamColour1")
			{
				m_Material_01 = r.sharedMaterials[i];
			}
			else if (r.sharedMaterials[i].name == "TeamColour2")
			{
				m_Material_02 = r.sharedMaterials[i];
			}
		}
	}

	void Start ()
	{
	
	}
	
	public void UpdateColours()
	{
		var teamColours = cMasterManager.GetInstance().m_CharacterManager.m_EquippedCharacter.m_TeamColours;

		var c1 = teamColours.JerseyMain;
		var c2 = teamColours.JerseyAlt;

		// Shared materials are edited, so every renderer using them changes.
		m_Material_01.SetColor("_Colour", c1);
		m_Material_02.SetColor("_Colour", c2);
	}
}
