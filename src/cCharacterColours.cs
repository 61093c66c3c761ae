/*
 * Tints a character's child renderers through one MaterialPropertyBlock, so team, skin and hair
 * colours and an on-fire amount reach the shader without editing material assets. The renderer
 * list is gathered lazily on first use and never refreshed, so renderers added under the character
 * later are not tinted. Mascots skip colouring entirely.
 */
using UnityEngine;
using System.Collections.Generic;

public class cCharacterColours : MonoBehaviour
{
	private bool m_bInitialised;

	private List<Renderer> m_RenderersList = new List<Renderer>();
	private int m_RenderesCount;
	private MaterialPropertyBlock m_MaterialPropertyBlock;
	[HideInInspector]
	public Color m_NumberColour;

	public bool m_bIsMascot = true;

	private void Initialise()
	{
		m_MaterialPropertyBlock = new MaterialPropertyBlock();

		// Inactive children are included; renderers tagged MARKER_NUMBER stay out of the list and
		// keep their own look.
		var renders = GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renders.Length; ++i)
		{
			if (renders[i].CompareTag("MARKER_NUMBER"))
			{
				continue;
			}

			m_RenderersList.Add(renders[i]);
		}

		m_RenderesCount = m_RenderersList.Count;
		m_bInitialised = true;
	}

	public void UpdateColours(Material shirtMaterial, cTeamColours teamColours, Color skinColour, Color hairColour)
    {
		if (m_bIsMascot)
		{
			return;
		}

		if (!m_bInitialised)
		{
			Initialise();
		}

		m_NumberColour = teamColours.Number;

		m_MaterialPropertyBlock.SetColor("_Shoe", teamColours.Shoe);
		m_MaterialPropertyBlock.SetColor("_Jersey_Main", teamColours.JerseyMain);
		m_MaterialPropertyBlock.SetColor("_Jersey_Alt", teamColours.JerseyAlt);
		m_MaterialPropertyBlock.SetColor("_Shorts", teamColours.Shorts);

		m_MaterialPropertyBlock.SetColor("_Hair", hairColour);
		m_MaterialPropertyBlock.SetColor("_Skin", skinColour);

		for (int i = 0; i < m_RenderesCount; ++i)
		{
			m_RenderersList[i].SetPropertyBlock(m_MaterialPropertyBlock);
		}

		// Only renderers with shadow casting off get the shirt material; the rest keep theirs.
		if (shirtMaterial != null)
		{
			for (int i = 0; i < m_RenderesCount; ++i)
			{
				if (m_RenderersList[i].shadowCastingMode == UnityEngine.Rendering.ShadowCastingMode.Off)
				{
					m_RenderersList[i].material = shirtMaterial;
				}
			}
		}
    }

	public void SetOnFire()
    {
    }

	public void TurnOffFire()
	{
	}

	private void UpdateOnFire(int onFireAmount)
	{
		if (!m_bInitialised)
		{
			Initialise();
		}

		// The amount is clamped to 0..4 and scaled by 0.2, so 3 gives 0.6 and 7 gives 0.8.
		int value = Mathf.Max(0, onFireAmount);
		value = Mathf.Min(value, 4);

		m_MaterialPropertyBlock.SetFloat("_OnFire", 0.2f * value);

		for (int i = 0; i < m_RenderesCount; ++i)
		{
			m_RenderersList[i].SetPropertyBlock(m_MaterialPropertyBlock);
		}
	}
}
