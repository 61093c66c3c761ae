using UnityEngine;

public class cFreeGiftButtonDisplay : MonoBehaviour {

    //========================
    // We want to display it at the beginning of the run or in the menu - some devices can't show it correctly so hide it for those
    //========================
    public GameObject                           m_Button = null;

    /// <summary>
    /// Checked every frame, so the button appears as soon as the gift becomes ready.
    /// </summary>
    private void Update()
    {
        if (m_Button != null)
        {
            if (cMasterManager.GetInstance().m_FreeGiftManager.IsFreeGiftReady() )
            {
                m_Button.SetActive(true);
            }
            else
            {
                m_Button.SetActive(false);
            }
        }
    }
}
