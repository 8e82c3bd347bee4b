/*
 * Runs a timed cupcake-sorting round framed by a tap-driven storyboard. Start sizes the timer and
 * item target from the saved play count, picks three distinct flavours, spawns draggable cupcakes
 * and opens the intro dialogue. Each storyboard tap invokes the step that storyboardTapCount
 * selects, and closing the dialogue starts a once-a-second countdown. Delivered cupcakes come back
 * through CreatRandomCupcake, which spawns a replacement and raises the score and the progress
 * bar. When time runs out, the score is checked against the target to pick the win or game-over
 * popup, and a win raises the play count that scales the next round.
 */
using System.Text;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniGame : BaseMenu
{
    #region PrivateVariables

    /// <summary>
    /// Set when the winning storyboard opens. From then on, every storyboard tap advances
    /// storyboardTapCount instead of stopping after the intro's last step.
    /// </summary>
    private bool isMinigameDone;
    /// <summary>
    /// Number of progress-bar stars awarded so far, from 0 to 3. It is also the index of the next
    /// star and of its threshold in pgBarStarPoints.
    /// </summary>
    private int pgBarEarnedStarsCount;
    private int minutes;
    private int seconds;
    private int fraction;
    /// <summary>
    /// Key into storyboardMethods: 0 to 2 are the intro steps and 3 to 4 the winning steps.
    /// </summary>
    private int storyboardTapCount;
    private int randomIndex,randomCupcakeNumber;
    /// <summary>
    /// Cupcakes delivered this round, compared with TargetedItemsFormula when the timer ends.
    /// </summary>
    private int score;
    /// <summary>
    /// Candidate flavour numbers, 0 to totalNumCupcaks inclusive.
    /// </summary>
    private List<int> uniqueNumbers;
    /// <summary>
    /// The uniqueNumCupcaks distinct flavours chosen for this round, in draw order; the tags and
    /// the first tray row use the same order.
    /// </summary>
    private List<int> finishedList;
    private GameObject cupcakeClone;
    /// <summary>
    /// Reused builders: a one-digit flavour number is appended, the string is read, and then the
    /// last character is removed to restore the prefix. For example, 'cupcake_' + 5 gives
    /// 'cupcake_5' and then 'cupcake_' again. Flavours stay single-digit because they run only up
    /// to totalNumCupcaks, which is 8.
    /// </summary>
    private StringBuilder cupcakeTagPrefix, cupcakeTrayPrefix, cupcakePrefix, cupcakeClonePrefix;
    /// <summary>
    /// Maps storyboardTapCount to the name of the method that StoryBoardClicked invokes.
    /// </summary>
    private Hashtable storyboardMethods;
    #endregion

    #region PublicVariables

    /// <summary>
    /// Round length in seconds is (timerBaseValue + play count) * timerMultiplierValue, truncated
    /// to int; the item target uses the matching pair below.
    /// </summary>
    public float timerBaseValue;
    public float itemTargetBaseValue;
    public float timerMultiplierValue;
    public float itemTargetMultiplierValue;

    public GameObject progressBar;
    public GameObject[] progressBarStars;
    /// <summary>
    /// Fill thresholds for the three stars, checked in order by UpdateProgressBarStars. This array
    /// needs at least three entries, as do progressBarStars and starParticle.
    /// </summary>
    public float[] pgBarStarPoints;

    public GameObject timerFillImage;
    public GameObject timer;
    public GameObject scoreLb;
    public GameObject sortItemCountLb;
    public GameObject cupcakeForClone;
    public GameObject[] cupcakes;
    public GameObject[] cupcakesTags;
    public GameObject[] trayCupcakes1;
    public GameObject[] trayCupcakes2;
    public GameObject[] trayCupcakes3;
    /// <summary>
    /// Spawn positions, one for each entry of cupcakes.
    /// </summary>
    public Vector3[] startingPos;
    public GameObject[] starParticle;

    public GameObject storyBoard, bakerIcon, bakerCharacter, girlCharacter, bakerDialogue, girlDialogue, skipButton, storyBoardBg, handPointer;
    public UILabel bossDialogueLabel;
    #endregion

    #region C#

    private int totalNumCupcaks = 8;
    private int uniqueNumCupcaks = 3;
    /// <summary>
    /// Seconds left. The initial 10 is replaced by TimerFormula in Start.
    /// </summary>
    public int time = 10;

    #endregion


    #region GameDefaults
    // Use this for initialization
    void Start()
    {
        #region GoogleAnalysis

        UniversalAnalytics.LogScreenView("Workplace Screen");

        #endregion
        //Stopping background audio.
        NuttySoundManager.Instance.StopSoundFadeOut(ClipState.MakeSomeMoney, 0.5f);

        // Clears the three star flags for this round; IncreaseProgressBar sets them as stars are
        // reached.
        GameManager.Instance.isStarsEarned[0] = false;
        GameManager.Instance.isStarsEarned[1] = false;
        GameManager.Instance.isStarsEarned[2] = false;

        //Loading the selected character texture.
        girlCharacter.GetComponent <UITexture>().mainTexture 
            = Resources.Load("StoryBoardCharacters/character" + GameManager.Instance.selectedCharacterIndex) as Texture;
        girlCharacter.GetComponent <UITexture>().MakePixelPerfect();

        // First run only: records that the minigame was played and starts the play count at 0.
        // PlayerPrefs.GetInt also returns 0 for a missing key, so the formulas below give the same
        // result either way.
        if (PlayerPrefs.GetString("IsMinigamePlayed") != "True")
        {
            PlayerPrefs.SetString("IsMinigamePlayed", "True");
            PlayerPrefs.SetInt("MinigamePlayCount", 0);
            PlayerPrefs.Save();
        }

        // Steps 0 to 2 walk through the intro; steps 3 and 4 walk through the winning scene.
        storyboardMethods = new Hashtable();
        storyboardMethods.Add(0, "ShowBakerConversation");
        storyboardMethods.Add(1, "ShowBossNextDialogue");
        storyboardMethods.Add(2, "CloseConversation");
        storyboardMethods.Add(3, "ShowWinningBakerConversation");
        storyboardMethods.Add(4, "CloseWinningConversation");
        // Example: base 5, play count 2 and multiplier 3 give (5 + 2) * 3 = 21 seconds.
        time = TimerFormula();
        
        sortItemCountLb.GetComponent<UILabel>().text = TargetedItemsFormula() + string.Empty;

        // The lists and prefixes must exist before GenerateRandomList, which fills and reads them.
        uniqueNumbers = new List<int>();
        finishedList = new List<int>();

        cupcakeTagPrefix = new StringBuilder("tag_cupcake_");
        cupcakeTrayPrefix = new StringBuilder("tray_cupcake_");
        cupcakePrefix = new StringBuilder("cupcake_");
        cupcakeClonePrefix = new StringBuilder("cupcake");

        ShowStoryBoard();

        GenerateRandomList();
    }

    void ShowStoryBoard()
    {
        bakerIcon.SetActive(false);
        storyBoard.SetActive(true);
        storyBoard.SetActive(true);
        bakerCharacter.GetComponent<TweenPosition>().PlayForward();

        // The one-second delay lets the baker's slide-in tween run before his speech bubble
        // appears.
        Invoke("ShowBakerDialogue", 1.0f);
    }

    void ShowBakerDialogue()
    {
        bakerDialogue.GetComponent<TweenScale>().PlayForward();
        bakerDialogue.GetComponent<TweenAlpha>().PlayForward();
        bakerDialogue.transform.GetChild(0).gameObject.SetActive(true);

        // Storyboard taps are accepted only from this point on, so the first tap cannot come
        // before the opening line is shown.
        storyBoardBg.GetComponent<Collider>().enabled = true;

        // Integer Random.Range excludes the upper bound, so this is 0 or 1: an even choice of line
        // and voice clip.
        int dialogueNum = Random.Range(0, 2);
        if (dialogueNum == 0)
        {
            bossDialogueLabel.text = "Hey, you need some extra cash";
            NuttySoundManager.Instance.PlaySoundIfNotPlaying(
                            ClipState.Need_Cash);
        }
        else
        {
            bossDialogueLabel.text = "Hey, need some coins again";
            NuttySoundManager.Instance.PlaySoundIfNotPlaying(
                            ClipState.Need_Coins);
        }
    }

    void ShowBakerConversation()
    {
        girlCharacter.GetComponent<TweenPosition>().PlayForward();

        Invoke("ShowGirlDialogue", 1.0f);
    }

    void ShowGirlDialogue()
    {
        bakerDialogue.GetComponent<TweenAlpha>().PlayReverse();
        bakerDialogue.GetComponent<TweenScale>().ResetToBeginning();

        girlDialogue.GetComponent<TweenScale>().PlayForward();
        girlDialogue.GetComponent<TweenAlpha>().PlayForward();
        girlDialogue.transform.GetChild(0).gameObject.SetActive(true);
        NuttySoundManager.Instance.PlaySoundIfNotPlaying(
                        ClipState.ISureDo);
    }

    /// <summary>
    /// The follow-up line uses child 1 of the baker bubble. Child 0, the opening line, is hidden
    /// first so that only one line shows.
    /// </summary>
    void ShowBossNextDialogue()
    {
        bakerDialogue.transform.GetChild(0).gameObject.SetActive(false);

        girlDialogue.GetComponent<TweenAlpha>().PlayReverse();
        girlDialogue.GetComponent<TweenScale>().ResetToBeginning();

        bakerDialogue.GetComponent<TweenScale>().PlayForward();
        bakerDialogue.GetComponent<TweenAlpha>().PlayForward();
        bakerDialogue.transform.GetChild(1).gameObject.SetActive(true);
        Random.Range(0, 2);
    }

    /// <summary>
    /// Runs as tap step 2. It fades both characters and starts the round half a second later.
    /// </summary>
    public void CloseConversation()
    {
        bakerDialogue.GetComponent<TweenAlpha>().PlayReverse();
        bakerCharacter.GetComponent<TweenAlpha>().PlayForward();
        girlCharacter.GetComponent<TweenAlpha>().PlayForward();
        Invoke("StartMiniGame", 0.5f);
    }

    /// <summary>
    /// Reuses the intro objects for the end scene, and resets the baker tweens so they replay from
    /// the start. Setting isMinigameDone lets later taps advance storyboardTapCount past the intro
    /// steps.
    /// </summary>
    void ShowWinningStoryBoard()
    {
        isMinigameDone = true;
        skipButton.SetActive(false);
        bakerIcon.SetActive(false);
        storyBoard.SetActive(true);
        bakerCharacter.GetComponent<TweenAlpha>().ResetToBeginning();
        bakerCharacter.GetComponent<TweenPosition>().ResetToBeginning();
        bakerCharacter.GetComponent<TweenPosition>().PlayForward();

        girlCharacter.GetComponent<TweenPosition>().ResetToBeginning();
        
        Invoke("ShowWinningBakerDialogue", 1.0f);
    }

    /// <summary>
    /// Shows the winning line (child 2). If no tap comes, the scene moves on by itself after five
    /// seconds.
    /// </summary>
    void ShowWinningBakerDialogue()
    {
        bakerDialogue.GetComponent<TweenScale>().ResetToBeginning();
        bakerDialogue.GetComponent<TweenScale>().PlayForward();
        bakerDialogue.GetComponent<TweenAlpha>().PlayForward();
        bakerDialogue.transform.GetChild(2).gameObject.SetActive(true);
        Invoke("ShowWinningBakerConversation", 5.0f);
    }

    private void PlayGirlSound()
    {
        NuttySoundManager.Instance.PlaySound(
                        ClipState.ISureDo);
    }

    void ShowWinningBakerConversation()
    {
        // Keeps the tap counter in step with the automatic flow. The next tap then runs step 4,
        // CloseWinningConversation, whether this step came from a tap or from the timed Invoke.
        storyboardTapCount = 4;
        girlCharacter.GetComponent<TweenAlpha>().ResetToBeginning();
        girlCharacter.GetComponent<TweenPosition>().PlayForward();
        Invoke("ShowWinningGirlDialogue", 1.0f);
    }

    void ShowWinningGirlDialogue()
    {
        bakerDialogue.GetComponent<TweenAlpha>().PlayReverse();
        girlDialogue.GetComponent<TweenScale>().ResetToBeginning();

        girlDialogue.GetComponent<TweenScale>().PlayForward();
        girlDialogue.GetComponent<TweenAlpha>().PlayForward();
        girlDialogue.transform.GetChild(1).gameObject.SetActive(true);
        Invoke("CloseWinningConversation", 5.0f);
    }

    void CloseWinningConversation()
    {
        // Drops pending timed steps, such as the Invoke of this same method from
        // ShowWinningGirlDialogue, so the popup is not pushed a second time.
        CancelInvoke();
        bakerDialogue.GetComponent<TweenAlpha>().PlayReverse();
        girlDialogue.GetComponent<TweenAlpha>().PlayReverse();
        bakerCharacter.GetComponent<TweenPosition>().PlayReverse();
        girlCharacter.GetComponent<TweenPosition>().PlayReverse();

        MenuManager.Instance.PushMenu(GameManager.GameState.PremiumInvitePopup);
    }

    /// <summary>
    /// Clears the intro bubbles and rewinds their tweens so the winning scene can play them again
    /// from the start.
    /// </summary>
    void StartMiniGame()
    {
        handPointer.SetActive(true);
        bakerIcon.SetActive(true);
        bakerDialogue.GetComponent<TweenScale>().ResetToBeginning();
        bakerDialogue.GetComponent<TweenAlpha>().ResetToBeginning();
        bakerDialogue.transform.GetChild(0).gameObject.SetActive(false);
        bakerDialogue.transform.GetChild(1).gameObject.SetActive(false);
        girlDialogue.transform.GetChild(0).gameObject.SetActive(false);
        storyBoard.SetActive(false);
        
        // The first tick comes one second after the storyboard closes, then one every second.
        InvokeRepeating("StartTimer", 1.0f, 1.0f);
    }

    /// <summary>
    /// Read again on every timer tick and at the end. The play count only changes after a round
    /// ends, so the value stays constant during a round.
    /// </summary>
    private int TimerFormula()
    {
        return (int)((timerBaseValue + PlayerPrefs.GetInt("MinigamePlayCount")) * timerMultiplierValue);
    }

    /// <summary>
    /// Example: base 4, play count 2 and multiplier 1.5 give (4 + 2) * 1.5 = 9 items; any fraction
    /// is truncated.
    /// </summary>
    private int TargetedItemsFormula()
    {
        return (int)((itemTargetBaseValue + PlayerPrefs.GetInt("MinigamePlayCount"))
             * itemTargetMultiplierValue);
    }
    void StartTimer()
    {
        // minutes and seconds come from the decremented value; for example, 75 is shown as 01:15.
        time--;
        minutes = time / 60;
        seconds = time % 60;

        if (time >= 0)
        {
            timer.GetComponent<UILabel>().text =
            string.Format("{0:00}:{1:00}", minutes, seconds);

            // Each tick removes 1/TimerFormula of the fill, so the T ticks that show 00:00 or more
            // remove 1 in total. With 20 seconds, each tick removes 0.05.
            timerFillImage.GetComponent<UISprite>().fillAmount -= (float)(1.0 / (TimerFormula() * 1.0));
        }
        else if (time < 0)
        {
            // This is reached on the tick after the display shows 00:00, when time becomes -1.
            CancelInvoke("StartTimer");
            // Only a win increments MinigamePlayCount, which lengthens the next round's timer and
            // raises its target.
            if (score >= TargetedItemsFormula())
            {
                PlayerPrefs.SetInt("MinigamePlayCount",
                            PlayerPrefs.GetInt("MinigamePlayCount") + 1);
                MenuManager.Instance.PushMenu(GameManager.GameState.MiniGamePopup);
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.MinigameGameOverPopUp);
            }
        }
    }

    /// <summary>
    /// Receives the delivered cupcake by SendMessage from MiniGamecontroller. It spawns a
    /// replacement with a random round flavour at the delivered cupcake's ToolController.startPos,
    /// then scores the delivery.
    /// </summary>
    void CreatRandomCupcake(GameObject cake)
    {
        // NGUITools.RandomRange includes both bounds, so this gives 0 to 2, any of the three round
        // flavours.
        randomIndex = NGUITools.RandomRange(0, uniqueNumCupcaks - 1);

        cupcakeClone = NGUITools.AddChild(cupcakes[0].transform.parent.gameObject, cupcakeForClone);
        cupcakeClone.GetComponent<UISprite>().spriteName = cupcakePrefix.Append(finishedList[randomIndex]).ToString();
        cupcakeClone.GetComponent<UISprite>().MakePixelPerfect();
        cupcakeClone.name = cupcakeClonePrefix.Append(finishedList[randomIndex]).ToString();
        cupcakeClone.transform.localPosition = cake.GetComponent<ToolController>().startPos;
        // Copies the home position onto the new clone, so the clone can in turn pass it on to its
        // own replacement.
        cupcakeClone.GetComponent<ToolController>().startPos = cake.GetComponent<ToolController>().startPos;
        cupcakeClone.SetActive(true);
        NGUITools.AddWidgetCollider(cupcakeClone);
        // Uses the second TweenScale on the template, which must therefore carry at least two.
        cupcakeClone.GetComponents<TweenScale>()[1].PlayForward();                                 

        cupcakePrefix.Remove(cupcakePrefix.Length - 1, 1);
        cupcakeClonePrefix.Remove(cupcakeClonePrefix.Length - 1, 1);

        UpdatePlayerScore();
    }

    /// <summary>
    /// Builds the round: draws distinct flavours, labels the tags and the first tray row with them,
    /// then spawns one cupcake for each entry in cupcakes.
    /// </summary>
    public void GenerateRandomList()
    {
        // The condition i <= 8 adds 9 candidates, 0 to 8. This matches RandomRange(0,
        // totalNumCupcaks), whose upper bound is inclusive.
        for (int i = 0; i <= totalNumCupcaks; i++)
        {
            uniqueNumbers.Add(i);
        }
        for (int l = 0; l < uniqueNumCupcaks; l++)
        {
            randomCupcakeNumber = uniqueNumbers[NGUITools.RandomRange(0, totalNumCupcaks)];
            // Redraws until the flavour is new, so finishedList holds uniqueNumCupcaks distinct
            // values. With 9 candidates for 3 picks, retries are few.
            while (finishedList.Contains(randomCupcakeNumber))
            {
                randomCupcakeNumber = uniqueNumbers[NGUITools.RandomRange(0, totalNumCupcaks)];
            }
            finishedList.Add(randomCupcakeNumber);
            // GameManager.cupcakesIndexs needs room for uniqueNumCupcaks entries.
            GameManager.Instance.cupcakesIndexs[l] = randomCupcakeNumber;
        }

        for (int i = 0; i < uniqueNumCupcaks; i++)
        {
            cupcakesTags[i].GetComponent<UISprite>().spriteName = cupcakeTagPrefix.Append(finishedList[i]).ToString();
            trayCupcakes1[i].GetComponent<UISprite>().spriteName = cupcakeTrayPrefix.Append(finishedList[i]).ToString();

            cupcakesTags[i].GetComponent<UISprite>().MakePixelPerfect();
            trayCupcakes1[i].GetComponent<UISprite>().MakePixelPerfect();

            // Tray names use the same 'cupcake' + number form as the spawned cupcakes, so a name
            // comparison can pair a cupcake with its tray.
            trayCupcakes1[i].name = cupcakeClonePrefix.Append(finishedList[i]).ToString();

            cupcakeTagPrefix.Remove(cupcakeTagPrefix.Length - 1, 1);
            cupcakeTrayPrefix.Remove(cupcakeTrayPrefix.Length - 1, 1);
            cupcakeClonePrefix.Remove(cupcakeClonePrefix.Length - 1, 1);
        }

        for (int k = 0; k < cupcakes.Length; k++)
        {
            randomIndex = NGUITools.RandomRange(0, uniqueNumCupcaks - 1);

            // Clones the template cupcakes[k] under the parent of cupcakes[0]. startingPos needs
            // an entry for every k.
            cupcakeClone = NGUITools.AddChild(cupcakes[0].transform.parent.gameObject, cupcakes[k]);
            cupcakeClone.GetComponent<UISprite>().spriteName = cupcakePrefix.Append(finishedList[randomIndex]).ToString();
            cupcakeClone.GetComponent<UISprite>().MakePixelPerfect();
            cupcakeClone.name = cupcakeClonePrefix.Append(finishedList[randomIndex]).ToString();
            cupcakeClone.transform.localPosition = startingPos[k];
            cupcakeClone.SetActive(true);
            NGUITools.AddWidgetCollider(cupcakeClone);

            cupcakePrefix.Remove(cupcakePrefix.Length - 1, 1);
            cupcakeClonePrefix.Remove(cupcakeClonePrefix.Length - 1, 1);

            // The third cupcake is forced to flavour finishedList[1] and takes the second tray's
            // name, which equals 'cupcake' + that number.
            if (k == 2)
            {
                cupcakeClone.GetComponent<UISprite>().spriteName = "cupcake_" + finishedList[1];
                cupcakeClone.GetComponent<UISprite>().MakePixelPerfect();
                cupcakeClone.name = trayCupcakes1[1].name;
            }
        }

    }

    public void UpdatePlayerScore()
    {
        // Each delivery adds 1/target/3 of the bar, so meeting the target fills one third. With a
        // target of 6, each step is 1/18. The tween runs from the current fill over 0.3 seconds.
        TweenFill.Begin(progressBar, 0.3f, (float)(1.0 / (TargetedItemsFormula() * 1.0) / 3.0)
             + progressBar.GetComponent<UISprite>().fillAmount);

        score++;
        NuttySoundManager.Instance.PlaySoundDelay(
                        ClipState.Kitchen_Bar_up, 0.3f);
                        // The score label and the stored coin count update 1.5 seconds later,
                        // after the bar sound.
                        Invoke("PlayScaleUpTween", 1.5f);
    }

    void PlayScaleUpTween()
    {
        scoreLb.GetComponent<TweenScale>().PlayForward();
        scoreLb.GetComponent<UILabel>().text = score + string.Empty;
        // One coin is earned for each delivered cupcake.
        GameManager.Instance.minigamesCoinsEarned = score;
    }

    /// <summary>
    /// Awards at most one star per call, when the fill passes the next star's threshold. The count
    /// check comes first, so index 3 is never read. The third star also plays the impact and
    /// completion sounds.
    /// </summary>
    public void UpdateProgressBarStars()
    {
        if (pgBarEarnedStarsCount < 3 && progressBar.GetComponent<UISprite>().fillAmount > pgBarStarPoints[pgBarEarnedStarsCount])
        {
            // The flag is passed by ref, so IncreaseProgressBar sets this star's flag in
            // GameManager directly.
            IncreaseProgressBar(progressBarStars[pgBarEarnedStarsCount],
                                starParticle[pgBarEarnedStarsCount],
                                ref GameManager.Instance.isStarsEarned[pgBarEarnedStarsCount]);
            if (pgBarEarnedStarsCount == 0)
            {
                NuttySoundManager.Instance.PlaySound(
                                ClipState.Progress_Bar_Star);
            }
            else if (pgBarEarnedStarsCount == 1)
            {
                NuttySoundManager.Instance.PlaySound(
                                ClipState.Progress_Bar_Star);
            }
            else
            {
                NuttySoundManager.Instance.PlaySound(
                                ClipState.Progress_Bar_Star);
                NuttySoundManager.Instance.PlaySound(
                                ClipState.Impact);
                NuttySoundManager.Instance.PlaySound(
                                ClipState.Progress_Bar_Don);
            }
            pgBarEarnedStarsCount++;
        }
    }

    void IncreaseProgressBar(GameObject pgStar, GameObject starParticle, ref bool isStarEarned)
    {
        pgStar.GetComponent<UISprite>().spriteName = "starcolored";
        pgStar.GetComponent<TweenRotation>().PlayForward();
        pgStar.transform.GetChild(0).gameObject.SetActive(true);

        starParticle.SetActive(true);
        starParticle.transform.localPosition = new Vector3(pgStar.transform.localPosition.x,
                                                               pgStar.transform.localPosition.y, 0.0f);

        isStarEarned = true;
    }

    #endregion

    #region Buttons
    /// <summary>
    /// Disables the background collider at once and re-enables it after 1.5 seconds, so one tap
    /// runs one step. The step itself runs 0.01 seconds later, through Invoke by name.
    /// </summary>
    public void StoryBoardClicked()
    {
        storyBoardBg.GetComponent<Collider>().enabled = false;
        Invoke(storyboardMethods[storyboardTapCount] as string, 0.01f);

        // Before the win, the counter stops at 3 once step 2 has started the round; after
        // isMinigameDone is set, it advances on every tap.
        if (!isMinigameDone && storyboardTapCount <= 2)
        {
           storyboardTapCount++;
        }
        else if(isMinigameDone)
        {
            storyboardTapCount++;
        }

        Invoke("EnableStoryBoardCollider", 1.5f);
    }
	// Re enabling collider to closeConversation.
    void EnableStoryBoardCollider()
    {
        storyBoardBg.GetComponent<Collider>().enabled = true;
    }

    public void SkipBtnClicked()
    {
        // Setting 3 means the taps of a later winning scene begin at its first step, as if the
        // intro had been tapped through.
        storyboardTapCount = 3;
        SkipConversation();
    }
    public void SkipConversation()
    {
        // Cancels every pending Invoke on this component, such as queued dialogue steps, so none
        // of them fires after the skip.
        CancelInvoke();
        storyBoardBg.GetComponent<Collider>().enabled = true;
        bakerCharacter.GetComponent<TweenPosition>().ResetToBeginning();
        girlCharacter.GetComponent<TweenPosition>().ResetToBeginning();
        bakerDialogue.GetComponent<TweenScale>().ResetToBeginning();
        girlDialogue.GetComponent<TweenScale>().ResetToBeginning();
        bakerDialogue.GetComponent<TweenAlpha>().ResetToBeginning();
        girlDialogue.GetComponent<TweenAlpha>().ResetToBeginning();

        bakerCharacter.GetComponent<TweenAlpha>().PlayForward();        
        girlCharacter.GetComponent<TweenAlpha>().PlayForward();

        // Uses the same half-second fade and start as CloseConversation.
        Invoke("StartMiniGame", 0.5f);
    }

    public void HideHandPointer()
    {
        handPointer.SetActive(false);
    }

    public void OnMapButtonClicked()
    {
        #region GoogleAnalysis

        UniversalAnalytics.LogEvent("HUD Elements", "Map", "Map Clicks", 1);

        #endregion

        MenuManager.Instance.PushMenu(GameManager.GameState.StageSelection);
    }
    #endregion
}                   
