/*
 * Shows or hides the shared SocialHub object as this menu is enabled and disabled. When SocialHub
 * tops the navigation stack, the hub moves to local z -1000 and its scale tween replays from the
 * start. Otherwise, and on disable, it is parked at 5000,5000. Start makes that tween bounce in.
 */
using UnityEngine;

public class SocialHubPanel : BaseMenu
{
    void OnEnable()
    {
        if (GameManager.Instance.socialhub.gameObject != null && MenuManager.Instance.NavigationStackPeek() == GameManager.GameState.SocialHub)
        {
            GameManager.Instance.socialhub.gameObject.transform.localPosition = new Vector3(0, 0, -1000f);
            GameManager.Instance.socialhub.tweenScale.ResetToBeginning();
            GameManager.Instance.socialhub.tweenScale.PlayForward();
        }
        else if (GameManager.Instance.socialhub.gameObject != null)
        {
            GameManager.Instance.socialhub.gameObject.transform.localPosition = new Vector3(5000f, 5000f, 0f);
        }
    }
   
    void Start()
    {
        GameManager.Instance.socialhub.tweenScale.method = UITweener.Method.BounceIn;
    }

    void OnDisable()
    {
        if (GameManager.Instance != null && GameManager.Instance.socialhub.gameObject != null)
        {
            GameManager.Instance.socialhub.gameObject.transform.localPosition = new Vector3(5000f, 5000f, 0f);
        }
    }
}
