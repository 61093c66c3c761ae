using UnityEngine;

/// <summary>
/// Reads the first touch (or the mouse) once a frame: a press that began this frame with its
/// position, and per touch one pass gesture, a horizontal swipe or else a tap on a screen half.
/// </summary>
public class cInputManager : MonoBehaviour
{
	private bool			m_bPressed;
	private Vector2			m_PressPosition;

	private bool			m_bTouching;
	private bool			m_bSwiped;
	private int				m_iPass;

	#region mono_behaviour
	void Awake()
	{
		cMasterManager.GetInstance().m_InputManager = this;
	}

	void OnDisable()
	{
		ResetInput();
	}

	/// <summary>
	/// The results live until the next Update, so every reader sees them once whatever the script
	/// order.
	/// </summary>
	void Update()
	{
		m_bPressed = false;
		m_iPass = 0;

		bool bBegan, bEnded;
		Vector2 position;
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			position = touch.position;
			bBegan = touch.phase == TouchPhase.Began;
			bEnded = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
		}
		else
		{
			position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			bBegan = Input.GetMouseButtonDown(0);
			bEnded = Input.GetMouseButtonUp(0);
		}

		if (bBegan)
		{
			m_bPressed = m_bTouching = true;
			m_bSwiped = false;
			m_PressPosition = position;
		}

		if (!m_bTouching)
		{
			return;
		}

		// A touch gives one pass: the first frame it has moved far enough sideways, or else its
		// release, taken as a tap on the half of the screen where it began.
		float fSwipe = position.x - m_PressPosition.x;
		if (!m_bSwiped && Mathf.Abs(fSwipe) > cMasterManager.GetInstance().m_TweakablesManager.m_fSwipeMinimumLength)
		{
			m_bSwiped = true;
			m_iPass = fSwipe > 0.0f ? 1 : -1;
		}

		if (bEnded)
		{
			if (!m_bSwiped)
			{
				m_iPass = m_PressPosition.x < Screen.width * 0.5f ? -1 : 1;
			}
			m_bTouching = false;
		}
	}
	#endregion

	#region functions
	public bool IsPressed()
	{
		return m_bPressed;
	}

	public bool IsPressed(out float x, out float y)
	{
		x = m_PressPosition.x;
		y = m_PressPosition.y;
		return m_bPressed;
	}

	/// <summary>
	/// True on the frame a touch makes its pass; bRight says toward which side.
	/// </summary>
	public bool GetPass(out bool bRight)
	{
		bRight = m_iPass > 0;
		return m_iPass != 0;
	}

	/// <summary>
	/// Drops this frame's press and the touch in progress, so it makes no pass either.
	/// </summary>
	public void ResetInput()
	{
		m_bPressed = m_bTouching = false;
		m_iPass = 0;
	}
	#endregion
}
