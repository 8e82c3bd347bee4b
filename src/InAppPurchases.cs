/*
 * Every Purchase method first calls Buy, which reports whether BillingService.Purchase succeeded
 * and logs a decline. Only after that does it grant anything. Coin bundles add to the player's
 * PlayerPrefs-backed balances through GrantBundle. Limited bundles also store a purchased flag,
 * and ads-free sets GameManager.AdsfreePurchased. RestorePurchases re-sets only those flags from
 * the store's owned list. It never grants coins or gems again.
 */
using UnityEngine;
using System.Collections.Generic;
using Billing;

// Lives on the GameManager object. Each purchase asks the store's billing for its product and
// grants it only once billing says it was paid.
public class InAppPurchases : Singleton<InAppPurchases>
{
	/// <summary>
	/// These ids go to BillingService and are also matched in the RestorePurchases switch.
	/// </summary>
	public const string BUNDLE1 = "bundle1";
	public const string BUNDLE2 = "bundle2";
	public const string BUNDLE3 = "bundle3";
	public const string BUNDLE1_LIMITED = "bundle1_limited";
	public const string BUNDLE2_LIMITED = "bundle2_limited";
	public const string BUNDLE3_LIMITED = "bundle3_limited";
	public const string ADS_FREE = "ads_free";

	public void PurchaseBundle1()
	{
		if (Buy(BUNDLE1))
		{
			// Bundles 1, 2 and 3 grant 1000/0, 3000/20 and 8000/60 coins/gems.
			GrantBundle(1000, 0);
		}
	}

	public void PurchaseBundle2()
	{
		if (Buy(BUNDLE2))
		{
			GrantBundle(3000, 20);
		}
	}

	public void PurchaseBundle3()
	{
		if (Buy(BUNDLE3))
		{
			GrantBundle(8000, 60);
		}
	}

	// A limited bundle gives twice its bundle, once.
	public void PurchaseBundle1Limited()
	{
		if (Buy(BUNDLE1_LIMITED))
		{
			GrantBundle(2000, 0);
			// The flag is written only after the coins are granted, and it is saved at once.
			PlayerPrefs.SetString("Bundle1LimitedPurchased", "True");
			PlayerPrefs.Save();
		}
	}

	public void PurchaseBundle2Limited()
	{
		if (Buy(BUNDLE2_LIMITED))
		{
			GrantBundle(6000, 40);
			PlayerPrefs.SetString("Bundle2LimitedPurchased", "True");
			PlayerPrefs.Save();
		}
	}

	public void PurchaseBundle3Limited()
	{
		if (Buy(BUNDLE3_LIMITED))
		{
			GrantBundle(16000, 120);
			PlayerPrefs.SetString("Bundle3LimitedPurchased", "True");
			PlayerPrefs.Save();
		}
	}

	public void PurchaseAdsFree()
	{
		if (Buy(ADS_FREE))
		{
			GameManager.Instance.AdsfreePurchased = true;
			PlayerPrefs.Save();
			Debug.Log("Ads free purchased");
		}
	}

	// Sets the flags of the one-time products the store reports owned.
	public void RestorePurchases()
	{
		// An empty list logs and returns without saving anything.
		List<string> ownedProducts = BillingService.RestorePurchases();
		if (ownedProducts.Count == 0)
		{
			Debug.Log("Nothing to restore");
			return;
		}
		foreach (string productId in ownedProducts)
		{
			// Ids not listed here, such as the regular bundles, are ignored, so restoring never
			// repeats their coins.
			switch (productId)
			{
			case BUNDLE1_LIMITED:
				PlayerPrefs.SetString("Bundle1LimitedPurchased", "True");
				break;
			case BUNDLE2_LIMITED:
				PlayerPrefs.SetString("Bundle2LimitedPurchased", "True");
				break;
			case BUNDLE3_LIMITED:
				PlayerPrefs.SetString("Bundle3LimitedPurchased", "True");
				break;
			case ADS_FREE:
				GameManager.Instance.AdsfreePurchased = true;
				break;
			}
		}
		// One save after the loop persists every flag set above.
		PlayerPrefs.Save();
		Debug.Log("Purchases restored");
	}

	bool Buy(string productId)
	{
		// The call's result decides the purchase on the spot. A false result grants nothing, and
		// the caller skips its grant.
		if (BillingService.Purchase(productId))
		{
			return true;
		}
		Debug.Log("Purchase of " + productId + " declined, nothing granted");
		return false;
	}

	void GrantBundle(int coins, int gems)
	{
		// Each += reads the saved balance, adds to it, then writes and saves it. For example, a
		// fresh install's 100 coins plus bundle 2 gives 3100 coins and 25 gems.
		GameManager.Instance.player.coins += coins;
		GameManager.Instance.player.jewels += gems;
		PlayerPrefs.Save();
		Debug.Log("Granted " + coins + " coins and " + gems + " gems");
	}
}
