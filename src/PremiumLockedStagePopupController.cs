/*
 * Shows a premium stage's posters, name, description and price when enabled, using the stage the
 * game manager holds as selected. The close button plays the scale tween backwards and pops the
 * menu after a delay, clearing the selection. The ask-friend button checks connectivity, then
 * either opens a page, grants a ticket and closes, or pushes the connection-check popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PremiumLockedStagePopupController : BaseMenu {

    public UITexture stagePosterBg;
    public UITexture stagePosterFg;
    public UILabel stageDescriptionLabel;
    public UILabel stageNameLabel;
    public UILabel stageRequiredCoinsLabel;
    public UISprite stageCurrencySprite;
    public GameObject rewardObject;
    List<GameObject> activate = new List<GameObject> ();
    List<GameObject> deactivate = new List<GameObject> ();
    public TweenScale popupTween;
    bool inverse;

	void OnEnable () {

        // Skipped when nothing is selected, leaving the previous contents in place.
        if (GameManager.Instance.selectedStageData != null)
        {
            PopulatePopup(GameManager.Instance.selectedStageData);
        }
      
	}

    void PopulatePopup(BaseStage.BaseStageData selectedStageData)
    {
        // Posters load from Resources by stage id plus a suffix, e.g. a stage id of 5 loads
        // StagePosters/5bg and StagePosters/5fg.
        stagePosterBg.mainTexture = (Texture)Resources.Load("StagePosters/" + selectedStageData.stageId + "bg");
        stagePosterFg.mainTexture = (Texture)Resources.Load("StagePosters/" + selectedStageData.stageId + "fg");

        stageDescriptionLabel.text = selectedStageData.stageDescription;
        stageNameLabel.text = selectedStageData.stageName;
        stageRequiredCoinsLabel.text = selectedStageData.price.ToString();
    }

    #region UI Callbacks

    public void OnCrossButtonClicked()
    {
        NuttySoundManager.Instance.PlaySound(ClipState.Click);
        popupTween.PlayReverse();
        // The 0.7 s delay lets the reverse tween play before the menu is popped.
        Invoke("PopThePopup",0.7f);
    }

    void PopThePopup()
    {
        GameManager.Instance.selectedStageData = null;
        MenuManager.Instance.PopMenu();
    }

    public void OnAskFriendButtonClicked()
    {
        InternetChecker.Instance.CheckInternetConnectivity();
        if (GameManager.Instance.isCheckingInternet)
        {
            Application.OpenURL("http://games.example/");
            GameManager.Instance.player.tickets += 1;
            PlayerPrefs.SetString("IsTicket","False");
            MenuManager.Instance.PopMenu();
        }
        else
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.InternetConnectionCheckPopup);
        }


    }

    #endregion
}
