/*
 * Fills and runs the popup for an unlocked stage, taking the stage from
 * GameManager.Instance.selectedStageData. Each enable loads the two poster textures, the name and
 * the description. For stages other than "Main Event" it also shows the coin tiers and one
 * thumbnail per rewarded category. Closing plays the popup tween backwards, then after 0.7 seconds
 * clears the selected stage and pops the menu. Playing pops the popup, sets the target points,
 * opens the wardrobe and charges tickets for paid stages. Start logs the screen view and the icon
 * click once.
 */
using UnityEngine;
using System.Collections.Generic;

// Unlocked Stage Details Popup Controller is responsible for all the process for the stage which is unlocked and has rewards and the stage details
public class UnlockedStageDetailsPopupController : BaseMenu
{
    public UITexture stagePosterBg;
    public UITexture stagePosterFg;
    public UILabel stageDescriptionLabel;
    public UILabel stageNameLabel;

    public GameObject rewardObject;
    public GameObject rewardsGrid;
    public GameObject rewardsGridPremium;
    public GameObject coinsReward;
    public GameObject trophyReward;

    private static Dictionary<string, int> fd;
    public TweenScale popupTween;

    // Use this for initialization
    void Start()
    {
        print(GameManager.Instance.selectedStageData.stageId + " Unlocked Info Screen");
        UniversalAnalytics.LogScreenView(GameManager.Instance.selectedStageData.stageId + " Unlocked Info Screen");

        UniversalAnalytics.LogEvent("Map", GameManager.Instance.selectedStageData.stageId + " Icon Click", GameManager.Instance.selectedStageData.stageId + " Button Clicked", 0);
    }

    void OnEnable()
    {
        // PopThePopup sets this to null, so the popup stays unfilled until a stage is selected
        // again.
        if (GameManager.Instance.selectedStageData != null)
        {
            PopulatePopup(GameManager.Instance.selectedStageData);
        }
    }

    private void PopulatePopup(BaseStage.BaseStageData selectedStageData)
    {
        // The poster paths add "bg" and "fg" directly to the stage id. For example, "Stage06"
        // reads "StagePosters/Stage06bg".
        stagePosterBg.mainTexture = Resources.Load("StagePosters/" + selectedStageData.stageId + "bg") as Texture;
        stagePosterFg.mainTexture = Resources.Load("StagePosters/" + selectedStageData.stageId + "fg") as Texture;
      
        stageDescriptionLabel.text = selectedStageData.stageDescription;
        stageNameLabel.text = selectedStageData.stageName;

        // The indexer throws KeyNotFoundException when the stage id has no entry in
        // stagesRewardDictionary.
        BaseStage.StageReward reward = GameManager.Instance.stagesRewardDictionary[GameManager.Instance.selectedStageData.stageId];

        // The stage name decides the reward layout. "Main Event" hides the coins reward and keeps
        // the trophy, while every other stage hides the trophy.
        if (selectedStageData.stageName == "Main Event")
        {
            coinsReward.SetActive(false);

            Transform childColumn1Reward = rewardsGridPremium.transform.GetChild(0);
            Transform childColumn2Reward = rewardsGridPremium.transform.GetChild(1);
            Transform childColumn3Reward = rewardsGridPremium.transform.GetChild(2);
        }
        else
        {
            trophyReward.SetActive(false);

            Transform childColumn1Reward = rewardsGrid.transform.GetChild(0);
            Transform childColumn2Reward = rewardsGrid.transform.GetChild(1);
            Transform childColumn3Reward = rewardsGrid.transform.GetChild(2);

            // Populate Coins Value
            childColumn1Reward.GetComponentInChildren<UILabel>().text = (reward.cash / 5) + "";
            // Integer division sets the three coin tiers. With the column above, cash 1000 shows
            // 200, 500 and 1000, and cash 7 shows 1, 3 and 7.
            childColumn2Reward.GetComponentInChildren<UILabel>().text = (reward.cash / 2) + "";
            childColumn3Reward.GetComponentInChildren<UILabel>().text = reward.cash + "";

            for (int i = 0; i < reward.rewardedCategoryIds.Count; i++)
            {

                // Each rewarded category id becomes an activated clone of rewardObject. Its sprite
                // name and upper-cased label both come from ConvertIdToThumbnailName, so id "6"
                // shows the "shoes" sprite labelled SHOES.
                GameObject thumbnail = NGUITools.AddChild(rewardsGrid.gameObject, rewardObject);
                thumbnail.SetActive(true);

                thumbnail.GetComponent<UISprite>().spriteName = ConvertIdToThumbnailName(reward.rewardedCategoryIds[i]);
                thumbnail.GetComponentInChildren<UILabel>().text = thumbnail.GetComponent<UISprite>().spriteName.ToUpper();

            }

            // The grid is laid out again only after all the thumbnails have been added.
            rewardsGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    public void OnCrossButtonClicked()
    {
        NuttySoundManager.Instance.PlaySound(ClipState.Click);

        UniversalAnalytics.LogScreenView("Map Screen");
        // The reverse tween gets 0.7 seconds before the menu is popped. Invoke finds PopThePopup
        // by name, so that name must stay as it is.
        popupTween.PlayReverse();
        Invoke("PopThePopup", 0.7f);
    }

    private void PopThePopup()
    {
        GameManager.Instance.selectedStageData = null;
        MenuManager.Instance.PopMenu();
    }

    public void OnPlayButtonClicked()
    {
        UniversalAnalytics.LogScreenView(GameManager.Instance.selectedStageData.stageId + " DressUp Screen");

        // PopMenu here does not go through PopThePopup, so selectedStageData is still set for the
        // reads that follow.
        MenuManager.Instance.PopMenu();
        GameManager.Instance.player.currentStageTargetPoints = GameManager.Instance.selectedStageData.stageTargetPoints;
        MenuManager.Instance.PushMenu(GameManager.GameState.Wardrobe);

        // Any stage id containing one of these substrings is paid. The price is cast to int, so
        // fractions are truncated. The tickets pay it when they cover it, else the first-time tickets.
        if (GameManager.Instance.selectedStageData.stageId.Contains("PremiumStage") ||
            GameManager.Instance.selectedStageData.stageId.Contains("Stage06") ||
            GameManager.Instance.selectedStageData.stageId.Contains("Stage07") ||
            GameManager.Instance.selectedStageData.stageId.Contains("Stage08"))
        {
            // The ticket balance is checked before the first-time balance. For example, with price
            // 3, tickets 2 and firstTimeTickets 4, firstTimeTickets becomes 1 and tickets stays 2.
            if (GameManager.Instance.player.tickets >= (int)GameManager.Instance.selectedStageData.price)
            {
                GameManager.Instance.player.tickets -= (int)GameManager.Instance.selectedStageData.price;
            }
            else if (GameManager.Instance.player.firstTimeTickets >= (int)GameManager.Instance.selectedStageData.price)
            {
                GameManager.Instance.player.firstTimeTickets -= (int)GameManager.Instance.selectedStageData.price;
            }
        }
        // Runs on every play click, whether the stage is paid or free.
        HudController.Instance.UpdateStageProgress(1f);
    }

    string ConvertIdToThumbnailName(string id)
    {
        string result = string.Empty;
        // Ids "1" to "11" map to category sprite names. Any other id returns an empty string,
        // which leaves both the thumbnail sprite and its label empty.
        switch (id)
        {
            case "1":
                result = "gown";
                break;
            case "2":
                result = "tops";
                break;
            case "3":
                result = "pants";
                break;
            case "4":
                result = "skirts";
                break;
            case "5":
                result = "swimsuit";
                break;
            case "6":
                result = "shoes";
                break;
            case "7":
                result = "hats";
                break;
            case "8":
                result = "bags";
                break;
            case "9":
                result = "hairs";
                break;
            case "10":
                result = "accessories";
                break;
            case "11":
                result = "jewellery";
                break;
        }
        return result;
    }

}
