/*
 * On enable, shows the time reward per unlocked character in seconds. With m_bTotal set, it
 * multiplies that by the unlocked count, so 2 seconds with 5 unlocked shows 10. The value is
 * formatted through the localized seconds string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

using I2.Loc;

public class cTimeBonusCharacters : MonoBehaviour
{
    

    public TextMeshProUGUI m_Text;

    public bool m_bTotal = false;

    private void OnEnable()
    {
        if (m_Text)
        {
            float fFinalValue = cMasterManager.GetInstance().m_TweakablesManager.m_TimeRewardPerUnlockedCharacter;
            
            if(m_bTotal)
            {
                fFinalValue *= cMasterManager.GetInstance().m_CharacterManager.GetNumUnlockedCharacters(false);
            }

            m_Text.SetText(I2.Loc.ScriptLocalization.In_Game_UI.TimeSeconds, fFinalValue);
        }
    }
}
