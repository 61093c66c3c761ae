/*
 * On enable, looks up the time bonus for the shooting manager's last bonus type and shows it
 * formatted with the localized seconds string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class cTimeBonusResult : MonoBehaviour
{
    public TextMeshProUGUI m_Text;

    public Image m_Icon;

    private void OnEnable()
    {
        if(m_Text)
        {
            float fFinalValue = cMasterManager.GetInstance().m_TimeManager.GetTimeBonusFromType(cMasterManager.GetInstance().m_ShootingManager.m_LastTimeBonus);

            m_Text.SetText(I2.Loc.ScriptLocalization.In_Game_UI.TimeSeconds,fFinalValue);
        }
    }
}
