/*
 * Handles the back button on the title page. While enabled, it registers itself with the master
 * manager's back-button manager. When the button is pressed, it quits the application unless one
 * of the configured pages is open.
 */
using UnityEngine;
using ElneRex.UI;

public class cBackButtonTitlePage : MonoBehaviour, IUIBackButtonListener
{
	[Tooltip("This allows you to specifically check if pages are active before quitting the app. If they are active, ignore the close app request and perform some other button action instead.")]
	public cPage.ePage[] m_CheckForActivePagesBeforeQuitting;
	
	/// <summary>
	/// Registration follows enable and disable, so the listener is only registered while this
	/// object is active. Both calls do nothing if the master manager has no back-button manager.
	/// </summary>
	private void OnEnable()
	{
		RegisterBackButton();
	}
	
	private void OnDisable()
	{
		DeregisterBackButton();
	}
	
	public void RegisterBackButton()
	{
		if ( cMasterManager.GetInstance().m_BackButtonManager != null )
			cMasterManager.GetInstance().m_BackButtonManager.RegisterBackButton( this );
	}
	
	public void DeregisterBackButton()
	{
		if ( cMasterManager.GetInstance().m_BackButtonManager != null )
			cMasterManager.GetInstance().m_BackButtonManager.DeRegisterBackButton( this );
	}
	
	/// <summary>
	/// If any listed page is active, this returns false without quitting. If the list is null or
	/// empty, it always quits and returns true.
	/// </summary>
	public bool BackButtonPressed()
	{
		// Check if certain pages are open before quitting app.
		if( m_CheckForActivePagesBeforeQuitting != null )
		{
			for( int i = 0, l = m_CheckForActivePagesBeforeQuitting.Length; i < l; ++i )
			{
				if( cMasterManager.GetInstance().m_UIMAnager.IsPageActive( m_CheckForActivePagesBeforeQuitting[ i ] ) )
				{
					return false;
				}
			}
		}
		
		Application.Quit();
		return true;
	}
}
