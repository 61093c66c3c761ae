/*
 * Each time the object is enabled, hides the previous hair style and shows one chosen at random,
 * which may be the same one.
 */
using UnityEngine;

public class cRandomiseHairStyle : MonoBehaviour
{
	public GameObject[] m_HairStyles;
	private GameObject m_ActiveHairStyle;
	
	void OnEnable()
	{
		if (m_ActiveHairStyle != null)
			m_ActiveHairStyle.SetActive(false);
		
		m_ActiveHairStyle = m_HairStyles[Random.Range(0, m_HairStyles.Length)];
		m_ActiveHairStyle.SetActive(true);
	}
}
