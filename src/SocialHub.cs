/*
 * Keeps a timed ticket counter in PlayerPrefs and holds the social hub's helpers. Start writes the
 * "socialTime" and "socialTicketCount" keys if they are absent, and every Update reads the stored
 * time back, adding one ticket and restarting the clock once six hours have passed. Other members
 * build a leaderboard row from score dictionaries, turn camel-case names into spaced text, close
 * the hub (showing a coins popup the first time after a premium stage), and provide comparers that
 * order GameObjects or score dictionaries by the digits in their names or scores. The object
 * starts parked at 5000,5000, and SocialHubPanel moves it into view.
 */
using System.Collections;
using System.Text.RegularExpressions;
using System;
using UnityEngine;
using System.Collections.Generic;

public class SocialHub : MonoBehaviour
{
    public List<GameObject> currentRequestProcessObject = new List<GameObject>();
    public string userId = string.Empty;
    bool isConfigured = false;
    public string previousState = string.Empty;
    public string currentState = string.Empty;
    public UIScrollView ScoreScrollList; // Base score scroll list of ui
    public TweenScale tweenScale; // Tween scale attached to this script

    private DateTime oldDate;
    public int msgCount;
    private DateTime currentDate = System.DateTime.Now;

    void Start()
    {
        #region PlayerPrefManipulation
        // This runs before the defaults below are written. On a first run the key is absent, so
        // GetInt returns Unity's default of 0 and msgCount is 0.
        if (PlayerPrefs.GetInt("socialTicketCount") > 0)
        {
            msgCount = PlayerPrefs.GetInt("socialTicketCount");
        }
        else
        {
            msgCount = 0;
        }

        // Parks the hub far outside the view. SocialHubPanel brings it to local position (0, 0,
        // -1000) only when SocialHub is on top of the navigation stack.
        gameObject.transform.position = new Vector3(5000f, 5000f, 0f); // Postion is initaliized here
        if (!PlayerPrefs.HasKey("socialTime"))
        {
            // The time is stored as DateTime.ToBinary text so that Update can rebuild it exactly
            // with DateTime.FromBinary.
            PlayerPrefs.SetString("socialTime", System.DateTime.Now.ToBinary().ToString());
        }

        if (!PlayerPrefs.HasKey("socialTicketCount"))
        {
            PlayerPrefs.SetInt("socialTicketCount", 1);
        }
        #endregion
    }

    public void UpdateMsgCount()
    {
    }

    void Update()
    {
        currentDate = DateTime.Now;

        // This is parsed again every frame. Convert.ToInt64 throws if "socialTime" holds text that
        // is not a number.
        oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("socialTime")));

        TimeSpan difference = currentDate.Subtract(oldDate);

        CheckDiference(difference);
    }

    private void CheckDiference(TimeSpan difference)
    {
        // A zero or negative span, such as after the device clock is set back, grants nothing and
        // leaves the stored time unchanged.
        if (difference.Ticks > 0)
        {
            // Hours is only the hours part of the span. That part is below 24 when Days is 0, so
            // the test means six hours or more in total. For example, 5h59m grants nothing, 6h00m
            // grants a ticket, and 1 day 2 hours passes through Days.
            if (difference.Days > 0 || difference.Hours >= 6)
            {
                ReSetTime();
            }
        }
    }

    private void ReSetTime()
    {
        // Adds exactly one ticket and restarts the clock from now. A 20-hour gap therefore yields
        // one ticket, not three.
        PlayerPrefs.SetInt("socialTicketCount", PlayerPrefs.GetInt("socialTicketCount") + 1);
        PlayerPrefs.SetString("socialTime", System.DateTime.Now.ToBinary().ToString());
    }

    public void NuttyServerResponse(bool status)
    {
        Debug.Log("******************************************" + " : " + status);
    }

    #region ScoreCreationEventDrivven
    /// <summary>
    /// Adds one playerScore prefab under the first child of ScoreScrollList and fills its name,
    /// score, ordinal index and rank badge. The rank is the Key returned by the player's
    /// GetFriendsCurrentRank for this score. int.Parse throws if entry["score"] is not a plain
    /// integer.
    /// </summary>
    private void creatScroreItem(int index, Dictionary<string, object> entry, Dictionary<string, object> user, bool isPlayerId)
    {
        GameObject panel = NGUITools.AddChild(ScoreScrollList.transform.GetChild(0).gameObject, Resources.Load<GameObject>("SocialPrefab/playerScore"));
        panel.name = entry["score"].ToString();
        UILabel uiLabel = panel.transform.Find("Name").GetComponent<UILabel>();
        UILabel uiLabelScore = panel.transform.Find("Score").GetComponent<UILabel>();
        UITexture profilePic = panel.transform.Find("ProfilePic").GetComponent<UITexture>();
        UITexture badge = panel.transform.Find("badge").GetComponent<UITexture>();
        int currentScore = int.Parse(entry["score"].ToString());
        int rank = GameManager.Instance.player.GetFriendsCurrentRank(currentScore).Key;
        UILabel indexLabel = panel.transform.Find("indexLabel").GetComponent<UILabel>();
        if (isPlayerId == true)
        {
            UITexture friendTexture = panel.transform.Find("base").GetComponent<UITexture>();
            // Gives the player's own row a distinct green tint so it stands out from friends'
            // rows.
            Color32 col = new Color32(90, 255, 166, 255);
            friendTexture.color = col;
        }
        // The suffix comes from the last digit: 21 gives "21st", 22 gives "22nd", 4 gives "4th";
        // 11, 12 and 13 give "th".
        if (index.ToString().EndsWith("1") && !index.ToString().EndsWith("11"))
        {
            indexLabel.text = index.ToString() + "st";
        }
        else if (index.ToString().EndsWith("2") && !index.ToString().EndsWith("12"))
        {
            indexLabel.text = index.ToString() + "nd";
        }
        else if (index.ToString().EndsWith("3") && !index.ToString().EndsWith("13"))
        {
            indexLabel.text = index.ToString() + "rd";
        }
        else
        {
            indexLabel.text = index.ToString() + "th";
        }
        // The badge texture is looked up by rank number, for example rank 3 gives "Badges/3". A
        // missing asset leaves mainTexture null because of the as cast.
        badge.mainTexture = Resources.Load("Badges/" + rank.ToString()) as Texture;
        uiLabel.text = user["name"].ToString();
        uiLabelScore.text = entry["score"].ToString();
    }

    void addPlayerLeaderboardScores(object[] scoresArray)
    {
    }
    #endregion

    public void ShareWithFriends()
    {
    }

    public void FBProfileFetched(string name, string id)
    {
        userId = id;
    }

    public void FBPictureFetched(Texture texture)
    {
    }

    public void RequestRespectiveFBFeature(GameObject obj)
    {
    }

    private void ApplyUIChanges(GameObject obj)
    {
        string objName = obj.name;
    }

    public string GetTabName(string name)
    {
        // Inserts a space at three kinds of boundary: before the last capital of a capital run
        // that starts a word ("FBFriends" becomes "FB Friends"), before a capital that follows a
        // non-capital ("myTab" becomes "my Tab"), and between a letter and a non-letter ("Tab2"
        // becomes "Tab 2"). IgnorePatternWhitespace makes the regex skip the spaces and line
        // breaks used to lay out the pattern.
        Regex rx = new Regex(@"
                (?<=[A-Z])(?=[A-Z][a-z]) |
                 (?<=[^A-Z])(?=[A-Z]) |
                 (?<=[A-Za-z])(?=[^A-Za-z])",
        RegexOptions.IgnorePatternWhitespace);
        return rx.Replace(name, " ");
    }

    public string ToProperCase(string the_string)
    {
        // Puts a space before each capital that follows a word character, then capitalises the
        // first character. For example, "socialHub" becomes "Social Hub". An empty string makes
        // Substring(0, 1) throw.
        string intermediate = Regex.Replace(the_string, @"(?<=\w)(?=[A-Z])", " ");
        return intermediate.Substring(0, 1).ToUpper() + intermediate.Substring(1);
    }

    public void LoginFB()
    {
        InternetChecker.Instance.CheckInternetConnectivity();
        // LoginTheFb is called by name 3.5 seconds later and reads internetIsAvailable at that
        // moment. Renaming that method silently breaks this call.
        Invoke("LoginTheFb", 3.5f);
    }

    public void LoginTheFb()
    {
        if (GameManager.Instance.internetIsAvailable)
        {
        }
        return;
    }

    void removePreviousFriendsInWindows()
    {
    }

    void removePreviousRequestsInInbox()
    {
    }

    public void ClaimDummyRequest(GameObject item)
    {

    }

    public void InviteFriendsUsingID(string id)
    {
        List<string> friends = new List<string>();
        friends.Add(id); //targeted user.
    }

    public void AskFriendsUsingID(string id)
    {
        List<string> friends = new List<string>();
        friends.Add(id); //targeted user.
    }

    public void InviteFriendsUsingList()
    {
        NuttySoundManager.Instance.PlaySound(ClipState.Click);
    }

    public void AskFriendsUsingList()
    {
        NuttySoundManager.Instance.PlaySound(ClipState.Click);
    }

    public void resertScroll()
    {
    }

    public void SendGiftFriendsUsingList()
    {
        NuttySoundManager.Instance.PlaySound(ClipState.Click);
    }

    public void PopulateFriendList(string id, UIToggle toogle)
    {
    }

    public void loginStatus(bool isLoggedIn)
    {
        if (isLoggedIn)
            Debug.Log("FB login worked!");
        else
            Debug.Log("FB Login fail");
    }

    public void OnCloseButtonClicked()
    {
        // The screen view is logged for the state being returned to before the hub is popped.
        UniversalAnalytics.LogScreenView(GameManager.Instance.previousState.ToString());

        UICamera.currentCamera.depth = 10;
        MenuManager.Instance.PopMenu();
        NuttySoundManager.Instance.PlaySound(ClipState.Click);

        // The "IsCoinsEarnedPopUpDone" flag is saved at once, so the coins-earned popup appears
        // only on the first close after a premium stage has been played.
        if (GameManager.Instance.PremiumStagePlayed)
        {
            if (PlayerPrefs.GetString("IsCoinsEarnedPopUpDone") != "True")
            {
                PlayerPrefs.SetString("IsCoinsEarnedPopUpDone", "True");
                PlayerPrefs.Save();
                MenuManager.Instance.PushMenu(GameManager.GameState.CoinsEarnedPopUp);
            }
        }
    }

    /// <summary>
    /// Orders GameObjects by the number formed from the digits in their names. "Level9" comes
    /// before "Level10", which plain string order would reverse. A name without digits makes
    /// Convert.ToInt32("") throw a FormatException.
    /// </summary>
    public class LevelSorter : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            int intX = Convert.ToInt32(Regex.Replace(((GameObject)x).name, "[^0-9]", ""));
            int intY = Convert.ToInt32(Regex.Replace(((GameObject)y).name, "[^0-9]", ""));

            return (new CaseInsensitiveComparer().Compare(intX, intY));
        }
    }
}

public class ListSorterAscending : IComparer
{
    int IComparer.Compare(object x, object y)
    {
        // Non-digit characters are removed before parsing, so a score of "1,200" compares as 1200.
        int intX = Convert.ToInt32(Regex.Replace(((Dictionary<string, object>)x)["score"].ToString(), "[^0-9]", ""));
        int intY = Convert.ToInt32(Regex.Replace(((Dictionary<string, object>)y)["score"].ToString(), "[^0-9]", ""));

        // x is compared with y, so the lowest score comes first.
        return (new CaseInsensitiveComparer().Compare(intX, intY));
    }
}

public class ListSorterDescending : IComparer
{
    int IComparer.Compare(object x, object y)
    {
        int intX = Convert.ToInt32(Regex.Replace(((Dictionary<string, object>)x)["score"].ToString(), "[^0-9]", ""));
        int intY = Convert.ToInt32(Regex.Replace(((Dictionary<string, object>)y)["score"].ToString(), "[^0-9]", ""));

        // The arguments are swapped relative to ListSorterAscending, so the highest score comes
        // first.
        return (new CaseInsensitiveComparer().Compare(intY, intX));
    }
}
