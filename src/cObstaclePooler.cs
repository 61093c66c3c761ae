/*
 * Pools obstacles of one type made from m_SourceObject. Each copy is parented here, set inactive,
 * given m_Type and, when it has no character instance yet, the equipped character's model for
 * PLAYER or the enemy character's otherwise. GetPooledObstacle reactivates an inactive obstacle of
 * matching type, or grows the pool when allowed, else returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class cObstaclePooler : MonoBehaviour 
{
	public Object m_SourceObject;
	public cObstacle.eType m_Type;
	
	public List<cObstacle> m_PooledObstacles = new List<cObstacle>();

	public bool m_bWillGrow = true;
	
	public void Initialise(int objectsAmount)
	{
		for(int i = 0; i < objectsAmount; ++i)
		{
			CreateObject();
		}
	}
	
	public cObstacle GetPooledObstacle()
	{
		for (int i = 0; i < m_PooledObstacles.Count; i++) 
		{
			if (!m_PooledObstacles[i].gameObject.activeInHierarchy && m_PooledObstacles[i].m_Type == m_Type) 
			{
				m_PooledObstacles[i].gameObject.SetActive(true);
				return m_PooledObstacles[i];
			}
		}
		
		if (m_bWillGrow) 
		{
			return CreateObject();
		}

		return null;
	}
	
	private cObstacle CreateObject()
	{
		var newObject = Instantiate(m_SourceObject) as GameObject;
		newObject.transform.parent = transform;
		newObject.SetActive(false);

		// The copy is inactive by now, so the lookup includes inactive objects.
		var newObstacle = newObject.GetComponentInChildren<cObstacle>(true);
		
		m_PooledObstacles.Add(newObstacle);
		newObstacle.SetType(m_Type);

		//variation
		if (newObstacle.m_CharacterInstance == null)
		{
			if (m_Type == cObstacle.eType.PLAYER)
			{
				// The model is switched only when that character has a prefab; otherwise the copy
				// keeps the source model.
				if (cMasterManager.GetInstance().m_CharacterManager.m_EquippedCharacter.m_CharacterPrefab)
				{
					newObstacle.SwitchModel(cMasterManager.GetInstance().m_CharacterManager.m_EquippedCharacter.m_CharacterPrefab);
				}                
            }
			else
			{
				if (cMasterManager.GetInstance().m_CharacterManager.m_EnemyCharacter.m_CharacterPrefab)
				{
					newObstacle.SwitchModel(cMasterManager.GetInstance().m_CharacterManager.m_EnemyCharacter.m_CharacterPrefab);
				}                
			}
		}

			return newObstacle;
	}
}
