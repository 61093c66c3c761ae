/*
 * Writes the four team kit colours into this renderer's own material copy, taken lazily on the
 * first UpdateColours and destroyed with the component.
 */
using UnityEngine;

public class cLockerItemColours : MonoBehaviour
{
	private Renderer m_Renderer;
	private Material m_MaterialInstance;

	private bool m_bInitialised;

	private void Initialise()
	{
		m_Renderer = GetComponent<Renderer>();
		// Renderer.material returns a per-renderer copy, so other items sharing the asset are
		// unaffected.
		m_MaterialInstance = m_Renderer.material;

		m_bInitialised = true;
	}

	private void OnDestroy()
	{
		// The per-renderer copy goes with the item.
		if (m_MaterialInstance) Destroy(m_MaterialInstance);
	}

	public void UpdateColours(cTeamColours teamColours)
	{
		if (!m_bInitialised)
		{
			Initialise();
		}

		m_MaterialInstance.SetColor("_Shoe", teamColours.Shoe);
		m_MaterialInstance.SetColor("_Jersey_Main", teamColours.JerseyMain);
		m_MaterialInstance.SetColor("_Jersey_Alt", teamColours.JerseyAlt);
		m_MaterialInstance.SetColor("_Shorts", teamColours.Shorts);
	}
}
