using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of cParticle per effect type, copied from the templates set in the scene as more are
/// needed. A particle is free while its object is inactive.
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

	private List<cParticle>[]	m_Pools = new List<cParticle>[(int)cParticle.ePFX.COUNT];

	void Awake()
	{
		cMasterManager.GetInstance().m_ParticlesManager = this;

		for (int i = 0; i < m_Pools.Length; i++)
		{
			m_Pools[i] = new List<cParticle>();
		}

		for (int i = 0; i < m_Templates.Length; i++)
		{
			m_Templates[i].gameObject.SetActive(false);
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

		cParticle particle = GetFreeParticle(type);
		if (particle == null)
		{
			return null;
		}

		particle.transform.position = position;
		particle.Activate(true);
		return particle;
	}

	private cParticle GetFreeParticle(cParticle.ePFX type)
	{
		List<cParticle> pool = m_Pools[(int)type];
		for (int i = 0; i < pool.Count; i++)
		{
			if (!pool[i].gameObject.activeSelf)
			{
				return pool[i];
			}
		}

		cParticle template = GetTemplate(type);
		if (template == null)
		{
			return null;
		}

		GameObject instance = Instantiate(template.gameObject);
		instance.transform.SetParent(transform, true);
		cParticle particle = instance.GetComponent<cParticle>();
		pool.Add(particle);
		return particle;
	}

	private cParticle GetTemplate(cParticle.ePFX type)
	{
		for (int i = 0; i < m_Templates.Length; i++)
		{
			if (m_Templates[i].m_Type == type)
			{
				return m_Templates[i];
			}
		}

		return null;
	}

	private void ResetAll(cParticle.ePFX type)
	{
		List<cParticle> pool = m_Pools[(int)type];
		for (int i = 0; i < pool.Count; i++)
		{
			pool[i].Reset();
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
		for (int type = 0; type < m_Pools.Length; type++)
		{
			List<cParticle> pool = m_Pools[type];
			for (int i = 0; i < pool.Count; i++)
			{
				if (pool[i].gameObject.activeSelf)
				{
					pool[i].Pause(bPause);
				}
			}
		}
	}

	/// <summary>
	/// Gives the footstep particles the equipped court's material.
	/// </summary>
	public void UpdateCourt()
	{
		cPitchManager pitchManager = cMasterManager.GetInstance().m_PitchManager;
		int court = System.Array.IndexOf(pitchManager.m_Pitches, pitchManager.m_EquippedPitch);
		if (court < 0 || court >= m_CourtFootstepMaterials.Length)
		{
			return;
		}

		Material material = m_CourtFootstepMaterials[court];
		cParticle template = GetTemplate(cParticle.ePFX.FOOTSTEP);
		if (template != null)
		{
			SetMaterial(template, material);
		}

		List<cParticle> pool = m_Pools[(int)cParticle.ePFX.FOOTSTEP];
		for (int i = 0; i < pool.Count; i++)
		{
			SetMaterial(pool[i], material);
		}
	}

	private void SetMaterial(cParticle particle, Material material)
	{
		Renderer[] renderers = particle.GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].material = material;
		}
	}
}
