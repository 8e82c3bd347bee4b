/*
 * Shows the result of a normal stage. Start looks up the selected stage's reward, and
 * PopulatePopup counts the play in PlayerPrefs, raises the saved star count and adds one grid icon
 * for each rewarded category. By the stage score it then shows zero to three stars, plays delayed
 * star sounds and pays part or all of the cash, with gems only on the first recorded play. Next
 * plays the scale tween backwards; PopThePopup then stops crowd and looping audio, returns to
 * stage selection and requests an interstitial ad.
 */
using UnityEngine;

public class TaskCompletePopupController : BaseMenu {

	public GameObject[] starsArray;
	public UILabel popupHeaderLabel;
	public UILabel coinsEarnedLabel;
	public UILabel jewelsEarnedLabel;
	public UILabel xpEarnedLabel;
	public GameObject rewardObject;
	public GameObject rewardsGrid;
	public TweenScale popupTween;
    public GameObject stageRewardLabel;
	// Use this for initialization
	void Start () {
		UniversalAnalytics.LogScreenView("Celebration Scene Result Screen");
		if(GameManager.Instance.selectedStageData != null)
		{
			// The indexer throws if the stage id has no entry in stagesRewardDictionary.
			PopulatePopup(GameManager.Instance.stagesRewardDictionary [GameManager.Instance.selectedStageData.stageId]);
		}
	}

	void PopulatePopup(BaseStage.StageReward stageReward)
	{
		GameManager.Instance.FirstTimePlaying = true;
		
		// Save how many times user has played this stage
		int totalPlaysOfThisStage = PlayerPrefs.GetInt (GameManager.Instance.selectedStageData.stageId + "_PLAY_COUNT", 0);
		// totalPlaysOfThisStage keeps the count from before this increment, so 0 below means this
		// is the first recorded completion.
		PlayerPrefs.SetInt (GameManager.Instance.selectedStageData.stageId + "_PLAY_COUNT", totalPlaysOfThisStage + 1);
		PlayerPrefs.Save ();

		// Save trophy count for stage completed
		int trophiesCount = PlayerPrefs.GetInt ("STARS_" + GameManager.Instance.selectedStageData.stageId, 0);

        // Show Category Icons
        if (stageReward.rewardedCategoryIds.Count == 0)
        {
            // With no rewarded categories, the reward label is hidden and the grid is left empty.
            stageRewardLabel.SetActive(false);
        }
        else
        {
            for (int i = 0; i < stageReward.rewardedCategoryIds.Count; i++)
            {
                // Each icon is a new child of the grid cloned from rewardObject; Reposition at the
                // end lays them out.
                GameObject item = NGUITools.AddChild(rewardsGrid, rewardObject);
                item.SetActive(true);
                // Unknown ids get an empty sprite name.
                item.GetComponent<UISprite>().spriteName = ConvertIdToThumbnailName(stageReward.rewardedCategoryIds[i]);
            }
        }

			// Scores are fractions: below 0.33 gives no stars, from 0.33 one star, from 0.66 two
			// and from 0.99 three. For cash 100 and gems 10 the payout is 0, then 20 coins, then
			// 50 coins plus 5 gems, then 100 coins plus 10 gems. Gems are paid only when the
			// earlier play count was 0.
			if (GameManager.Instance.player.currentStagePoints < 0.33) 
			{
				starsArray [0].SetActive (false);
				starsArray [1].SetActive (false);
				starsArray [2].SetActive (false);
				coinsEarnedLabel.text = "0";
				jewelsEarnedLabel.text = 0 + "";
			} 
			else if (GameManager.Instance.player.currentStagePoints >= 0.33 && GameManager.Instance.player.currentStagePoints < 0.66) {
				// The saved STARS_ value only ever rises: a stored 2 stays 2 after a one-star run.
				if (trophiesCount < 1) {
					PlayerPrefs.SetInt ("STARS_" + GameManager.Instance.selectedStageData.stageId, 1);
					PlayerPrefs.Save ();
				}
				NuttySoundManager.Instance.PlaySoundDelay (ClipState.Pop_up_Stage_star_1_star, 1);
				starsArray [0].SetActive (true);
				starsArray [1].SetActive (false);
				starsArray [2].SetActive (false);
				GameManager.Instance.player.coins += stageReward.cash / 5;
				coinsEarnedLabel.text = stageReward.cash / 5 + "";
				// Both paths add 0 jewels and show 0.
				if (!GameManager.Instance.FirstTimePlaying) {
					GameManager.Instance.player.jewels += 0;
					jewelsEarnedLabel.text = 0 + "";
				} else {
					GameManager.Instance.player.jewels += 0;
					jewelsEarnedLabel.text = 0 + "";
				}
			} else if (GameManager.Instance.player.currentStagePoints >= 0.66 && GameManager.Instance.player.currentStagePoints < 0.99) 
			{
				if (trophiesCount < 2) {
					PlayerPrefs.SetInt ("STARS_" + GameManager.Instance.selectedStageData.stageId, 2);
					PlayerPrefs.Save ();
				}
				NuttySoundManager.Instance.PlaySoundDelay (ClipState.Pop_up_Stage_star_1_star, 1);
				NuttySoundManager.Instance.PlaySoundDelay (ClipState.Pop_up_Stage_star_2_star, 3);
				starsArray [0].SetActive (true);
				starsArray [1].SetActive (true);
				starsArray [2].SetActive (false);
				GameManager.Instance.player.coins += (stageReward.cash / 2);
				coinsEarnedLabel.text = (stageReward.cash / 2) + "";
				if (totalPlaysOfThisStage == 0) {
					GameManager.Instance.player.jewels += stageReward.gems / 2;
					jewelsEarnedLabel.text = (stageReward.gems / 2) + "";
				} else {
					GameManager.Instance.player.jewels += 0;
					jewelsEarnedLabel.text = 0 + "";
				}
			}
			// This is a separate if rather than else-if, but its range cannot overlap the ones
			// above, so at most one payout runs.
			if (GameManager.Instance.player.currentStagePoints >= 0.99) 
			{
				if (trophiesCount < 3) {
					PlayerPrefs.SetInt ("STARS_" + GameManager.Instance.selectedStageData.stageId, 3);
					PlayerPrefs.Save ();
				}
				NuttySoundManager.Instance.PlaySoundDelay (ClipState.Pop_up_Stage_star_1_star, 1);
				NuttySoundManager.Instance.PlaySoundDelay (ClipState.Pop_up_Stage_star_2_star, 1.5f);
				NuttySoundManager.Instance.PlaySoundDelay (ClipState.Pop_up_Stage_star_3_star, 2);
				starsArray [0].SetActive (true);
				starsArray [1].SetActive (true);
				starsArray [2].SetActive (true);
				GameManager.Instance.player.coins += stageReward.cash;
				coinsEarnedLabel.text = stageReward.cash + "";
				if (totalPlaysOfThisStage == 0) {
					GameManager.Instance.player.jewels += stageReward.gems;
					jewelsEarnedLabel.text = stageReward.gems + "";
				} else {
					GameManager.Instance.player.jewels += 0;
					jewelsEarnedLabel.text = 0 + "";
				}
			}

		rewardsGrid . GetComponent<UIGrid> () . Reposition ();

		// Only a zero-star result changes the header; otherwise it keeps the text it already had.
		if(!starsArray[0].activeInHierarchy)
		{
			popupHeaderLabel.text = "TRY AGAIN";
		}
	}

	
	/// <summary>
	/// Maps category ids "1" to "11" to sprite names; any other id returns string.Empty.
	/// </summary>
	string ConvertIdToThumbnailName (string id)
	{
		string spriteName = string.Empty;
		
		switch (id)
		{
		case "1":
			spriteName = "gown";
			break;
		case "2":
			spriteName = "tops";
			break;
		case "3":
			spriteName = "pants";
			break;
		case "4":
			spriteName = "skirts";
			break;
		case "5":
			spriteName = "swimsuit";
			break;
		case "6":
			spriteName = "shoes";
			break;
		case "7":
			spriteName = "hats";
			break;
		case "8":
			spriteName = "bags";
			break;
		case "9":
			spriteName = "hairs";
			break;
		case "10":
			spriteName = "accessories";
			break;
		case "11":
			spriteName = "jewellery";
			break;
		}
		return spriteName;
	}
	public void OnNextButtonClicked()
	{
		popupTween.PlayReverse();
		// Invoke finds PopThePopup by this name; the 0.7 s delay lets the reverse tween finish
		// first.
		Invoke ("PopThePopup", 0.7f);
	}

	void PopThePopup()
	{
		NuttySoundManager.Instance.StopSoundFadeOut (ClipState.Crowd_Long, 0.5f);
		NuttySoundManager.Instance.StopSoundFadeOut (ClipState.Short_Crowd, 0.5f);
		
		foreach(AudioSource audioSourse in NuttySoundManager.Instance.audioSourcesLoop)
		{
			audioSourse.Stop ();
		}
		UICamera.currentCamera.depth = 10;

		MenuManager.Instance.PopMenuToState (GameManager.GameState.StageSelection);
		// The interstitial is requested after the menu stack has been popped back to stage
		// selection.
		ConsoliAds.Instance.ShowInterstitial (1);
		GameManager.Instance.FirstStagePlayed = true;
	}
}
