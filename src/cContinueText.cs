/*
 * When enabled, fills the label with the localised continue message that matches how the run
 * failed, as reported by the run manager.
 */
using TMPro;
using UnityEngine;
using I2.Loc;

public class cContinueText : MonoBehaviour
{
    public TextMeshProUGUI  m_Text;

    private void OnEnable()
    {
        if( m_Text)
        {
            // The placeholder stays if the fail state matches none of the three cases below.
            string text = "Temp";
            switch( cMasterManager.GetInstance().m_RunManager.GetFailedState() )
            {
                case cRunManager.eFailState.FAIL_PASS:
                    text = ScriptLocalization.In_Game_UI.ContinuePass;
                    break;
                case cRunManager.eFailState.FAIL_SHOOTING:
                    text = ScriptLocalization.In_Game_UI.ContinueShooting;
                    break;
                case cRunManager.eFailState.FAIL_TIME:
                    text = ScriptLocalization.In_Game_UI.ContinueTime;
                    float timeReward = cMasterManager.GetInstance().m_TweakablesManager.m_TimeRewardForContinue;
                    // For a time failure, the [amount] token becomes the time reward with one
                    // decimal; for example, 5 is shown as "5.0".
                    text = text.Replace("[amount]", timeReward.ToString("0.0"));
                    break;
            }
            m_Text.SetText(text);
        }
    }
}
