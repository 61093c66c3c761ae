using UnityEngine;

//========================
// This script can be used on a page to set whether it is active depending on the current game state determined by the game manager.
//========================
public class cEnableOnGameState : MonoBehaviour {

    //========================
    // Enable or disable the game object. If you want more complicated states, write a component that overrides this one.
    //========================
    public GameObject                           m_ObjectToEnable = null;

    public cGameManager.eState                  m_EnableOnState = cGameManager.eState.ALLOW_NOTIFICATIONS_SCREEN;
    public cGameManager.eState                  m_EnableOnSecondaryState = cGameManager.eState.NONE;
    public bool                                 m_bEnableObject = true;
    public bool                                 m_bDayCompleted;

    void OnEnable()
    {
        if (m_ObjectToEnable != null)
        {
            // Either the primary or the secondary state counts as a match; with the secondary left
            // as NONE only the primary matters.
            if (cMasterManager.GetInstance().m_GameManager.m_State == m_EnableOnState || cMasterManager.GetInstance().m_GameManager.m_State == m_EnableOnSecondaryState )
            {
                // With day completed set, a matching state leaves the object exactly as it was.
                if (m_bDayCompleted)
                {
                }
                else
                {
                    m_ObjectToEnable.SetActive(m_bEnableObject);
                }
            }
            else
            {
                // Any other state sets the opposite of m_bEnableObject.
                m_ObjectToEnable.SetActive(!m_bEnableObject);
            }
        }
        else
        {
            Debug.LogError("Missing reference: " + gameObject.name);
        }
    }
}
