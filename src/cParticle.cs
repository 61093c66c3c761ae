/*
 * Wraps a particle system that can be played, paused, and optionally switched off on its own once
 * its duration has run out.
 */
using UnityEngine;

public class cParticle : MonoBehaviour 
{
	public enum ePFX
	{
		NONE = -1,
		TOUCHDOWN_CONFETTI,
		FOOTSTEP,
		ON_FIRE,
		ON_FIRE_STATIONARY,
		COUNT
	}
	
	public ePFX m_Type = ePFX.NONE;
	
	public ParticleSystem m_ParticleSystem;
	
	public bool m_bDisableAfterPlay = false;
	private float m_fDisableAfter = 1f;
	private float m_fTimer = 0f;
	
	private void Awake()
	{
		if(m_ParticleSystem == null)
		{
			m_ParticleSystem = GetComponent<ParticleSystem>();
		}
            
        if(m_bDisableAfterPlay && m_ParticleSystem)
		{
			// The timer length is the system's duration, read once here; it stays 1 second when no
			// system is found.
			m_fDisableAfter = m_ParticleSystem.duration;
		}
	}
	
	public void Activate(bool bActive)
	{
		gameObject.SetActive(bActive);
		
		if(m_bDisableAfterPlay && bActive)
		{
			m_fTimer = m_fDisableAfter;
			this.enabled = true;
		}
		
		if(m_ParticleSystem)
		{
			m_ParticleSystem.Play(true);
		}
	}
	
	public void Reset()
	{
		gameObject.SetActive(false);
	}
	
	private void Update()
	{
		if(true == m_bDisableAfterPlay)
		{
			m_fTimer -= Time.deltaTime;
			
			if(m_fTimer < 0)
			{
				this.enabled = false;
				gameObject.SetActive(false);
			}
		}
	}

	public void Pause(bool pause)
	{
		// Acts only while this component is enabled, so a self-disabling particle that has
		// finished ignores pause and resume.
		if(m_ParticleSystem && enabled)
		{
			if(pause)
			{
				m_ParticleSystem.Pause(true);
			}
			else
			{
				m_ParticleSystem.Play(true);
			}
		}
	}
}
