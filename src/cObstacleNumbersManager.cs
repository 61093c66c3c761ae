/*
 * Keeps a pool of the number renderers that are this object's children. Awake registers the pool
 * with the master manager, hides every child and lists each one as available. GetRandomNumber
 * takes a random entry out of the pool, tints it through one shared property block and shows it.
 * GiveNumberBack parents it back here, hides it and puts it in the pool again.
 */
using UnityEngine;
using System.Collections.Generic;

public class cObstacleNumbersManager : MonoBehaviour
{
	private List<Renderer> m_RandomNumbers = new List<Renderer>();
	public Renderer[] m_Numbers;
	
	private MaterialPropertyBlock m_NumberPropertyBlock;

	void Awake()
	{
		// With no master manager, setup is skipped, so the pool stays empty and the property block
		// stays unset.
		if (cMasterManager.GetInstance() == null)
			return;
			
		cMasterManager.GetInstance().m_ObstacleNumbersManager = this;
		SetupNumbers();

		m_NumberPropertyBlock = new MaterialPropertyBlock();
		m_NumberPropertyBlock.SetColor("_Color", Color.white);
	}

	private void SetupNumbers()
	{
		m_Numbers = new Renderer[transform.childCount];
		
		int index = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Renderer numberRenderer = transform.GetChild(i).GetComponent<Renderer>();
			
			m_Numbers[index] = numberRenderer;
			m_RandomNumbers.Add(m_Numbers[index]);
			m_Numbers[index].gameObject.SetActive(false);
			index++;
		}
	}

	public Renderer GetRandomNumber(Color NumberColour)
	{
		// The int overload of Random.Range excludes its upper bound, so the index always falls
		// inside the pool; the pool must hold at least one entry.
		int index = Random.Range(0, m_RandomNumbers.Count);
		Renderer numberRenderer = m_RandomNumbers[index];
		
		m_RandomNumbers.RemoveAt(index);

		m_NumberPropertyBlock.SetColor("_Color", NumberColour);
		numberRenderer.SetPropertyBlock(m_NumberPropertyBlock);
		
		numberRenderer.gameObject.SetActive(true);
		
		return numberRenderer;
	}

	public void GiveNumberBack(Renderer numberRenderer)
	{
		// A caller may have moved the number under another object, so it is placed back under this
		// pool.
		numberRenderer.transform.SetParent(transform);
		
		numberRenderer.gameObject.SetActive(false);
		m_RandomNumbers.Add(numberRenderer);
	}
}
