/*
 * Applies quality cutbacks once in Awake and then disables itself: it can deactivate the object,
 * swap the shader on low quality, and turn shadows off below high quality.
 */
using UnityEngine;

public class cDisableOnQuality : MonoBehaviour
{
	public bool m_bDisableOnLow;
	public bool m_bDisableOnMedium;

	public Shader m_ShaderToSwap;

	public bool m_bDisableShadowsOnLowEnd;

	private void Awake()
	{
		cMasterManager.eQualityCategory quality = cMasterManager.GetInstance().GetQualityCategory();
		Renderer r = GetComponent<Renderer>();
		
		if(m_bDisableOnLow && quality == cMasterManager.eQualityCategory.LOW)
		{
			gameObject.SetActive(false);
		}
		// This covers every category but HIGH, low included.
		if(m_bDisableOnMedium && quality != cMasterManager.eQualityCategory.HIGH)
		{
			gameObject.SetActive(false);
		}

		if(quality == cMasterManager.eQualityCategory.LOW)
		{
			if(r != null)
				if(m_ShaderToSwap != null)
				{
					// The shader is set on the shared material, so all renderers using it change;
					// the time-driven material component is turned off with it.
					r.sharedMaterial.shader = m_ShaderToSwap;
				
					cMaterialTimeProperty fp = GetComponent<cMaterialTimeProperty>();
					if(fp != null)
					{
						fp.enabled = false;
					}
				}
		}


		if(m_bDisableShadowsOnLowEnd && quality != cMasterManager.eQualityCategory.HIGH)
		{
			if(r != null)
			{
				r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				r.receiveShadows = false;
			}
		}

		this.enabled = false;
	}
}
