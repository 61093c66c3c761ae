/*
 * Drives a timer bar whose width tracks a fraction between a minimum and maximum width, and
 * switches bar, icon and text colours when the fraction crosses a red threshold. Show plays the
 * intro, shows the text and starts a two-second timer, after which Update swaps the text for the
 * icon. UpdateBar compares each fraction with the previous one to detect crossings, pulses the red
 * colours while at or below the threshold, and writes the time manager's current time into the
 * text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class cTimerBar : MonoBehaviour {
    public Animation m_Animation;

    public Animation m_TextAnimation;

    public Image m_Icon;

    public Image m_Bar;

    public TMPro.TextMeshProUGUI m_Text;

    public float m_fMaxBarWidth = 476.0f;

    public float m_fMinBarWidth = 83f;

    public Color m_TextOKColour = Color.green;

    public Color m_TextWarningColour = Color.red;

    public Color m_GreenColour = Color.green;

    public Color m_RedColour1 = Color.red;

    public Color m_RedColour2 = Color.red;

    [Range(0, 1)]
    public float m_fRedPercentage = 0.2f;

    private float m_fRedColourPulseTimer;

    private RectTransform m_BarRectTransform;

    private float m_fPreviousPercentage;

    private bool m_bShown = false;

    private float m_fIconTimer = 0.0f;

    bool m_bFirstUpdateSinceShowBar = false;

    void Awake()
    {
        // UpdateBar does nothing until this RectTransform is cached.
        if (m_BarRectTransform == null)
        {
            m_BarRectTransform = m_Bar.GetComponent<RectTransform>();
        }
    }

    void Update()
    {
        if (m_fIconTimer > 0.0f)
        {
            m_fIconTimer -= Time.deltaTime;
            if (m_fIconTimer <= 0.0f)
            {
                m_fIconTimer = 0.0f;
                ShowText(false);
            }
        }
    }

    public void Show()
    {
        m_bShown = true;
        m_Animation.Play("TimerBarIntro");
        ShowText(true);
        m_fIconTimer = 2.0f;
	    m_bFirstUpdateSinceShowBar = true;
    }

    public void Hide()
    {
        if (m_bShown == true)
        {
            m_bShown = false;
            m_Animation.Play("TimerBarOutro");
        }
    }

    public void ShowText(bool text)
    {
        if (text == true)
        {
            m_TextAnimation.Play("TimerBarShowText");
        }
        else
        {
            m_TextAnimation.Play("TimerBarShowIcon");
        }
    }

    public void UpdateBar(float percentage)
    {
        if (m_BarRectTransform == null)
        {
            return;
        }

        percentage = Mathf.Min(percentage, 1.0f);

        // With the default widths, 0.5 gives 83 + 393 * 0.5 = 279.5; values above 1 are capped,
        // values below 0 are not.
        float width = m_fMinBarWidth + (m_fMaxBarWidth - m_fMinBarWidth) * percentage;

        m_BarRectTransform.sizeDelta = new Vector2(width, m_BarRectTransform.sizeDelta.y);

        Color textColour = m_Text.color;
        float fTextAlpha = textColour.a;

        Color iconColour = m_Icon.color;
        float fIconAlpha = iconColour.a;

        // Crossing detection only reacts to a change across the threshold, so the first update
        // after Show raises the warning at once if the fraction already starts low.
        if(m_bFirstUpdateSinceShowBar==true)
        {
            if (percentage <= m_fRedPercentage)
            {
                m_fRedColourPulseTimer = 0;
                m_Text.color = m_TextWarningColour;
                cMasterManager.GetInstance().m_ScreenEdgeWarningManager.Show();
            }

            m_bFirstUpdateSinceShowBar = false;
        }

        // Moving from above to at-or-below the threshold restarts the pulse and shows the
        // screen-edge warning once per crossing.
        if (m_fPreviousPercentage > m_fRedPercentage && percentage <= m_fRedPercentage)
        {
            m_fRedColourPulseTimer = 0;
            m_Bar.color = m_RedColour1;
            m_Icon.color = m_RedColour1;
            m_Text.color = m_TextWarningColour;

            cMasterManager.GetInstance().m_ScreenEdgeWarningManager.Show();
        }
        else if ( m_fPreviousPercentage <= m_fRedPercentage && percentage > m_fRedPercentage ) 
        {
            m_Bar.color = m_GreenColour;
            m_Icon.color = m_GreenColour;
            m_Text.color = m_TextOKColour;
        }
        else if (percentage <= m_fRedPercentage)
        {
            m_fRedColourPulseTimer += Time.deltaTime;

            // The sine makes the blend rise to the second red and back within one second; Lerp
            // clamps the negative half, so the first red then holds for one second.
            Color colour = Color.Lerp(m_RedColour1, m_RedColour2, Mathf.Sin(m_fRedColourPulseTimer * Mathf.PI));
            m_Icon.color = colour;
            m_Bar.color = colour;
        }

        m_fPreviousPercentage = percentage;

        m_Text.SetText("{0:1}", cMasterManager.GetInstance().m_TimeManager.GetTime());
    }
}
