using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Drives a float shader property over time on an Image, Renderer or TMP sub-mesh material.
/// </summary>
public class cMaterialTimeProperty : MonoBehaviour 
{
    public Image m_Image;
	public Renderer m_Renderer;
	public TMP_SubMeshUI m_TMPSubMeshUI;
	
	public string m_MaterialPropertyName = "_MaterialTime";

	public float m_CurrentTime;
	public float m_TimeMultiplier = 1f;
	public float m_TimeMax = 1f;

	protected Material m_MaterialInstance;

	// Use this for initialization
	void Start () 
	{
        if (m_Image != null)
        {
            SetupImageMaterial();
        }

		if(m_Renderer != null)
		{
			SetupRendererMaterial();
		}

		if(m_TMPSubMeshUI != null)
		{
			SetupInlineGraphicMaterial();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_MaterialInstance == null)
			return;

		m_CurrentTime += Time.deltaTime * m_TimeMultiplier;

		// Wraps by subtracting, so with max 1 a value of 1.05 becomes 0.05, keeping the phase.
		if(m_CurrentTime > m_TimeMax)
			m_CurrentTime -= m_TimeMax;
	
		m_MaterialInstance.SetFloat(m_MaterialPropertyName, m_CurrentTime);
	}
	
	private void SetupImageMaterial()
	{		
		// The first target sets the instance; later targets reuse it, so all three share one
		// material. An image's material is shared, so the image gets a copy of its own.
		if(m_MaterialInstance == null)
        {
            m_MaterialInstance = new Material(m_Image.material);
        }
        if(m_MaterialInstance) 
        {
            m_Image.material = m_MaterialInstance;
        }
	}
	
	public void SetupRendererMaterial(bool bForceChange = false) 
	{		
		if(m_MaterialInstance == null || bForceChange)
        {
			// On a forced change the old instance is destroyed before a new copy is taken, so
			// copies do not pile up; one the renderer still uses is kept, as it comes back again.
			if(m_MaterialInstance && m_MaterialInstance != m_Renderer.sharedMaterial) Destroy(m_MaterialInstance);

            m_MaterialInstance = m_Renderer.material;
        }
        else if(m_MaterialInstance) 
        {
            m_Renderer.material = m_MaterialInstance;
        }
	}

	void OnDestroy()
	{
		// The copy made for this component goes with it.
		if(m_MaterialInstance) Destroy(m_MaterialInstance);
	}

	private void SetupInlineGraphicMaterial()
	{
		if(m_MaterialInstance == null)
        {
            m_MaterialInstance = m_TMPSubMeshUI.material;
        }
        
        if(m_MaterialInstance) 
        {
            m_TMPSubMeshUI.material = m_MaterialInstance;
        }
	}
}
