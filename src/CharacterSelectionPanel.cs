/*
 * Drives the character selection screen: it toggles between two intro screens, routes the Play
 * button to a purchase popup or to stage selection, and plays a story video once recorded in
 * PlayerPrefs. When the player has xp, it builds a rank badge strip in a UIGrid whose child i is
 * the badge for rank i; xp 0 falls back to badge 1. Start decides whether the grid is laid out at
 * once (after a 0.5 s delay) or only shows badge 1 greyed. The helper methods share one layout,
 * grid child → child 0 → child 2 for the rays, and the player badge's TweenScale components in a
 * fixed order.
 */
using UnityEngine;
using System.Collections;

public class CharacterSelectionPanel : BaseMenu
{
	public string[] charactersNames;
	public GameObject playerBadge;
	public UIGrid badgesGrid;
	public GameObject badgesWindow;

	public const string VIDEO_PLAYED = "VIDEO_PLAYED";
	public GameObject container;
	public GameObject BookCanvas;
	public GameObject screen2;
	public GameObject screen1;
	public GameObject skipbutton;
	public GameObject playButton;


	/// <summary>
	/// Holds no value that the shown methods read or write.
	/// </summary>
	private int count;
	void Start () 
	{
		screen2.SetActive (false);
		screen1.SetActive (true);
		playButton.SetActive (false);
		skipbutton.SetActive (true);

		GameManager.Instance.BooksCanvas.SetActive(true);

		// With xp 0 the whole badge strip stays hidden.
		if (GameManager.Instance.player.xp >0 ) 
		{
			badgesGrid.gameObject.SetActive(true);
			// Coming from any state other than MainMenu or StageSelection, badge 1 is only greyed
			// and its child is hidden, and ResetBadgesGrid is not scheduled.
			if(GameManager.Instance.previousState!=GameManager.GameState.MainMenu && GameManager.Instance.previousState!=GameManager.GameState.StageSelection)
			{
				badgesGrid.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
				badgesGrid.transform.GetChild(1).GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Stat Badges/greyed/1");
			}
			else
			{
				// Invoke finds the method by its string name, so renaming ResetBadgesGrid silently
				// stops this call.
				Invoke("ResetBadgesGrid",0.5f);
			}
		}
		else
		{
			badgesGrid.gameObject.SetActive(false);
		}
		
		UniversalAnalytics.LogScreenView("Character Selection Screen");
	}
	

	/// <summary>
	/// Stored as an int because PlayerPrefs has no bool; 1 means true and anything else reads as
	/// false. The getter also writes a 0 when the key is missing.
	/// </summary>
	public bool VideoPlayed
	{
		get
		{
			if(!PlayerPrefs.HasKey(VIDEO_PLAYED))
			{
				PlayerPrefs.SetInt(VIDEO_PLAYED,0);
			}
			return PlayerPrefs.GetInt(VIDEO_PLAYED)==1?true:false;
		}
		set
		{
			PlayerPrefs.SetInt(VIDEO_PLAYED,value==true?1:0);
		}
	}

	public void OnPlayButtonClicked()
	{
		GameManager.Instance.characterSlected = true;
		NuttySoundManager.Instance.PlaySound(ClipState.Click);
		// selectedCharacterIndex must be a valid index into charactersNames, or this throws before
		// any menu is pushed.
		UniversalAnalytics.LogEvent("Character Selection","Select "+charactersNames[GameManager.Instance.selectedCharacterIndex],"Played with "+charactersNames[GameManager.Instance.selectedCharacterIndex]+"- Play Button Clicked",1);
		// A set but unlocked characterToPurchase pushes no menu at all; only a null one leads to
		// StageSelection.
		if(GameManager.Instance.characterToPurchase!=null)
		{
			if(GameManager.Instance.characterToPurchase.characterData.isLocked)
			{
				// The active UI camera's depth is raised to 15 before the purchase popup is
				// pushed.
				UICamera.currentCamera.depth = 15;
				Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.CharacterPurchasePopup);
			}
		}
		else
		{
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StageSelection);
		}
	}

	public void OnWatchVideoButtonClicked()
	{

		UniversalAnalytics.LogEvent("Character Selection","Select"+charactersNames[GameManager.Instance.selectedCharacterIndex],"Watch Story - "+charactersNames[GameManager.Instance.selectedCharacterIndex],1);
		StartCoroutine(PlayMovie());

	}

	public void SkipButtonClicked()
	{
		screen2.SetActive (true);
		screen1.SetActive (false);
		skipbutton.SetActive (false);
		playButton.SetActive (true);

	}

	protected IEnumerator PlayMovie()
	{
		// The flag is set before the movie starts, so it counts as played even if playback is cut
		// short.
		if(!VideoPlayed)
		{
			VideoPlayed = true;
		}
		UniversalAnalytics.LogScreenView("Story Screen");
		// The movie plays with no on-screen controls, scaled to fit while keeping its aspect
		// ratio.
		Handheld.PlayFullScreenMovie("Start_Test_3d Dressup.mp4",Color.black, FullScreenMovieControlMode.Hidden,FullScreenMovieScalingMode.AspectFit);
		yield return null;
	}
	void ResetGrid()
	{

		// For xp 0 badge 1 stands in; otherwise, only when rankIncreased is set, the previous rank
		// is shown and the grid tweens to the new one; the flag is cleared so this runs once per
		// increase.
		if(GameManager.Instance.player.xp == 0)
		{
	
			ColorAllBadgesTillXP(1);
			ColorBadge(1);
			FbShareButton(1,true);
			RotateRays(1,true);
			SetGridPosition(1,false);
		}
		else
		{
			if(GameManager.Instance.rankIncreased)
			{
				GameManager.Instance.rankIncreased = false;
				ColorAllBadgesTillXP(GameManager.Instance.player.xp-1);
				ColorBadge(GameManager.Instance.player.xp-1);
				FbShareButton(GameManager.Instance.player.xp-1,false);
				RotateRays(GameManager.Instance.player.xp-1,true);
				SetGridPosition(GameManager.Instance.player.xp,false);
			}
		}

	}

	void ResetBadgesGrid()
	{
		container.SetActive(true);
		ColorAllBadgesTillXP(GameManager.Instance.player.xp);
		// Lays the grid out instantly: e.g. xp 3 colours badges 1–3, lights rays on badge 3 and
		// sets y to 230 + 74*3 = 452.
		if(GameManager.Instance.player.xp == 0)
		{
			ColorBadge(1);
			FbShareButton(1,true);
			RotateRays(1,true);
			SetGridPosition(1,true);
		}
		else
		{
			ColorBadge(GameManager.Instance.player.xp);
			FbShareButton(GameManager.Instance.player.xp,true);
			RotateRays(GameManager.Instance.player.xp,true);
			SetGridPosition(GameManager.Instance.player.xp,true);
		}
		// Colliders are turned on only after layout so the grid can be scrolled.
		EnableAllCollidersToScrollGrid();
	}

	public void GridTweenEnd()
	{
		// TweenScale index 0 is the grow step here; index 1 is used by ShowPlayerBadgeTween, so
		// component order on playerBadge matters.
		playerBadge.GetComponents<TweenScale>()[0].PlayForward();
		if(GameManager.Instance.player.xp == 0)
		{
			playerBadge.transform.GetChild(0).GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Badges/1");
		}
		else
		{
			playerBadge.transform.GetChild(0).GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Badges/" + GameManager.Instance.player.xp.ToString());
		}
	}

	public void ShowPlayerBadgeTween()
	{
		playerBadge.GetComponents<TweenScale>()[1].PlayForward();
		// GetChild(xp) runs before the xp check, so xp 0 first reads child 0, then is replaced by
		// badge 1.
		Vector3 updatedPosition = badgesGrid.transform.GetChild(GameManager.Instance.player.xp).transform.position;
		if(GameManager.Instance.player.xp == 0)
		{
			updatedPosition = badgesGrid.transform.GetChild(1).transform.position;
		}
		// Moves the player badge over 1 second to that badge's world position.
		TweenPosition.Begin(playerBadge,1f,updatedPosition,true);
	}
	void EnableAllCollidersToScrollGrid()
	{
		foreach(Transform t in badgesGrid.gameObject.transform)
		{
			t.GetComponent<Collider>().enabled = true;
		}
	}
	public void EndCompleteFlowTween()
	{
		container.SetActive(true);
		EnableAllCollidersToScrollGrid();
		playerBadge.GetComponent<TweenAlpha>().PlayForward();
		if(GameManager.Instance.player.xp == 0)
		{
			RotateRays(1,true);
		}
		
		else
		{
			// Hides the rays on the previous rank's badge once the flow ends.
			RotateRays(GameManager.Instance.player.xp-1,false);
		}
		// There is no rank-0 badge, so xp 0 colours badge 1.
		ColorBadge(GameManager.Instance.player.xp == 0 ? 1 : GameManager.Instance.player.xp);
		
	}

	void FbShareButton(int index,bool instant)
	{
	}

	void SetGridPosition(int index,bool instant)
	{
		if(instant)
		{
			// Each rank adds 74 units to a base of 230; e.g. index 1 gives y 304.
			badgesGrid.transform.localPosition = new Vector3(0,230 + 74*index,0);
		}
		else
		{
			// The tween only gets a new target; its start point stays as configured on the
			// component.
			badgesGrid.GetComponent<TweenPosition>().to = new Vector3(0,230 + 74*index,0);
			badgesGrid.GetComponent<TweenPosition>().PlayForward();
		}
	}

	void RotateRays(int index,bool visible)
	{
		// Hiding only deactivates the rays object; its rotation tween is left as it was.
		badgesGrid.transform.GetChild(index).GetChild(0).GetChild(2).gameObject.SetActive(visible);
		if(visible)
		{
			badgesGrid.transform.GetChild(index).GetChild(0).GetChild(2).GetComponent<TweenRotation>().enabled = visible;
			badgesGrid.transform.GetChild(index).GetChild(0).GetChild(2).GetComponent<TweenRotation>().PlayForward();
		}
	}

	void ColorBadge(int index)
	{
		// Loads the coloured texture for this rank and shows the badge's child 0, which holds the
		// rays.
		badgesGrid.transform.GetChild(index).GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Stat Badges/Colored/"+index.ToString());
		badgesGrid.transform.GetChild(index).GetChild(0).gameObject.SetActive(true);
	}

	void ColorAllBadgesTillXP(int index)
	{
		// Starts at 1 and includes index, so grid child 0 is never recoloured and index 0 colours
		// nothing.
		for (int i = 1; i <= index; i++) 
		{
			badgesGrid.transform.GetChild(i).GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Stat Badges/Colored/"+i.ToString());
		}
	}
}
