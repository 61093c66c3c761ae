/*
 * Writes a yardage number into the attached TextMeshPro, with a leading < for BACKWARD or a
 * trailing > for FORWARD.
 */
using UnityEngine;
using TMPro;

public class cYardageTextUpdater : MonoBehaviour
{
    public enum eText
    {
        BACKWARD,
        FORWARD,

        COUNT
    }

    public eText m_TextType;

    private TextMeshPro m_Text;

    private void Awake()
    {
        m_Text = GetComponent<TextMeshPro>();
    }

    public void UpdateText(int value)
    {
        // COUNT matches no case and leaves the text as it is, while FORWARD with 12 shows 12>.
        switch (m_TextType)
        {
            case eText.BACKWARD:
                m_Text.SetText("<{0}", value);
                break;
            case eText.FORWARD:
                m_Text.SetText("{0}>", value);
                break;
        }
    }
}
