// Stand-in for the store library (Soomla.Store): start-up, market purchases and restore, and the store's events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>The store's entry points: loads the catalogue and holdings, and talks to the market (Billing).</summary>
	public static class SoomlaStore
	{
		public static bool Initialized { get; private set; }

		/// <summary>Loads the catalogue and the saved holdings, then refreshes the market items.</summary>
		public static bool Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
			StoreInventory.Load();
			Initialized = true;
			Debug.Log("Store: initialised with " + storeAssets.GetGoods().Length + " goods and " + storeAssets.GetCurrencies().Length + " currencies");
			RefreshMarketItemsDetails();
			return true;
		}

		/// <summary>
		/// Asks Billing: unpaid gives OnMarketPurchaseCancelled; paid gives the item, then OnMarketPurchase
		/// and OnItemPurchased.
		/// </summary>
		public static void BuyMarketItem(string productId, string payload)
		{
			PurchasableVirtualItem item = StoreInfo.GetPurchasableItemWithProductId(productId);
			if (Billing.Purchase(productId))
			{
				CompleteMarketPurchase(item, payload);
				StoreEvents.OnItemPurchased(item, payload);
			}
			else
			{
				StoreEvents.OnMarketPurchaseCancelled(item);
			}
		}

		/// <summary>Each product Billing holds as paid is given (with OnMarketPurchase); then OnRestoreTransactionsFinished(true).</summary>
		public static void RestoreTransactions()
		{
			foreach (string productId in Billing.Restore())
			{
				CompleteMarketPurchase(StoreInfo.GetPurchasableItemWithProductId(productId), string.Empty);
			}
			StoreEvents.OnRestoreTransactionsFinished(true);
		}

		/// <summary>Raises OnMarketItemsRefreshFinished with the catalogue's market items.</summary>
		public static void RefreshMarketItemsDetails()
		{
			StoreEvents.OnMarketItemsRefreshFinished(StoreInfo.GetMarketItems());
		}

		/// <summary>Restores transactions, then refreshes the market items.</summary>
		public static void RefreshInventory()
		{
			RestoreTransactions();
			RefreshMarketItemsDetails();
		}

		private static void CompleteMarketPurchase(PurchasableVirtualItem item, string payload)
		{
			item.Give(1);
			StoreEvents.OnMarketPurchase(item, payload, new Dictionary<string, string>());
		}
	}

	/// <summary>The store's events; handlers are added with += and removed with -=.</summary>
	public static class StoreEvents
	{
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action<List<MarketItem>> OnMarketItemsRefreshFinished = delegate { };
	}
}
