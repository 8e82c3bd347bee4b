/*
 * OnEnable fills the popup from GameManager.selectedStageData. Buying is left to
 * GameManager.InitiateStagePurchase. Either outcome closes this popup. On success stageToPurchase
 * is cleared, and on failure the not-enough-coins popup is pushed instead. Closing with the cross
 * also clears stageToPurchase.
 */
using UnityEngine;

// Shows a locked stage (poster, name, description, price) and buys it.
public class LockedStageDetailsPopupController : BaseMenu {

	public UITexture stagePosterBg;
	public UITexture stagePosterFg;
	public UILabel stageNameLabel;
	public UILabel stageDescriptionLabel;
	public UILabel stagePriceLabel;
	public UISprite stageCurrencySprite;

	void OnEnable()
	{
		// With no selected stage, the labels and textures keep their prefab values.
		if (GameManager.Instance.selectedStageData != null)
		{
			PopulatePopup(GameManager.Instance.selectedStageData);
		}
	}

	void PopulatePopup(BaseStage.BaseStageData selectedStageData)
	{
		// Posters are found by stage id plus a "bg" or "fg" suffix, for example
		// "StagePosters/Stage03bg". A missing resource leaves the texture null.
		stagePosterBg.mainTexture = (Texture)Resources.Load("StagePosters/" + selectedStageData.stageId + "bg");
		stagePosterFg.mainTexture = (Texture)Resources.Load("StagePosters/" + selectedStageData.stageId + "fg");

		stageNameLabel.text = selectedStageData.stageName;
		stageDescriptionLabel.text = selectedStageData.stageDescription;
		stagePriceLabel.text = selectedStageData.price.ToString();
		// Any currency other than Gems shows the coin sprite.
		if (selectedStageData.currencyType == BaseStage.BaseStageData.CurrencyType.Gems)
		{
			stageCurrencySprite.spriteName = "gems";
		}
		else
		{
			stageCurrencySprite.spriteName = "coin";
		}
	}

	public void OnBuyButtonClicked()
	{
		if (GameManager.Instance.InitiateStagePurchase())
		{
			GameManager.Instance.stageToPurchase = null;
			MenuManager.Instance.PopMenu();
			Debug.Log("Stage Purchase Successfull");
		}
		else
		{
			// Popping first means the not-enough-coins popup takes this popup's place instead of
			// opening on top of it.
			MenuManager.Instance.PopMenu();
			MenuManager.Instance.PushMenu(GameManager.GameState.NotEnoughCoinsPopup);
			Debug.Log("Stage Purchase Failed");
		}
	}

	public void OnCrossButtonClicked()
	{
		NuttySoundManager.Instance.PlaySound(ClipState.Click);
		GameManager.Instance.stageToPurchase = null;
		MenuManager.Instance.PopMenu();
	}
}
