/*
 * Defines the in-game store catalog that the Soomla store library reads through the IStoreAssets
 * interface. String constants name every item and app-store product, static fields build the
 * currencies and goods from those IDs, and categories group the goods by those same IDs. The Get
 * methods hand these shared static objects to Soomla when the store is initialised. Goods are paid
 * for in one of three ways: with the keys currency, with the court currency, or through a
 * real-money app-store purchase. Adding an item means touching its ID constant, its good, its
 * category list and GetGoods together.
 */
using System.Collections.Generic;
using Soomla.Store;

namespace ElneRex.Store
{
	/// <summary>
	/// Holds no instance state of its own: every getter returns arrays built from the static fields
	/// below, so any number of FatStore instances expose the same item objects. Each call to a
	/// getter allocates a new array, but the goods and currencies inside it are the shared static
	/// instances.
	/// </summary>
	public class FatStore : IStoreAssets
	{
		
		/** Static Final Members **/
		public const string KEYS_CURRENCY_ITEM_ID = "currency_keys";
		/// <summary>
		/// Item ID of the second currency, the one that prices the court goods further down; like
		/// every ID here it is the key under which Soomla stores a balance, so renaming the string
		/// would detach balances already saved under the old value.
		/// </summary>
		public const string COURT_CURRENCY_ITEM_ID = "currency_court";

		/// <summary>
		/// Item ID of the one single-use good, which is priced at 1 unit of the keys currency. With
		/// a keys balance of 3, three purchases succeed and a fourth fails for lack of keys; each
		/// purchase adds one to this good's balance for the game to take later.
		/// </summary>
		public const string DOOR_OPEN_01_ITEM_ID = "door_open_01";

		/// <summary>
		/// Internal item ID of the advert-removal good; it differs from the product ID on the next
		/// line, so code that checks ownership must use this constant, not the product one.
		/// </summary>
		public const string REMOVE_ADVERTS_01_ITEM_ID = "remove_adverts_01";
		/// <summary>
		/// Product ID sent to the platform billing service; it has to match the product registered
		/// in the app-store console or the purchase cannot be found there.
		/// </summary>
		public const string REMOVE_ADVERTS_01_PRODUCT_ID = "bb_noads";

		/// <summary>
		/// Rookie has only an item ID and no product ID, because it is priced in the keys currency
		/// rather than through the app store.
		/// </summary>
		public const string CHARACTER_ROOKIE_ITEM_ID = "bb_rookie";

		/// <summary>
		/// From here on each character gets an item ID and a product ID holding the same string;
		/// the first is Soomla's internal key, the second is what the app store is asked for.
		/// </summary>
		public const string CHARACTER_ATLANTA_ITEM_ID = "bb_atlants";
		/// <summary>
		/// Because the two strings are equal, editing only one of them would silently split the
		/// character's saved identity from its store listing; keep them in step.
		/// </summary>
		public const string CHARACTER_ATLANTA_PRODUCT_ID = "bb_atlants";

		public const string CHARACTER_BOSTON_ITEM_ID = "bb_boston";
		public const string CHARACTER_BOSTON_PRODUCT_ID = "bb_boston";

		public const string CHARACTER_BROOKLYN_ITEM_ID = "bb_brooklyn";
		public const string CHARACTER_BROOKLYN_PRODUCT_ID = "bb_brooklyn";

		public const string CHARACTER_CHARLOTTE_ITEM_ID = "bb_charlotte";
		public const string CHARACTER_CHARLOTTE_PRODUCT_ID = "bb_charlotte";

		public const string CHARACTER_CHICAGO_ITEM_ID = "bb_chicago";
		public const string CHARACTER_CHICAGO_PRODUCT_ID = "bb_chicago";

		public const string CHARACTER_CLEVELAND_ITEM_ID = "bb_cleveland";
		public const string CHARACTER_CLEVELAND_PRODUCT_ID = "bb_cleveland";

		public const string CHARACTER_DALLAS_ITEM_ID = "bb_dallas";
		public const string CHARACTER_DALLAS_PRODUCT_ID = "bb_dallas";

		public const string CHARACTER_DENVER_ITEM_ID = "bb_denver";
		public const string CHARACTER_DENVER_PRODUCT_ID = "bb_denver";

		public const string CHARACTER_DETROIT_ITEM_ID = "bb_detroit";
		public const string CHARACTER_DETROIT_PRODUCT_ID = "bb_detroit";

		public const string CHARACTER_GOLDEN_ITEM_ID = "bb_golden";
		public const string CHARACTER_GOLDEN_PRODUCT_ID = "bb_golden";

		public const string CHARACTER_HOUSTON_ITEM_ID = "bb_houston";
		public const string CHARACTER_HOUSTON_PRODUCT_ID = "bb_houston";

		public const string CHARACTER_INDIANA_ITEM_ID = "bb_indiana";
		public const string CHARACTER_INDIANA_PRODUCT_ID = "bb_indiana";

		public const string CHARACTER_LOSANGELES_ITEM_ID = "bb_losangeles";
		public const string CHARACTER_LOSANGELES_PRODUCT_ID = "bb_losangeles";

		public const string CHARACTER_LA_ITEM_ID = "bb_la";
		public const string CHARACTER_LA_PRODUCT_ID = "bb_la";

		public const string CHARACTER_MEMPHIS_ITEM_ID = "bb_memphis";
		public const string CHARACTER_MEMPHIS_PRODUCT_ID = "bb_memphis";

		public const string CHARACTER_MIAMI_ITEM_ID = "bb_miami";
		public const string CHARACTER_MIAMI_PRODUCT_ID = "bb_miami";

		public const string CHARACTER_MILWAUKEE_ITEM_ID = "bb_milwaukee";
		public const string CHARACTER_MILWAUKEE_PRODUCT_ID = "bb_milwaukee";

		public const string CHARACTER_MINNESOTA_ITEM_ID = "bb_minnesota";
		public const string CHARACTER_MINNESOTA_PRODUCT_ID = "bb_minnesota";

		public const string CHARACTER_NEWORLEANS_ITEM_ID = "bb_neworleans";
		public const string CHARACTER_NEWORLEANS_PRODUCT_ID = "bb_neworleans";

		public const string CHARACTER_NEWYORK_ITEM_ID = "bb_newyork";
		public const string CHARACTER_NEWYORK_PRODUCT_ID = "bb_newyork";

		public const string CHARACTER_OKLAHOMA_ITEM_ID = "bb_oklahoma";
		public const string CHARACTER_OKLAHOMA_PRODUCT_ID = "bb_oklahoma";

		public const string CHARACTER_ORLANDO_ITEM_ID = "bb_orlando";
		public const string CHARACTER_ORLANDO_PRODUCT_ID = "bb_orlando";

		public const string CHARACTER_PHILADELPHIA_ITEM_ID = "bb_philadelphia";
		public const string CHARACTER_PHILADELPHIA_PRODUCT_ID = "bb_philadelphia";

		public const string CHARACTER_PHOENIX_ITEM_ID = "bb_phoenix";
		public const string CHARACTER_PHOENIX_PRODUCT_ID = "bb_phoenix";

		public const string CHARACTER_PORTLAND_ITEM_ID = "bb_portland";
		public const string CHARACTER_PORTLAND_PRODUCT_ID = "bb_portland";

		public const string CHARACTER_SACRAMENTO_ITEM_ID = "bb_sacramento";
		public const string CHARACTER_SACRAMENTO_PRODUCT_ID = "bb_sacramento";

		public const string CHARACTER_SANANTONIO_ITEM_ID = "bb_sanantonio";
		public const string CHARACTER_SANANTONIO_PRODUCT_ID = "bb_sanantonio";

		public const string CHARACTER_TORONTO_ITEM_ID = "bb_toronto";
		public const string CHARACTER_TORONTO_PRODUCT_ID = "bb_toronto";

		/// <summary>
		/// The ID strings do not always echo the constant names (this one reads bb_teamutah); code
		/// elsewhere must compare against the constant, never against a string built from the
		/// constant's name.
		/// </summary>
		public const string CHARACTER_UTAH_ITEM_ID = "bb_teamutah";
		public const string CHARACTER_UTAH_PRODUCT_ID = "bb_teamutah";

		public const string CHARACTER_WASHINGTON_ITEM_ID = "bb_washington";
		public const string CHARACTER_WASHINGTON_PRODUCT_ID = "bb_washington";

		public const string CHARACTER_BULL_ITEM_ID = "bb_bull";
		public const string CHARACTER_BULL_PRODUCT_ID = "bb_bull";

		public const string CHARACTER_DOG_ITEM_ID = "bb_dog";
		public const string CHARACTER_DOG_PRODUCT_ID = "bb_dog";

		public const string CHARACTER_PELICAN_ITEM_ID = "bb_pelican";
		public const string CHARACTER_PELICAN_PRODUCT_ID = "bb_pelican";

		public const string CHARACTER_HORNET_ITEM_ID = "bb_hornet";
		public const string CHARACTER_HORNET_PRODUCT_ID = "bb_hornet";

		public const string CHARACTER_GORILLA_ITEM_ID = "bb_gorilla";
		public const string CHARACTER_GORILLA_PRODUCT_ID = "bb_gorilla";

		public const string CHARACTER_COYOTE_ITEM_ID = "bb_coyote";
		public const string CHARACTER_COYOTE_PRODUCT_ID = "bb_coyote";

		public const string CHARACTER_LION_ITEM_ID = "bb_lion";
		public const string CHARACTER_LION_PRODUCT_ID = "bb_lion";

		public const string CHARACTER_BUCK_ITEM_ID = "bb_buck";
		public const string CHARACTER_BUCK_PRODUCT_ID = "bb_buck";

		public const string CHARACTER_BEAR_ITEM_ID = "bb_bear";
		public const string CHARACTER_BEAR_PRODUCT_ID = "bb_bear";

		public const string CHARACTER_PANTHER_ITEM_ID = "bb_panther";
		public const string CHARACTER_PANTHER_PRODUCT_ID = "bb_panther";

		/// <summary>
		/// Another case where the constant name and the stored string differ; the string bb_android
		/// is what Soomla persists and what the store product must be called.
		/// </summary>
		public const string CHARACTER_ANDROIDSDREAM_ITEM_ID = "bb_android";
		public const string CHARACTER_ANDROIDSDREAM_PRODUCT_ID = "bb_android";

		public const string CHARACTER_DEATHMETAL_ITEM_ID = "bb_metal";
		public const string CHARACTER_DEATHMETAL_PRODUCT_ID = "bb_metal";

		public const string CHARACTER_DESTROYALLHUMANS_ITEM_ID = "bb_cyborg";
		public const string CHARACTER_DESTROYALLHUMANS_PRODUCT_ID = "bb_cyborg";

		public const string CHARACTER_FRANKENSTEINSMONSTER_ITEM_ID = "bb_monster";
		public const string CHARACTER_FRANKENSTEINSMONSTER_PRODUCT_ID = "bb_monster";

		public const string CHARACTER_LORDCTHULU_ITEM_ID = "bb_cthulu";
		public const string CHARACTER_LORDCTHULU_PRODUCT_ID = "bb_cthulu";

		public const string CHARACTER_MARINE_ITEM_ID = "bb_marine";
		public const string CHARACTER_MARINE_PRODUCT_ID = "bb_marine";

		public const string CHARACTER_MRHYDESMONSTER_ITEM_ID = "bb_hyde";
		public const string CHARACTER_MRHYDESMONSTER_PRODUCT_ID = "bb_hyde";

		public const string CHARACTER_NATURALBORN_ITEM_ID = "bb_roadtrip";
		public const string CHARACTER_NATURALBORN_PRODUCT_ID = "bb_roadtrip";

		public const string CHARACTER_OLI_ITEM_ID = "bb_hardy";
		public const string CHARACTER_OLI_PRODUCT_ID = "bb_hardy";

		public const string CHARACTER_COMPUTERGENERATED_ITEM_ID = "bb_mainframe";
		public const string CHARACTER_COMPUTERGENERATED_PRODUCT_ID = "bb_mainframe";

		public const string CHARACTER_APPDEVELOPER_ITEM_ID = "bb_developer";
		public const string CHARACTER_APPDEVELOPER_PRODUCT_ID = "bb_developer";

		public const string CHARACTER_BLUEDRESS_ITEM_ID = "bb_bluedress";
		public const string CHARACTER_BLUEDRESS_PRODUCT_ID = "bb_bluedress";

		public const string CHARACTER_BGIRL1_ITEM_ID = "bb_bgirl1";
		public const string CHARACTER_BGIRL1_PRODUCT_ID = "bb_bgirl1";

		public const string CHARACTER_BGIRL2_ITEM_ID = "bb_bgirl2";
		public const string CHARACTER_BGIRL2_PRODUCT_ID = "bb_bgirl2";

		public const string CHARACTER_BORROWER_ITEM_ID = "bb_borrower";
		public const string CHARACTER_BORROWER_PRODUCT_ID = "bb_borrower";

		public const string CHARACTER_HATWOMAN_ITEM_ID = "bb_cute";
		public const string CHARACTER_HATWOMAN_PRODUCT_ID = "bb_cute";

		public const string CHARACTER_MILKMAID_ITEM_ID = "bb_dirndl";
		public const string CHARACTER_MILKMAID_PRODUCT_ID = "bb_dirndl";

		public const string CHARACTER_PRINCESS_ITEM_ID = "bb_princess";
		public const string CHARACTER_PRINCESS_PRODUCT_ID = "bb_princess";

		public const string CHARACTER_SPACEWOMAN_ITEM_ID = "bb_captain";
		public const string CHARACTER_SPACEWOMAN_PRODUCT_ID = "bb_captain";

		public const string CHARACTER_SPORTY_ITEM_ID = "bb_sporty";
		public const string CHARACTER_SPORTY_PRODUCT_ID = "bb_sporty";

		public const string CHARACTER_STEAMLADY_ITEM_ID = "bb_steampunk";
		public const string CHARACTER_STEAMLADY_PRODUCT_ID = "bb_steampunk";

		public const string CHARACTER_VAMP_ITEM_ID = "bb_vamp";
		public const string CHARACTER_VAMP_PRODUCT_ID = "bb_vamp";

		public const string CHARACTER_CGAGIRL_ITEM_ID = "bb_cgagirl";
		public const string CHARACTER_CGAGIRL_PRODUCT_ID = "bb_cgagirl";

		public const string CHARACTER_MISSPOLKER_ITEM_ID = "bb_polka";
		public const string CHARACTER_MISSPOLKER_PRODUCT_ID = "bb_polka";

		public const string CHARACTER_MRSLILLY_ITEM_ID = "bb_mrslilly";
		public const string CHARACTER_MRSLILLY_PRODUCT_ID = "bb_mrslilly";

        /// <summary>
        /// Last character ID pair; any character added after it also needs its good, an entry in
        /// the characters category and an entry in GetGoods, or Soomla will not know the item.
        /// </summary>
        public const string CHARACTER_CREEP_ITEM_ID = "bb_creep";
        public const string CHARACTER_CREEP_PRODUCT_ID = "bb_creep";

		/// <summary>
		/// Court IDs come without product IDs because courts are never sold through the app store,
		/// only exchanged for court currency.
		/// </summary>
		public const string COURT_HARDWOOD_ITEM_ID = "court_hardwood";
		public const string COURT_CONCRETE_ITEM_ID = "court_concrete";
		public const string COURT_GREEN_ASPHALT_ITEM_ID = "court_green_asphalt";
		public const string COURT_BLUE_ASPHALT_ITEM_ID = "court_blue_asphalt";
		public const string COURT_ICE_ITEM_ID = "court_ice";

		/** Currency **/
		public static VirtualCurrency KEYS_CURRENCY = new VirtualCurrency (
			"Keys", 
			string.Empty,
			KEYS_CURRENCY_ITEM_ID
		);

		/// <summary>
		/// Second currency; its description marks it as an unlock indicator rather than something
		/// the player spends freely. It has no currency packs (GetCurrencyPacks is empty), so its
		/// balance can only change through code that gives or takes it directly.
		/// </summary>
		public static VirtualCurrency COURT_CURRENCY = new VirtualCurrency (
			"Court Currency", 
			"Used only as an indicator of characters needed to unlock courts",
			COURT_CURRENCY_ITEM_ID
		);

		/** Goods **/
		public static VirtualGood DOOR_OPEN_01_GOOD = new SingleUseVG (
			"Door Open",
			"Open a Door",
			DOOR_OPEN_01_ITEM_ID,
			new PurchaseWithVirtualItem (KEYS_CURRENCY_ITEM_ID, 1)
		);

		/// <summary>
		/// LifetimeVG means the good is owned once and kept, so a second purchase is not a stacking
		/// balance. Here the price goes through an explicit MarketItem with product ID and 1.99,
		/// while the characters use the shorter (productId, price) overload; both produce an
		/// app-store purchase.
		/// </summary>
		public static VirtualGood REMOVE_ADVERTS_01_GOOD = new LifetimeVG (
			"Remove Adverts",
			"Remove Ads Forever!",
			REMOVE_ADVERTS_01_ITEM_ID,
			new PurchaseWithMarket (new MarketItem (REMOVE_ADVERTS_01_PRODUCT_ID, 1.99))
		);

		/// <summary>
		/// Costs 0 keys, so the purchase succeeds even with an empty keys balance; it is the one
		/// character in the category that needs no real-money purchase. CATEGORY equipping means
		/// equipping Rookie unequips whichever other character in the characters category was
		/// equipped.
		/// </summary>
		public static EquippableVG CHARACTER_ROOKIE_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Rookie",
			"Rookie",
			CHARACTER_ROOKIE_ITEM_ID,
			new PurchaseWithVirtualItem (KEYS_CURRENCY_ITEM_ID, 0)
		);

		/// <summary>
		/// Template for every market-priced character below: equipped by category, bought through
		/// the app store at 0.99. The first string is the good's name, the second its description,
		/// then the item ID that ties it to its category entry and saved balance.
		/// </summary>
		public static EquippableVG CHARACTER_ATLANTA_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Atlanta",
			"Atlanta",
			CHARACTER_ATLANTA_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_ATLANTA_PRODUCT_ID, 0.99)
		);

		/// <summary>
		/// Same pattern as Atlanta; only the name, description and ID pair change from here to the
		/// last character.
		/// </summary>
		public static EquippableVG CHARACTER_BOSTON_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Boston",
			"Boston",
			CHARACTER_BOSTON_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_BOSTON_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_BROOKLYN_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Brooklyn",
			"Brooklyn",
			CHARACTER_BROOKLYN_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_BROOKLYN_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_CHARLOTTE_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Charlotte",
			"Charlotte",
			CHARACTER_CHARLOTTE_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_CHARLOTTE_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_CHICAGO_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Chicago",
			"Chicago",
			CHARACTER_CHICAGO_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_CHICAGO_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_CLEVELAND_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Cleveland",
			"Cleveland",
			CHARACTER_CLEVELAND_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_CLEVELAND_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_DALLAS_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Dallas",
			"Dallas",
			CHARACTER_DALLAS_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_DALLAS_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_DENVER_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Denver",
			"Denver",
			CHARACTER_DENVER_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_DENVER_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_DETROIT_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Detroit",
			"Detroit",
			CHARACTER_DETROIT_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_DETROIT_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_GOLDEN_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Golden",
			"Golden",
			CHARACTER_GOLDEN_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_GOLDEN_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_HOUSTON_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Houston",
			"Houston",
			CHARACTER_HOUSTON_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_HOUSTON_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_INDIANA_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Indiana",
			"Indiana",
			CHARACTER_INDIANA_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_INDIANA_PRODUCT_ID, 0.99)
		);

		/// <summary>
		/// Los Angeles and LA are two separate goods with distinct IDs (bb_losangeles and bb_la);
		/// both are listed in the category and in GetGoods, so each is bought and equipped on its
		/// own.
		/// </summary>
		public static EquippableVG CHARACTER_LOSANGELES_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#LosAngeles",
			"LosAngeles",
			CHARACTER_LOSANGELES_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_LOSANGELES_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_LA_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#LA",
			"LA",
			CHARACTER_LA_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_LA_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_MEMPHIS_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Memphis",
			"Memphis",
			CHARACTER_MEMPHIS_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_MEMPHIS_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_MIAMI_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Miami",
			"Miami",
			CHARACTER_MIAMI_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_MIAMI_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_MILWAUKEE_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Milwaukee",
			"Milwaukee",
			CHARACTER_MILWAUKEE_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_MILWAUKEE_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_MINNESOTA_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Minnesota",
			"Minnesota",
			CHARACTER_MINNESOTA_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_MINNESOTA_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_NEWORLEANS_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#NewOrleans",
			"NewOrleans",
			CHARACTER_NEWORLEANS_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_NEWORLEANS_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_NEWYORK_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#NewYork",
			"NewYork",
			CHARACTER_NEWYORK_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_NEWYORK_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_OKLAHOMA_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Oklahoma",
			"Oklahoma",
			CHARACTER_OKLAHOMA_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_OKLAHOMA_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_ORLANDO_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Orlando",
			"Orlando",
			CHARACTER_ORLANDO_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_ORLANDO_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_PHILADELPHIA_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Philadelphia",
			"Philadelphia",
			CHARACTER_PHILADELPHIA_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_PHILADELPHIA_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_PHOENIX_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Phoenix",
			"Phoenix",
			CHARACTER_PHOENIX_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_PHOENIX_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_PORTLAND_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Portland",
			"Portland",
			CHARACTER_PORTLAND_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_PORTLAND_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_SACRAMENTO_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Sacramento",
			"Sacramento",
			CHARACTER_SACRAMENTO_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_SACRAMENTO_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_SANANTONIO_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#SanAntonio",
			"SanAntonio",
			CHARACTER_SANANTONIO_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_SANANTONIO_PRODUCT_ID, 0.99)
		);

		/// <summary>
		/// The name and description strings use lower case here unlike their neighbours; they are
		/// display data only and do not affect lookup, which goes by the item ID.
		/// </summary>
		public static EquippableVG CHARACTER_TORONTO_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#toronto",
			"toronto",
			CHARACTER_TORONTO_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_TORONTO_PRODUCT_ID, 0.99)
		);

		/// <summary>
		/// Item ID bb_teamutah is used for both the internal key and the market product, as set by
		/// the two Utah constants above.
		/// </summary>
		public static EquippableVG CHARACTER_UTAH_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Utah",
			"Utah",
			CHARACTER_UTAH_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_UTAH_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_WASHINGTON_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Washington",
			"Washington",
			CHARACTER_WASHINGTON_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_WASHINGTON_PRODUCT_ID, 0.99)
		);

		/// <summary>
		/// Animal-themed characters start here; they follow the same market pattern and price as
		/// the city characters.
		/// </summary>
		public static EquippableVG CHARACTER_BULL_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Bull",
			"Bull",
			CHARACTER_BULL_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_BULL_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_DOG_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Dog",
			"Dog",
			CHARACTER_DOG_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_DOG_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_PELICAN_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Pelican",
			"Pelican",
			CHARACTER_PELICAN_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_PELICAN_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_HORNET_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Hornet",
			"Hornet",
			CHARACTER_HORNET_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_HORNET_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_GORILLA_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Gorilla",
			"Gorilla",
			CHARACTER_GORILLA_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_GORILLA_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_COYOTE_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Coyote",
			"Coyote",
			CHARACTER_COYOTE_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_COYOTE_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_LION_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Lion",
			"Lion",
			CHARACTER_LION_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_LION_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_BUCK_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Buck",
			"Buck",
			CHARACTER_BUCK_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_BUCK_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_BEAR_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Bear",
			"Bear",
			CHARACTER_BEAR_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_BEAR_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_PANTHER_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Panther",
			"Panther",
			CHARACTER_PANTHER_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_PANTHER_PRODUCT_ID, 0.99)
		);

		/// <summary>
		/// Name and description come from the short label Android, while the ID is bb_android; only
		/// the ID matters to storage and to category membership.
		/// </summary>
		public static EquippableVG CHARACTER_ANDROIDSDREAM_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Android",
			"Android",
			CHARACTER_ANDROIDSDREAM_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_ANDROIDSDREAM_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_DEATHMETAL_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Metal",
			"Metal",
			CHARACTER_DEATHMETAL_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_DEATHMETAL_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_DESTROYALLHUMANS_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Cyborg",
			"Cyborg",
			CHARACTER_DESTROYALLHUMANS_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_DESTROYALLHUMANS_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_FRANKENSTEINSMONSTER_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Monster",
			"Monster",
			CHARACTER_FRANKENSTEINSMONSTER_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_FRANKENSTEINSMONSTER_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_LORDCTHULU_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Cthulu",
			"Cthulu",
			CHARACTER_LORDCTHULU_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_LORDCTHULU_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_MARINE_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Marine",
			"Marine",
			CHARACTER_MARINE_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_MARINE_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_MRHYDESMONSTER_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Hyde",
			"Hyde",
			CHARACTER_MRHYDESMONSTER_ITEM_ID,
			new PurchaseWithMarket (CHARACTER_MRHYDESMONSTER_PRODUCT_ID, 0.99)
		);

		/// <summary>
		/// Name RoadTrip matches the stored ID bb_roadtrip, not the field name; keep the field
		/// name, ID constants and this good pointing at each other when editing.
		/// </summary>
		public static EquippableVG CHARACTER_NATURALBORN_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#RoadTrip",
			"RoadTrip",
			CHARACTER_NATURALBORN_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_NATURALBORN_PRODUCT_ID, 0.99)
		);

		/// <summary>
		/// Name and ID use Hardy while the field is named OLI; references in game code must go
		/// through the field or the ID constant.
		/// </summary>
		public static EquippableVG CHARACTER_OLI_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Hardy",
			"Hardy",
			CHARACTER_OLI_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_OLI_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_COMPUTERGENERATED_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Mainframe",
			"Mainframe",
			CHARACTER_COMPUTERGENERATED_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_COMPUTERGENERATED_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_APPDEVELOPER_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Developer",
			"Developer",
			CHARACTER_APPDEVELOPER_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_APPDEVELOPER_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_BLUEDRESS_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#BlueDress",
			"BlueDress",
			CHARACTER_BLUEDRESS_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_BLUEDRESS_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_BGIRL1_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#BGirl1",
			"BGirl1",
			CHARACTER_BGIRL1_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_BGIRL1_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_BGIRL2_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#BGirl2",
			"BGirl2",
			CHARACTER_BGIRL2_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_BGIRL2_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_BORROWER_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Borrower",
			"Borrower",
			CHARACTER_BORROWER_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_BORROWER_PRODUCT_ID, 0.99)
		);

		/// <summary>
		/// Name Cute and ID bb_cute belong to the HATWOMAN field; search by the constant rather
		/// than by the visible name when changing this character.
		/// </summary>
		public static EquippableVG CHARACTER_HATWOMAN_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Cute",
			"Cute",
			CHARACTER_HATWOMAN_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_HATWOMAN_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_MILKMAID_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Dirndl",
			"Dirndl",
			CHARACTER_MILKMAID_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_MILKMAID_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_PRINCESS_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Princess",
			"Princess",
			CHARACTER_PRINCESS_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_PRINCESS_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_SPACEWOMAN_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Captain",
			"Captain",
			CHARACTER_SPACEWOMAN_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_SPACEWOMAN_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_SPORTY_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Sporty",
			"Sporty",
			CHARACTER_SPORTY_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_SPORTY_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_STEAMLADY_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#SteamPunk",
			"SteamPunk",
			CHARACTER_STEAMLADY_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_STEAMLADY_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_VAMP_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Vamp",
			"Vamp",
			CHARACTER_VAMP_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_VAMP_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_CGAGIRL_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#CGAGirl",
			"CGAGirl",
			CHARACTER_CGAGIRL_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_CGAGIRL_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_MISSPOLKER_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#Polka",
			"Polka",
			CHARACTER_MISSPOLKER_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_MISSPOLKER_PRODUCT_ID, 0.99)
		);

		public static EquippableVG CHARACTER_MRSLILLY_GOOD = new EquippableVG (
			EquippableVG.EquippingModel.CATEGORY,
			"#MrsLilly",
			"MrsLilly",
			CHARACTER_MRSLILLY_ITEM_ID,
			new PurchaseWithMarket(CHARACTER_MRSLILLY_PRODUCT_ID, 0.99)
		);

        /// <summary>
        /// Final character good; it sits last in both the category list and GetGoods, and the game
        /// sees it only because of those two entries.
        /// </summary>
        public static EquippableVG CHARACTER_CREEP_GOOD = new EquippableVG (
            EquippableVG.EquippingModel.CATEGORY,
            "#Creep",
            "Creep",
            CHARACTER_CREEP_ITEM_ID,
            new PurchaseWithMarket(CHARACTER_CREEP_PRODUCT_ID, 0.99)
            );

			/// <summary>
			/// Courts are typed as VirtualGood but built as EquippableVG, so game code that wants
			/// to equip one must cast or look it up as an equippable good. Hardwood costs 0 court
			/// currency, so it can be had with any balance.
			/// </summary>
			public static VirtualGood COURT_HARDWOOD_GOOD = new EquippableVG (
				EquippableVG.EquippingModel.CATEGORY,
				"#Hardwood",
				"Basic Court",
				COURT_HARDWOOD_ITEM_ID,
				new PurchaseWithVirtualItem (COURT_CURRENCY_ITEM_ID, 0)
			);

			/// <summary>
			/// Costs 5 court currency. A purchase spends the amount, so with a balance of 12 buying
			/// this leaves 7, which then no longer covers the green asphalt court's price of 10.
			/// </summary>
			public static VirtualGood COURT_CONCRETE_GOOD = new EquippableVG (
				EquippableVG.EquippingModel.CATEGORY,
				"#Concrete",
				"Unlock 5 Characters",
				COURT_CONCRETE_ITEM_ID,
				new PurchaseWithVirtualItem (COURT_CURRENCY_ITEM_ID, 5)
			);

			/// <summary>
			/// Costs 10 court currency; from a balance of exactly 10 the purchase succeeds and
			/// leaves 0.
			/// </summary>
			public static VirtualGood COURT_GREEN_ASPHALT_GOOD = new EquippableVG (
				EquippableVG.EquippingModel.CATEGORY,
				"#GreenAsphalt",
				"Unlock 10 Characters",
				COURT_GREEN_ASPHALT_ITEM_ID,
				new PurchaseWithVirtualItem (COURT_CURRENCY_ITEM_ID, 10)
			);

			/// <summary>
			/// Costs 20 court currency; the description text is display only and plays no part in
			/// the price check, which uses the amount given to PurchaseWithVirtualItem.
			/// </summary>
			public static VirtualGood COURT_BLUE_ASPHALT_GOOD = new EquippableVG (
				EquippableVG.EquippingModel.CATEGORY,
				"#BlueAsphalt",
				"Unlock 15 Characters",
				COURT_BLUE_ASPHALT_ITEM_ID,
				new PurchaseWithVirtualItem (COURT_CURRENCY_ITEM_ID, 20)
			);

			/// <summary>
			/// Costs 40 court currency, the highest of the court prices; a balance of 39 is
			/// refused.
			/// </summary>
			public static VirtualGood COURT_ICE_GOOD = new EquippableVG (
				EquippableVG.EquippingModel.CATEGORY,
				"#Ice",
				"Unlock 20 Characters",
				COURT_ICE_ITEM_ID,
				new PurchaseWithVirtualItem (COURT_CURRENCY_ITEM_ID, 40)
			);

		/// <summary>
		/// Categories name their members by item ID strings, not by the good objects, so every
		/// string here must equal an ID used in GetGoods.
		/// </summary>
		public static VirtualCategory DOORS_CATEGORY = new VirtualCategory (
			"Doors",
			new List<string>(new string[] {
				DOOR_OPEN_01_ITEM_ID
			})
		);

		/// <summary>
		/// Holds the single lifetime advert-removal good; it is not equippable, so this category
		/// only groups it for lookup.
		/// </summary>
		public static VirtualCategory ADVERTS_CATEGORY = new VirtualCategory (
			"Adverts",
			new List<string>(new string[] {
				REMOVE_ADVERTS_01_ITEM_ID
			})
		);

		/// <summary>
		/// CATEGORY equipping relies on this list: equipping one character unequips any other
		/// character listed here. A character good left out of the list has no category to enforce
		/// that rule, so both lists must grow together.
		/// </summary>
		public static VirtualCategory CHARACTERS_CATEGORY = new VirtualCategory (
			"Characters",
			new List<string>(new string[] {
				CHARACTER_ROOKIE_ITEM_ID,
				CHARACTER_ATLANTA_ITEM_ID,
				CHARACTER_BOSTON_ITEM_ID,
				CHARACTER_BROOKLYN_ITEM_ID,
				CHARACTER_CHARLOTTE_ITEM_ID,
				CHARACTER_CHICAGO_ITEM_ID,
				CHARACTER_CLEVELAND_ITEM_ID,
				CHARACTER_DALLAS_ITEM_ID,
				CHARACTER_DENVER_ITEM_ID,
				CHARACTER_DETROIT_ITEM_ID,
				CHARACTER_GOLDEN_ITEM_ID,
				CHARACTER_HOUSTON_ITEM_ID,
				CHARACTER_INDIANA_ITEM_ID,
				CHARACTER_LOSANGELES_ITEM_ID,
				CHARACTER_LA_ITEM_ID,
				CHARACTER_MEMPHIS_ITEM_ID,
				CHARACTER_MIAMI_ITEM_ID,
				CHARACTER_MILWAUKEE_ITEM_ID,
				CHARACTER_MINNESOTA_ITEM_ID,
				CHARACTER_NEWORLEANS_ITEM_ID,
				CHARACTER_NEWYORK_ITEM_ID,
				CHARACTER_OKLAHOMA_ITEM_ID,
				CHARACTER_ORLANDO_ITEM_ID,
				CHARACTER_PHILADELPHIA_ITEM_ID,
				CHARACTER_PHOENIX_ITEM_ID,
				CHARACTER_PORTLAND_ITEM_ID,
				CHARACTER_SACRAMENTO_ITEM_ID,
				CHARACTER_SANANTONIO_ITEM_ID,
				CHARACTER_TORONTO_ITEM_ID,
				CHARACTER_UTAH_ITEM_ID,
				CHARACTER_WASHINGTON_ITEM_ID,

				CHARACTER_BULL_ITEM_ID,
				CHARACTER_DOG_ITEM_ID,
				CHARACTER_PELICAN_ITEM_ID,
				CHARACTER_HORNET_ITEM_ID,
				CHARACTER_GORILLA_ITEM_ID,
				CHARACTER_COYOTE_ITEM_ID,
				CHARACTER_LION_ITEM_ID,
				CHARACTER_BUCK_ITEM_ID,
				CHARACTER_BEAR_ITEM_ID,
				CHARACTER_PANTHER_ITEM_ID,

				CHARACTER_ANDROIDSDREAM_ITEM_ID,
				CHARACTER_DEATHMETAL_ITEM_ID,
				CHARACTER_DESTROYALLHUMANS_ITEM_ID,
				CHARACTER_FRANKENSTEINSMONSTER_ITEM_ID,
				CHARACTER_LORDCTHULU_ITEM_ID,
				CHARACTER_MARINE_ITEM_ID,
				CHARACTER_MRHYDESMONSTER_ITEM_ID,
				CHARACTER_NATURALBORN_ITEM_ID,
				CHARACTER_OLI_ITEM_ID,
				CHARACTER_COMPUTERGENERATED_ITEM_ID,
				CHARACTER_APPDEVELOPER_ITEM_ID,
				CHARACTER_BLUEDRESS_ITEM_ID,
				CHARACTER_BGIRL1_ITEM_ID,
				CHARACTER_BGIRL2_ITEM_ID,
				CHARACTER_BORROWER_ITEM_ID,
				CHARACTER_HATWOMAN_ITEM_ID,
				CHARACTER_MILKMAID_ITEM_ID,
				CHARACTER_PRINCESS_ITEM_ID,
				CHARACTER_SPACEWOMAN_ITEM_ID,
				CHARACTER_SPORTY_ITEM_ID,
				CHARACTER_STEAMLADY_ITEM_ID,
				CHARACTER_VAMP_ITEM_ID,
				CHARACTER_CGAGIRL_ITEM_ID,
				CHARACTER_MISSPOLKER_ITEM_ID,
				CHARACTER_MRSLILLY_ITEM_ID,
				CHARACTER_CREEP_ITEM_ID
			})
		);

		/// <summary>
		/// Groups the five courts so that equipping one court unequips the others; it is separate
		/// from the characters, so a court and a character stay equipped at the same time.
		/// </summary>
		public static VirtualCategory COURTS_CATEGORY = new VirtualCategory (
			"Courts",
			new List<string>(new string[] {
				COURT_HARDWOOD_ITEM_ID,
				COURT_CONCRETE_ITEM_ID,
				COURT_GREEN_ASPHALT_ITEM_ID,
				COURT_BLUE_ASPHALT_ITEM_ID,
				COURT_ICE_ITEM_ID
			})
		);

		/// <summary>
		/// Soomla compares this number with the one it saved earlier to decide whether to reload
		/// the store metadata; after changing any item, price or category here the value has to be
		/// raised, or devices that already ran the game keep the old catalog.
		/// </summary>
		public int GetVersion() { return 10; }
		/// <summary>
		/// Both currencies are returned so Soomla can keep balances for them; the goods that name
		/// their item IDs in PurchaseWithVirtualItem depend on them being registered here.
		/// </summary>
		public VirtualCurrency[] GetCurrencies()
		{ return new VirtualCurrency[] { KEYS_CURRENCY, COURT_CURRENCY }; }

		/// <summary>
		/// Every good must appear in this array to exist for Soomla; the order here has no effect
		/// on pricing or equipping, which come from each good's own settings and its category.
		/// </summary>
		public VirtualGood[] GetGoods() { return new VirtualGood[] {
			DOOR_OPEN_01_GOOD,
			REMOVE_ADVERTS_01_GOOD,
			CHARACTER_ROOKIE_GOOD,
			CHARACTER_ATLANTA_GOOD,
			CHARACTER_BOSTON_GOOD,
			CHARACTER_BROOKLYN_GOOD,
			CHARACTER_CHARLOTTE_GOOD,
			CHARACTER_CHICAGO_GOOD,
			CHARACTER_CLEVELAND_GOOD,
			CHARACTER_DALLAS_GOOD,
			CHARACTER_DENVER_GOOD,
			CHARACTER_DETROIT_GOOD,
			CHARACTER_GOLDEN_GOOD,
			CHARACTER_HOUSTON_GOOD,
			CHARACTER_INDIANA_GOOD,
			CHARACTER_LOSANGELES_GOOD,
			CHARACTER_LA_GOOD,
			CHARACTER_MEMPHIS_GOOD,
			CHARACTER_MIAMI_GOOD,
			CHARACTER_MILWAUKEE_GOOD,
			CHARACTER_MINNESOTA_GOOD,
			CHARACTER_NEWORLEANS_GOOD,
			CHARACTER_NEWYORK_GOOD,
			CHARACTER_OKLAHOMA_GOOD,
			CHARACTER_ORLANDO_GOOD,
			CHARACTER_PHILADELPHIA_GOOD,
			CHARACTER_PHOENIX_GOOD,
			CHARACTER_PORTLAND_GOOD,
			CHARACTER_SACRAMENTO_GOOD,
			CHARACTER_SANANTONIO_GOOD,
			CHARACTER_TORONTO_GOOD,
			CHARACTER_UTAH_GOOD,
			CHARACTER_WASHINGTON_GOOD,
			CHARACTER_BULL_GOOD,
			CHARACTER_DOG_GOOD,
			CHARACTER_PELICAN_GOOD,
			CHARACTER_HORNET_GOOD,
			CHARACTER_GORILLA_GOOD,
			CHARACTER_COYOTE_GOOD,
			CHARACTER_LION_GOOD,
			CHARACTER_BUCK_GOOD,
			CHARACTER_BEAR_GOOD,
			CHARACTER_PANTHER_GOOD,
			CHARACTER_ANDROIDSDREAM_GOOD,
			CHARACTER_DEATHMETAL_GOOD,
			CHARACTER_DESTROYALLHUMANS_GOOD,
			CHARACTER_FRANKENSTEINSMONSTER_GOOD,
			CHARACTER_LORDCTHULU_GOOD,
			CHARACTER_MARINE_GOOD,
			CHARACTER_MRHYDESMONSTER_GOOD,
			CHARACTER_NATURALBORN_GOOD,
			CHARACTER_OLI_GOOD,
			CHARACTER_COMPUTERGENERATED_GOOD,
			CHARACTER_APPDEVELOPER_GOOD,
			CHARACTER_BLUEDRESS_GOOD,
			CHARACTER_BGIRL1_GOOD,
			CHARACTER_BGIRL2_GOOD,
			CHARACTER_BORROWER_GOOD,
			CHARACTER_HATWOMAN_GOOD,
			CHARACTER_MILKMAID_GOOD,
			CHARACTER_PRINCESS_GOOD,
			CHARACTER_SPACEWOMAN_GOOD,
			CHARACTER_SPORTY_GOOD,
			CHARACTER_STEAMLADY_GOOD,
			CHARACTER_VAMP_GOOD,
			CHARACTER_CGAGIRL_GOOD,
			CHARACTER_MISSPOLKER_GOOD,
			CHARACTER_MRSLILLY_GOOD,
            CHARACTER_CREEP_GOOD,
			COURT_HARDWOOD_GOOD,
			COURT_CONCRETE_GOOD,
			COURT_GREEN_ASPHALT_GOOD,
			COURT_BLUE_ASPHALT_GOOD,
			COURT_ICE_GOOD
		}; }

		/// <summary>
		/// Returns an empty array rather than null, so Soomla registers no currency packs and
		/// neither currency can be bought with real money.
		/// </summary>
		public VirtualCurrencyPack[] GetCurrencyPacks()
		{ return new VirtualCurrencyPack[] {}; }

		/// <summary>
		/// All four categories are returned; the characters and courts categories are what make
		/// their CATEGORY-equipped goods exclude each other, and the doors and adverts ones group
		/// their single goods.
		/// </summary>
		public VirtualCategory[] GetCategories() { return new VirtualCategory[] {
			DOORS_CATEGORY,
			ADVERTS_CATEGORY,
			CHARACTERS_CATEGORY,
			COURTS_CATEGORY
		}; }
	}
}
