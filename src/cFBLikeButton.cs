using UnityEngine;

public class cFBLikeButton : MonoBehaviour {

    //========================
    // We want to display it at the beginning of the run or in the menu - once we have a like disable this type
    //========================
    public GameObject                           m_FBLikeButton = null;

    /// <summary>
    /// Hides the button once the like setting is saved; it is never re-shown from here.
    /// </summary>
    private void OnEnable()
    {
        if (m_FBLikeButton == null)
        {
            return;
        }

        bool bHasLiked = cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_LIKED_FB_PAGE);
        if (bHasLiked)
        {
            m_FBLikeButton.SetActive(false);
        }
    }

    /// <summary>
    /// Same check as OnEnable, for calling after the like setting may have changed while the screen
    /// is open.
    /// </summary>
    public void UpdateButton()
    {
        if (m_FBLikeButton == null)
        {
            return;
        }

        bool bHasLiked = cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_LIKED_FB_PAGE);
        if (bHasLiked)
        {
            m_FBLikeButton.SetActive(false);
        }
    }
}
