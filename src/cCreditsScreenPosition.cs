/*
 * For the first second after each enable, keeps the panel's vertical anchored position at zero and
 * leaves the horizontal position alone.
 */
using UnityEngine;

public class cCreditsScreenPosition : MonoBehaviour
{
    public RectTransform                m_RectTransform;
    private float                       m_Timer = 1.0f;

    private void OnEnable()
    {
        if( m_RectTransform != null )
        {
            m_RectTransform.anchoredPosition = new Vector2(m_RectTransform.anchoredPosition.x,0.0f);
        }
        m_Timer = 1.0f;
    }

    private void Update()
    {
        // The position is reapplied on every frame of that second, so anything that moves it in
        // that time is overridden; after that it is left free.
        if( m_Timer >0.0f)
        {
            m_Timer -= Time.deltaTime;
            if( m_RectTransform != null )
            {
                m_RectTransform.anchoredPosition = new Vector2(m_RectTransform.anchoredPosition.x,0.0f);
            }
        }        
    }
}
