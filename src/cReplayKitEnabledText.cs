/*
 * Sets a button label to the localized N/A, On or Off. It shows N/A when ReplayKit is unavailable,
 * and otherwise follows the player's saved ReplayKit setting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class cReplayKitEnabledText : MonoBehaviour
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
			// Availability is checked first, so the saved setting is ignored whenever ReplayKit is
			// unavailable.
			if ( ElneRex.FatApp.GetInstance().IsReplayKitAvailable() == false )
			{
				m_ButtonText.text = I2.Loc.ScriptLocalization.In_Game_UI.NA;
			}
			else if ( cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting( cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT ) == true )
			{
				m_ButtonText.text = I2.Loc.ScriptLocalization.In_Game_UI.On;
			}
			else
			{
				m_ButtonText.text = I2.Loc.ScriptLocalization.In_Game_UI.Off;
			}
		}
	}
}
