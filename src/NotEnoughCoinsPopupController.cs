/*
 * Bounce-scales the out-of-coins popup in whenever it is enabled and replaces it with the store
 * menu.
 */
using UnityEngine;

public class NotEnoughCoinsPopupController : BaseMenu {

    public TweenScale tweenScale;

	void OnEnable () {
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
	}

    void Start()
    {
        tweenScale.method = UITweener.Method.BounceIn;
    }

    public void OnGetCoinsClicked()
    {
        UICamera.currentCamera.depth = 15;
        // Popping first leaves the store in this popup's place.
        MenuManager.Instance.PopMenu();
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }
}
