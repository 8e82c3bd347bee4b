/*
 * Drives the stage map screen: Start binds each stage widget to GameManager data, sets target
 * points and the swirl marker, then checks the ticket timer. The timer lives in PlayerPrefs as a
 * start time (sysString, a binary DateTime) and a step count (sysDayCount). When the current
 * step's waiting period has passed, a ticket is granted, the step advances, the clock restarts and
 * a push is scheduled. Update repeats this check each frame while the map is the top menu.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public class StageController : BaseMenu
{
	public PremiumStage premiumStage;
	
	public BaseStage[] stagesList;
	
	public GameObject tutorialBlocker;

	public Vector3 tutorailPosition1;
	public Vector3 tutorailPosition2;
	public Vector3 tutorailPosition3;

	public GameObject timerDisplayBlock;
	public GameObject premierStageStars;

	public UIScrollView stagesScrollView;
	
	public GameObject[] swirlsOnBuildingsArray;
	
	int showSwirlsOnStageNo;
	private DateTime currentDate = DateTime.Now;
	
	Stopwatch startLocalTime = new Stopwatch();
	
	public Stopwatch StartLocalTime { get { return startLocalTime; } }
	
	
	private DateTime oldDate;
	public UILabel label;
	public GameObject ticketImg;
	public GameObject HudPanel;
	public Vector2[] buildingVectorPositions;
	public GameObject stagesGrid;

	public GameObject[] StagesGameObjects;

	void Start()
	{
		// Set to "True" here so the Update check only fires after something later stores "False".
		PlayerPrefs.SetString("IsTicket", "True");
		UniversalAnalytics.LogScreenView("Map Screen");
		// With FirstTimePlaying false the timer block is hidden, which also makes UpdateLabel skip
		// writing the label.
		if(!GameManager.Instance.FirstTimePlaying)
		{
			premierStageStars.transform.localPosition = new Vector3(timerDisplayBlock.transform.position.x,timerDisplayBlock.transform.position.y - 35.0f,timerDisplayBlock.transform.position.z);
			timerDisplayBlock.gameObject.SetActive(false);
		}
		else
		{
			timerDisplayBlock.gameObject.SetActive(true);
		}



		// Seeds the timer on the first visit, before TicketChecker and Update parse sysString.
		if (!PlayerPrefs.HasKey ("sysString")) {
			PlayerPrefs.SetString ("sysString", DateTime.Now.ToBinary ().ToString ());
		}
		if (!PlayerPrefs.HasKey ("sysDayCount")) {
			PlayerPrefs.SetInt ("sysDayCount", 1);
		}


		Configuration.AdCounter++;
		premiumStage.baseStageData = (BaseStage.BaseStageData)GameManager.Instance.premiumStageList[0];
		// Premium target is 10 until the premium stage has been played, then 200.
		if(!GameManager.Instance.PremiumStagePlayed)
		{
			premiumStage.baseStageData.stageTargetPoints = 10;
		}
		else
		{
			premiumStage.baseStageData.stageTargetPoints = 200;
		}

		premiumStage.baseStageReward = GameManager.Instance.stagesRewardDictionary[premiumStage.baseStageData.stageId];	
		premiumStage.ApplyUIChanges();

		
		// stagesList needs at least as many entries as GameManager's list, and both dictionaries
		// must hold each stageId. Example target: base 100, multiplier 10, play counter 2 gives
		// 100 + 100 × 0.1 × 3 = 130.
		for (int i = 0; i < GameManager.Instance.stagesList.Count; i++)
		{
			stagesList[i].baseStageData = (BaseStage.BaseStageData)GameManager.Instance.stagesList[i];
			int score = GameManager.Instance.targetPointsDictionary[stagesList[i].baseStageData.stageId];
			int newScore =
				Mathf.RoundToInt(score + score * (stagesList[i].baseStageData.stageScoreMultiplier / 100f) *
				                 (stagesList[i].GetStagePlayCounter() + 1));
			stagesList[i].baseStageData.stageTargetPoints = newScore;
			stagesList[i].baseStageReward = GameManager.Instance.stagesRewardDictionary[stagesList[i].baseStageData.stageId];
			
			stagesList[i].ApplyUIChanges();
		}

		hideAllStarts();
		showStarsAtIndex(1);

		CheckFirstTimeFlow();

		TicketChecker();
		ifReurnedFromBakery();
	}

	void AdsCallback()
	{
	    ticketImg.SetActive(true);
	}


	/// <summary>
	/// Needs both flags and clears the return one, so the refocus happens once per return.
	/// </summary>
	public void ifReurnedFromBakery()
	{
		if(GameManager.Instance.FirstTimePlaying && GameManager.Instance.hasReutrnedFromBakery)
		{
			hideAllStarts();
			shiftScrollerFocusonBuilding(GameManager.Instance.setFocusOnAfterBakery);
			GameManager.Instance.hasReutrnedFromBakery = false;
		}
	}

	/// <summary>
	/// Moves the grid to the stored position, then shifts each stage object's x by the grid's new
	/// x; their z becomes 0.
	/// </summary>
	public void shiftScrollerFocusonBuilding(int buldingIndex)
	{
		stagesGrid.transform.localPosition = new Vector3(buildingVectorPositions[buldingIndex].x, buildingVectorPositions[buldingIndex].y,0);
		for(int i=0; i < StagesGameObjects.Length; i++)
		{
			StagesGameObjects[i].gameObject.transform.localPosition = new Vector3(StagesGameObjects[i].gameObject.transform.localPosition.x + stagesGrid.transform.localPosition.x, StagesGameObjects[i].gameObject.transform.localPosition.y);
		}
	}

	public void showStarsAtIndex(int index)
	{
		swirlsOnBuildingsArray [index].SetActive (true);
	}

	public void hideAllStarts()
	{
		for(int i = 0; i< swirlsOnBuildingsArray.Length; i++)
		{
			swirlsOnBuildingsArray [i].SetActive (false);
		}
	}
	public void UpdateStagesList()
	{
		for (int i = 0; i < GameManager.Instance.stagesList.Count; i++)
		{
			stagesList[i].baseStageData = (BaseStage.BaseStageData)GameManager.Instance.stagesList[i];
			stagesList[i].ApplyUIChanges();
		}
	}

	public void OnBakeryStageClicked()
	{
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MiniGame);
	}

	/// <summary>
	/// Only the first unplayed milestone gets a marker: premium (0), then bakery (1), then first
	/// stage (2), else none.
	/// </summary>
	public void CheckFirstTimeFlow()
	{
		if(!GameManager.Instance.FirstTimePlaying)
		{
			stagesScrollView.enabled = false;
		}
		else
		{
			stagesScrollView.enabled = true;
		}
	
		if(!GameManager.Instance.PremiumStagePlayed)
		{
		  hideAllStarts();
			showStarsAtIndex(0);
		
			// Shows the ticket image once across sessions, even while the premium stage stays
			// unplayed.
			if(PlayerPrefs.GetString("IsTicketAssigned") != "True")
			{
				ticketImg.SetActive(true);
				PlayerPrefs.SetString("IsTicketAssigned" , "True");
				PlayerPrefs.Save();
			}
		}
		else if(!GameManager.Instance.BakeryStagePlayed)
		{
			hideAllStarts();
			showStarsAtIndex(1);
			NuttySoundManager.Instance.PlaySoundDelay(ClipState.MakeSomeMoney , 2.0f);
		}
		else if(!GameManager.Instance.FirstStagePlayed)
		{
			hideAllStarts();
			showStarsAtIndex(2);
		}
		else
		{
			hideAllStarts();
		}
		
	}




	/// <summary>
	/// Needs at least two TweenScale components. The ticket count rises at once, while the HUD
	/// refresh waits for the tween to finish.
	/// </summary>
	public void PlayTicketTweenPosition(GameObject ticket)
	{
		ticket.GetComponent<TweenPosition>().PlayForward();
		ticket.GetComponents<TweenScale>()[1].PlayForward();
		GameManager.Instance.player.firstTimeTickets++;
		ticket.GetComponents<TweenScale>()[1].AddOnFinished(GiveTicketToUser);
	}

	void GiveTicketToUser()
	{
		HudController.Instance.UpdateHud();
		ticketImg.SetActive(false);
		HudController.Instance.PlayLabelTweenScale();
	}
	
	
	
	void checkBakeryInvitaionRandomly()
	{
	}
	
	void Update()
	{
		// While the map is the top menu, elapsed time since the stored start is re-read and
		// checked each frame, so the countdown and reward happen without leaving the screen.
		if(Singleton<MenuManager>.Instance.NavigationStackPeek() == GameManager.GameState.StageSelection)
		{
			currentDate = System.DateTime.Now;
			oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("sysString"))); 
			System.TimeSpan difference = currentDate.Subtract(oldDate);
			UpdateLabel(difference);
			CheckDiference(difference);
		}

		// One-shot signal: "False" shows the ticket image once and is then set back to "True".
		if (PlayerPrefs.GetString ("IsTicket") == "False") {
             AdsCallback (); 
			PlayerPrefs.SetString("IsTicket" , "True");
     }

	}//Update call end.

	/// <summary>
	/// Runs the Update check once from Start, so the label and any due ticket are handled before
	/// the first frame.
	/// </summary>
	public void TicketChecker()
	{
		StartLocalTime.Start();
		currentDate = System.DateTime.Now;
		oldDate = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString ("sysString")));
		System.TimeSpan difference = currentDate.Subtract (oldDate);
		UpdateLabel (difference);
		CheckDiference (difference);
	}

	/// <summary>
	/// Period is 1 + 4 × step hours, capped at 24: step 1 gives 5, step 6 gives 25, capped to 24.
	/// Step 2 with 3h20m elapsed leaves 5h40m, shown as "5H 40M "; zero parts are skipped, and
	/// nothing shows once time is up.
	/// </summary>
	void UpdateLabel(System.TimeSpan oldDifference)
	{
		if(!timerDisplayBlock.gameObject.activeSelf)
		{
			return;
		}
		label.text = string.Empty;	
		int days = PlayerPrefs.GetInt ("sysDayCount");
		int timeMultiplier =  1;
		int totalTime = timeMultiplier + timeMultiplier * (days) * 4;
		System.TimeSpan total = System.TimeSpan.FromHours (Math.Min (totalTime, 24));
		System.TimeSpan countdown = total - oldDifference;
		
		if (countdown.Ticks > 0) {
			if (countdown.Days > 0 && countdown.Days < 2) {
					label.text = label.text + countdown.Days +"D ";
			}
			else if (countdown.Days > 1) {
					label.text = label.text + countdown.Days + "D ";
			}
			if (countdown.Hours > 0 && countdown.Hours < 2) {
				label.text = label.text + countdown.Hours  + "H ";
			}
			else if (countdown.Hours > 1) {
					label.text = label.text + countdown.Hours  + "H ";
			}
			if (countdown.Minutes > 0 && countdown.Minutes < 2) {
				label.text = label.text + countdown.Minutes + "M " ;
			}
			else if (countdown.Minutes > 1) {
					label.text = label.text + countdown.Minutes + "M " ;
			}
			if (countdown.Seconds > 0 && countdown.Seconds < 2) {
				label.text = label.text + countdown.Seconds + "S ";
			}
			else if (countdown.Seconds > 1) {
					label.text = label.text + countdown.Seconds + "S ";
			}
		}
		
	}


	/// <summary>
	/// Thresholds 5, 9, 13, 17, 21 and 24 hours match UpdateLabel's periods. The step is read once,
	/// so at most one block fires per call; a negative difference does nothing. From step 6 on,
	/// Hours stays within 0–23, so only a full day triggers.
	/// </summary>
	void CheckDiference(System.TimeSpan difference)
	{
		int days = PlayerPrefs.GetInt ("sysDayCount");
		if (difference.Ticks > 0) {
			if (days == 1) {
				if (difference.Days > 0 || difference.Hours >= 5) {
					ReSetTime ();
					// Push delay is the next step's period: step 1 advances to step 2, whose
					// period is 9 hours.
					scheduleTickerTimerPush (9);
				}
			}
			if (days == 2) {
				if (difference.Days > 0 || difference.Hours >= 9) {
					ReSetTime ();
					scheduleTickerTimerPush (13);
				}
			}
			if (days == 3) {
				if (difference.Days > 0 || difference.Hours >=13) {
					ReSetTime ();
					scheduleTickerTimerPush (17);
				}
			}
			if (days == 4) {
				if (difference.Days > 0 || difference.Hours >= 17) {
					ReSetTime();
					scheduleTickerTimerPush(21);
				}
			}
			if(days == 5)
			{
				if(difference.Days > 0 || difference.Hours >= 21 )
				{
					ReSetTime();
					scheduleTickerTimerPush(24);
				}
			}
			if(days>= 6)
			{
				if(difference.Days > 0 || difference.Hours >= 24 )
				{
					ReSetTime();
					scheduleTickerTimerPush(24);
				}
			}
		}
	}

	void scheduleTickerTimerPush(int hours)
	{
		PelneLin.CloudAPI.schedulePush(hours * PelneLin.CloudAPI.ONE_HOUR_MILLIS, PelneLin.CloudAPI.PUSH_TYPE_TICKER_TIMER);
	}

	/// <summary>
	/// Grants one ticket, advances the step and restarts the clock from now.
	/// </summary>
	void ReSetTime()
	{
		GameManager.Instance.player.tickets++;
		PlayerPrefs.SetInt ("sysDayCount", PlayerPrefs.GetInt ("sysDayCount") + 1 );
		PlayerPrefs.SetString ("sysString", DateTime.Now.ToBinary().ToString());
	}
};
