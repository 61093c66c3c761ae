namespace ElneRex.Store
{
	/// <summary>Something the player buys through cFatStoreManager, with the purchase's callbacks.</summary>
	public interface iStoreItem
	{
		void PurchaseItem();
		void OnPurchaseStart();
		void OnPurchaseSuccess();
		void OnPurchaseFailed();
	}
}
