/*
 * Labels a sound toggle On or Off from the player's saved music-disabled setting. The label is
 * refreshed on enable and whenever UpdateButtonText is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class cSoundEnabledText : MonoBehaviour
{
	public TextMeshProUGUI						m_ButtonText = null;


	private void OnEnable()
	{
		UpdateButtonText();
	}

	public void UpdateButtonText()
	{
		if ( m_ButtonText != null )
		{
			if ( cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting( cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC ) == true )
			{
				m_ButtonText.text = I2.Loc.ScriptLocalization.In_Game_UI.Off;
                // If the localized string comes back empty, the literal English word is used
                // instead, so the label is never blank.
                if(m_ButtonText.text == string.Empty)
                {
                    m_ButtonText.text = "Off";
                }
			}
			else
			{
				m_ButtonText.text = I2.Loc.ScriptLocalization.In_Game_UI.On;
                if (m_ButtonText.text == string.Empty)
                {
                    m_ButtonText.text = "On";
                }
			}
		}
	}
}
