/*
 * Confirmation popup for buying the item held in GameManager.itemToPurchase. OnEnable fills it
 * each time it is shown: thumbnail, price, and, depending on the item's currency, either the Yes
 * and No buttons or No with a Get Coins or Get Gems button. Which set appears depends on whether
 * the player's coins or jewels reach the price. Each button handler first logs an analytics event
 * while the item is still set, then clears itemToPurchase and pops this menu, pushing the store,
 * the not-enough-coins popup or the mini game where needed.
 */
using UnityEngine;

public class PurchaseItemPopupController : BaseMenu {

	public UITexture itemThumbnail;
	public UILabel itemPriceLabel;
	public UILabel itemDescriptionLabel;
    public UISprite currencySprite;

	public GameObject yesButton;
	public GameObject noButton;
	public GameObject getCoinsButton;
	public GameObject getGemsButton;

	// Use this for initialization
	void Start () {
		// Start runs once per instance, after the first OnEnable, so this screen view is logged
		// once while the contents refresh on every enable.
		UniversalAnalytics.LogScreenView (GameManager.Instance.selectedStageData.stageId + " Purchase Item Screen");
	}

	void OnEnable()
	{
		if(GameManager.Instance.itemToPurchase != null)
		{
			PopulatePopup(GameManager.Instance.itemToPurchase);
		}
	}

	void PopulatePopup(BaseItem itemToPurchase)
	{
        // Only Coins and Gems items are handled; any other currency leaves the previous contents
        // in place.
        if (itemToPurchase.baseData.currencyType == BaseItem.BaseData.CurrencyType.Coins) {
            itemThumbnail.mainTexture = itemToPurchase.itemTexture.mainTexture;
            itemThumbnail.MakePixelPerfect();
            itemPriceLabel.text = itemToPurchase.priceLabel.text;
            // Equal funds are enough: 100 coins buy a 100-coin item.
            if (GameManager.Instance.player.coins >= itemToPurchase.baseData.price)
            {
                yesButton.SetActive(true);
                noButton.SetActive(true);

                getCoinsButton.SetActive(false);
                getGemsButton.SetActive(false);
            }
            else
            {
                // Yes stays hidden, so only No or Get Coins can close the popup.
                itemDescriptionLabel.text = "You dont have enough coins to buy this item";
                yesButton.SetActive(false);
                noButton.SetActive(true);
                
                getGemsButton.SetActive(false);
                getCoinsButton.SetActive(true);
            }
        }
        else if (itemToPurchase.baseData.currencyType == BaseItem.BaseData.CurrencyType.Gems)
        {
            itemThumbnail.mainTexture = itemToPurchase.itemTexture.mainTexture;
            itemThumbnail.MakePixelPerfect();
            itemPriceLabel.text = itemToPurchase.priceLabel.text;
            currencySprite.spriteName = "gems";
            // Gem prices are checked against the player's jewels count.
            if (GameManager.Instance.player.jewels >= itemToPurchase.baseData.price)
            {
                yesButton.SetActive(true);
                noButton.SetActive(true);

                getCoinsButton.SetActive(false);
                getGemsButton.SetActive(false);
            }
            else
            {
                itemDescriptionLabel.text = "You dont have enough gems to buy this item";
                yesButton.SetActive(false);
                noButton.SetActive(true);

                getCoinsButton.SetActive(false);
                getGemsButton.SetActive(true);
            }
        }
	}

	public void OnNoButtonClicked()
	{
		UniversalAnalytics.LogScreenView (GameManager.Instance.selectedStageData.stageId + " DressUp Screen");
		// The event reads itemToPurchase, so it has to be logged before the field is cleared.
		UniversalAnalytics.LogEvent ("Gameplay Closet", GameManager.Instance.categoryName + " " + GameManager.Instance.itemToPurchase.baseData.itemId + " Button", GameManager.Instance.categoryName + " " + GameManager.Instance.itemToPurchase.baseData.itemId + " Unlock - Cancel",0);
		GameManager.Instance.itemToPurchase = null;
		MenuManager.Instance.PopMenu ();
	}

	public void OnYesButtonClicked()
	{
		// The InitiatePurchase result picks the path; on success the event value is the price cast
		// to int.
		if(GameManager.Instance.InitiatePurchase())
		{
			UniversalAnalytics.LogEvent ("Gameplay Closet", GameManager.Instance.categoryName + " " + GameManager.Instance.itemToPurchase.baseData.itemId + " Button", GameManager.Instance.categoryName + " " + GameManager.Instance.itemToPurchase.baseData.itemId + " Unlock - Successfull",(int)GameManager.Instance.itemToPurchase.baseData.price);
			GameManager.Instance.itemToPurchase = null;
			MenuManager.Instance.PopMenu ();
			Debug.Log("Purchase Successfull");
		}
		else
		{
			GameManager.Instance.itemToPurchase = null;
			MenuManager.Instance.PopMenu ();
			// On failure this popup is replaced by the not-enough-coins popup rather than kept
			// under it.
			MenuManager.Instance.PushMenu (GameManager.GameState.NotEnoughCoinsPopup);
			Debug.Log("Purchase Failed");
		}
	}

	public void OnGetCoinsButtonClicked()
	{
		UniversalAnalytics.LogEvent ("Gameplay Closet", GameManager.Instance.categoryName + " " + GameManager.Instance.itemToPurchase.baseData.itemId + " Button", GameManager.Instance.categoryName + " " + GameManager.Instance.itemToPurchase.baseData.itemId + " Unlock - Get Coins",0);
        GameManager.Instance.itemToPurchase = null;
		MenuManager.Instance.PopMenu ();
		// Popping first and then pushing makes the store replace this popup on the menu stack.
		MenuManager.Instance.PushMenu (GameManager.GameState.Store);
	}

	public void OnGetGemsButtonClicked()
	{
		UniversalAnalytics.LogEvent ("Gameplay Closet", GameManager.Instance.categoryName + " " + GameManager.Instance.itemToPurchase.baseData.itemId + " Button", GameManager.Instance.categoryName + " " + GameManager.Instance.itemToPurchase.baseData.itemId + " Unlock - Get Gems",0);
        GameManager.Instance.itemToPurchase = null;
        MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PushMenu (GameManager.GameState.Store);
	}

	public void OnGoToBakeryButtonClicked()
	{
        // Unlike the other handlers, this one logs no event.
        GameManager.Instance.itemToPurchase = null;
		MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PushMenu(GameManager.GameState.MiniGame);
	}
}
