// Stand-in for the store library (Soomla.Store): how an item is paid for (virtual items or the market).
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>How the item it belongs to is bought.</summary>
	public abstract class PurchaseType
	{
		public PurchasableVirtualItem AssociatedItem { get; internal set; }

		internal abstract void Buy(string payload);
	}

	/// <summary>Bought by paying an amount of another item (a currency): that balance is taken.</summary>
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId { get; }
		public int Amount { get; }

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		/// <summary>Throws NotEnoughGoodsException when the balance of the paying item is short.</summary>
		internal override void Buy(string payload)
		{
			if (StoreInventory.GetItemBalance(TargetItemId) < Amount)
			{
				throw new NotEnoughGoodsException(TargetItemId);
			}
			StoreInventory.TakeItem(TargetItemId, Amount);
			AssociatedItem.Give(1);
			Debug.Log("Store: bought " + AssociatedItem.ItemId + " for " + Amount + " " + TargetItemId);
			StoreEvents.OnItemPurchased(AssociatedItem, payload);
		}
	}

	/// <summary>Bought with real money through the market (the billing stand-in).</summary>
	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem { get; }

		public PurchaseWithMarket(string productId, double price) : this(new MarketItem(productId, price))
		{
		}

		public PurchaseWithMarket(MarketItem marketItem)
		{
			MarketItem = marketItem;
		}

		internal override void Buy(string payload)
		{
			SoomlaStore.BuyMarketItem(MarketItem.ProductId, payload);
		}
	}

	/// <summary>A product listed in the market, with the catalogue's price.</summary>
	public class MarketItem
	{
		public string ProductId { get; }
		public double Price { get; }

		public MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}
}
