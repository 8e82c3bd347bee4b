/*
 * Store popup: Start swaps each limited bundle button for its regular one when PlayerPrefs marks
 * that limited bundle as bought, and hides the limited icon once all three are. Each purchase or
 * restore button logs an analytics event, calls InAppPurchases, then closes the store through
 * StoreCrossButtonClicked. That method reverses the popup's scale tween, plays a click sound and
 * pops the menu. ItemPurchase instead closes with a one-second delay before HideStorePopup logs
 * where the player returns.
 */
using UnityEngine;

public class Store : BaseMenu
{
	
	public GameObject basePopUp;
	
	public GameObject bundle1Button;
	public GameObject bundle2Button;
	public GameObject bundle3Button;
	
	public GameObject bundle1LimitedButton;
	public GameObject bundle2LimitedButton;
	public GameObject bundle3LimitedButton;
	
	public GameObject limitedIcon;
	
	void Start()
	{
		UniversalAnalytics.LogScreenView("Store Screen");
		// Only the exact string "True" counts; any other value or a missing key leaves the buttons
		// as set in the scene.
		if(PlayerPrefs.GetString("Bundle1LimitedPurchased") == "True")
		{
			bundle1LimitedButton.SetActive(false);
			bundle1Button.SetActive(true);
		}
		if(PlayerPrefs.GetString("Bundle2LimitedPurchased") == "True")
		{
			bundle2LimitedButton.SetActive(false);
			bundle2Button.SetActive(true);
		}
		if(PlayerPrefs.GetString("Bundle3LimitedPurchased") == "True")
		{
			bundle3LimitedButton.SetActive(false);
			bundle3Button.SetActive(true);
		}
		// The icon stays while any of the three limited bundles is still unbought.
		if(PlayerPrefs.GetString("Bundle1LimitedPurchased") == "True" && PlayerPrefs.GetString("Bundle2LimitedPurchased") == "True" && PlayerPrefs.GetString("Bundle3LimitedPurchased") == "True" )
		{
			limitedIcon.SetActive(false);
		}
	}
	
	public void BuyAllItemsCallback()
	{
	}

	public void PackageOneClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_IAP, Constants.GA_ACTION_TYPE_IAP_STORE_CLICKS, "Bundle 1 Clicked", 1);
		InAppPurchases.Instance.PurchaseBundle1();
		// Closing follows the purchase call, so the menu is popped right after that call returns.
		StoreCrossButtonClicked();
	}
	
	public void PackageTwoClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_IAP, Constants.GA_ACTION_TYPE_IAP_STORE_CLICKS, "Bundle 2 Clicked", 1);
		InAppPurchases.Instance.PurchaseBundle2();
		StoreCrossButtonClicked();
	}
	
	public void PackageThreeClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_IAP, Constants.GA_ACTION_TYPE_IAP_STORE_CLICKS, "Bundle 3 Clicked", 1);
		InAppPurchases.Instance.PurchaseBundle3();
		StoreCrossButtonClicked();
	}
	
	public void PackageOneLimitedClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_IAP, Constants.GA_ACTION_TYPE_IAP_STORE_CLICKS, "Bundle 1 Bonus Edition Clicked", 1);
		InAppPurchases.Instance.PurchaseBundle1Limited();
		StoreCrossButtonClicked();
 	}
	
	public void PackageTwoLimitedClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_IAP, Constants.GA_ACTION_TYPE_IAP_STORE_CLICKS, "Bundle 2 Bonus Edition Clicked", 1);
		InAppPurchases.Instance.PurchaseBundle2Limited();
		StoreCrossButtonClicked();
	}
	
	public void PackageThreeLimitedClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_IAP, Constants.GA_ACTION_TYPE_IAP_STORE_CLICKS, "Bundle 3 Bonus Edition Clicked", 1);
		print("Purchased");
		InAppPurchases.Instance.PurchaseBundle3Limited();
		StoreCrossButtonClicked();
	}
	
	
	public void AdsFreeItemsCallback()
	{		
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_IAP, Constants.GA_ACTION_TYPE_IAP_STORE, "Adsfree Button Clicked", 1);
		InAppPurchases.Instance.PurchaseAdsFree ();
		StoreCrossButtonClicked();
	}
		
	public void RestoreButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_IAP, Constants.GA_ACTION_TYPE_IAP_STORE, "Store Button - Restore", 1);
		InAppPurchases.Instance.RestorePurchases();
		StoreCrossButtonClicked();
	}
	
	public void ItemPurchase()
	{
		basePopUp.GetComponent<TweenScale>().PlayReverse();
		// HideStorePopup runs one second after the reverse tween starts; unlike
		// StoreCrossButtonClicked, this path does not pop the menu.
		Invoke("HideStorePopup",1f);
		NuttySoundManager.Instance.PlaySound(ClipState.Shop_Bar_Item_Click);
	}
	
	public void StoreCrossButtonClicked()
	{
		basePopUp.GetComponent<TweenScale>().PlayReverse();
		NuttySoundManager.Instance.PlaySound(ClipState.Click);
		
		// Pops right away, while the reverse tween started above is still playing.
		Singleton<MenuManager>.Instance.PopMenu();
	}
	
	void HideStorePopup()
	{
		// Logs the screen view of the state the store was opened from: wardrobe (with the stage
		// id), character selection or map; other states log no screen view.
		if(GameManager.Instance.previousState == GameManager.GameState.Wardrobe)
			UniversalAnalytics.LogScreenView(GameManager.Instance.selectedStageData.stageId+" DressUp Screen");
		else if (GameManager.Instance.previousState == GameManager.GameState.CharacterSelection)
			UniversalAnalytics.LogScreenView("Character Selection Screen");
		else if (GameManager.Instance.previousState == GameManager.GameState.StageSelection)
			UniversalAnalytics.LogScreenView("Map Screen");
		
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_IAP, Constants.GA_ACTION_TYPE_IAP_STORE, "Store Button - Exits", 1);
		UICamera.currentCamera.depth = 10;
	}
}
