/*
 * Each time the object is enabled, shows the shooting manager's last token reward as a
 * plus-prefixed number.
 */
using UnityEngine;
using UnityEngine.UI;

public class cTokenRewardDisplay : MonoBehaviour {
    public TMPro.TextMeshProUGUI m_Text;

    void OnEnable()
    {
        int lastTokenReward = cMasterManager.GetInstance().m_ShootingManager.m_LastTokenReward;
        m_Text.SetText("+{0}", lastTokenReward);
    }
}
