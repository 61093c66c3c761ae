using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A page's button; the page switches it off while it transitions in or out.
/// </summary>
public class cButton : MonoBehaviour
{
	private Button m_Button;

	public void SetInteractable(bool bInteractable)
	{
		// Fetched on first use: the page may call this before the button's object has been active.
		if (m_Button == null)
		{
			m_Button = GetComponent<Button>();
		}

		if (m_Button != null)
		{
			m_Button.interactable = bInteractable;
		}
	}
}
