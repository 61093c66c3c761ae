/*
 * Shows or hides an exclamation marker depending on whether the save data reports any pitch
 * unlocked but not yet seen. It checks on enable and then every m_RefreshRate seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cNewPitchExclamation : MonoBehaviour
{
	public GameObject							m_ExclamationMarker = null;

	/// <summary>
	/// Seconds between checks. At 0 or below, the check runs every frame.
	/// </summary>
	public float								m_RefreshRate = 1.0f;

	private float								m_Timer = 0.0f;


	private void OnEnable()
	{
		// With no marker assigned, Refresh is never called.
		if ( m_ExclamationMarker == null )
		{
			return;
		}

		m_Timer = 0.0f;

		Refresh();
	}

	private void Update()
	{
		if ( m_ExclamationMarker == null )
		{
			return;
		}



		m_Timer += Time.deltaTime;

		if ( m_Timer >= m_RefreshRate )
		{
			m_Timer = 0.0f;

			Refresh();
		}
	}

	private void Refresh()
	{
		bool haveAnyBeenUnlocked = cMasterManager.GetInstance().m_PlayerSave.GetSaveData().HasAnyPitchBeenUnlockedAndNotSeen();
		if ( haveAnyBeenUnlocked == true )
		{
			m_ExclamationMarker.SetActive( true );
		}
		else
		{
			m_ExclamationMarker.SetActive( false );
		}
	}
}
