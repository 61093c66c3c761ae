/*
 * Runs the in-app purchase that removes adverts, building on the base store item's purchase flow.
 * It uses a waiting flag on the character manager to stop a second purchase from starting while
 * one is pending. After a successful purchase, it sends the game to a different place depending on
 * the game manager's current state.
 */
using UnityEngine;
using ElneRex.Store;

public class cRemoveAdsPurchase : cStoreItemIAP, iStoreItem
{
	public GameObject removeAdsContainer;

	/// <summary>
	/// The remove-ads UI is hidden when Google services reports no login. It is never shown again
	/// from here.
	/// </summary>
	private void OnEnable()
	{
		if(removeAdsContainer != null)
		{
			bool bIsLoggedIn = cMasterManager.GetInstance().m_GoogleServicesManager.IsLoggedIn();
			if( !bIsLoggedIn )
			{
				removeAdsContainer.SetActive( false );
			}
		}
	}

	/// <summary>
	/// The flag is set in After_PurchaseStarted and cleared on success or failure, so a second tap
	/// in between is ignored.
	/// </summary>
	public override void PurchaseItem()
	{
		if( cMasterManager.GetInstance().m_CharacterManager.IsWaitingForPurchaseToComplete() )
			return;

		base.PurchaseItem();
	}
	
	protected override void After_PurchaseStarted()
	{
		cMasterManager.GetInstance().m_CharacterManager.SetIsWaitingForPurchaseToComplete( true );
	}
	
	protected override void After_PurchaseSuccess()
	{
		cMasterManager.GetInstance().m_CharacterManager.SetIsWaitingForPurchaseToComplete( false );
		cMasterManager.GetInstance().m_AnalyticsManager.LogAdvertRemovalScreen(cAnalyticsManager.eAdvertRemoval.IAP);
		
		// On a failed-results screen, only this item is hidden. During a mid-game advert, the game
		// continues. From any other state, the game returns to the title menu. In both of the last
		// two cases the advert page is hidden.
		if(cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.RESULTS_SCREEN_FAILED)
		{
			base.gameObject.SetActive(false);
		}
		else if(cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.SHOWING_ADS_MID_GAME)
		{
			cMasterManager.GetInstance().m_GameManager.ContinueGameAfterPurchaseNoAds();
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SHOW_ADS);
		}
		else
		{
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SHOW_ADS);
		}
	}
	
	protected override void After_PurchaseFailed()
	{
		cMasterManager.GetInstance().m_CharacterManager.SetIsWaitingForPurchaseToComplete( false );
	}
}
