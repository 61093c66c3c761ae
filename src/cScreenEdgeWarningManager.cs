/*
 * Scales the countdown warning against a 640 x 960 reference screen: Show starts it 0.5 oversized
 * on x and y and eases it down, and Hide eases it back up, then deactivates it.
 */
using UnityEngine;

public class cScreenEdgeWarningManager : MonoBehaviour
{
	public GameObject m_Countdown;

	private float xScale;
	private float yScale;
	private Vector3 m_OffsetScale = new Vector3(0.5f, 0.5f, 0f);

	private Vector3 m_TargetScale;

	private bool m_bHiding;

	private Vector3 m_Velocity = Vector3.zero;

	private void Awake()
	{
		cMasterManager.GetInstance().m_ScreenEdgeWarningManager = this;
		UpdateScreenSize();
	}

	public void Show()
	{
		m_TargetScale = new Vector3(xScale, yScale, 1f);
		m_Countdown.transform.localScale = m_TargetScale + m_OffsetScale;

		m_Countdown.gameObject.SetActive(true);
		m_bHiding = false;
		m_Velocity = Vector3.zero;
	}

	public void Hide()
	{
		m_TargetScale = new Vector3(xScale, yScale, 1f) + m_OffsetScale;
		m_bHiding = true;
		m_Velocity = Vector3.zero;
	}

	public void UpdateScreenSize()
	{
		// On a 1280 x 1920 screen both scales are 2, so Show runs from (2.5, 2.5, 1) to (2, 2, 1).
		xScale = Screen.width/640f;
		yScale = Screen.height/960f;
	}

	private void Update()
	{
		// Unity compares vectors approximately, so SmoothDamp counts as arrived once close enough
		// and the hide can finish.
		if(m_TargetScale != m_Countdown.transform.localScale)
		{
			m_Countdown.transform.localScale = Vector3.SmoothDamp(m_Countdown.transform.localScale, m_TargetScale, ref m_Velocity, 0.35f);
		}
		else if(m_bHiding)
		{
			m_Countdown.gameObject.SetActive(false);
			m_bHiding = false;		
		}
	}

}
