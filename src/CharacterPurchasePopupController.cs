/*
 * Each time it is enabled, the popup fills itself from GameManager.characterToPurchase. Yes hands
 * the purchase to GameManager.InitiateCharacterPurchase, and No just closes the popup.
 */
using UnityEngine;

// Shows a locked character (thumbnail, name, price) and buys it.
public class CharacterPurchasePopupController : BaseMenu {

	public UITexture characterThumbnail;
	public UILabel characterNameLabel;
	public UILabel characterPriceLabel;
	public UISprite currencySprite;

	void OnEnable()
	{
		// With no pending character, the fields keep whatever they last showed.
		if (GameManager.Instance.characterToPurchase != null)
		{
			PopulatePopup(GameManager.Instance.characterToPurchase.characterData);
		}
	}

	void PopulatePopup(BaseCharacter.CharacterData characterData)
	{
		characterThumbnail.mainTexture = Resources.Load<Texture>("CharactersThumbnails/" + characterData.gridImageId);
		characterThumbnail.MakePixelPerfect();
		characterNameLabel.text = characterData.name;
		characterPriceLabel.text = characterData.price + "";
		// Any currency other than Coins shows the gems sprite.
		if (characterData.currencyType == BaseCharacter.CharacterData.CurrencyType.Coins)
		{
			currencySprite.spriteName = "coin";
		}
		else
		{
			currencySprite.spriteName = "gems";
		}
	}

	public void OnYesButtonClicked()
	{
		// CharacterSelectionPanel raised the UI camera for this popup.
		UICamera.currentCamera.depth = 10;
		if (GameManager.Instance.InitiateCharacterPurchase())
		{
			// Cleared so that a later enable does not show the bought character again.
			GameManager.Instance.characterToPurchase = null;
			MenuManager.Instance.PopMenu();
			Debug.Log("Character Purchase Successfull");
		}
		else
		{
			// This popup is popped before NotEnoughCoinsPopup is pushed, so the two never stack.
			MenuManager.Instance.PopMenu();
			MenuManager.Instance.PushMenu(GameManager.GameState.NotEnoughCoinsPopup);
			Debug.Log("Character Purchase Failed");
		}
	}

	public void OnNoButtonClicked()
	{
		NuttySoundManager.Instance.PlaySound(ClipState.Click);
		UICamera.currentCamera.depth = 10;
		MenuManager.Instance.PopMenu();
	}
}
