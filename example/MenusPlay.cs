using System.Collections.Generic;
using UnityEngine;
using static SceneTools;

// The play-side menu prefabs: the map, the stage popups, the wardrobe and its item lists, the item
// purchase popup, the two runway shows and their result popups, and the bakery mini game with its
// popups. Each is an asset root with its BaseMenu, the widgets its script reads and buttons wired as
// the scene's NGUI buttons are.
public static class MenusPlay
{
	static readonly string[] categoryNames =
	{
		"Gowns", "Shirts", "Pants", "Skirts", "SwimSuits", "Shoes", "Hats", "Bags", "Hairs", "Accessories", "Jewellery"
	};

	public static void Add(List<BaseMenu> menus)
	{
		menus.Add(StageSelection());
		menus.Add(LockedStageDetailsPopup());
		menus.Add(UnlockedStageDetailsPopup());
		menus.Add(PremiumLockedStagePopup());
		menus.Add(Wardrobe());
		menus.Add(ItemPurchasePopup());
		menus.Add(StageCelebration());
		menus.Add(PremiumCelebration());
		menus.Add(TaskCompletePopup());
		menus.Add(PremiumTaskCompletePopup());
		menus.Add(MiniGame());
		menus.Add(MiniGamePopup());
		menus.Add(MinigameGameOverPopUp());
		menus.Add(PremiumInvitePopup());
	}

	// ---- the map ----

	static BaseMenu StageSelection()
	{
		StageController menu = Menu<StageController>(GameManager.GameState.StageSelection, false);
		GameObject go = menu.gameObject;
		menu.HudPanel = Obj("MapHudPanel", go);
		menu.tutorialBlocker = Obj("MapTutorialBlocker", go, false);
		menu.stagesScrollView = Add<UIScrollView>("StagesScrollView", go);
		menu.stagesGrid = Obj("StagesGrid", menu.stagesScrollView.gameObject);

		// The eight stage buildings; Stage01 is always open, so it has no lock.
		menu.stagesList = new BaseStage[8];
		menu.StagesGameObjects = new GameObject[8];
		menu.buildingVectorPositions = new Vector2[8];
		for (int i = 0; i < 8; i++)
		{
			string id = "Stage0" + (i + 1);
			BaseStage stage = Add<BaseStage>(id, menu.stagesGrid);
			stage.gameObject.AddComponent<BoxCollider>();
			stage.transform.localPosition = new Vector3(300f * i, 0f, 0f);
			stage.stageName = Label(id + "Name", stage.gameObject, "");
			stage.stageNameBg = Sprite(id + "NameBg", stage.gameObject, "stage_name_open");
			stage.unlockButtonSprite = "stage_name_open";
			stage.LockButtonSprite = "stage_name_locked";
			if (i > 0)
			{
				stage.lockObject = Sprite(id + "Lock", stage.gameObject, "lock").gameObject;
				stage.stageCurrencyLabel = Label(id + "Price", stage.lockObject, "");
				stage.stageCurrencyIcon = Sprite(id + "Currency", stage.lockObject, i < 5 ? "coin" : "gems");
			}
			menu.stagesList[i] = stage;
			menu.StagesGameObjects[i] = stage.gameObject;
			menu.buildingVectorPositions[i] = new Vector2(-300f * i, 0f);
		}
		Button("BakeryButton", menu.stagesGrid, "StageController", "OnBakeryStageClicked");

		// The premium stage: played with tickets, so it has no lock.
		menu.premiumStage = Add<PremiumStage>("PremiumStage", go);
		menu.premiumStage.gameObject.AddComponent<BoxCollider>();
		menu.premiumStage.stageName = Label("PremiumStageName", menu.premiumStage.gameObject, "");
		menu.premiumStage.stageNameBg = Sprite("PremiumStageNameBg", menu.premiumStage.gameObject, "premium_stage_name");
		menu.premierStageStars = Sprite("PremierStageStars", go, "premium_stars").gameObject;

		// The swirls that point the way: premium stage, bakery, first stage.
		menu.swirlsOnBuildingsArray = new GameObject[]
		{
			Sprite("PremiumStageSwirl", menu.premiumStage.gameObject, "swirl", false).gameObject,
			Sprite("BakerySwirl", menu.stagesGrid, "swirl", false).gameObject,
			Sprite("Stage01Swirl", menu.stagesList[0].gameObject, "swirl", false).gameObject
		};

		// The countdown to the next free ticket, and the first-time ticket that flies to the HUD.
		menu.timerDisplayBlock = Obj("TicketTimer", go);
		Label("TicketTimerTitle", menu.timerDisplayBlock, "Next ticket in");
		menu.label = Label("TicketTimerLabel", menu.timerDisplayBlock, "");
		menu.ticketImg = Button("TicketImg", go, "StageController", "PlayTicketTweenPosition", "TicketImg");
		menu.ticketImg.AddComponent<UISprite>().spriteName = "ticket";
		TweenPosition fly = Tween<TweenPosition>(menu.ticketImg, 0.8f);
		fly.to = new Vector3(400f, 300f, 0f);
		TweenScale grow = Tween<TweenScale>(menu.ticketImg, 0.3f);
		grow.to = new Vector3(1.5f, 1.5f, 1f);
		TweenScale shrink = Tween<TweenScale>(menu.ticketImg, 0.8f);
		shrink.to = new Vector3(0.3f, 0.3f, 1f);
		menu.ticketImg.SetActive(false);
		return menu;
	}

	static BaseMenu LockedStageDetailsPopup()
	{
		LockedStageDetailsPopupController menu = Menu<LockedStageDetailsPopupController>(GameManager.GameState.LockedStageDetailsPopup, true);
		GameObject go = menu.gameObject;
		menu.stagePosterBg = Add<UITexture>("LockedStagePosterBg", go);
		menu.stagePosterFg = Add<UITexture>("LockedStagePosterFg", go);
		menu.stageNameLabel = Label("LockedStageName", go, "");
		menu.stageDescriptionLabel = Label("LockedStageDescription", go, "");
		menu.stagePriceLabel = Label("LockedStagePrice", go, "");
		menu.stageCurrencySprite = Sprite("LockedStageCurrency", go, "coin");
		Button("LockedStageBuyButton", go, "LockedStageDetailsPopupController", "OnBuyButtonClicked");
		Button("LockedStageCloseButton", go, "LockedStageDetailsPopupController", "OnCrossButtonClicked");
		return menu;
	}

	// Poster, description and the three reward columns (coins for one, two, three stars; trophies
	// on the Main Event), with the categories the stage unlocks.
	static BaseMenu UnlockedStageDetailsPopup()
	{
		UnlockedStageDetailsPopupController menu = Menu<UnlockedStageDetailsPopupController>(GameManager.GameState.UnlockedStageDetailsPopup, true);
		GameObject go = menu.gameObject;
		menu.popupTween = PopupTween(go);
		menu.stagePosterBg = Add<UITexture>("StagePosterBg", go);
		menu.stagePosterFg = Add<UITexture>("StagePosterFg", go);
		menu.stageNameLabel = Label("StageName", go, "");
		menu.stageDescriptionLabel = Label("StageDescription", go, "");

		menu.coinsReward = Sprite("CoinsReward", go, "coin").gameObject;
		menu.rewardsGrid = Add<UIGrid>("RewardsGrid", menu.coinsReward).gameObject;
		menu.trophyReward = Sprite("TrophyReward", go, "trophy").gameObject;
		menu.rewardsGridPremium = Add<UIGrid>("PremiumRewardsGrid", menu.trophyReward).gameObject;
		for (int i = 1; i <= 3; i++)
		{
			GameObject column = Sprite("RewardColumn" + i, menu.rewardsGrid, "stars_" + i).gameObject;
			Label("RewardColumn" + i + "Coins", column, "");
			column = Sprite("PremiumRewardColumn" + i, menu.rewardsGridPremium, "trophies_" + i).gameObject;
			Label("PremiumRewardColumn" + i + "Trophies", column, i + (i == 1 ? " trophy" : " trophies"));
		}
		menu.rewardObject = Sprite("RewardObject", go, "", false).gameObject;
		Label("RewardObjectLabel", menu.rewardObject, "");

		Button("StageDetailsPlayButton", go, "UnlockedStageDetailsPopupController", "OnPlayButtonClicked");
		Button("StageDetailsCloseButton", go, "UnlockedStageDetailsPopupController", "OnCrossButtonClicked");
		return menu;
	}

	static BaseMenu PremiumLockedStagePopup()
	{
		PremiumLockedStagePopupController menu = Menu<PremiumLockedStagePopupController>(GameManager.GameState.PremiumLockedStagePopup, true);
		GameObject go = menu.gameObject;
		menu.popupTween = PopupTween(go);
		menu.stagePosterBg = Add<UITexture>("PremiumPosterBg", go);
		menu.stagePosterFg = Add<UITexture>("PremiumPosterFg", go);
		menu.stageNameLabel = Label("PremiumLockedName", go, "");
		menu.stageDescriptionLabel = Label("PremiumLockedDescription", go, "");
		Label("PremiumLockedMessage", go, "You need a ticket. Ask a friend for one!");
		menu.stageRequiredCoinsLabel = Label("PremiumLockedPrice", go, "");
		menu.stageCurrencySprite = Sprite("PremiumLockedCurrency", go, "ticket");
		menu.rewardObject = Obj("PremiumLockedReward", go, false);
		Button("AskFriendButton", go, "PremiumLockedStagePopupController", "OnAskFriendButtonClicked");
		Button("PremiumLockedCloseButton", go, "PremiumLockedStagePopupController", "OnCrossButtonClicked");
		return menu;
	}

	// ---- the wardrobe ----

	static BaseMenu Wardrobe()
	{
		WardrobeMenu menu = Menu<WardrobeMenu>(GameManager.GameState.Wardrobe, false);
		GameObject go = menu.gameObject;

		// The category buttons come from categoryPrefab, one per category, named after it.
		UIScrollView categoriesScrollView = Add<UIScrollView>("CategoriesScrollView", go);
		CategoriesListHandler categories = Add<CategoriesListHandler>("CategoriesGrid", categoriesScrollView.gameObject);
		categories.categoriesScrollView = categoriesScrollView;
		categories.categoriesGrid = categories.gameObject.AddComponent<UIGrid>();
		categories.categoryPrefab = CategoryPrefab();

		// The item lists slide in from the side; one grid per category, shown when it is chosen.
		categories.scrollviewsParent = Obj("ItemListsPanel", go);
		TweenPosition slide = Tween<TweenPosition>(categories.scrollviewsParent, 0.3f);
		slide.to = new Vector3(165f, 0f, 0f);
		categories.bgGrid = Sprite("ItemListsBackground", categories.scrollviewsParent, "grid_bg", false).gameObject;
		categories.crossButton = Obj("ItemListsCross", categories.scrollviewsParent);
		categories.itemGridScrollView = Add<UIScrollView>("ItemsScrollView", categories.scrollviewsParent);
		categories.itemsGridItems = new GameObject[categoryNames.Length];
		for (int i = 0; i < categoryNames.Length; i++)
		{
			categories.itemsGridItems[i] = ItemGrid(categoryNames[i], categories.itemGridScrollView.gameObject);
		}

		Button("WardrobeNextButton", go, "WardrobeMenu", "NextButtonPressed");

		// Make-up: choose what to colour, then the hue slider colours it; and the skin tones.
		Button("EyeShadeButton", go, "WardrobeCharacter", "ApplyEyeShade");
		Button("LipStickButton", go, "WardrobeCharacter", "ApplyLipStick");
		Button("EyeLashesButton", go, "WardrobeCharacter", "ApplyEyeLashesColor");
		Button("EyeColorButton", go, "WardrobeCharacter", "ApplyEyeBallColor");
		UISlider hue = Add<UISlider>("HueSlider", go);
		hue.value = 0f;
		GameObject hueChange = Button("HueSliderChange", hue.gameObject, "WardrobeCharacter", "ChangeItemHueShift");
		hue.onChange.Add(new EventDelegate(hueChange.GetComponent<ExampleButton>(), "OnClick"));
		for (int i = 1; i <= 4; i++)
		{
			Button("SkinTone0" + i, go, "WardrobeCharacter", "ChangeSkinTone", "skin_0" + i);
		}
		return menu;
	}

	// A category button: its sprite, a lock, the "new items" info, the mandatory star and the small
	// popup that explains them.
	static GameObject CategoryPrefab()
	{
		GameObject go = Engine.CreatePrefab("Category");
		BaseCategory category = go.AddComponent<BaseCategory>();
		category.categorySprite = go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<PrefabButton>().onClick.Add(new EventDelegate(category, "OnCategoryClicked"));
		category.lockObject = Sprite("CategoryLock", go, "lock").gameObject;
		category.infoObject = Button("CategoryInfo", go, category, "OnInfoClicked");
		category.starObject = Button("CategoryStar", go, category, "OnFeatureStarClicked");
		category.starObject.AddComponent<UISprite>().spriteName = "star";
		category.infoPopUp = Obj("CategoryInfoPopup", go, false);
		category.infoText = Label("CategoryInfoText", category.infoPopUp, "");
		Button("CategoryInfoClose", category.infoPopUp, category, "OnInfoCloseButtonClicked");
		return go;
	}

	// The grid of one category (named after it, as CategoriesListHandler matches them) with its
	// list handler and item prefab; hidden until its category is chosen.
	static GameObject ItemGrid(string category, GameObject scrollView)
	{
		GameObject go = Obj(category, scrollView, false);
		UIGrid grid = go.AddComponent<UIGrid>();
		ListItemHandler list;
		switch (category)
		{
			case "Gowns": list = go.AddComponent<GownsListHandler>(); list.itemPrefab = ItemPrefab<Gown>(category); break;
			case "Shirts": list = go.AddComponent<ShirtsListHandler>(); list.itemPrefab = ItemPrefab<Shirt>(category); break;
			case "Pants": list = go.AddComponent<PantsListHandler>(); list.itemPrefab = ItemPrefab<Pants>(category); break;
			case "Skirts": list = go.AddComponent<SkirtsListHandler>(); list.itemPrefab = ItemPrefab<Skirt>(category); break;
			case "SwimSuits": list = go.AddComponent<SwimsuitsListHandler>(); list.itemPrefab = ItemPrefab<Swimsuits>(category); break;
			case "Shoes": list = go.AddComponent<ShoesListHandler>(); list.itemPrefab = ItemPrefab<Shoes>(category); break;
			case "Hats": list = go.AddComponent<HatsListHandler>(); list.itemPrefab = ItemPrefab<Hat>(category); break;
			case "Bags": list = go.AddComponent<BagsListHandler>(); list.itemPrefab = ItemPrefab<Bag>(category); break;
			case "Hairs": list = go.AddComponent<HairsListHandler>(); list.itemPrefab = ItemPrefab<Hairs>(category); break;
			case "Accessories": list = go.AddComponent<AccessoriesListHandler>(); list.itemPrefab = ItemPrefab<Accessories>(category); break;
			default: list = go.AddComponent<JewelleryListHandler>(); list.itemPrefab = ItemPrefab<Jewellery>(category); break;
		}
		list.itemGrid = grid;
		list.itemCategory = (ListItemHandler.ItemCategory)System.Enum.Parse(typeof(ListItemHandler.ItemCategory), category);
		return go;
	}

	// One wardrobe item: its thumbnail, and a lock with the price. The list names each copy after
	// its item id.
	static GameObject ItemPrefab<T>(string category) where T : BaseItem
	{
		GameObject go = Engine.CreatePrefab(category + "Item");
		T item = go.AddComponent<T>();
		go.AddComponent<BoxCollider>();
		item.itemTexture = Add<UITexture>("ItemTexture", go);
		item.lockObject = Sprite("ItemLock", go, "lock").gameObject;
		item.priceLabel = Label("ItemPrice", item.lockObject, "");
		item.currencyIcon = Sprite("ItemCurrency", item.lockObject, "coin");
		return go;
	}

	static BaseMenu ItemPurchasePopup()
	{
		PurchaseItemPopupController menu = Menu<PurchaseItemPopupController>(GameManager.GameState.ItemPurchasePopup, true);
		GameObject go = menu.gameObject;
		menu.itemThumbnail = Add<UITexture>("PurchaseItemThumbnail", go);
		menu.itemPriceLabel = Label("PurchaseItemPrice", go, "");
		menu.currencySprite = Sprite("PurchaseItemCurrency", go, "coin");
		menu.itemDescriptionLabel = Label("PurchaseItemDescription", go, "Do you want to buy this item?");
		menu.yesButton = Button("ItemPurchaseYesButton", go, "PurchaseItemPopupController", "OnYesButtonClicked");
		menu.noButton = Button("ItemPurchaseNoButton", go, "PurchaseItemPopupController", "OnNoButtonClicked");
		menu.getCoinsButton = Button("ItemPurchaseGetCoinsButton", go, "PurchaseItemPopupController", "OnGetCoinsButtonClicked");
		menu.getGemsButton = Button("ItemPurchaseGetGemsButton", go, "PurchaseItemPopupController", "OnGetGemsButtonClicked");
		Button("ItemPurchaseBakeryButton", go, "PurchaseItemPopupController", "OnGoToBakeryButtonClicked");
		return menu;
	}

	// ---- the runway shows and their results ----

	static BaseMenu StageCelebration()
	{
		StageCelebrationMenu menu = Menu<StageCelebrationMenu>(GameManager.GameState.StageCelebration, false);
		menu.flashes = Sprite("CelebrationFlashes", menu.gameObject, "flashes", false).gameObject;
		Button("CelebrationSkipButton", menu.gameObject, "StageCelebrationMenu", "SkipButtonClicked", "CelebrationSkipButton");
		return menu;
	}

	static BaseMenu PremiumCelebration()
	{
		PremiumStageCelebrationMenu menu = Menu<PremiumStageCelebrationMenu>(GameManager.GameState.PremiumCelebration, false);
		menu.flashes = Sprite("PremiumCelebrationFlashes", menu.gameObject, "flashes", false).gameObject;
		Button("PremiumCelebrationSkipButton", menu.gameObject, "PremiumStageCelebrationMenu", "SkipButtonClicked", "PremiumCelebrationSkipButton");
		return menu;
	}

	static BaseMenu TaskCompletePopup()
	{
		TaskCompletePopupController menu = Menu<TaskCompletePopupController>(GameManager.GameState.TaskCompletePopup, true);
		GameObject go = menu.gameObject;
		menu.popupTween = PopupTween(go);
		menu.popupHeaderLabel = Label("ResultHeader", go, "WELL DONE");
		menu.starsArray = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			menu.starsArray[i] = Sprite("ResultStar" + (i + 1), go, "star", false).gameObject;
		}
		menu.coinsEarnedLabel = Label("ResultCoins", go, "0");
		menu.jewelsEarnedLabel = Label("ResultGems", go, "0");
		menu.xpEarnedLabel = Label("ResultXp", go, "");
		menu.stageRewardLabel = Label("ResultRewardTitle", go, "New categories").gameObject;
		menu.rewardsGrid = Add<UIGrid>("ResultRewardsGrid", go).gameObject;
		menu.rewardObject = Sprite("ResultRewardObject", go, "", false).gameObject;
		Button("ResultNextButton", go, "TaskCompletePopupController", "OnNextButtonClicked");
		return menu;
	}

	static BaseMenu PremiumTaskCompletePopup()
	{
		PremiumTaskCompletePopupController menu = Menu<PremiumTaskCompletePopupController>(GameManager.GameState.PremiumTaskCompletePopup, true);
		GameObject go = menu.gameObject;
		menu.popupTween = PopupTween(go);
		menu.popupHeaderLabel = Label("PremiumResultHeader", go, "");
		menu.trophiesArray = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			menu.trophiesArray[i] = Sprite("PremiumResultTrophies" + (i + 1), go, "trophies_" + (i + 1), false).gameObject;
		}
		menu.coinsEarnedLabel = Label("PremiumResultCoins", go, "0");
		menu.jewelsEarnedLabel = Label("PremiumResultGems", go, "0");
		menu.xpEarnedLabel = Label("PremiumResultTrophyCount", go, "0");
		Button("PremiumResultNextButton", go, "PremiumTaskCompletePopupController", "OnNextButtonClicked");
		return menu;
	}

	// ---- the bakery ----

	// The mini game: a story with the baker, then cupcakes to drag onto the trays that match them
	// before the timer runs out. A round lasts 40 s (one more for each round won) and asks for 5
	// cupcakes (one more likewise); each cupcake fills a third of that on the progress bar, whose
	// stars come at 0.3, 0.6 and 0.9.
	static BaseMenu MiniGame()
	{
		MiniGame menu = Menu<MiniGame>(GameManager.GameState.MiniGame, false);
		GameObject go = menu.gameObject;
		go.tag = "MiniGame";
		menu.timerBaseValue = 40f;
		menu.timerMultiplierValue = 1f;
		menu.itemTargetBaseValue = 5f;
		menu.itemTargetMultiplierValue = 1f;

		// Timer, score, target and the progress bar with its stars.
		menu.timerFillImage = Sprite("TimerFill", go, "timer_fill").gameObject;
		menu.timer = Label("TimerLabel", go, "").gameObject;
		menu.scoreLb = Label("ScoreLabel", go, "0").gameObject;
		// The score grows after every point; the bar's stars are checked when it has grown.
		TweenScale scoreUp = Tween<TweenScale>(menu.scoreLb, 0.3f);
		scoreUp.to = new Vector3(1.3f, 1.3f, 1f);
		scoreUp.onFinished.Add(new EventDelegate(menu, "UpdateProgressBarStars"));
		menu.sortItemCountLb = Label("TargetLabel", go, "").gameObject;
		UISprite progress = Sprite("ProgressBar", go, "progress_fill");
		progress.fillAmount = 0f;
		menu.progressBar = progress.gameObject;
		menu.pgBarStarPoints = new float[] { 0.3f, 0.6f, 0.9f };
		menu.progressBarStars = new GameObject[3];
		menu.starParticle = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject star = Sprite("ProgressStar" + (i + 1), menu.progressBar, "stargrey").gameObject;
			star.transform.localPosition = new Vector3(100f * (i + 1), 0f, 0f);
			Tween<TweenRotation>(star, 0.5f).to = new Vector3(0f, 0f, 360f);
			Sprite("ProgressStar" + (i + 1) + "Glow", star, "star_glow", false);
			menu.progressBarStars[i] = star;
			menu.starParticle[i] = Obj("StarParticle" + (i + 1), go, false);
			menu.starParticle[i].AddComponent<ParticleEmitter>();
		}

		// The trays: three cupcake kinds, each with its tag, a tray that takes them and its "+1".
		menu.cupcakesTags = new GameObject[3];
		menu.trayCupcakes1 = new GameObject[3];
		menu.trayCupcakes2 = new GameObject[3];
		menu.trayCupcakes3 = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			string n = (i + 1).ToString();
			menu.cupcakesTags[i] = Sprite("CupcakeTag" + n, go, "").gameObject;
			GameObject tray = Sprite("Tray" + n, go, "").gameObject;
			tray.transform.localPosition = new Vector3(-200f + 200f * i, -200f, 0f);
			tray.AddComponent<BoxCollider>();
			MiniGamecontroller controller = tray.AddComponent<MiniGamecontroller>();
			controller.indexForTray = i;
			controller.pos = tray.transform.localPosition;
			controller.plusOneImage = Sprite("PlusOne" + n, tray, "plus_one", false).gameObject;
			TweenPosition rise = controller.plusOneImage.AddComponent<TweenPosition>();
			rise.to = new Vector3(0f, 80f, 0f);
			rise.enabled = false;
			TweenAlpha fade = controller.plusOneImage.AddComponent<TweenAlpha>();
			fade.to = 0f;
			fade.enabled = false;
			controller.plusOneImage.AddComponent<MyDestroyObject>().delay = 1f;
			menu.trayCupcakes1[i] = tray;
			menu.trayCupcakes2[i] = Sprite("Tray" + n + "Slot2", tray, "tray_cupcake", false).gameObject;
			menu.trayCupcakes3[i] = Sprite("Tray" + n + "Slot3", tray, "tray_cupcake", false).gameObject;
		}

		// The cupcakes on the counter: templates the game copies (the clones are named
		// "cupcake<kind>"), and the one it copies for each cupcake taken.
		GameObject counter = Obj("Counter", go);
		menu.cupcakes = new GameObject[6];
		menu.startingPos = new Vector3[6];
		for (int i = 0; i < 6; i++)
		{
			menu.startingPos[i] = new Vector3(-250f + 100f * i, 100f, 0f);
			menu.cupcakes[i] = Cupcake("CupcakeTemplate" + (i + 1), counter, menu.startingPos[i], menu);
		}
		menu.cupcakeForClone = Cupcake("CupcakeForClone", counter, Vector3.zero, menu);

		// The story board: the baker and the girl come in, say their lines, tap to go on.
		menu.bakerIcon = Sprite("BakerIcon", go, "baker_icon", false).gameObject;
		menu.handPointer = Sprite("HandPointer", go, "hand", false).gameObject;
		menu.storyBoard = Obj("StoryBoard", go, false);
		menu.storyBoardBg = Sprite("StoryBoardBg", menu.storyBoard, "storyboard_bg").gameObject;
		menu.storyBoardBg.AddComponent<BoxCollider>().enabled = false;
		ExampleButton tap = menu.storyBoardBg.AddComponent<ExampleButton>();
		tap.target = "MiniGame";
		tap.method = "StoryBoardClicked";
		menu.bakerCharacter = Add<UITexture>("BakerCharacter", menu.storyBoard).gameObject;
		menu.bakerCharacter.GetComponent<UITexture>().mainTexture = new Texture("StoryBoardCharacters/baker");
		menu.girlCharacter = Add<UITexture>("GirlCharacter", menu.storyBoard).gameObject;
		foreach (GameObject character in new GameObject[] { menu.bakerCharacter, menu.girlCharacter })
		{
			Tween<TweenPosition>(character, 0.5f).from = new Vector3(-600f, 0f, 0f);
			Tween<TweenAlpha>(character, 0.5f).to = 0f;
		}
		menu.bakerDialogue = Obj("BakerDialogue", menu.storyBoard);
		menu.bossDialogueLabel = Label("BakerLine1", menu.bakerDialogue, "");
		menu.bossDialogueLabel.gameObject.SetActive(false);
		Label("BakerLine2", menu.bakerDialogue, "Put each cupcake on the tray with its picture before time is up!").gameObject.SetActive(false);
		Label("BakerLine3", menu.bakerDialogue, "Well done! Here is your pay.").gameObject.SetActive(false);
		menu.girlDialogue = Obj("GirlDialogue", menu.storyBoard);
		Label("GirlLine1", menu.girlDialogue, "I sure do!").gameObject.SetActive(false);
		Label("GirlLine2", menu.girlDialogue, "Thank you!").gameObject.SetActive(false);
		foreach (GameObject dialogue in new GameObject[] { menu.bakerDialogue, menu.girlDialogue })
		{
			Tween<TweenScale>(dialogue, 0.3f).from = new Vector3(0f, 0f, 1f);
			Tween<TweenAlpha>(dialogue, 0.3f).from = 0f;
		}
		menu.skipButton = Button("MiniGameSkipButton", menu.storyBoard, "MiniGame", "SkipBtnClicked");
		return menu;
	}

	// A cupcake that can be dragged onto a tray: it goes back to its place when let go elsewhere;
	// a tray that takes it fades and shrinks it (the second scale pops a new one in) and destroys it.
	// Letting one go hides the hand that shows how to play.
	static GameObject Cupcake(string name, GameObject parent, Vector3 startPos, MiniGame miniGame)
	{
		GameObject go = Sprite(name, parent, "", false).gameObject;
		go.AddComponent<ToolController>().startPos = startPos;
		go.AddComponent<UIDragObject>();
		Tween<TweenAlpha>(go, 0.3f).to = 0f;
		Tween<TweenScale>(go, 0.3f).to = new Vector3(0.2f, 0.2f, 1f);
		Tween<TweenScale>(go, 0.3f).from = new Vector3(0f, 0f, 1f);
		go.AddComponent<MyDestroyObject>().enabled = false;
		go.AddComponent<BoxCollider>();
		go.AddComponent<PrefabRelease>().onRelease.Add(new EventDelegate(miniGame, "HideHandPointer"));
		return go;
	}

	static BaseMenu MiniGamePopup()
	{
		MiniGamePopupController menu = Menu<MiniGamePopupController>(GameManager.GameState.MiniGamePopup, true);
		GameObject go = menu.gameObject;
		Label("MiniGameWinTitle", go, "YOU DID IT!");
		menu.starsArray = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			menu.starsArray[i] = Sprite("MiniGameStar" + (i + 1), go, "star", false).gameObject;
		}
		menu.coinsEarnedLabel = Label("MiniGameCoins", go, "0");
		Button("MiniGameCollectButton", go, "MiniGamePopupController", "OnCollectButtonClicked");
		return menu;
	}

	static BaseMenu MinigameGameOverPopUp()
	{
		BaseMenu menu = Menu<BaseMenu>(GameManager.GameState.MinigameGameOverPopUp, true);
		Label("GameOverMessage", menu.gameObject, "Time is up! Not enough cupcakes sorted.");
		Button("GameOverOkButton", menu.gameObject, "MenuManager", "PopMenuToState", "StageSelection");
		return menu;
	}

	static BaseMenu PremiumInvitePopup()
	{
		PremiumInvitePopupController menu = Menu<PremiumInvitePopupController>(GameManager.GameState.PremiumInvitePopup, true);
		GameObject go = menu.gameObject;
		Label("InviteMessage", go, "You are invited to");
		menu.inviteLabel = Label("InviteStageLabel", go, "").gameObject;
		Button("InviteGoNowButton", go, "PremiumInvitePopupController", "OnGoNowButtonClicked");
		Button("InviteLaterButton", go, "PremiumInvitePopupController", "OnLaterButtonClicked");
		return menu;
	}
}

// An NGUI button's onClick list: the scene wires it to a script of the same prefab (a category
// button to its BaseCategory), and each copy of the prefab calls its own copy of that script.
public class PrefabButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

// An NGUI event trigger's onRelease list, wired the same way (a cupcake let go tells the mini game).
public class PrefabRelease : MonoBehaviour
{
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	void OnPress(bool isPressed)
	{
		if (!isPressed)
		{
			EventDelegate.Execute(onRelease);
		}
	}
}
