using UnityEngine;

// The bakery's win popup: the stars and coins earned; collecting pays the coins and goes on to
// the baker's winning story.
public class MiniGamePopupController : BaseMenu {

	public GameObject[] starsArray;
	public UILabel coinsEarnedLabel;

	void OnEnable()
	{
		for (int i = 0; i < starsArray.Length && i < GameManager.Instance.isStarsEarned.Length; i++)
		{
			starsArray[i].SetActive(GameManager.Instance.isStarsEarned[i]);
		}
		coinsEarnedLabel.text = GameManager.Instance.minigamesCoinsEarned + "";
	}

	public void OnCollectButtonClicked()
	{
		GameManager.Instance.player.coins += GameManager.Instance.minigamesCoinsEarned;
		GameManager.Instance.BakeryStagePlayed = true;
		MenuManager.Instance.PopMenu();
		GameObject.FindGameObjectWithTag("MiniGame").SendMessage("ShowWinningStoryBoard");
	}
}
