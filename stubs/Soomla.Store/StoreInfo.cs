// Stand-in for the store library (Soomla.Store): the catalogue the game supplies and its look-ups.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>The game's catalogue, handed to SoomlaStore.Initialize.</summary>
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	/// <summary>The loaded catalogue: items by item id and product id, and the category of each good.</summary>
	public static class StoreInfo
	{
		public static List<VirtualCategory> Categories { get; } = new List<VirtualCategory>();

		private static readonly Dictionary<string, VirtualItem> s_ItemsById = new Dictionary<string, VirtualItem>();
		private static readonly Dictionary<string, PurchasableVirtualItem> s_ItemsByProductId = new Dictionary<string, PurchasableVirtualItem>();
		private static readonly Dictionary<string, VirtualCategory> s_CategoryByGoodId = new Dictionary<string, VirtualCategory>();

		internal static void SetStoreAssets(IStoreAssets storeAssets)
		{
			Categories.Clear();
			s_ItemsById.Clear();
			s_ItemsByProductId.Clear();
			s_CategoryByGoodId.Clear();

			Categories.AddRange(storeAssets.GetCategories());

			var items = new List<VirtualItem>(storeAssets.GetCurrencies());
			items.AddRange(storeAssets.GetGoods());
			foreach (VirtualItem item in items)
			{
				s_ItemsById[item.ItemId] = item;
				if (item is PurchasableVirtualItem pvi && pvi.PurchaseType is PurchaseWithMarket market)
				{
					s_ItemsByProductId[market.MarketItem.ProductId] = pvi;
				}
			}
			foreach (VirtualCategory category in Categories)
			{
				foreach (string goodItemId in category.GoodItemIds)
				{
					s_CategoryByGoodId[goodItemId] = category;
				}
			}
		}

		/// <summary>Throws VirtualItemNotFoundException for an id the catalogue lacks.</summary>
		public static VirtualItem GetItemByItemId(string itemId)
		{
			if (s_ItemsById.TryGetValue(itemId, out VirtualItem item))
			{
				return item;
			}
			throw new VirtualItemNotFoundException("ItemId", itemId);
		}

		/// <summary>Throws VirtualItemNotFoundException for a product id no market item has.</summary>
		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
		{
			if (s_ItemsByProductId.TryGetValue(productId, out PurchasableVirtualItem item))
			{
				return item;
			}
			throw new VirtualItemNotFoundException("ProductId", productId);
		}

		/// <summary>The category listing the good, or null when none does.</summary>
		public static VirtualCategory GetCategoryForVirtualGood(string goodItemId)
		{
			s_CategoryByGoodId.TryGetValue(goodItemId, out VirtualCategory category);
			return category;
		}

		/// <summary>Every market item of the catalogue.</summary>
		internal static List<MarketItem> GetMarketItems()
		{
			var list = new List<MarketItem>();
			foreach (PurchasableVirtualItem pvi in s_ItemsByProductId.Values)
			{
				list.Add(((PurchaseWithMarket)pvi.PurchaseType).MarketItem);
			}
			return list;
		}
	}

	/// <summary>Raised when buying with, or equipping, an item whose balance is too low.</summary>
	public class NotEnoughGoodsException : Exception
	{
		public NotEnoughGoodsException(string itemId)
			: base("Not enough of " + itemId + " for this action.")
		{
		}
	}

	/// <summary>Raised when an item id or product id is not in the catalogue.</summary>
	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string lookupBy, string lookupVal)
			: base("Virtual item was not found when searching with " + lookupBy + "=" + lookupVal)
		{
		}
	}
}
