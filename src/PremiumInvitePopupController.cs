/*
 * Fills its label from the game manager's unlocked-stage name, then either returns to stage
 * selection or dismisses itself.
 */
using UnityEngine;

public class PremiumInvitePopupController : BaseMenu {

    public GameObject inviteLabel;

    void Start()
    {
        inviteLabel.GetComponent<UILabel>().text = GameManager.Instance.getNameFromUnlockedStages();
	}

    #region UI Callbacks

    public void OnGoNowButtonClicked()
    {
        GameManager.Instance.hasReutrnedFromBakery = true;
        MenuManager.Instance.PopMenuToState(GameManager.GameState.StageSelection);
    }

    public void OnLaterButtonClicked()
    {
        // Cleared on dismissal so no stale stage stays selected.
        GameManager.Instance.selectedStageData = null;
        MenuManager.Instance.PopMenu();
    }

    #endregion
}
