using UnityEngine;

public class cFBInviteButton : MonoBehaviour {

    //========================
    // We want to display it at the beginning of the run or in the menu - some devices can't show it correctly so hide it for those
    //========================
    public GameObject                           m_FBLikeButton = null;

    /// <summary>
    /// Only ever hides the button; it is never shown again from here.
    /// </summary>
    private void OnEnable()
    {
        if (m_FBLikeButton == null)
        {
            return;
        }

        if (!ElneRex.FFSocial.cFacebookManager.GetInstance().CanInviteFriendsWithoutBeingLoggedIn())
        {
            m_FBLikeButton.SetActive(false);
        }
    }
}
