using System;
using System.Collections.Generic;
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

// The rules the jobs rest on, each driven into its branches: outfit slots and score, result bands,
// debits, the menu stack, the ticket timers, the mini game, the default outfits, billing and the
// premium stage.
public class RuleTests : GameTest
{
	static readonly string[] Slots = { "gown", "shirt", "pants", "skirt", "swimsuit", "hairs", "shoes", "hat", "goggles", "crown", "gloves", "jewellery", "bag", "skin" };

	static void ToMap()
	{
		Do("click MainPlayButton", "click CharacterSkipButton", "click CharacterPlayButton");
	}

	static string Text(string name)
	{
		return Active(name).GetComponent<UILabel>().text;
	}

	// A saved time (DateTime.ToBinary as text) that many hours ago.
	static string Ago(double hours)
	{
		return DateTime.Now.AddHours(-hours).ToBinary().ToString();
	}

	static void Recent(string key)
	{
		TimeSpan age = DateTime.Now - DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(key)));
		Assert.True(age >= TimeSpan.Zero && age < TimeSpan.FromMinutes(1), key + " restarted");
	}

	// "*" for each of those objects shown, "-" for each hidden.
	static string Marks(params string[] names)
	{
		return string.Concat(names.Select(n => Active(n) != null ? "*" : "-"));
	}

	// The live menus under the menu root, bottom first.
	static List<BaseMenu> Menus()
	{
		List<BaseMenu> menus = new List<BaseMenu>();
		foreach (Transform child in MenuManager.Instance.menuRoot.transform)
		{
			BaseMenu menu = child.GetComponent<BaseMenu>();
			if (menu != null && child.gameObject.activeSelf)
			{
				menus.Add(menu);
			}
		}
		return menus;
	}

	static string Shown()
	{
		return string.Join(" > ", Menus().Select(m => m.state.ToString()));
	}

	static void States(State current, State previous)
	{
		Assert.Equal(current, Game.currentState);
		Assert.Equal(previous, Game.previousState);
		Assert.Equal(current, Top);
	}

	[Fact]
	public void OutfitSlotsTakeOffWhatCannotBeWornWithThem()
	{
		// The wardrobe puts a missing top or bottom on with a shirt, pants or skirt
		// (DressupController.ChangeItem), which hides each slot's own rule: each change is made on
		// a full outfit directly.
		var cases = new[]
		{
			("ChangeGown", "gown", "shirt pants skirt swimsuit"),
			("ChangeShirt", "shirt", "gown swimsuit"),
			("ChangePants", "pants", "gown skirt swimsuit"),
			("ChangeSkirt", "skirt", "gown pants swimsuit"),
			("ChangeSwimSuit", "swimsuit", "gown shirt pants skirt"),
			("ChangeHat", "hat", "crown"),
			("ChangeCrown", "crown", "hat"),
			("ChangeShoes", "shoes", ""), ("ChangeHairs", "hairs", ""), ("ChangeGoggles", "goggles", ""),
			("ChangeGloves", "gloves", ""), ("ChangeJewellery", "jewellery", ""), ("ChangeBag", "bag", "")
		};
		foreach (var (change, slot, cleared) in cases)
		{
			OutFit outfit = new OutFit();
			Dictionary<string, object> before = new Dictionary<string, object>();
			foreach (string s in Slots)
			{
				before[s] = new BaseItem.BaseData();
				typeof(OutFit).GetField(s).SetValue(outfit, before[s]);
			}
			BaseItem.BaseData item = new BaseItem.BaseData();
			typeof(OutFit).GetMethod(change).Invoke(outfit, new object[] { item });
			foreach (string s in Slots)
			{
				object now = typeof(OutFit).GetField(s).GetValue(outfit);
				object expected = s == slot ? item : cleared.Split(' ').Contains(s) ? null : before[s];
				Assert.True(ReferenceEquals(expected, now), change + " leaves " + s + (expected == null ? " empty" : " as it was"));
			}
		}
	}

	[Fact]
	public void OutfitScoreFollowsTheStageCategoryAndIsCappedAtTheTarget()
	{
		PlayerPrefs.SetString("Stage03_Cafe", "True");
		PlayerPrefs.SetString("bag_01_bag_01_01", "True");
		ToMap();

		// The Cafe is casual, target 132: Ava's gown 20 + hair 15 + shoes 15, then a bag 10.
		Do("click Stage03", "click StageDetailsPlayButton");
		Assert.Equal(132, Player.currentStageTargetPoints);
		Assert.Equal(50f, Player.stylePoints);
		Assert.Equal(50f / 132f, Player.currentStagePoints, 4);
		Do("click Bags", "click bag_01");
		Assert.Equal(60f, Player.stylePoints);
		Assert.Equal(60f / 132f, Player.currentStagePoints, 4);

		// The Main Event is formal, its first target 10: 60 points fill it once, no more.
		Do("call MenuManager PopMenuToState StageSelection");
		Player.tickets = 1;
		Do("click PremiumStage", "click StageDetailsPlayButton");
		Assert.Equal(10, Player.currentStageTargetPoints);
		Assert.Equal(60f, Player.stylePoints);
		Assert.Equal(1f, Player.currentStagePoints);
	}

	// Opens the stage result over the selected stage with that score: stars, coins, gems, header.
	static string StageResult(float points)
	{
		Player.currentStagePoints = points;
		Do("call MenuManager PushMenu TaskCompletePopup");
		string shown = Marks("ResultStar1", "ResultStar2", "ResultStar3") + " " + Text("ResultCoins") + " " + Text("ResultGems") + " " + Text("ResultHeader");
		Do("call MenuManager PopMenu");
		return shown;
	}

	static void Saved(string stage, int stars, int plays)
	{
		Assert.Equal(stars, PlayerPrefs.GetInt("STARS_" + stage));
		Assert.Equal(plays, PlayerPrefs.GetInt(stage + "_PLAY_COUNT"));
	}

	[Fact]
	public void StageResultPaysByTheScoreBandAndKeepsTheBestStars()
	{
		PlayerPrefs.SetString("Stage03_Cafe", "True");
		ToMap();

		// Baker Road pays 250 coins and 4 gems: gems on the first play only.
		Do("click Stage01");
		Assert.Equal("**- 125 2 WELL DONE", StageResult(0.66f));
		Saved("Stage01", 2, 1);
		Assert.Equal("*-- 50 0 WELL DONE", StageResult(0.65f));
		Saved("Stage01", 2, 2);
		Assert.Equal("*** 250 0 WELL DONE", StageResult(0.99f));
		Saved("Stage01", 3, 3);
		Assert.Equal("**- 125 0 WELL DONE", StageResult(0.98f));
		Saved("Stage01", 3, 4);
		Assert.Equal("*-- 50 0 WELL DONE", StageResult(0.33f));
		Saved("Stage01", 3, 5);
		Assert.Equal(100 + 125 + 50 + 250 + 125 + 50, Player.coins);
		Assert.Equal(5 + 2, Player.jewels);

		// The Cafe's first play with three stars: 350 coins and all its 6 gems.
		Do("call MenuManager PopMenu", "click Stage03");
		Assert.Equal("*** 350 6 WELL DONE", StageResult(0.99f));
		Saved("Stage03", 3, 1);
		Assert.Equal(700 + 350, Player.coins);
		Assert.Equal(7 + 6, Player.jewels);
	}

	[Fact]
	public void PremiumResultGivesTrophiesByTheScoreBandAndRaisesTheRank()
	{
		ToMap();
		Do("click PremiumStage");
		float[] bands = { 0.32f, 0.33f, 0.66f, 0.65f, 0.98f, 0.99f };
		string[] shown = { "--- 0 TRY AGAIN", "*-- 1 CONGRATULATIONS", "-*- 2 CONGRATULATIONS", "*-- 1 CONGRATULATIONS", "-*- 2 CONGRATULATIONS", "--* 3 CONGRATULATIONS" };
		int[] trophies = { 0, 1, 3, 4, 6, 9 };
		int[] ranks = { 0, 0, 1, 1, 2, 2 };
		for (int i = 0; i < bands.Length; i++)
		{
			Player.currentStagePoints = bands[i];
			Do("call MenuManager PushMenu PremiumTaskCompletePopup");
			Assert.Equal(shown[i], Marks("PremiumResultTrophies1", "PremiumResultTrophies2", "PremiumResultTrophies3") + " " +
				Text("PremiumResultTrophyCount") + " " + Text("PremiumResultHeader"));
			Assert.Equal("500 10", Text("PremiumResultCoins") + " " + Text("PremiumResultGems"));
			Do("call MenuManager PopMenu");
			Assert.Equal(trophies[i], Player.aditionalTrophies);
			Assert.Equal(ranks[i], Player.xp);
			Assert.Equal(100 + 500 * (i + 1), Player.coins);
			Assert.Equal(5 + 10 * (i + 1), Player.jewels);
			Assert.True(Game.PremiumStagePlayed);
		}
	}

	[Fact]
	public void GemDebitsNeedTheWholePriceAndTakeNoMore()
	{
		// A character: Bella costs 10 gems.
		Player.jewels = 9;
		Do("click MainPlayButton", "click CharacterSkipButton", "click Bella", "click CharacterPlayButton", "click CharacterBuyYesButton");
		Assert.Equal(State.NotEnoughCoinsPopup, Top);
		Assert.Equal(9, Player.jewels);
		Assert.NotEqual("True", PlayerPrefs.GetString("2_Bella"));
		Player.jewels = 10;
		Do("click NotEnoughCloseButton", "click CharacterPlayButton", "click CharacterBuyYesButton");
		Assert.Equal(State.CharacterSelection, Top);
		Assert.Equal(0, Player.jewels);
		Assert.Equal("True", PlayerPrefs.GetString("2_Bella"));
		Assert.True(Game.characterToPurchase == null);

		// A stage: the Promotions House costs 20 gems.
		Player.jewels = 19;
		Do("click CharacterPlayButton", "click Stage06", "click LockedStageBuyButton");
		Assert.Equal(State.NotEnoughCoinsPopup, Top);
		Assert.Equal(19, Player.jewels);
		Assert.NotEqual("True", PlayerPrefs.GetString("Stage06_Promotions House"));
		Player.jewels = 20;
		Do("click NotEnoughCloseButton", "click Stage06", "click LockedStageBuyButton");
		Assert.Equal(State.StageSelection, Top);
		Assert.Equal(0, Player.jewels);
		Assert.Equal("True", PlayerPrefs.GetString("Stage06_Promotions House"));

		// An item: the Ruby Gown costs 10 gems. The popup hides its yes button when the gems fall
		// short; the purchase behind it refuses too.
		Do("click Stage01", "click StageDetailsPlayButton");
		Player.jewels = 9;
		Do("click Gowns", "click gown_07");
		Assert.Null(Active("ItemPurchaseYesButton"));
		Do("call PurchaseItemPopupController OnYesButtonClicked");
		Assert.Equal(State.NotEnoughCoinsPopup, Top);
		Assert.Equal(9, Player.jewels);
		Assert.NotEqual("True", PlayerPrefs.GetString("gown_07_gown_07_01"));
		Player.jewels = 10;
		Do("click NotEnoughCloseButton", "click gown_07", "click ItemPurchaseYesButton");
		Assert.Equal(State.Wardrobe, Top);
		Assert.Equal(0, Player.jewels);
		Assert.Equal("True", PlayerPrefs.GetString("gown_07_gown_07_01"));
		Assert.Equal("gown_07", Game.currentPreparedOutfit.gown.itemId);
	}

	[Fact]
	public void MenusOpenOverOrReplaceAndComeBackAfresh()
	{
		BaseMenu main = Menus().Single();
		Do("click MainSettingsButton");
		Assert.Equal("MainMenu > SettingsPopup", Shown());
		Assert.Same(main, Menus()[0]);
		States(State.SettingsPopup, State.MainMenu);
		Do("call MenuManager PopMenu");
		Assert.Equal("MainMenu", Shown());
		Assert.Same(main, Menus()[0]);
		States(State.MainMenu, State.SettingsPopup);

		// A full-screen menu replaces the main menu; going back builds a new one.
		Do("click MainPlayButton");
		Assert.Equal("CharacterSelection", Shown());
		Assert.True(main == null);
		States(State.CharacterSelection, State.MainMenu);
		Do("call MenuManager PopMenu");
		Assert.Equal("MainMenu", Shown());
		Assert.False(Menus()[0] == null);
		States(State.MainMenu, State.CharacterSelection);

		// A popup replaced with its screen comes back over it.
		Do("click MainSettingsButton", "call MenuManager PushMenu CharacterSelection");
		Assert.Equal("CharacterSelection", Shown());
		Do("call MenuManager PopMenu");
		Assert.Equal("MainMenu > SettingsPopup", Shown());
		States(State.SettingsPopup, State.CharacterSelection);

		// Popping to a state removes everything above it at once.
		Do("call MenuManager PopMenu", "click MainPlayButton", "click CharacterSkipButton", "click CharacterPlayButton", "click Stage01");
		Assert.Equal("StageSelection > UnlockedStageDetailsPopup", Shown());
		Do("call MenuManager PopMenuToState CharacterSelection");
		Assert.Equal("CharacterSelection", Shown());
		States(State.CharacterSelection, State.UnlockedStageDetailsPopup);
		Do("call MenuManager PopMenu");
		Assert.Equal("MainMenu", Shown());
	}

	// Shows the map afresh with the ticket time saved that many hours ago; returns what was printed.
	static string MapAfter(double hours)
	{
		PlayerPrefs.SetString("sysString", Ago(hours));
		return Do("call MenuManager PushMenu StageSelection");
	}

	[Fact]
	public void MapGivesATicketOnlyOnceTheWaitForTheDayCountHasPassed()
	{
		// Day 1 waits 5 hours.
		PlayerPrefs.SetInt("sysDayCount", 1);
		PlayerPrefs.SetString("sysString", Ago(4.98));
		ToMap();
		Assert.Equal(0, Player.tickets);
		Assert.Equal(1, PlayerPrefs.GetInt("sysDayCount"));

		// Day 2 waits 9 hours, then schedules the next push in 13.
		PlayerPrefs.SetInt("sysDayCount", 2);
		string printed = MapAfter(5.02);
		Assert.Equal(0, Player.tickets);
		Assert.DoesNotContain("schedulePush", printed);
		printed = MapAfter(9.02);
		Assert.Equal(1, Player.tickets);
		Assert.Equal(3, PlayerPrefs.GetInt("sysDayCount"));
		Assert.Contains("milliSeconds=46800000", printed);
		Recent("sysString");

		// From day 6 on, a whole day.
		PlayerPrefs.SetInt("sysDayCount", 6);
		MapAfter(23.98);
		Assert.Equal(1, Player.tickets);
		printed = MapAfter(24.02);
		Assert.Equal(2, Player.tickets);
		Assert.Equal(7, PlayerPrefs.GetInt("sysDayCount"));
		Assert.Contains("milliSeconds=86400000", printed);

		// The map left open when the day passes gives the ticket too.
		PlayerPrefs.SetString("sysString", Ago(24.02));
		Do("wait 0.1");
		Assert.Equal(3, Player.tickets);
	}

	[Fact]
	public void SocialHubGivesATicketEverySixHours()
	{
		int count = PlayerPrefs.GetInt("socialTicketCount");
		PlayerPrefs.SetString("socialTime", Ago(5 + 59 / 60.0));
		Do("wait 0.5");
		Assert.Equal(count, PlayerPrefs.GetInt("socialTicketCount"));

		PlayerPrefs.SetString("socialTime", Ago(6));
		Do("wait 0.1");
		Assert.Equal(count + 1, PlayerPrefs.GetInt("socialTicketCount"));
		Recent("socialTime");
		Do("wait 0.5");
		Assert.Equal(count + 1, PlayerPrefs.GetInt("socialTicketCount"));

		// A day and two hours away still gives one.
		PlayerPrefs.SetString("socialTime", Ago(26));
		Do("wait 0.5");
		Assert.Equal(count + 2, PlayerPrefs.GetInt("socialTicketCount"));
	}

	// The first cupcake on the counter that can still be dragged with that name.
	static GameObject Cupcake(string name)
	{
		return Engine.SceneObjects.FirstOrDefault(go => go.name == name && go.activeInHierarchy &&
			go.GetComponent<UIDragObject>() != null && go.GetComponent<ToolController>().enabled);
	}

	// Drops that many cupcakes on their own trays.
	static void Sort(int count)
	{
		for (int i = 0; i < count; i++)
		{
			string tray = Shown<MiniGame>().trayCupcakes1.Select(t => t.name).First(n => Cupcake(n) != null);
			Do("drop " + tray + " " + tray, "wait 0.6");
		}
	}

	[Fact]
	public void MiniGameWinRaisesTheNextTargetAndFallingShortOfItLoses()
	{
		UnityEngine.Random.InitState(7);
		ToMap();
		Do("click BakeryButton", "wait 1", "click MiniGameSkipButton", "wait 1");
		Assert.Equal("5", Text("TargetLabel"));

		// A cupcake let go over another kind's tray counts nothing and goes back to its place.
		string[] trays = Shown<MiniGame>().trayCupcakes1.Select(t => t.name).ToArray();
		string kind = trays.First(n => Cupcake(n) != null);
		GameObject cake = Cupcake(kind);
		Vector3 start = cake.GetComponent<ToolController>().startPos;
		cake.transform.localPosition = new Vector3(500f, 500f, 0f);
		Do("drop " + kind + " " + trays.First(n => n != kind), "wait 2");
		Assert.Equal(0, Game.cupcakesCollectCount.Sum());
		Assert.Equal(start.x, cake.transform.localPosition.x);
		Assert.Equal(start.y, cake.transform.localPosition.y);
		Assert.True(cake.GetComponent<ToolController>().enabled);

		// Five reach the target: a win, counted for the next round.
		Sort(5);
		Assert.Equal(5, Game.cupcakesCollectCount.Sum());
		Do("wait 45");
		Assert.Equal(State.MiniGamePopup, Top);
		Assert.Equal(1, PlayerPrefs.GetInt("MinigamePlayCount"));

		// The next round asks for six: five lose, and the count stays.
		Do("call MenuManager PopMenuToState StageSelection", "click BakeryButton", "wait 1", "click MiniGameSkipButton", "wait 1");
		Assert.Equal("6", Text("TargetLabel"));
		Sort(5);
		Assert.Equal(10, Game.cupcakesCollectCount.Sum());
		Do("wait 46");
		Assert.Equal(State.MinigameGameOverPopUp, Top);
		Assert.Equal(1, PlayerPrefs.GetInt("MinigamePlayCount"));
	}

	static string[] ListedItems<T>() where T : ListItemHandler
	{
		return Shown<T>().GetComponentsInChildren<BaseItem>(true).Select(item => item.name).ToArray();
	}

	static string[] Ids(string prefix, int from, int to)
	{
		return Enumerable.Range(from, to - from + 1).Select(i => prefix + i.ToString("00")).ToArray();
	}

	[Fact]
	public void EachCharacterStartsInHerOwnGownHairAndShoes()
	{
		for (int i = 0; i < 4; i++)
		{
			string name = ((BaseCharacter.CharacterData)Game.charactersList[i]).name;
			OutFit outfit = Game.charactersDefaultOutfit[i];
			Assert.Equal(name + "'s Gown", outfit.gown.itemName);
			Assert.Equal(name + "'s Hair", outfit.hairs.itemName);
			Assert.Equal(name + "'s Shoes", outfit.shoes.itemName);
		}

		// Daisy, the last, wears hers in the wardrobe, and her lists start with them.
		PlayerPrefs.SetString("4_Daisy", "True");
		Do("click MainPlayButton", "click CharacterSkipButton", "click Daisy",
			"click CharacterPlayButton", "click Stage01", "click StageDetailsPlayButton");
		OutFit worn = Game.currentPreparedOutfit;
		Assert.Equal("gown_14 hair_14 shoes_13", worn.gown.itemId + " " + worn.hairs.itemId + " " + worn.shoes.itemId);
		Do("click Gowns");
		Assert.Equal(new[] { "gown_14" }.Concat(Ids("gown_", 1, 10)), ListedItems<GownsListHandler>());
		Do("click Hairs");
		Assert.Equal(new[] { "hair_14" }.Concat(Ids("hair_", 1, 10)), ListedItems<HairsListHandler>());
		Do("click Shoes");
		Assert.Equal(new[] { "shoes_13" }.Concat(Ids("shoes_", 1, 9)), ListedItems<ShoesListHandler>());
	}

	// Buys from the store (opened from the HUD); returns the coins and gems it gave.
	static (int, int) Buy(string button)
	{
		int coins = Player.coins, gems = Player.jewels;
		Do("click StoreButton", "click " + button);
		return (Player.coins - coins, Player.jewels - gems);
	}

	[Fact]
	public void PaidBundlesGrantTheirCurrencyAndLimitedOnesGiveWayToPlainOnes()
	{
		BillingService.AnswerPaid = true;
		Do("click MainPlayButton");
		Assert.Equal((2000, 0), Buy("Bundle1LimitedButton"));
		Assert.Equal("True", PlayerPrefs.GetString("Bundle1LimitedPurchased"));
		Assert.Equal((16000, 120), Buy("Bundle3LimitedButton"));
		Assert.Equal("True", PlayerPrefs.GetString("Bundle3LimitedPurchased"));

		// With the second one bought before too, every limited bundle gives way to its plain one.
		PlayerPrefs.SetString("Bundle2LimitedPurchased", "True");
		Do("click StoreButton");
		Assert.Equal("---***", Marks("Bundle1LimitedButton", "Bundle2LimitedButton", "Bundle3LimitedButton", "Bundle1Button", "Bundle2Button", "Bundle3Button"));
		Do("click StoreCloseButton");
		Assert.Equal((1000, 0), Buy("Bundle1Button"));
		Assert.Equal((3000, 20), Buy("Bundle2Button"));
		Assert.Equal((8000, 60), Buy("Bundle3Button"));

		Assert.False(Game.AdsfreePurchased);
		Assert.Equal((0, 0), Buy("AdsFreeButton"));
		Assert.True(Game.AdsfreePurchased);
	}

	[Fact]
	public void RestoreSetsTheFlagsOfOwnedProductsOnly()
	{
		BillingService.AnswerPaid = true;
		Do("click MainPlayButton");
		Buy("Bundle3LimitedButton");
		Buy("AdsFreeButton");
		// As after a reinstall: the store still knows what was bought, the saves do not.
		PlayerPrefs.SetString("Bundle3LimitedPurchased", "False");
		PlayerPrefs.SetInt("ADSFREE_PURCHASED", 0);

		Assert.Equal((0, 0), Buy("RestoreButton"));
		Assert.Equal("True", PlayerPrefs.GetString("Bundle3LimitedPurchased"));
		Assert.True(Game.AdsfreePurchased);
		Assert.NotEqual("True", PlayerPrefs.GetString("Bundle1LimitedPurchased"));
		Assert.NotEqual("True", PlayerPrefs.GetString("Bundle2LimitedPurchased"));
	}

	[Fact]
	public void PremiumStageOpensWhenTicketsAndFirstTimeTicketsTogetherCoverThePrice()
	{
		// At a price of two, neither kind of ticket alone is enough.
		((BaseStage.BaseStageData)Game.premiumStageList[0]).price = 2;
		ToMap();
		Player.tickets = 1;
		Do("click PremiumStage");
		Assert.Equal(State.PremiumLockedStagePopup, Top);
		Do("call MenuManager PopMenu");
		Player.tickets = 0;
		Player.firstTimeTickets = 1;
		Do("click PremiumStage");
		Assert.Equal(State.PremiumLockedStagePopup, Top);
		Do("call MenuManager PopMenu");
		Player.tickets = 1;
		Do("click PremiumStage");
		Assert.Equal(State.UnlockedStageDetailsPopup, Top);
	}

}
