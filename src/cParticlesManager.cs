using UnityEngine;

/// <summary>
/// A pool of cParticle per effect type (a cObjectPooler over the type's template set in the
/// scene). A particle is free while its object is inactive.
/// </summary>
public class cParticlesManager : MonoBehaviour
{
	/// <summary>
	/// One template per effect type (its m_Type says which); templates stay inactive.
	/// </summary>
	public cParticle[]			m_Templates = new cParticle[0];

	/// <summary>
	/// Footstep material per court, in the order of cPitchManager.m_Pitches.
	/// </summary>
	public Material[]			m_CourtFootstepMaterials = new Material[0];

	private cObjectPooler[]		m_Pools = new cObjectPooler[(int)cParticle.ePFX.COUNT];

	void Awake()
	{
		cMasterManager.GetInstance().m_ParticlesManager = this;

		for (int i = 0; i < m_Templates.Length; i++)
		{
			m_Templates[i].gameObject.SetActive(false);
			cObjectPooler pool = gameObject.AddComponent<cObjectPooler>();
			pool.m_SourceObject = m_Templates[i].gameObject;
			m_Pools[(int)m_Templates[i].m_Type] = pool;
		}
	}

	/// <summary>
	/// Starts a free particle of the type at the position and returns it; false stops every one of
	/// that type and returns null.
	/// </summary>
	public cParticle SetActive(cParticle.ePFX type, bool bActive, Vector3 position)
	{
		if (!bActive)
		{
			ResetAll(type);
			return null;
		}

		cObjectPooler pool = m_Pools[(int)type];
		if (pool == null)
		{
			return null;
		}

		cParticle particle = pool.GetPooledbject().GetComponent<cParticle>();
		particle.transform.position = position;
		particle.Activate(true);
		return particle;
	}

	private void ResetAll(cParticle.ePFX type)
	{
		if (m_Pools[(int)type] == null)
		{
			return;
		}

		foreach (GameObject pooled in m_Pools[(int)type].m_PooledObjects)
		{
			pooled.GetComponent<cParticle>().Reset();
		}
	}

	public void StopAllFire()
	{
		ResetAll(cParticle.ePFX.ON_FIRE);
		ResetAll(cParticle.ePFX.ON_FIRE_STATIONARY);
	}

	public void StopAllStationaryFire()
	{
		ResetAll(cParticle.ePFX.ON_FIRE_STATIONARY);
	}

	/// <summary>
	/// Freezes or resumes every particle that is playing, e.g. while a tutorial page is up.
	/// </summary>
	public void PauseParticles(bool bPause)
	{
		foreach (cObjectPooler pool in m_Pools)
		{
			if (pool == null)
			{
				continue;
			}

			foreach (GameObject pooled in pool.m_PooledObjects)
			{
				if (pooled.activeSelf)
				{
					pooled.GetComponent<cParticle>().Pause(bPause);
				}
			}
		}
	}

	/// <summary>
	/// Gives the footstep particles, and the template later ones are copied from, the equipped
	/// court's material.
	/// </summary>
	public void UpdateCourt()
	{
		cPitchManager pitchManager = cMasterManager.GetInstance().m_PitchManager;
		int court = System.Array.IndexOf(pitchManager.m_Pitches, pitchManager.m_EquippedPitch);
		cObjectPooler pool = m_Pools[(int)cParticle.ePFX.FOOTSTEP];
		if (court < 0 || court >= m_CourtFootstepMaterials.Length || pool == null)
		{
			return;
		}

		SetMaterial((GameObject)pool.m_SourceObject, m_CourtFootstepMaterials[court]);
		foreach (GameObject pooled in pool.m_PooledObjects)
		{
			SetMaterial(pooled, m_CourtFootstepMaterials[court]);
		}
	}

	private void SetMaterial(GameObject particle, Material material)
	{
		Renderer[] renderers = particle.GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].material = material;
		}
	}
}
