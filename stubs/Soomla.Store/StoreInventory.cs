// Stand-in for the store library (Soomla.Store): balances and equipped goods, kept in store.json under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>The player's holdings: every change is saved at once and raises the matching StoreEvents event.</summary>
	public static class StoreInventory
	{
		private class SavedState
		{
			public Dictionary<string, int> balances { get; set; } = new Dictionary<string, int>();
			public List<string> equipped { get; set; } = new List<string>();
		}

		private static SavedState s_State = new SavedState();

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "store.json"); }
		}

		/// <summary>Reads the saved holdings (none on a fresh data folder).</summary>
		internal static void Load()
		{
			s_State = File.Exists(FilePath) ? JsonSerializer.Deserialize<SavedState>(File.ReadAllText(FilePath)) : new SavedState();
		}

		private static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s_State));
		}

		internal static void SetBalance(VirtualItem item, int balance)
		{
			int old = GetItemBalance(item.ItemId);
			if (balance == old)
			{
				return;
			}
			s_State.balances[item.ItemId] = balance;
			Save();
			item.RaiseBalanceChanged(balance, balance - old);
		}

		/// <summary>Throws VirtualItemNotFoundException for an id the catalogue lacks.</summary>
		public static int GetItemBalance(string itemId)
		{
			StoreInfo.GetItemByItemId(itemId);
			s_State.balances.TryGetValue(itemId, out int balance);
			return balance;
		}

		/// <summary>Adds to the balance (a lifetime good goes to 1).</summary>
		public static void GiveItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Give(amount);
		}

		/// <summary>Takes from the balance, never below 0; an equippable good taken to 0 is unequipped.</summary>
		public static void TakeItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Take(amount);
		}

		public static void BuyItem(string itemId)
		{
			BuyItem(itemId, string.Empty);
		}

		/// <summary>
		/// Buys one with the item's purchase type. With virtual items: NotEnoughGoodsException when
		/// short, else the price is taken, the item given and OnItemPurchased raised. With the market:
		/// see SoomlaStore.BuyMarketItem. An owned lifetime good is not bought again.
		/// </summary>
		public static void BuyItem(string itemId, string payload)
		{
			((PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId)).Buy(payload);
		}

		/// <summary>Equips an owned EquippableVG (NotEnoughGoodsException when not owned), unequipping the others of its category.</summary>
		public static void EquipVirtualGood(string goodItemId)
		{
			if (GetItemBalance(goodItemId) <= 0)
			{
				throw new NotEnoughGoodsException(goodItemId);
			}
			VirtualCategory category = StoreInfo.GetCategoryForVirtualGood(goodItemId);
			if (category != null)
			{
				foreach (string otherId in category.GoodItemIds)
				{
					if (otherId != goodItemId && IsVirtualGoodEquipped(otherId))
					{
						UnEquipVirtualGood(otherId);
					}
				}
			}
			if (!s_State.equipped.Contains(goodItemId))
			{
				s_State.equipped.Add(goodItemId);
				Save();
			}
		}

		public static void UnEquipVirtualGood(string goodItemId)
		{
			StoreInfo.GetItemByItemId(goodItemId);
			if (s_State.equipped.Remove(goodItemId))
			{
				Save();
			}
		}

		public static bool IsVirtualGoodEquipped(string goodItemId)
		{
			StoreInfo.GetItemByItemId(goodItemId);
			return s_State.equipped.Contains(goodItemId);
		}

		/// <summary>The equipped good of the category, or null when none is.</summary>
		public static VirtualGood GetEquippedVirtualGood(VirtualCategory category)
		{
			foreach (string goodItemId in category.GoodItemIds)
			{
				if (IsVirtualGoodEquipped(goodItemId))
				{
					return (VirtualGood)StoreInfo.GetItemByItemId(goodItemId);
				}
			}
			return null;
		}

		/// <summary>Clears every balance and equip (the events are raised for each change).</summary>
		public static void ResetAll()
		{
			foreach (string goodItemId in new List<string>(s_State.equipped))
			{
				UnEquipVirtualGood(goodItemId);
			}
			foreach (string itemId in new List<string>(s_State.balances.Keys))
			{
				SetBalance(StoreInfo.GetItemByItemId(itemId), 0);
			}
		}
	}
}
