/*
 * Each page registers itself with the UI manager under its enum value and starts hidden, with its
 * first child as the content that gets shown or hidden. Show and Hide make every child cButton
 * non-interactive, then either fire an Animator trigger or finish at once. With an animator, the
 * page stays in transition until TransitionInComplete or TransitionOutComplete is called. Those
 * methods turn the buttons back on, or run the page's exit action and deactivate the content.
 */
using UnityEngine;

public class cPage : MonoBehaviour 
{	
	public enum ePage
	{
		TITLE_SCREEN,
		RESULTS_SCREEN_SUCCESS,
		RESULTS_SCREEN_FAILED,
		SHOW_ADS,
		LOCKER_SCREEN,
		FREE_GIFT_SCREEN,
		RATE_ME_SCREEN,
		ALLOW_NOTIFICATIONS_SCREEN,
		GAME_TEXT,
		CHARACTER_SELECT,
		SETTINGS_SCREEN,
		CREDITS_SCREEN,
		FF_MESSAGE_SCREEN,
		CONTINUE_SHOOTING_WITH_VIDEO,
		TUTORIAL_MOVE,
		SHARE_CHARACTER_UNLOCK,
		TUTORIAL_LOCKERS,
		PITCH_SELECT,
		VIDEO_LOADING,
		END_RUN_TRANSITION,
		QUALITY_SCREEN,
		TUTORIAL_DEFENDER,
		TUTORIAL_SHOOTING,
		PRIVACY_SCREEN
	}

	public ePage				m_Page;
	private GameObject			m_PageObject;
	private Animator			m_Animator;
	
	private bool				m_bIsTransitioningIN;
	private bool				m_bIsTransitioningOUT;

	private int					m_nShownCount;

	private cButton[]			m_Buttons;

	void Awake()
	{
		if( cMasterManager.GetInstance() == null )
		{
			return;
		}

		cMasterManager.GetInstance().m_UIMAnager.RegisterPage( m_Page, this );
		m_PageObject = transform.GetChild (0).gameObject;

		// The animator is disabled until the first Show or Hide, so it plays nothing while the
		// page is idle.
		m_Animator = GetComponent<Animator>();

		if( m_Animator )
		{
			m_Animator.enabled = false;
		}

		m_Buttons = GetComponentsInChildren<cButton>(true);

		m_PageObject.SetActive ( false );
	}

	public void Show()
	{
		// Calling Show on a page that is still transitioning out starts a new transition in
		// instead of being ignored.
		if( m_PageObject.activeSelf && !m_bIsTransitioningOUT )
		{
			return;
		}

		m_PageObject.SetActive ( true );
		
		for( int i = 0; i < m_Buttons.Length; ++ i )
		{
			m_Buttons[i].SetInteractable( false );
		}

		if( m_Animator )
		{
			m_Animator.enabled = true;
			m_Animator.SetTrigger ( "TransitionIn" );
			m_bIsTransitioningIN = true;
			m_bIsTransitioningOUT = false;
		}
		else
		{
			// With no animator there is no transition, so the buttons come on at once.
			TransitionInComplete();
		}

		// Counts only the calls that actually show the page, not the ones that return early.
		m_nShownCount ++;

		// Multi-touch is turned on only while the GAME_TEXT page is showing and turned off
		// whenever any other page is shown.
		if (m_Page == ePage.GAME_TEXT) 
		{
			Input.multiTouchEnabled = true;		
		} 
		else 
		{
			Input.multiTouchEnabled = false;		
		}
	}

	public void Hide()
	{
		if( !m_PageObject.activeSelf )
		{
			return;
		}
		
		for( int i = 0; i < m_Buttons.Length; ++ i )
		{
			m_Buttons[i].SetInteractable( false );
		}

		// With an animator the content stays active until TransitionOutComplete. Without one it is
		// deactivated here, and the per-page exit actions below are not run.
		if( m_Animator )
		{
			m_Animator.enabled = true;
			m_Animator.SetTrigger ( "TransitionOut" );
			m_bIsTransitioningOUT = true;
		}
		else
		{
			m_PageObject.SetActive( false );
		}

		m_bIsTransitioningIN = false;
	}

	public void TransitionInComplete()
	{
		m_bIsTransitioningIN = false;

		if( m_Buttons != null )
		{
			for( int i = 0; i < m_Buttons.Length; ++ i )
			{
				if( m_Buttons[i] != null )
				{
					m_Buttons[i].SetInteractable( true );
				}
			}
		}
	}

	public void TransitionOutComplete()
	{
		if( m_Animator )
		{
			m_Animator.enabled = false;
		}

		m_bIsTransitioningOUT = false;
		
		// Exit actions depend on the page: ad interstitials for the character select and settings
		// pages, and a recorded close time for the ads page.
		switch( m_Page )
		{
		case ePage.CHARACTER_SELECT:
			cMasterManager.GetInstance().m_CharacterManager.ShowInterstitalOnExitCharacterSelectScreen();
			break;
		case ePage.SETTINGS_SCREEN:
			AdFrameworkManager.GetInstance().ShowInterstitial( "Settings" );
			break;
		case ePage.SHOW_ADS:
			cMasterManager.GetInstance().m_GameManager.SetAdsPageClosedTime();
			break;
		}

		if( m_PageObject )
		{
			m_PageObject.SetActive( false );
		}	
	}

	public bool IsInTransition()
	{
		return  m_bIsTransitioningIN || m_bIsTransitioningOUT;
	}

	public bool IsPageActive()
	{
		if( m_PageObject )
		{
			return m_PageObject.activeSelf;
		}

		return false;
	}

	public int GetShownCount()
	{
		return m_nShownCount;
	}

	public UnityEngine.Animator GetAnimator()
	{
		return m_Animator;
	}
}
