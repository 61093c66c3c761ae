/*
 * Shows a "+value" text popup at a given position by activating the parent object, copies an
 * animated alpha field into the text colour every frame, and hides the parent once the animation
 * stops playing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cAnimatedPoints : MonoBehaviour
{
	public Animation m_Animation = null;
	/// <summary>
	/// Driven by the animation each frame; Update writes it into the alpha of the colour cached in
	/// Awake.
	/// </summary>
	public float m_fAlpha = 0.0f;
	public TextMeshPro m_Text = null;
	Color newColor;

	void Awake()
	{
		newColor = m_Text.color;
	}

	// Update is called once per frame
	void Update ()
	{
		newColor.a = m_fAlpha;
		m_Text.color = newColor;

		if (!m_Animation.isPlaying)
		{
			transform.parent.gameObject.SetActive(false);
		}
	}

	public void Activate(Vector3 position, int value)
	{
		m_Text.SetText("+{0}", value);
		transform.parent.position = position;
		transform.parent.gameObject.SetActive(true);
	}

	public void Disable()
	{
		transform.parent.gameObject.SetActive(false);
	}
}
