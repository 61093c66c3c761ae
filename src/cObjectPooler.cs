/*
 * Pools copies of m_SourceObject under this transform; Initialise pre-creates them inactive, and
 * GetPooledbject hands out an activated free one, creating another when none is free if growth is
 * allowed, else returning null.
 */
using UnityEngine;
using System.Collections.Generic;

public class cObjectPooler : MonoBehaviour 
{
	public Object m_SourceObject;
	
	public List<GameObject> m_PooledObjects = new List<GameObject>();

	public bool m_bWillGrow = true;
	
	private GameObject temp_object;
	
	public void Initialise(int objectsAmount)
	{
		for(int i = 0; i < objectsAmount; ++i)
		{
			CreateObject();
		}
	}
	
	public GameObject GetPooledbject()
	{
		for (int i = 0; i < m_PooledObjects.Count; i++) 
		{
			// A free object is inactive and still parented here; one reparented elsewhere is never
			// reused, even when inactive.
			if (!m_PooledObjects[i].activeInHierarchy && m_PooledObjects[i].transform.parent == transform) 
			{
				m_PooledObjects[i].SetActive(true);
				return m_PooledObjects[i];
			}
		}
		
		if (m_bWillGrow) 
		{
			// A new object is created inactive; like a reused one, it is activated when handed out.
			GameObject newObject = CreateObject();
			newObject.SetActive(true);
			return newObject;
		}
		
		return null;
	}
	
	private GameObject CreateObject()
	{
		temp_object = Instantiate(m_SourceObject) as GameObject;
		temp_object.transform.parent = transform;
		temp_object.SetActive(false);
		
		m_PooledObjects.Add(temp_object);
		return temp_object;
	}
}
