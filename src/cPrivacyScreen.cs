using UnityEngine;

/// <summary>
/// The privacy notice: shown over the title until the player confirms it once (the title ignores
/// taps while it is up).
/// </summary>
public class cPrivacyScreen : MonoBehaviour
{
	private const string m_AcceptedKey = "PrivacyAccepted";

	void Awake()
	{
		cMasterManager.GetInstance().m_PrivacyScreen = this;
	}

	void Start()
	{
		if (PlayerPrefs.GetInt(m_AcceptedKey, 0) == 0)
		{
			cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.PRIVACY_SCREEN);
		}
	}

	/// <summary>
	/// The notice's confirm button.
	/// </summary>
	public void AcceptPrivacy()
	{
		PlayerPrefs.SetInt(m_AcceptedKey, 1);
		PlayerPrefs.Save();
		cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.PRIVACY_SCREEN);
	}
}
