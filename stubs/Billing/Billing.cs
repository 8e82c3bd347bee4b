// Stand-in for the app store's billing service (in-app purchases): it always answers unpaid (every
// purchase declined, nothing owned); only the tests can switch it to answer paid.
using System;
using System.Collections.Generic;

namespace Billing
{
	public static class BillingService
	{
		// The only way to get paid answers; internal, so only the tests can set it.
		internal static bool AnswerPaid;

		static readonly List<string> owned = new List<string>();

		// Asks the store to charge the player for a product; true when it was paid.
		public static bool Purchase(string productId)
		{
			if (!AnswerPaid)
			{
				Console.WriteLine("Billing: purchase of " + productId + " declined");
				return false;
			}
			if (!owned.Contains(productId))
			{
				owned.Add(productId);
			}
			Console.WriteLine("Billing: purchase of " + productId + " paid");
			return true;
		}

		// The products the player owns, as the store reports them.
		public static List<string> RestorePurchases()
		{
			List<string> result = AnswerPaid ? new List<string>(owned) : new List<string>();
			Console.WriteLine("Billing: restore found " + result.Count + " owned product(s)" +
				(result.Count > 0 ? ": " + string.Join(", ", result) : ""));
			return result;
		}

		// Back to unpaid with nothing owned (for the tests).
		internal static void Reset()
		{
			AnswerPaid = false;
			owned.Clear();
		}
	}
}
