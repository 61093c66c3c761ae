/*
 * Starts the game from the title menu when a press lands outside any active listed button and away
 * from the screen's top and bottom edges. Each frame, a press is passed to TappedToPlay for the
 * position test, then open blocking pages or a UI transition can still cancel the start.
 */
using UnityEngine;

public class cTapToPlay : MonoBehaviour
{
	//Disable tap control when these buttons are active
	public RectTransform[] m_ButtonRect;
	
	void Update()
	{
		// Taps are ignored outside the title menu state.
		if(cMasterManager.GetInstance().m_GameManager.m_State != cGameManager.eState.TITLE_SCREEN_MENU)
		{
			return;
		}

		float xx=0, yy=0;
		if(cMasterManager.GetInstance().m_InputManager.IsPressed(out xx,out yy))
		{
			Vector2 Pos = new Vector2(xx, yy);

			if(TappedToPlay(Pos))
			{

				// Any of these open pages, or a running transition, stops the start.
				if(cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.SHARE_CHARACTER_UNLOCK))
				{
					return;
				}
				if(cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.CHARACTER_SELECT))
				{
					return;
				}
				if(cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.RESULTS_SCREEN_FAILED))
				{
					return;
				}
				if(cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.FREE_GIFT_SCREEN))
				{
					return;
				}
				if(cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.PRIVACY_SCREEN))
				{
					return;
				}
				if(cMasterManager.GetInstance().m_UIMAnager.IsTransitioning())
				{
					return;
				}
				cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_GAME_START);
			}
		}
	}

	public bool TappedToPlay(Vector2 inputPos)
	{
		for(int index = 0, length = m_ButtonRect.Length; index < length; index++)
		{
			// Null or inactive buttons are skipped, so they never block a tap.
			if(m_ButtonRect[index] == null)
			{
				continue;
			}
			if(!m_ButtonRect[index].gameObject.activeSelf)
			{
				continue;
			}
			if(RectTransformUtility.RectangleContainsScreenPoint(m_ButtonRect[index], inputPos, cMasterManager.GetInstance().m_UIMAnager.m_UICamera))
			{
				return false;
			}
		}
		//Look for taps in the middle of the screen to start game
		int unusableArea = Screen.height / 16;
		// With a Screen.height of 1920, unusableArea is 120, so only y from 120 up to, but not
		// including, 1800 is accepted.
		if(inputPos.y < (unusableArea) ||
		   (Screen.height - inputPos.y) <= (unusableArea))
		{
			return false;
		}
		return true;
	}
}
