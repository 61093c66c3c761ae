/*
 * Caches the child Animation and Renderers on Awake, then disables the component because it only
 * holds references.
 */
using UnityEngine;

public class cObstacleReferences : MonoBehaviour
{
	public Animation m_Animation;
	public Renderer[] m_Renderers;
	
	void Awake()
	{
		m_Animation = GetComponentInChildren<Animation>();
		m_Renderers = GetComponentsInChildren<Renderer>();
		
		enabled = false;
	}
}
