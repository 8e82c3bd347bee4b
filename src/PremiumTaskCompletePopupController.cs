/*
 * Shows the result of a premium stage. Start records the player's xp and looks up the selected
 * stage's reward. PopulatePopup pays the reward's coins and gems in full, raises the best trophy
 * count saved for the stage in PlayerPrefs, and shows one of three trophy objects according to the
 * stage score. The Next button plays the popup's scale tween backwards; after a delay, PopThePopup
 * stops the crowd and looping audio, requests an interstitial ad and returns the menu stack to
 * stage selection.
 */
using UnityEngine;

public class PremiumTaskCompletePopupController : BaseMenu {

	public GameObject[] trophiesArray;
	public UILabel popupHeaderLabel;
	public UILabel coinsEarnedLabel;
	public UILabel jewelsEarnedLabel;
	public UILabel xpEarnedLabel;
	public TweenScale popupTween;
	/// <summary>
	/// Read in Start before any reward is paid; PopThePopup compares it with the player's xp when
	/// the popup closes.
	/// </summary>
	public int oldXp;

	// Use this for initialization
	void Start () {
		UniversalAnalytics.LogScreenView("Premium Celebration Scene Result Screen");
		if(GameManager.Instance.selectedStageData != null)
		{
			oldXp = GameManager.Instance.player.xp;
			// The dictionary indexer throws if the stage id has no reward entry.
			PopulatePopup(GameManager.Instance.stagesRewardDictionary [GameManager.Instance.selectedStageData.stageId]);
		}
	}

	void PopulatePopup(BaseStage.StageReward stageReward)
	{
		// Cash and gems are granted in full here whatever the score, unlike the trophy part below.
		GameManager.Instance.player.coins += stageReward.cash;	
		GameManager.Instance.player.jewels += stageReward.gems;

		coinsEarnedLabel.text = stageReward.cash + "";
		jewelsEarnedLabel.text = stageReward.gems + "";
		GameManager.Instance.PremiumStagePlayed = true;

		// Save trophy count for stage completed
		int trophiesCount = PlayerPrefs.GetInt ("STARS_" + GameManager.Instance.selectedStageData.stageId, 0);
		// Scores are fractions: from 0.33 up to 0.66 gives one trophy, from 0.66 up to 0.99 gives
		// two, and 0.99 or more gives three. A score below 0.33 takes no branch. The saved STARS_
		// value is only ever raised, so a stored 3 stays 3 after a one-trophy run.
		if (GameManager.Instance.player.currentStagePoints >= 0.33 && GameManager.Instance.player.currentStagePoints < 0.66) {
			if (trophiesCount < 1) {
				PlayerPrefs.SetInt ("STARS_" + GameManager.Instance.selectedStageData.stageId, 1);
				PlayerPrefs.Save ();
			}
			trophiesArray [0].SetActive (true);
			trophiesArray [1].SetActive (false);
			trophiesArray [2].SetActive (false);
			// This is added on every run, so replaying a stage adds to it again.
			GameManager.Instance.player.aditionalTrophies += 1;
			Debug.Log ("Total Trophies Submitted to Facebook: " + GameManager.Instance.player.GetTotalTrophies ());
			xpEarnedLabel.text = "1";
		} else if (GameManager.Instance.player.currentStagePoints >= 0.66 && GameManager.Instance.player.currentStagePoints < 0.99) {
			if (trophiesCount < 2) {
				PlayerPrefs.SetInt ("STARS_" + GameManager.Instance.selectedStageData.stageId, 2);
				PlayerPrefs.Save ();
			}
			trophiesArray [0].SetActive (false);
			trophiesArray [1].SetActive (true);
			trophiesArray [2].SetActive (false);
			GameManager.Instance.player.aditionalTrophies += 2;
			Debug.Log ("Total Trophies Submitted to Facebook: " + GameManager.Instance.player.GetTotalTrophies ());
			xpEarnedLabel.text = "2";
		} else if (GameManager.Instance.player.currentStagePoints >= 0.99) {
			if (trophiesCount < 3) {
				PlayerPrefs.SetInt ("STARS_" + GameManager.Instance.selectedStageData.stageId, 3);
				PlayerPrefs.Save ();
			}
			trophiesArray [0].SetActive (false);
			trophiesArray [1].SetActive (false);
			trophiesArray [2].SetActive (true);
			GameManager.Instance.player.aditionalTrophies += 3;
			xpEarnedLabel.text = "3";
		}
		// activeInHierarchy also needs active parents. When no branch ran, the trophy objects keep
		// their earlier state, and if all three are inactive the header reads TRY AGAIN.
		if (!trophiesArray [0].activeInHierarchy && !trophiesArray [1].activeInHierarchy && !trophiesArray [2].activeInHierarchy) {
			popupHeaderLabel.text = "TRY AGAIN";
		} 
		else
		{
			popupHeaderLabel . text = "CONGRATULATIONS";
		}
	}

	public void OnNextButtonClicked()
	{
		popupTween.PlayReverse();
		// Invoke finds the method by this name, so renaming PopThePopup breaks the call; the 0.7 s
		// delay lets the reverse tween play before the popup is removed.
		Invoke ("PopThePopup", 0.7f);
	}

	void PopThePopup()
	{
		NuttySoundManager.Instance.StopSoundFadeOut (ClipState.Crowd_Long, 0.5f);
		NuttySoundManager.Instance.StopSoundFadeOut (ClipState.Short_Crowd, 0.5f);
		UICamera.currentCamera.depth = 10;

		foreach(AudioSource audioSourse in NuttySoundManager.Instance.audioSourcesLoop)
		{
			audioSourse.Stop ();
		}
		// The interstitial is requested before the menu stack is popped.
		ConsoliAds.Instance.ShowInterstitial (1);
		if(oldXp < GameManager.Instance.player.xp)
		{
			MenuManager.Instance.PopMenuToState (GameManager.GameState.StageSelection);
		}
		else
		{
			MenuManager.Instance.PopMenuToState (GameManager.GameState.StageSelection);
		}
	}
}
