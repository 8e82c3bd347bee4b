/*
 * Quit confirmation popup: No closes it, Yes quits the app, and Rate Us logs a feedback event and
 * opens the store page.
 */
using UnityEngine;

public class QuitPopupController : BaseMenu {

	// Use this for initialization
	void Start () {
	
	}

	public void OnNoButtonClicked()
	{
		MenuManager.Instance.PopMenu ();
	}

	public void OnYesButtonClicked()
	{
		// Frees unused assets and forces a collection before quitting.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		Application.Quit ();
	}

	public void OnRateUsButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_FEEDBACK, Constants.GA_ACTION_TYPE_FEEDBACK, "Rate Us Clicks",1);
		Application.OpenURL("market://details?id=com.example.fashiongame");
	}
}
