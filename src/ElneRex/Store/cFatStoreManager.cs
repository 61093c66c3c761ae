using System;
using System.Collections.Generic;
using System.Globalization;
using I2.Loc;
using Soomla.Store;
using UnityEngine;

namespace ElneRex.Store
{
	/// <summary>
	/// The game's store: starts the store library with the FatStore catalogue, and does balances,
	/// free gifts, purchases (with their callbacks and the wait popup), item texts and costs,
	/// equipping, resetting the holdings and restoring purchases.
	/// </summary>
	public class cFatStoreManager : MonoBehaviour
	{
		/// <summary>Raised when a restore of market purchases has ended.</summary>
		public static Action OnEndMarketRestore = delegate { };

		private static cFatStoreManager m_Instance;

		[Tooltip("Shown while a purchase waits for the store.")]
		public GameObject m_WaitPopup;

		private bool m_MarketItemsRefreshed;
		private string m_PurchasingItemId;
		private Action m_OnPurchaseSuccess;
		private Action m_OnPurchaseFailed;

		#region Event Methods
		void Awake()
		{
			m_Instance = this;
			StoreEvents.OnMarketItemsRefreshFinished += OnMarketItemsRefreshFinished;
			StoreEvents.OnItemPurchased += OnItemPurchased;
			StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
			StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
			SoomlaStore.Initialize(new FatStore());
		}

		void OnDestroy()
		{
			StoreEvents.OnMarketItemsRefreshFinished -= OnMarketItemsRefreshFinished;
			StoreEvents.OnItemPurchased -= OnItemPurchased;
			StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
			StoreEvents.OnRestoreTransactionsFinished -= OnRestoreTransactionsFinished;
		}
		#endregion

		public static cFatStoreManager GetInstance()
		{
			return m_Instance;
		}

		public bool HasSoomlaBeenInitialised()
		{
			return SoomlaStore.Initialized;
		}

		#region Items
		public int GetItemBalance(string itemId)
		{
			return StoreInventory.GetItemBalance(itemId);
		}

		public string GetItemName(string itemId, bool translate = true)
		{
			return Translate(StoreInfo.GetItemByItemId(itemId).Name, translate);
		}

		public string GetItemDescription(string itemId, bool translate)
		{
			return Translate(StoreInfo.GetItemByItemId(itemId).Description, translate);
		}

		/// <summary>The localised text whose term is the catalogue's text, or that text when there is none.</summary>
		private static string Translate(string text, bool translate)
		{
			string translated = translate ? LocalizationManager.GetTermTranslation(text) : string.Empty;
			return string.IsNullOrEmpty(translated) ? text : translated;
		}

		/// <summary>A market item's price (defaultCost until the market has listed its items), or the amount of the paying item.</summary>
		public string GetItemCost(string itemId, string defaultCost = "")
		{
			PurchaseType purchase = ((PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId)).PurchaseType;
			if (purchase is PurchaseWithMarket)
			{
				return m_MarketItemsRefreshed ? GetItemCostAsDouble(itemId).ToString("0.00", CultureInfo.InvariantCulture) : defaultCost;
			}
			return ((PurchaseWithVirtualItem)purchase).Amount.ToString();
		}

		public double GetItemCostAsDouble(string itemId)
		{
			PurchaseType purchase = ((PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId)).PurchaseType;
			PurchaseWithMarket market = purchase as PurchaseWithMarket;
			return market != null ? market.MarketItem.Price : ((PurchaseWithVirtualItem)purchase).Amount;
		}

		private void OnMarketItemsRefreshFinished(List<MarketItem> items)
		{
			m_MarketItemsRefreshed = true;
		}
		#endregion

		#region Giving and Equipping
		/// <summary>Gives the item without payment; the reason (and whether it came from a debug tool) is logged.</summary>
		public void GiveItemForFree(string itemId, int amount, string reason, bool fromDebug = false)
		{
			StoreInventory.GiveItem(itemId, amount);
			Debug.Log("cFatStoreManager: gave " + amount + " " + itemId + " for free: " + reason + (fromDebug ? " (debug)" : string.Empty));
		}

		public void GiveItemForFreeIfNotOwned(string itemId, string reason, bool equip, bool fromDebug)
		{
			if (GetItemBalance(itemId) == 0)
			{
				GiveItemForFree(itemId, 1, reason, fromDebug);
			}
			if (equip)
			{
				EquipItem(itemId, false);
			}
		}

		/// <summary>Equips an owned good (NotEnoughGoodsException when not owned, unless it is given first).</summary>
		public void EquipItem(string itemId, bool giveIfNotOwned)
		{
			if (giveIfNotOwned && GetItemBalance(itemId) == 0)
			{
				StoreInventory.GiveItem(itemId, 1);
			}
			StoreInventory.EquipVirtualGood(itemId);
		}

		/// <summary>The item id of the category's equipped good, or empty when none is equipped.</summary>
		public string GetEquippedItem(string categoryName)
		{
			VirtualGood good = StoreInventory.GetEquippedVirtualGood(StoreInfo.Categories.Find(category => category.Name == categoryName));
			return good != null ? good.ItemId : string.Empty;
		}

		public void ResetStoreState()
		{
			StoreInventory.ResetAll();
		}
		#endregion

		#region Purchases
		/// <summary>
		/// Buys the item: onStart at once, then onSuccess when the store reports it bought, or
		/// onFailed when the player cannot pay or the market purchase is cancelled.
		/// </summary>
		public void StartPurchaseItem(string itemId, bool showWaitPopup, Action onStart, Action onSuccess, Action onFailed)
		{
			m_PurchasingItemId = itemId;
			m_OnPurchaseSuccess = onSuccess;
			m_OnPurchaseFailed = onFailed;
			if (showWaitPopup)
			{
				ShowWaitPopup();
			}
			onStart();
			try
			{
				StoreInventory.BuyItem(itemId);
			}
			catch (NotEnoughGoodsException)
			{
				EndPurchase(false);
			}
		}

		private void OnItemPurchased(PurchasableVirtualItem item, string payload)
		{
			if (item.ItemId == m_PurchasingItemId)
			{
				EndPurchase(true);
			}
		}

		private void OnMarketPurchaseCancelled(PurchasableVirtualItem item)
		{
			if (item.ItemId == m_PurchasingItemId)
			{
				EndPurchase(false);
			}
		}

		private void EndPurchase(bool success)
		{
			Action callback = success ? m_OnPurchaseSuccess : m_OnPurchaseFailed;
			m_PurchasingItemId = null;
			m_OnPurchaseSuccess = null;
			m_OnPurchaseFailed = null;
			CloseWaitPopup();
			callback();
		}

		public void ShowWaitPopup()
		{
			if (m_WaitPopup != null)
			{
				m_WaitPopup.SetActive(true);
			}
		}

		public void CloseWaitPopup()
		{
			if (m_WaitPopup != null)
			{
				m_WaitPopup.SetActive(false);
			}
		}

		public void RestorePurchases()
		{
			SoomlaStore.RestoreTransactions();
		}

		private void OnRestoreTransactionsFinished(bool success)
		{
			OnEndMarketRestore();
		}
		#endregion
	}
}
