/*
 * Shows unlocked characters over total characters, such as "3/12", refreshing the label at most
 * every half second while enabled.
 */
using TMPro;
using UnityEngine;

public class cDisplayNumUnlockedCharacters : MonoBehaviour
{
    private const float m_UpdateInterval = 0.5f;      //update 2 times a second 


    //=========================
    // Display
    //=========================
    [Header("Display")]
    public TextMeshProUGUI m_Text;

    float                           m_UpdateTimer = 0.0f;

    private void OnEnable()
    {
        // Starting the timer at the interval makes the first Update refresh at once, instead of
        // half a second later.
        m_UpdateTimer = m_UpdateInterval;
    }


    void Update()
    {
        m_UpdateTimer += Time.deltaTime;
        if ( m_UpdateTimer >= m_UpdateInterval )
        {
            if ( m_Text == null )
            {
                m_Text = GetComponent<TextMeshProUGUI>();
                if (m_Text == null)
                {
                    Debug.LogError("Text Mesh Pro Component not attached", gameObject);
                    // Returning before the timer is reset means the component lookup is retried on
                    // every later frame.
                    return;
                }
            }

            int numUnlockCharacters = cMasterManager.GetInstance().m_CharacterManager.GetNumUnlockedCharacters(true);
            int totalCharacters = cMasterManager.GetInstance().m_CharacterManager.GetNumOfCharacters();
            m_Text.SetText("{0}/{1}",numUnlockCharacters,totalCharacters);

            // The timer is reset to zero rather than reduced by the interval, so any time past the
            // threshold is dropped.
            m_UpdateTimer = 0.0f;
        }
    }

}
