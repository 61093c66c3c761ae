/*
 * Shows one head from m_Heads at a time and hides the previous one. The head is picked at random
 * on enable when m_bAllowRandom is set, or picked by enum value through SetHead.
 */
using UnityEngine;


public class cRandomiseHead : MonoBehaviour
{
	public enum eHeads
	{
		HEAD_A,
		HEAD_B,
		HEAD_D,
		HEAD_F,
		HEAD_G,
		HEAD_J,
		HEAD_NONE
	};
	
	public GameObject[] m_Heads;
	public GameObject m_ActiveHead;
	
	public bool m_bAllowRandom = true;
	
	void OnEnable()
	{
		if (m_bAllowRandom)
		{
			ChangeHead(Random.Range(0, m_Heads.Length));
		}
	}
	
	void ChangeHead(int index)
	{
		if (m_ActiveHead != null)
			m_ActiveHead.SetActive(false);
		
		m_ActiveHead = m_Heads[index];
		m_ActiveHead.SetActive(true);
	}
	
	public void SetHead(eHeads headType)
	{
		if (headType != eHeads.HEAD_NONE)
		{
			// The enum value is used as the index, so the order of m_Heads must match eHeads.
			// HEAD_NONE keeps the current head.
			ChangeHead( (int)headType );
		}
	}
}
