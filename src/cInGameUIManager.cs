/*
 * Registers itself with the master manager on Awake, then hides the m_Keys object while running
 * and shows it while shooting.
 */
using UnityEngine;

public class cInGameUIManager : MonoBehaviour
{
	public GameObject							m_Keys;

	void Awake()
	{
		if( cMasterManager.GetInstance() == null )
		{
			return;
		}
		
		cMasterManager.GetInstance().m_InGameUIManager = this;
	}

	public void EnableRunning()
	{
		m_Keys.SetActive( false );
	}

	public void EnableShooting()
	{
		m_Keys.SetActive( true );
	}
}
