/*
 * Advances a match clock scaled by an acceleration factor, clamps it at 90 minutes (5400 seconds),
 * and mirrors it as MM:SS text on an optional label. UpdateTime, Reset and SetHalftime each change
 * the stored time and then call SetTime to refresh the text.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class cGameTimer : MonoBehaviour
{
    public TMPro.TextMeshProUGUI m_TimerText;
    private float m_Time;

    public float m_TimeAcceleration = 100.0f;
  

    private StringBuilder m_sb = new StringBuilder();

    public float GetTimeAcceleration()
    {
        return m_TimeAcceleration;
    }

    public int GetTime()
    {
        return (int) (m_Time);
    }

    public string GetTimeAsString()
    {
        if (m_TimerText != null)
        {
            return (m_TimerText.text);
        }
        else
        {
            return (string.Empty);
        }
    }

    public bool UpdateTime()
    {
        // With the default factor of 100, one real second adds 100 game seconds, so the full 5400
        // seconds pass in 54 real seconds.
        m_Time += Time.deltaTime * m_TimeAcceleration;

        if (m_Time > (60*90))
        {
            m_Time = 90*60;
        }

        SetTime();

        // False tells the caller the full 90 minutes have elapsed.
        if(m_Time >= 90*60)
        {
            return (false);
        }

        return (true);
    }

    public void Reset()
    {
        m_Time = 0.0f;

        SetTime();
    }

    public void SetHalftime()
    {
        m_Time =(60 * 45);
        SetTime();
    }

    private void SetTime()
    {
        m_sb.Remove(0, m_sb.Length);

        int minutes = Mathf.FloorToInt(m_Time / 60);
        // For example, 2725.7 seconds gives 45 minutes and 25 seconds, shown as 45:25.
        int seconds = Mathf.FloorToInt(m_Time % 60);

        m_sb.Append(minutes.ToString("D" + 2));
        m_sb.Append(":");
        m_sb.Append(seconds.ToString("D" + 2));

        if (m_TimerText != null)
        {
            m_TimerText.text = m_sb.ToString();
        }
    }

   
}
