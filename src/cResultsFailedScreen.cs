/*
 * On enable, picks which purchase prompt the failed results screen shows, then starts the confetti
 * and the results sting. When logged in to Google services, the no-ads popup is shown every
 * m_ShowNoAdsPurchaseFrequency completed runs while its item balance is 0, and the suggested
 * character is shown otherwise. When logged out, both are hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cResultsFailedScreen : MonoBehaviour
{
	public cSuggestedPurchase						m_SuggestedCharacterObject = null;

	public cRemoveAdsPurchase						m_NoAdsPopup = null;

	public GameObject								m_Confetti = null;

	public int										m_ShowNoAdsPurchaseFrequency = 4;


	private void OnEnable()
	{
		bool                            canDisplayArcadeProPurchase = cMasterManager.GetInstance().m_GoogleServicesManager.IsLoggedIn();
		bool                            showNoAdsPurchase = false;

		int                             kNumRuns = cMasterManager.GetInstance().m_PlayerSave.GetNumberOfCompletedRuns();
		// With a frequency of 4, run counts 0, 4, 8 and so on qualify.
		if ( kNumRuns % m_ShowNoAdsPurchaseFrequency == 0 &&
		     m_NoAdsPopup != null && cMasterManager.GetInstance().m_StoreManager.GetItemBalance( m_NoAdsPopup.m_SoomlaItemID ) == 0 )
		{
			showNoAdsPurchase = true;
		}


		//  If we are logged in we can show one of these two.
		if ( canDisplayArcadeProPurchase == true )
		{
			if ( m_NoAdsPopup != null )
			{
				m_NoAdsPopup.gameObject.SetActive( showNoAdsPurchase );
			}

			if ( m_SuggestedCharacterObject != null )
			{
				// When logged in and both are assigned, exactly one of the two is active.
				m_SuggestedCharacterObject.gameObject.SetActive( !showNoAdsPurchase );
			}
		}
		else
		{
			if ( m_NoAdsPopup != null )
			{
				m_NoAdsPopup.gameObject.SetActive( false );
			}

			if ( m_SuggestedCharacterObject != null )
			{
				m_SuggestedCharacterObject.gameObject.SetActive( false );
			}
		}


		if ( m_Confetti != null )
		{
			m_Confetti.SetActive( true );

			// The sting only plays when confetti is assigned.
			cAudioManager.GetInstance().PlayMusic( cAudioManager.eMusic.RESULTS_STING );
		}
	}
}
