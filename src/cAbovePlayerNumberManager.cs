using UnityEngine;
using TMPro;

/// <summary>
/// Floats the remaining-steps number over each teammate waiting for the ball, from a pool of texts
/// set in the scene, and points the defender tutorial's arrow at the defender.
/// </summary>
public class cAbovePlayerNumberManager : MonoBehaviour
{
	public TextMeshPro[]	m_Numbers = new TextMeshPro[0];
	public Vector3			m_NumberOffset = new Vector3(0.0f, 2.5f, 0.0f);

	public GameObject		m_TutorialArrow;
	public Vector3			m_ArrowOffset = new Vector3(0.0f, 3.0f, 0.0f);

	// The teammate each number floats over; null while the number is free.
	private cObstacle[]		m_Owners;

	void Awake()
	{
		cMasterManager.GetInstance().m_AbovePlayerNumberManager = this;

		m_Owners = new cObstacle[m_Numbers.Length];
		GatherNumbers();
		HideTutorialArrow();
	}

	/// <summary>
	/// Returns the index to give back with TakeBackNumber, or -1 when every number is in use.
	/// </summary>
	public int ShowText(cObstacle obstacle, string text)
	{
		for (int i = 0; i < m_Numbers.Length; i++)
		{
			if (m_Owners[i] == null)
			{
				m_Owners[i] = obstacle;
				m_Numbers[i].text = text;
				m_Numbers[i].transform.position = obstacle.transform.position + m_NumberOffset;
				m_Numbers[i].gameObject.SetActive(true);
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Obstacles give back -1 when they hold no number; that is ignored.
	/// </summary>
	public void TakeBackNumber(int index)
	{
		if (index < 0)
		{
			return;
		}

		m_Owners[index] = null;
		m_Numbers[index].gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides and frees every number, e.g. before the players' models are swapped.
	/// </summary>
	public void GatherNumbers()
	{
		for (int i = 0; i < m_Numbers.Length; i++)
		{
			// Its teammate no longer holds it, so giving it back later frees nothing.
			if (m_Owners[i] != null)
			{
				m_Owners[i].m_AboveNumberIndex = -1;
			}
			TakeBackNumber(i);
		}
	}

	public void ShowTutorialArrow(Vector3 position)
	{
		if (m_TutorialArrow != null)
		{
			m_TutorialArrow.transform.position = position + m_ArrowOffset;
			m_TutorialArrow.SetActive(true);
		}
	}

	public void HideTutorialArrow()
	{
		if (m_TutorialArrow != null)
		{
			m_TutorialArrow.SetActive(false);
		}
	}

	void LateUpdate()
	{
		// The numbers follow their teammates as they move.
		for (int i = 0; i < m_Numbers.Length; i++)
		{
			if (m_Owners[i] != null)
			{
				m_Numbers[i].transform.position = m_Owners[i].transform.position + m_NumberOffset;
			}
		}
	}
}
