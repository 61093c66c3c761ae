using TMPro;
using UnityEngine;

//=================================================================
// This component allows you to display your high score on your device
//=================================================================
public class cDisplayHighScore : MonoBehaviour
{
    /// <summary>
    /// Falls back to a TextMeshProUGUI on this object when left unset.
    /// </summary>
    public TextMeshProUGUI      m_Text;
    public string               m_LeaderboardName = "Main";

    private void OnEnable()
    {
        if ( cMasterManager.GetInstance().m_SocialManager == null )
        {
            Debug.LogError("Can't find social player manager", gameObject);
            return;
        }

        // Both managers are needed below; a missing one leaves the text unchanged.
        if (cMasterManager.GetInstance().m_PlayerSave == null)
        {
            Debug.LogError("Player Save Data cant be found", gameObject);
            return;
        }

        //Make sure that we can find the text component

        if ( m_Text == null )
        {
            m_Text = GetComponent<TextMeshProUGUI>();
            if (m_Text == null)
            {
                Debug.LogError("Can't find Text Component", gameObject);
                return;
            }
        }

        //now get the score for this level attempt
        int levelScore = cMasterManager.GetInstance().m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.PLAYER_SCORE, cSaveDataComponent_Player.eStatType.RUN_STAT);
        // now find the highscore
        int highscore = cMasterManager.GetInstance().m_SocialManager.GetMe().GetHighscore(m_LeaderboardName);

        //show the run score if it beats the highscore
        if ( highscore < levelScore)
        {
            // The leaderboard value may lag behind the run just played, so the higher of the two
            // is shown.
            highscore = levelScore;
        }
        m_Text.text = highscore.ToString();

    }

}
