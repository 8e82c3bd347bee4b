/*
 * Plays the game from a fresh start through the same typed commands a player would use, then
 * checks the screen and the saved data. Each test chains commands through Do, which returns the
 * printed text so that lines such as the push schedule or the ad call can be checked. Active, Top,
 * Player, Game and PlayerPrefs are used to read the result. Active gives null for hidden objects,
 * so Assert.Null(Active(...)) is how a hidden object is checked. The map and wardrobe helpers are
 * built on each other: every wardrobe test goes through the map first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

// The map, the stage popups, the wardrobe, the runway shows and the bakery, each driven from a
// fresh start by the commands a player types in the example.
public class PlayJobTests : GameTest
{
	// The map: play on the main menu, skip the story, play with the first character.
	static string ToMap()
	{
		// The return value is the text printed while the menus open, so a test can check what the
		// map prints as it appears, such as the ticket push.
		return Do("click MainPlayButton", "click CharacterSkipButton", "click CharacterPlayButton");
	}

	// The wardrobe of Baker Road (Stage01), the stage open from the start.
	static string ToWardrobe()
	{
		// Concatenates the printout of both legs. Stage01 is open from the start, so its click
		// shows the unlocked details popup, whose play button leads to the wardrobe.
		return ToMap() + Do("click Stage01", "click StageDetailsPlayButton");
	}

	static string Text(string name)
	{
		// Active gives null for a hidden object, so reading a hidden label fails with a null
		// reference rather than returning empty text.
		return Active(name).GetComponent<UILabel>().text;
	}

	static string SpriteOf(string name)
	{
		return Active(name).GetComponent<UISprite>().spriteName;
	}

	// The texture a mesh of the character shows, null when that mesh is hidden.
	static string Worn(string character, string mesh)
	{
		// Find looks only among the character's direct path names, so the mesh name must match the
		// child exactly.
		GameObject go = Active(character).transform.Find(mesh).gameObject;
		// activeSelf checks only the mesh's own flag. The texture name is a resource path such as
		// "Dresses/Gowns/MeshImages/gown_11_01".
		return go.activeSelf ? go.GetComponent<Renderer>().sharedMaterial.mainTexture.name : null;
	}

	static BaseStage.BaseStageData StageData(int index)
	{
		// Index 0 is Baker Road. Its target rises by 10 per play: 110 unplayed, 120 after one
		// play, 130 after two.
		return (BaseStage.BaseStageData)Game.stagesList[index];
	}

	// The cupcakes on the bakery's counter that can still be dragged.
	static List<GameObject> Cupcakes()
	{
		// Served cupcakes stay on the counter with their drag component disabled, so only the
		// enabled ones are still to be served.
		return Active("Counter").GetComponentsInChildren<UIDragObject>().Where(d => d.enabled).Select(d => d.gameObject).ToList();
	}

	// Drags the first cupcake of the counter onto the tray of its kind.
	static void Serve()
	{
		// A cupcake and the tray of its kind share one name, so dropping it on its own name lands
		// it on the right tray.
		string kind = Cupcakes()[0].name;
		// The 0.6 second wait lets the drop settle before another Serve reads the counter again.
		Do("drop " + kind + " " + kind, "wait 0.6");
	}

	[Fact]
	public void MapShowsStagesAndGrantsATicketWhenTheCountdownHasPassed()
	{
		// Saved: the ticket countdown started six hours ago, Baker Road played twice, the Cafe
		// bought, a stage played before (so the countdown shows).
		PlayerPrefs.SetString("sysString", DateTime.Now.AddHours(-6).ToBinary().ToString());
		// Two plays make Baker Road's target 130, checked below.
		PlayerPrefs.SetInt("Stage01_PLAY_COUNT", 2);
		// The saved key is the stage id, an underscore and the stage name. "True" unlocks the
		// Cafe, so Stage03 shows no lock.
		PlayerPrefs.SetString("Stage03_Cafe", "True");
		Game.FirstTimePlaying = true;

		string output = ToMap();

		Assert.Equal(State.StageSelection, Top);
		Assert.Equal("Skate Park", Text("Stage02Name"));
		Assert.Equal("300", Text("Stage02Price"));
		Assert.Equal(130, StageData(0).stageTargetPoints);
		Assert.Equal(121, StageData(1).stageTargetPoints);
		Assert.NotNull(Active("Stage02Lock"));
		Assert.Null(Active("Stage03Lock"));
		Assert.Equal("stage_name_open", SpriteOf("Stage03NameBg"));
		Assert.Equal("Main Event", Text("PremiumStageName"));
		Assert.NotNull(Active("PremiumStageSwirl"));
		Assert.NotNull(Active("TicketImg"));
		// The first five hours have passed: a ticket, the next countdown of nine hours and its push.
		Assert.Equal(1, Player.tickets);
		// The day count moves from 1 to 2. Day 1 waits five hours, and six have passed.
		Assert.Equal(2, PlayerPrefs.GetInt("sysDayCount"));
		// The countdown restarts at nine hours for day 2, so it reads just under 9H.
		Assert.StartsWith("8H 59M", Text("TicketTimerLabel"));
		// 9 h × 3,600,000 ms = 32,400,000 ms, the delay of the next push.
		Assert.Matches(@"ParseCloud: schedulePush\(pushType=2, currentInstallation=\S+, milliSeconds=32400000\)", output);
	}

	[Fact]
	public void FirstTimeTicketFliesToTheHud()
	{
		ToMap();
		// A fresh player holds no tickets.
		Assert.Equal("0", Text("TicketsLabel"));

		// The wait lets the ticket's flight to the HUD finish before the count is read.
		Do("click TicketImg", "wait 1");

		// The ticket goes to firstTimeTickets, not tickets, yet the HUD label counts it.
		Assert.Equal(1, Player.firstTimeTickets);
		Assert.Equal("1", Text("TicketsLabel"));
		Assert.Null(Active("TicketImg"));
	}

	[Fact]
	public void StageDetailsShowRewardsAndPlayOpensTheWardrobe()
	{
		ToMap();
		Do("click Stage01");

		Assert.Equal(State.UnlockedStageDetailsPopup, Top);
		Assert.Equal("StagePosters/Stage01bg", Active("StagePosterBg").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("Baker Road", Text("StageName"));
		Assert.StartsWith("The bakery opens its doors", Text("StageDescription"));
		// The three reward columns pay 50, 125 and 250 coins for one, two and three stars.
		Assert.Equal(new[] { "50", "125", "250" }, new[] { Text("RewardColumn1Coins"), Text("RewardColumn2Coins"), Text("RewardColumn3Coins") });
		Assert.Equal("HATS", Text("RewardObjectLabel"));
		// Trophies are shown only on the premium stage.
		Assert.Null(Active("TrophyReward"));

		Do("click StageDetailsCloseButton", "wait 1");
		Assert.Equal(State.StageSelection, Top);

		// The premium stage is paid: playing it takes the ticket.
		Player.tickets = 1;
		// The premium price is one ticket, so holding one opens the unlocked popup, and playing
		// spends it.
		Do("click PremiumStage", "click StageDetailsPlayButton");
		Assert.Equal(State.Wardrobe, Top);
		Assert.Equal(0, Player.tickets);
	}

	[Fact]
	public void BuyingAStageDebitsUnlocksAndSavesIt()
	{
		ToMap();
		Do("click Stage02");
		Assert.Equal(State.LockedStageDetailsPopup, Top);
		Assert.Equal("Skate Park", Text("LockedStageName"));
		Assert.Equal("300", Text("LockedStagePrice"));

		// The mistake: 100 coins do not buy a 300 coins stage.
		Do("click LockedStageBuyButton");
		Assert.Equal(State.NotEnoughCoinsPopup, Top);
		Assert.Equal(100, Player.coins);
		// A failed purchase saves nothing, not even a "False".
		Assert.False(PlayerPrefs.HasKey("Stage02_Skate Park"));

		Player.coins = 350;
		Do("click NotEnoughCloseButton", "click Stage02", "click LockedStageBuyButton");
		Assert.Equal(State.StageSelection, Top);
		// 350 − 300 leaves 50 coins.
		Assert.Equal(50, Player.coins);
		Assert.Equal("True", PlayerPrefs.GetString("Stage02_Skate Park"));
		// The map drops the lock at once, without being reopened.
		Assert.Null(Active("Stage02Lock"));
		Do("click Stage02");
		Assert.Equal(State.UnlockedStageDetailsPopup, Top);
	}

	[Fact]
	public void PremiumStageWithoutATicketLetsAFriendGiveOne()
	{
		// With this key set, the first-time ticket is not offered again, so no ticket is shown on
		// the map.
		PlayerPrefs.SetString("IsTicketAssigned", "True"); // the first-time ticket was given before
		ToMap();
		Assert.Null(Active("TicketImg"));

		Do("click PremiumStage");
		Assert.Equal(State.PremiumLockedStagePopup, Top);
		Assert.Equal("Main Event", Text("PremiumLockedName"));
		Assert.Equal("1", Text("PremiumLockedPrice"));

		// The mistake: asking with no network.
		Do("net off", "click AskFriendButton");
		Assert.Equal(State.InternetConnectionCheckPopup, Top);
		Assert.Equal(0, Player.tickets);

		// With the network back, the friend request opens a URL and a ticket is credited a moment
		// later.
		string output = Do("click InternetOkButton", "net on", "click AskFriendButton", "wait 0.1");
		Assert.Equal(State.StageSelection, Top);
		Assert.Contains("Application.OpenURL", output);
		Assert.Equal(1, Player.tickets);
		Assert.NotNull(Active("TicketImg"));

		Do("click PremiumStage");
		Assert.Equal(State.UnlockedStageDetailsPopup, Top);
		// The third reward column of the premium stage pays in trophies.
		Assert.Equal("3 trophies", Text("PremiumRewardColumn3Trophies"));
	}

	[Fact]
	public void WardrobeDressesTheCharacterForTheStage()
	{
		ToWardrobe();

		Assert.Equal(State.Wardrobe, Top);
		// The first character starts in gown_11, hair_11 and shoes_10.
		Assert.Equal("Dresses/Gowns/MeshImages/gown_11_01", Worn("WardrobeCharacter", "GownMesh0"));
		Assert.Equal("Hairs/MeshImages/hair_11_01", Worn("WardrobeCharacter", "HairsMesh0"));
		Assert.Equal("Shoes/MeshImages/shoes_10_01", Worn("WardrobeCharacter", "ShoesMesh0"));
		Assert.Equal("Wardrobe/Closet", Game.wardrobeRenderer.sharedMaterial.mainTexture.name);
		HudController hud = HudController.Instance;
		// The default outfit's 60 style points against Baker Road's unplayed target of 110.
		Assert.Equal(60f / 110f, hud.styleMeterFill.fillAmount, 4);
		Assert.True(hud.stageProgress.activeInHierarchy);
		Assert.Equal("gown", hud.mandatoryCategorySprite.spriteName);
		// Categories the stage does not open are locked; the mandatory ones have a star.
		Transform categories = Active("CategoriesGrid").transform;
		// Hats open only after Skate Park is played, as the info text in the next test says.
		Assert.True(categories.Find("Hats/CategoryLock").gameObject.activeSelf);
		Assert.False(categories.Find("Shirts/CategoryLock").gameObject.activeSelf);
		Assert.True(categories.Find("Bags/CategoryStar").gameObject.activeSelf);
		Assert.False(categories.Find("Shirts/CategoryStar").gameObject.activeSelf);
		// A category without a lock object still shows its thumbnail.
		BaseCategory shirts = categories.Find("Shirts").GetComponent<BaseCategory>();
		// Without a lock object, ApplyUIChanges must still write the thumbnail. Clearing the
		// sprite first shows that it is written again.
		shirts.lockObject = null;
		shirts.categorySprite.spriteName = "";
		shirts.ApplyUIChanges();
		Assert.Equal(shirts.categoryData.gridImageId, shirts.categorySprite.spriteName);
	}

	[Fact]
	public void CategoryShowsItsItemsAndALockedOneItsInfo()
	{
		ToWardrobe();
		Transform panel = Active("ItemListsPanel").transform;
		Vector3 hidden = panel.localPosition;
		Do("click Gowns", "wait 0.5");

		// Opening a category slides the item panel 165 units right. The 0.5 second wait lets the
		// slide end.
		Assert.Equal(hidden.x + 165f, panel.localPosition.x, 3);
		Transform lists = Active("ItemsScrollView").transform;
		Assert.True(lists.Find("Gowns").gameObject.activeSelf);
		Assert.False(lists.Find("Shirts").gameObject.activeSelf);
		// gown_01 costs 150 coins. gown_07 is priced in gems instead.
		Assert.Equal("150", lists.Find("Gowns/gown_01/ItemLock/ItemPrice").GetComponent<UILabel>().text);
		Assert.Equal("gems", lists.Find("Gowns/gown_07/ItemLock/ItemCurrency").GetComponent<UISprite>().spriteName);
		// The selected category is kept as text: "1" for Gowns.
		Assert.Equal("1", Game.selectedCategory);
		Assert.Equal(2f / 3f, HudController.Instance.stageProgressFill.fillAmount, 4);
		// The show command prints the visible objects, so gown_01 appears only while its list is
		// open.
		Assert.Contains("gown_01", Do("show"));

		// Clicking the open category again closes it: the selection clears and the panel slides
		// back.
		Do("click Gowns", "wait 0.5");
		Assert.Null(Game.selectedCategory);
		Assert.Equal(hidden.x, panel.localPosition.x, 3);
		Assert.DoesNotContain("gown_01", Do("show"));

		Do("click CategoryStar");
		Assert.Equal("Mandatory Category", Text("CategoryInfoText"));
		// The category info popup closes by itself within two seconds.
		Do("wait 2");
		Assert.Null(Active("CategoryInfoPopup"));

		// The mistake: a locked category tells how to open it and shows no items.
		Do("click Hats");
		// A locked category shows how to unlock it and keeps its item list hidden.
		Assert.Equal("Play Skate Park to unlock Hats", Text("CategoryInfoText"));
		Assert.False(lists.Find("Hats").gameObject.activeSelf);
	}

	[Fact]
	public void WearingAnItemChangesMeshesMetersAndSaysSomething()
	{
		// An owned item's key is the item id, an underscore and the variant id. Owned, the shirt
		// is worn on click with no purchase popup.
		PlayerPrefs.SetString("shirt_01_shirt_01_01", "True"); // the white tee bought before
		ToWardrobe();
		// Waiting three seconds lets the greeting clip end first.
		Do("click Shirts", "wait 3"); // the greeting ends, so a compliment can be heard

		// A shirt takes the gown off, and the wardrobe adds pants as the missing bottom.
		Do("click shirt_01");

		Assert.Equal(State.Wardrobe, Top);
		Assert.Equal("Dresses/Shirts/MeshImages/shirt_01_01", Worn("WardrobeCharacter", "ShirtMesh0"));
		Assert.Equal("Dresses/Pants/MeshImages/pants_01_01", Worn("WardrobeCharacter", "PantsMesh"));
		Assert.Null(Worn("WardrobeCharacter", "GownMesh0"));
		// The shirt and pants bring the style points to 48 of the 110 target.
		Assert.Equal(48f / 110f, HudController.Instance.styleMeterFill.fillAmount, 4);
		Assert.Equal(1f / 3f, HudController.Instance.stageProgressFill.fillAmount, 4);
		// Range(36, 11) yields the 11 clip states 36 to 46. Their names are the clips counted as
		// compliments.
		string[] compliments = Enumerable.Range(36, 11).Select(i => ((ClipState)i).ToString()).ToArray();
		Assert.Contains(Engine.SceneObjects.SelectMany(go => go.GetComponents<AudioSource>()),
			s => s.isPlaying && s.clip != null && compliments.Contains(s.clip.name));

		// A whole outfit put on keeps its pants, and one with a swimsuit shows the swimsuit.
		DressupController character = Active("WardrobeCharacter").GetComponent<DressupController>();
		// Putting the current outfit on again keeps the pants the wardrobe added.
		character.WearOutFit(character.currentOutfit);
		Assert.Equal("Dresses/Pants/MeshImages/pants_01_01", Worn("WardrobeCharacter", "PantsMesh"));
		// A new outfit holding only a swimsuit hides the shirt mesh when worn.
		OutFit swim = new OutFit();
		swim.ChangeSwimSuit((BaseItem.BaseData)Game.swimsuitsList[0]);
		character.WearOutFit(swim);
		Assert.Equal("Dresses/SwimSuits/MeshImages/swimsuit_01_01", Worn("WardrobeCharacter", "SwimsuitMesh"));
		Assert.Null(Worn("WardrobeCharacter", "ShirtMesh0"));
	}

	[Fact]
	public void BuyingAnItemDebitsSavesAndWearsIt()
	{
		ToWardrobe();
		Do("click Shirts", "click shirt_01", "click ItemPurchaseNoButton");
		Assert.Equal(State.Wardrobe, Top);
		// Saying no costs nothing and keeps the shirt unbought.
		Assert.Equal(100, Player.coins);

		Do("click shirt_01");
		Assert.Equal(State.ItemPurchasePopup, Top);
		Assert.Equal("50", Text("PurchaseItemPrice"));
		Do("click ItemPurchaseYesButton");

		Assert.Equal(State.Wardrobe, Top);
		// 100 − 50 leaves 50 coins.
		Assert.Equal(50, Player.coins);
		Assert.Equal("True", PlayerPrefs.GetString("shirt_01_shirt_01_01"));
		Assert.False(Active("shirt_01").transform.Find("ItemLock").gameObject.activeSelf);
		Assert.Equal("Dresses/Shirts/MeshImages/shirt_01_01", Worn("WardrobeCharacter", "ShirtMesh0"));
	}

	[Fact]
	public void ItemTooDearLeadsToTheNotEnoughPopupTheStoreOrTheBakery()
	{
		ToWardrobe();
		Do("click Shirts", "click shirt_02");
		Assert.Equal("You dont have enough coins to buy this item", Text("PurchaseItemDescription"));
		// With coins short, the popup hides its yes button.
		Assert.Null(Active("ItemPurchaseYesButton"));

		// The check behind the hidden yes button.
		Do("call PurchaseItemPopupController OnYesButtonClicked");
		Assert.Equal(State.NotEnoughCoinsPopup, Top);
		Assert.Equal(100, Player.coins);
		Assert.False(PlayerPrefs.HasKey("shirt_02_shirt_02_01"));

		Do("click NotEnoughCloseButton", "click shirt_02", "click ItemPurchaseGetCoinsButton");
		Assert.Equal(State.Store, Top);
		// After closing the store, the category is opened again before the item can be clicked.
		Do("click StoreCloseButton", "wait 1", "click Shirts", "click shirt_02", "click ItemPurchaseBakeryButton");
		Assert.Equal(State.MiniGame, Top);
	}

	[Fact]
	public void MakeUpHuesAndSkinToneColourTheCharacter()
	{
		ToWardrobe();
		// The hue slider value is scaled by 360: 0.5 gives 180 for eye shade, 0.25 gives 90 for
		// lips, 0.1 gives 36 for lashes and 0.75 gives 270 for eye colour.
		Do("click EyeShadeButton", "call HueSlider value 0.5", "click LipStickButton", "call HueSlider value 0.25",
			"click EyeLashesButton", "call HueSlider value 0.1", "click EyeColorButton", "call HueSlider value 0.75");

		DressupController girl = Game.characterDressController;
		Material[] skin = girl.skinMesh.sharedMaterials;
		// The skin mesh's materials are ordered eyelashes, skin, lips and eyelids, so lashes are
		// at 0, lips at 2 and eye shade on the eyelids at 3.
		Assert.Equal(36f, skin[0].GetFloat("_HueShift"), 3);
		Assert.Equal(90f, skin[2].GetFloat("_HueShift"), 3);
		Assert.Equal(180f, skin[3].GetFloat("_HueShift"), 3);
		Assert.Equal(270f, girl.eyeBallMesh.sharedMaterial.GetFloat("_HueShift"), 3);

		// A skin tone swaps in that tone's material set in the same slot order.
		Do("click SkinTone03");
		Assert.Equal(new[] { "Skins/Materials/skin_03_eyelashes", "Skins/Materials/skin_03", "Skins/Materials/skin_03_lips", "Skins/Materials/skin_03_eyelids" },
			girl.skinMesh.sharedMaterials.Select(m => m.name));
	}

	[Fact]
	public void CelebrationShowsTheOutfitOnTheStageRampThenTheResult()
	{
		PlayerPrefs.SetString("shirt_01_shirt_01_01", "True");
		ToWardrobe();
		Do("click Shirts", "click shirt_01", "click WardrobeNextButton");

		Assert.Equal(State.StageCelebration, Top);
		// The wardrobe scene is hidden during the show.
		Assert.Null(Active("WardrobeStage"));
		Assert.Equal("Dresses/Shirts/MeshImages/shirt_01_01", Worn("CelebrationCharacter", "ShirtMesh0"));
		Assert.Null(Worn("CelebrationCharacter", "GownMesh0"));
		// The ramp and backdrop textures are looked up by the stage's name.
		Assert.Equal("CelebrationScene/Baker Road/ramp", Game.rampObject.GetComponent<Renderer>().sharedMaterial.mainTexture.name);
		Assert.Equal("CelebrationScene/Baker Road/bg", Game.rampBackgroundObject.GetComponent<Renderer>().sharedMaterial.mainTexture.name);

		// She walks in and turns to the front in the sparkles; the result comes at the show's end.
		Do("wait 4");
		Assert.NotNull(Active("CelebrationCharacterSparkleLeft"));
		Assert.Equal(State.StageCelebration, Top);
		// Four seconds plus twenty-six: the result popup opens thirty seconds into the show.
		Do("wait 26");
		Assert.Equal(State.TaskCompletePopup, Top);
	}

	[Fact]
	public void StageResultPaysForTheStarsAndNextGoesToTheMap()
	{
		ToWardrobe();
		Do("click WardrobeNextButton", "click CelebrationSkipButton", "wait 3");

		Assert.Equal(State.TaskCompletePopup, Top);
		// 60/110 ≈ 0.55 falls in the 0.33 to 0.65 band: one star and 50 coins, bringing the total
		// to 150.
		Assert.Equal("WELL DONE", Text("ResultHeader"));
		Assert.NotNull(Active("ResultStar1"));
		Assert.Null(Active("ResultStar2"));
		Assert.Equal("50", Text("ResultCoins"));
		Assert.Equal("hats", SpriteOf("ResultRewardObject(Clone)"));
		Assert.Equal(150, Player.coins);
		// One star on a first play pays no gems, so the starting 5 stay.
		Assert.Equal(5, Player.jewels);
		Assert.Equal(1, PlayerPrefs.GetInt("STARS_Stage01"));
		Assert.Equal(1, PlayerPrefs.GetInt("Stage01_PLAY_COUNT"));

		string output = Do("click ResultNextButton", "wait 1");
		Assert.Equal(State.StageSelection, Top);
		// The ad line is printed on the way back to the map.
		Assert.Contains("ConsoliAds: an interstitial would show", output);
		// One play raises Baker Road's target from 110 to 120.
		Assert.Equal(120, StageData(0).stageTargetPoints);
	}

	[Fact]
	public void WeakOutfitEarnsNothing()
	{
		ToWardrobe();
		// swimsuit_01 takes all 100 coins.
		Do("click SwimSuits", "click swimsuit_01", "click ItemPurchaseYesButton");
		Assert.Equal(0, Player.coins);

		Do("click WardrobeNextButton", "click CelebrationSkipButton", "wait 3");

		Assert.Equal(State.TaskCompletePopup, Top);
		// The swimsuit alone scores under a third: no star, no coins, though a zero is still saved
		// as the stage's stars.
		Assert.Equal("TRY AGAIN", Text("ResultHeader"));
		Assert.Null(Active("ResultStar1"));
		Assert.Equal("0", Text("ResultCoins"));
		Assert.Equal(0, Player.coins);
		Assert.Equal(5, Player.jewels);
		Assert.Equal(0, PlayerPrefs.GetInt("STARS_Stage01"));
	}

	[Fact]
	public void PremiumShowRunsItsCamerasAndAwardsTrophies()
	{
		ToMap();
		// The first-time ticket is collected first, and it is the one that pays for the premium
		// stage.
		Do("click TicketImg", "wait 1", "click PremiumStage", "click StageDetailsPlayButton");
		Assert.Equal(State.Wardrobe, Top);
		// The premium stage uses its own closet texture.
		Assert.Equal("Wardrobe/PremiumCloset", Game.wardrobeRenderer.sharedMaterial.mainTexture.name);

		Do("click WardrobeNextButton");
		Assert.Equal(State.PremiumCelebration, Top);
		Assert.Equal("Dresses/Gowns/MeshImages/gown_11_01", Worn("PremiumCelebrationCharacter", "GownMesh0"));
		Assert.NotNull(Active("PremiumCelebrationCharacterCamera1"));
		Do("wait 4");
		// After four seconds the show switches from the first camera to the second.
		Assert.NotNull(Active("PremiumCelebrationCharacterCamera2"));

		Do("click PremiumCelebrationSkipButton", "wait 4");
		Assert.Equal(State.PremiumTaskCompletePopup, Top);
		Assert.Equal("CONGRATULATIONS", Text("PremiumResultHeader"));
		Assert.NotNull(Active("PremiumResultTrophies3"));
		// The premium show pays 500 coins and 10 gems: 100 + 500 = 600 coins and 5 + 10 = 15 gems.
		Assert.Equal(600, Player.coins);
		Assert.Equal(15, Player.jewels);
		// The default outfit's 60 points fill the first target of 10, which is the top band, worth
		// three trophies.
		Assert.Equal(3, Player.GetTotalTrophies());
		Assert.Equal(3, PlayerPrefs.GetInt("STARS_PremiumStage01"));
		Assert.Equal(1, PlayerPrefs.GetInt(GameManager.PREMIUM_STAGE_PLAYED));

		string output = Do("click PremiumResultNextButton", "wait 1");
		Assert.Equal(State.StageSelection, Top);
		Assert.Contains("ConsoliAds: an interstitial would show", output);
		// Once the premium stage is played, the highlight swirl moves to the bakery.
		Assert.Null(Active("PremiumStageSwirl"));
		Assert.NotNull(Active("BakerySwirl"));
		// The first-time ticket paid for the show.
		Assert.Equal("0", Text("TicketsLabel"));
		// With no ticket left, the premium stage is locked again.
		Do("click PremiumStage");
		Assert.Equal(State.PremiumLockedStagePopup, Top);
	}

	[Fact]
	public void BakeryCountsOnlyCupcakesOnTheirTrayAndTimesOut()
	{
		ToMap();
		// Seed 7 fixes the random draws, so the counter and the baker's line repeat.
		UnityEngine.Random.InitState(7);
		Do("click BakeryButton", "wait 1.5");
		Assert.Equal(State.MiniGame, Top);
		Assert.Contains(Text("BakerLine1"), new[] { "Hey, you need some extra cash", "Hey, need some coins again" });

		// Each click advances the story one panel, and the 1.6 second waits let each change
		// finish.
		Do("click StoryBoardBg", "wait 1.6", "click StoryBoardBg", "wait 1.6", "click StoryBoardBg", "wait 1");
		Assert.Null(Active("StoryBoard"));
		Assert.NotNull(Active("HandPointer"));

		// The mistake: a cupcake dropped on another kind's tray counts nothing.
		string kind = Cupcakes()[0].name;
		string other = Game.cupcakesIndexs.Select(i => "cupcake" + i).First(n => n != kind);
		// The drop on the wrong tray leaves the score and the progress bar at zero.
		Do("drop " + kind + " " + other, "wait 2");
		Assert.Equal("0", Text("ScoreLabel"));
		Assert.Equal(0f, Active("ProgressBar").GetComponent<UISprite>().fillAmount);

		Serve();
		// The "+1" copy rises and fades; the hidden original stays as it was.
		GameObject plusOne = Engine.SceneObjects.First(go => go.name.StartsWith("PlusOne") && go.name.EndsWith("(Clone)"));
		Assert.True(plusOne.GetComponent<TweenPosition>().enabled && plusOne.GetComponent<TweenAlpha>().enabled);
		Assert.DoesNotContain(Engine.SceneObjects, go => go.name.StartsWith("PlusOne") && !go.name.EndsWith("(Clone)") && go.GetComponent<TweenPosition>().enabled);
		Do("wait 2");
		Assert.Equal("1", Text("ScoreLabel"));
		// One cupcake fills a fifteenth of the progress bar.
		Assert.Equal(1f / 15f, Active("ProgressBar").GetComponent<UISprite>().fillAmount, 4);
		Assert.Equal(6, Cupcakes().Count);
		Assert.Equal("00:35", Text("TimerLabel"));

		// Forty more seconds run the clock out with 1 point, under the first target of 5, so the
		// round is lost and no coins are paid.
		Do("wait 40");
		Assert.Equal(State.MinigameGameOverPopUp, Top);
		Do("click GameOverOkButton");
		Assert.Equal(State.StageSelection, Top);
		Assert.Equal(100, Player.coins);
	}

	[Fact]
	public void BakeryWinPaysTellsTheStoryAndInvitesToAnOpenStage()
	{
		// A stage played before (the invite then leads to the map), the Restaurant bought.
		Game.FirstTimePlaying = true;
		PlayerPrefs.SetString("Stage05_Restaurant", "True");
		ToMap();
		// Seed 1 makes the invite draw the Restaurant, the fifth stage.
		UnityEngine.Random.InitState(1);
		Do("click BakeryButton", "wait 1", "click MiniGameSkipButton", "wait 1");
		// Five served cupcakes meet the first round's target of 5.
		for (int i = 0; i < 5; i++)
		{
			Serve();
		}
		Do("wait 2");
		Assert.Equal("5", Text("ScoreLabel"));
		Assert.Equal("starcolored", SpriteOf("ProgressStar1"));

		Do("wait 40");
		Assert.Equal(State.MiniGamePopup, Top);
		Assert.Equal("5", Text("MiniGameCoins"));
		Assert.NotNull(Active("MiniGameStar1"));

		Do("click MiniGameCollectButton", "wait 2");
		// The bakery pays 5 coins, so 100 + 5 = 105.
		Assert.Equal(105, Player.coins);
		Assert.Equal(1, PlayerPrefs.GetInt(GameManager.BAKERY_STAGE_PLAYED));
		Assert.NotNull(Active("BakerLine3"));

		// The invite opens about twelve seconds after the baker's closing line.
		Do("wait 12");
		Assert.Equal(State.PremiumInvitePopup, Top);
		Assert.Equal("Restaurant", Text("InviteStageLabel"));

		Do("click InviteGoNowButton");
		Assert.Equal(State.StageSelection, Top);
		// Going to the invite scrolls the map grid to −1200 on x to bring the invited stage into
		// view.
		Assert.Equal(-1200f, Active("StagesGrid").transform.localPosition.x);
	}
}
