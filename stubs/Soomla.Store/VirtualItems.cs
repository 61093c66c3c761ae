// Stand-in for the store library (Soomla.Store): the catalogue's item types and their balance rules.
using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>Anything the store keeps a balance of, known by its item id.</summary>
	public abstract class VirtualItem
	{
		public string Name { get; }
		public string Description { get; }
		public string ItemId { get; }

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}

		internal virtual void Give(int amount)
		{
			StoreInventory.SetBalance(this, StoreInventory.GetItemBalance(ItemId) + amount);
		}

		internal virtual void Take(int amount)
		{
			StoreInventory.SetBalance(this, System.Math.Max(0, StoreInventory.GetItemBalance(ItemId) - amount));
		}

		internal abstract void RaiseBalanceChanged(int balance, int amountAdded);
	}

	/// <summary>An item that is bought through its purchase type (virtual items or the market).</summary>
	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType { get; }

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
			purchaseType.AssociatedItem = this;
		}

		/// <summary>Buys one of this item; an item that cannot be bought again (an owned lifetime good) is left alone.</summary>
		public void Buy(string payload)
		{
			if (CanBuy())
			{
				PurchaseType.Buy(payload);
			}
		}

		protected virtual bool CanBuy()
		{
			return true;
		}
	}

	/// <summary>A currency: its balance grows and shrinks freely.</summary>
	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
		{
		}

		internal override void RaiseBalanceChanged(int balance, int amountAdded)
		{
			StoreEvents.OnCurrencyBalanceChanged(this, balance, amountAdded);
		}
	}

	/// <summary>A pack of a currency; the game's catalogue lists none, so it only names the type.</summary>
	public class VirtualCurrencyPack
	{
	}

	/// <summary>A good: its balance changes raise OnGoodBalanceChanged.</summary>
	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		internal override void RaiseBalanceChanged(int balance, int amountAdded)
		{
			StoreEvents.OnGoodBalanceChanged(this, balance, amountAdded);
		}
	}

	/// <summary>A good that is used up: its balance counts how many are held.</summary>
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>A good owned at most once (balance 0 or 1), for ever.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		internal override void Give(int amount)
		{
			if (amount > 0)
			{
				StoreInventory.SetBalance(this, 1);
			}
		}

		protected override bool CanBuy()
		{
			return StoreInventory.GetItemBalance(ItemId) < 1;
		}
	}

	/// <summary>A lifetime good that can be equipped; under CATEGORY, equipping it unequips the others of its category.</summary>
	public class EquippableVG : LifetimeVG
	{
		public enum EquippingModel
		{
			CATEGORY
		}

		public EquippingModel Equipping { get; }

		public EquippableVG(EquippingModel equippingModel, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			Equipping = equippingModel;
		}

		internal override void Take(int amount)
		{
			base.Take(amount);
			if (StoreInventory.GetItemBalance(ItemId) == 0 && StoreInventory.IsVirtualGoodEquipped(ItemId))
			{
				StoreInventory.UnEquipVirtualGood(ItemId);
			}
		}
	}

	/// <summary>A named group of goods; equippable goods in one category exclude each other.</summary>
	public class VirtualCategory
	{
		public string Name { get; }
		public List<string> GoodItemIds { get; }

		public VirtualCategory(string name, List<string> goodItemIds)
		{
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}
}
