// Stand-in for the app store's billing service behind the store library: it answers unpaid unless a test marked the product paid.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>
	/// Real-money purchases. No account exists, so every product is unpaid: a purchase is cancelled and a
	/// restore finds nothing. Only a test's own call to MarkPaid may say a product was paid for.
	/// </summary>
	public static class Billing
	{
		private static readonly HashSet<string> s_PaidProductIds = new HashSet<string>();
		private static readonly List<string> s_Requests = new List<string>();

		/// <summary>What the store asked, in order, e.g. "purchase bb_noads: cancelled", "restore: 0 found".</summary>
		public static IReadOnlyList<string> Requests
		{
			get { return s_Requests; }
		}

		/// <summary>Test only: the product counts as paid from now on (purchases succeed, restore returns it).</summary>
		public static void MarkPaid(string productId)
		{
			s_PaidProductIds.Add(productId);
		}

		/// <summary>Test only: forgets every paid product and request.</summary>
		public static void Reset()
		{
			s_PaidProductIds.Clear();
			s_Requests.Clear();
		}

		internal static bool Purchase(string productId)
		{
			bool paid = s_PaidProductIds.Contains(productId);
			Record("purchase " + productId + ": " + (paid ? "paid" : "cancelled"));
			return paid;
		}

		internal static List<string> Restore()
		{
			var found = new List<string>(s_PaidProductIds);
			Record("restore: " + found.Count + " found");
			return found;
		}

		private static void Record(string request)
		{
			s_Requests.Add(request);
			Debug.Log("Billing: " + request);
		}
	}
}
