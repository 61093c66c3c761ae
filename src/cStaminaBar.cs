/*
 * Drives a bar through the material's _Level float, starting full. Updates are clamped to 0–1, and
 * SetEnabled shows or hides the parent object.
 */
using UnityEngine;

public class cStaminaBar : MonoBehaviour
{
	[HideInInspector]
	private Material m_Material;
	
	void Awake()
	{
		// Reading .material gives this renderer its own material instance, so changing _Level
		// leaves other renderers unchanged.
		m_Material = this.GetComponent<Renderer>().material;
		m_Material.SetFloat("_Level", 1.0f);
	}
	
	public void UpdateBar(float percentage)
	{
		percentage = Mathf.Clamp(percentage, 0.0f, 1.0f);
		m_Material.SetFloat("_Level", percentage);
	}
	
	public void SetEnabled(bool bEnabled)
	{
		transform.parent.gameObject.SetActive(bEnabled);
	}
}
