/*
 * When enabled, shows the remote message's title and body and marks the message as shown. It shows
 * the one-button layout when the message has no URL, and the two-button layout otherwise.
 */
using ElneRex;
using ElneRex.RemoteData;
using TMPro;
using UnityEngine;

public class cFFMessageScreen : MonoBehaviour 
{
    [Header("UI")]
    public TextMeshProUGUI                       m_Title = null;
    public TextMeshProUGUI                       m_Body  = null;

    public GameObject                            m_OneButtonLayout = null;
    public GameObject                            m_TwoButtonLayout = null;

    private void OnEnable()
    {
        string title;
        string body;
        string url;
        cRemoteDataManager.GetInstance().GetFFMessageContents(out title,out body,out url);

        // The message is marked as shown as soon as the screen opens, before the player does
        // anything.
        cRemoteDataManager.GetInstance().SetFFMessageShown();

        if (m_Title != null)
        {
            m_Title.text = title;
        }

        if (m_Body != null)
        {
            m_Body.text = body;
        }

        // string.IsNullOrEmpty treats both a null URL and an empty one as having no URL.
        if (string.IsNullOrEmpty(url) && m_OneButtonLayout != null && m_TwoButtonLayout != null )
        {
            m_OneButtonLayout.SetActive(true);
            m_TwoButtonLayout.SetActive(false);
        }
        else
        {
            m_OneButtonLayout.SetActive(false);
            m_TwoButtonLayout.SetActive(true);
        }

        
    }
}
