/*
 * Writes the localised disable-ads label, with the DisableAds reward amount in place of [amount];
 * this runs on enable and whenever UpdateButtonText is called.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class cDisableAdsText : MonoBehaviour {

    public TextMeshProUGUI  m_DisableText;

    private void OnEnable()
    {
        UpdateButtonText();
    }

    public void UpdateButtonText()
    {
        if( m_DisableText != null)
        {
            int reward = AdFrameworkInterface.GetInstance().GetRewardForNonPremiumCurrency("DisableAds");
            // A zero reward is shown as 1: a reward of 0 shows "1", and a reward of 3 shows "3".
            reward = reward == 0 ? 1 : reward;
            m_DisableText.text = ScriptLocalization.In_Game_UI.AdvertsDisable;
            m_DisableText.text = m_DisableText.text.Replace("[amount]", reward.ToString());
        }
    }
}
