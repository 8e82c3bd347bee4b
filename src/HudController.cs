/*
 * Update refreshes the balance labels every frame, but only once GameManager and its player exist.
 * ChangeHudAccordingToGameState also refreshes them. It then turns each HUD section on or off for
 * the new state through ShowHud and re-lays the buttons grid. The fill, sprite and tween methods
 * are setters that other code calls to drive the style meter, stage progress and ticket label. All
 * fields are inspector references, and every method expects them to be assigned.
 */
using UnityEngine;

// The heads-up display over the menus: the player's balances, the wardrobe's style meter and
// mandatory-category progress, and the buttons grid (store, map).
public class HudController : Singleton<HudController>
{
	public GameObject currencyBar;
	public UILabel coinsLabel;
	public UILabel gemsLabel;
	public UILabel ticketsLabel;
	/// <summary>
	/// PlayLabelTweenScale restarts this tween on the tickets label.
	/// </summary>
	public TweenScale ticketsLabelTween;

	public GameObject styleMeter;
	public UISprite styleMeterFill;

	public GameObject stageProgress;
	public UISprite stageProgressFill;
	public UISprite mandatoryCategorySprite;

	public UIGrid buttonsGrid;
	public GameObject storeButton;
	public GameObject mapButton;

	void Update()
	{
		// Balances change in many places, so the labels follow them every frame.
		if (GameManager.Instance != null && GameManager.Instance.player != null)
		{
			UpdateHud();
		}
	}

	public void ChangeHudAccordingToGameState(GameManager.GameState state)
	{
		UpdateHud();
		// UpdateHud has already run above, so the balances are refreshed even for the popup states
		// that return early below.
		switch (state)
		{
		case GameManager.GameState.MainMenu:
			ShowHud(true, false, false, false, false);
			break;
		case GameManager.GameState.CharacterSelection:
		case GameManager.GameState.StageSelection:
			ShowHud(true, false, false, true, false);
			break;
		case GameManager.GameState.Wardrobe:
			// The wardrobe always shows the style meter, but shows stage progress only when the
			// selected stage tracks mandatory categories.
			ShowHud(true, true, StageHasMandatoryCategories(), true, false);
			break;
		case GameManager.GameState.MiniGame:
			ShowHud(false, false, false, false, true);
			break;
		case GameManager.GameState.StageCelebration:
		case GameManager.GameState.PremiumCelebration:
		case GameManager.GameState.Default:
			ShowHud(false, false, false, false, false);
			break;
		default:
			// Popups open over the screen below and leave its HUD as it is.
			return;
		}
		// Re-lays the grid after the store and map buttons may have been shown or hidden. This is
		// skipped for popup states.
		RepositionButtonsGrid();
	}

	/// <summary>
	/// Argument order is currency bar, style meter, stage progress, store button, map button.
	/// </summary>
	void ShowHud(bool showCurrency, bool showStyleMeter, bool showStageProgress, bool showStore, bool showMap)
	{
		currencyBar.SetActive(showCurrency);
		styleMeter.SetActive(showStyleMeter);
		stageProgress.SetActive(showStageProgress);
		storeButton.SetActive(showStore);
		mapButton.SetActive(showMap);
	}

	// The same stages DressupController.MandatoryCategoryCheck tracks: not the premium stage and
	// not Stage06-08.
	bool StageHasMandatoryCategories()
	{
		// With no stage selected the wardrobe hides stage progress.
		if (GameManager.Instance.selectedStageData == null)
		{
			return false;
		}
		string stageId = GameManager.Instance.selectedStageData.stageId;
		// This is a substring test, so any id containing one of these texts counts. For example
		// "PremiumStage01" and "Stage07" give false, while "Stage03" gives true.
		return !stageId.Contains("PremiumStage") &&
			!stageId.Contains("Stage06") &&
			!stageId.Contains("Stage07") &&
			!stageId.Contains("Stage08");
	}

	public void UpdateHud()
	{
		NuttyPlayer player = GameManager.Instance.player;
		coinsLabel.text = player.coins.ToString();
		gemsLabel.text = player.jewels.ToString();
		// The label shows both ticket kinds summed. For example, 2 tickets and 1 first-time ticket
		// display "3".
		ticketsLabel.text = (player.tickets + player.firstTimeTickets).ToString();
	}

	public void UpdateStylePoints(float stylePoints)
	{
		// The value is used as given for the fill. A full meter is 1.
		styleMeterFill.fillAmount = stylePoints;
	}

	public void UpdateStageProgress(float progress)
	{
		// The value is used as given for the fill. OutFit keeps player.currentStagePoints in the
		// range 0 to 1.
		stageProgressFill.fillAmount = progress;
	}

	public void SetMandatoryCateogrySprite(string spriteName)
	{
		mandatoryCategorySprite.spriteName = spriteName;
	}

	public void RepositionButtonsGrid()
	{
		buttonsGrid.Reposition();
	}

	public void PlayLabelTweenScale()
	{
		// Resetting first makes every call replay the tween from its start, even if a previous
		// play has not finished.
		ticketsLabelTween.ResetToBeginning();
		ticketsLabelTween.PlayForward();
	}

	public void OnStoreButtonClicked()
	{
		// UICamera.currentCamera is the camera that handled this click. Its depth is set to 15
		// before the store menu is pushed.
		UICamera.currentCamera.depth = 15;
		MenuManager.Instance.PushMenu(GameManager.GameState.Store);
	}
}
