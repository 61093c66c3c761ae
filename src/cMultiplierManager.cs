/*
 * Tracks a streak multiplier and shows it. IncreaseMultiplier and ResetMultiplier change a float
 * multiplier and an integer step counter. ShowMultiplier places a floating "Nx" label, plays a
 * gold particle level and a gold sound for the streak, and Update hides the label three seconds
 * later. The per-step increase is copied from the tweakables manager on Awake and on each
 * tweakables update.
 */
using UnityEngine;
using TMPro;

public class cMultiplierManager : MonoBehaviour, ITweakable
{
	public TextMeshPro m_Text;
	public Animation m_TextAnims;
	
	public ParticleSystem[] m_GoldLevels;
	
	private float m_fCurrentMultiplier = 1f;
	/// <summary>
	/// Integer count of consecutive increases, starting at 1.
	/// </summary>
	private int m_CurrentMultiplierCounter = 1;
	private float m_fMultiplierIncrease = 1f;
	
	private float m_fHideTimer;
	
	/// <summary>
	/// Any value above 0 replaces both getters' results and the displayed count and particle level.
	/// </summary>
	[Range(0, 5)]
	public int m_ForceMultiplier;
	
	void Awake()
	{
		cMasterManager.GetInstance().m_MultiplierManager = this;		
		cMasterManager.GetInstance().m_TweakablesManager.RegisterForTweakablesUpdate(this);
		UpdateTweakables();
	}
	
	void Update()
	{
		if(m_fHideTimer > 0f)
		{
			m_fHideTimer -= Time.deltaTime;
			
			if(m_fHideTimer <= 0f)
			{
				if(m_TextAnims)
				{
					m_TextAnims.Play("MultiplierExit");
				}
				else
				{
					m_Text.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void UpdateTweakables()
	{
		cTweakablesManager tweakables = cMasterManager.GetInstance().m_TweakablesManager;
		
		m_fMultiplierIncrease = tweakables.m_PointsMultiplierIncrease;
	}
	
	public void ResetMultiplier()
	{
		m_fCurrentMultiplier = 1f;
		m_CurrentMultiplierCounter = 1;
	}
	
	public void IncreaseMultiplier()
	{
		// Example: with an increase of 0.5 after a reset, two calls give a multiplier of 2.0 and a
		// counter of 3, shown as "3x".
		m_fCurrentMultiplier += m_fMultiplierIncrease;
		m_CurrentMultiplierCounter++;
	}
	
	public float GetMultiplier()
	{
		if(m_ForceMultiplier > 0)
		{
			return m_ForceMultiplier;
		}
		
		return m_fCurrentMultiplier;
	}
	
	public int GetMultiplierCount()
	{
		if(m_ForceMultiplier > 0)
		{
			return m_ForceMultiplier;
		}
		
		return m_CurrentMultiplierCounter;
	}
	
	public void ShowMultiplier( Vector3 position )
	{
		int count = m_CurrentMultiplierCounter;
		
		if(m_ForceMultiplier > 0)
		{
			count = m_ForceMultiplier;
		}
		
		// Tested on the real counter, so the label stays hidden on the first step even when a
		// forced value is set, while the particles and sound still play.
		if(m_CurrentMultiplierCounter > 1)
		{
			m_Text.transform.position = position;
			
			m_Text.SetText("{0:0}x" ,  count);
			
			if(m_TextAnims)
			{
				m_TextAnims.Play("MultiplierEnter");
			}
			else
			{
				m_Text.gameObject.SetActive(true);
			}

			m_fHideTimer = 3f;
		}
		
		PlayPFX(count);

		if (m_CurrentMultiplierCounter == 1)
		{
			cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.GOLD_1);
		}
		else if (m_CurrentMultiplierCounter == 2)
		{
			cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.GOLD_2);
		}
		else if (m_CurrentMultiplierCounter >= 3)
		{
			cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.GOLD_3);
		}
	}
	
	public void HideMultiplier()
	{
		if(m_Text.isActiveAndEnabled)
		{
			if(m_TextAnims && m_TextAnims.isPlaying)
			{
				m_TextAnims.Stop();
			}
			m_Text.gameObject.SetActive(false);
		}
		
		for(int i = 0; i < m_GoldLevels.Length; i++)
		{
			m_GoldLevels[i].Stop();
			m_GoldLevels[i].gameObject.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Counts 1 to 4 select m_GoldLevels[0] to [3]; any other count, including 0 and values above
	/// 4, uses [3], so the array needs at least four entries.
	/// </summary>
	private void PlayPFX(int count)
	{
		switch(count)
		{
			case 1:
				m_GoldLevels[0].gameObject.SetActive(true);
				m_GoldLevels[0].Play();
				break;
			case 2:
				m_GoldLevels[1].gameObject.SetActive(true);
				m_GoldLevels[1].Play();
				break;
			case 3:
				m_GoldLevels[2].gameObject.SetActive(true);
				m_GoldLevels[2].Play();
				break;
			case 4:
				m_GoldLevels[3].gameObject.SetActive(true);
				m_GoldLevels[3].Play();
				break;
			default:
				m_GoldLevels[3].gameObject.SetActive(true);
				m_GoldLevels[3].Play();
				break;
		}
	}
}
