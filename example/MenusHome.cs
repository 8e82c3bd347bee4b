/*
 * Builds the home-side menus as in-memory objects for the example scene and hands them, in a fixed
 * order, to the caller's list. Each builder creates a BaseMenu or a subclass for one GameState,
 * adds the child objects the menu script reads through its fields, and names every button with a
 * target and method string. A tap on such a button is then carried out by Host.Call, which
 * resolves those strings the same way the typed `call` command does. Object names must stay unique
 * among active objects, because Host finds the objects it taps or drops by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static SceneTools;

// The home-side menu prefabs: main menu, quit, settings, social hub, store, the small popups,
// character selection and character purchase. Each is an asset root with its BaseMenu, the widgets
// its script reads and buttons wired as the scene's NGUI buttons are.
public static class MenusHome
{
	/// <summary>
	/// Appends the menus in this order. The two OK popups are built by the same helper and differ
	/// only in their state, prefix and message.
	/// </summary>
	public static void Add(List<BaseMenu> menus)
	{
		menus.Add(MainMenu());
		menus.Add(QuitGamePopup());
		menus.Add(SettingsPopup());
		menus.Add(SocialHub());
		menus.Add(Store());
		menus.Add(NotEnoughCoinsPopup());
		// The prefix yields the names InternetMessage and InternetOkButton. Host.Click would reach
		// only the first active object of a shared name, so the CoinsEarned popup needs its own
		// prefix.
		menus.Add(OkPopup(GameManager.GameState.InternetConnectionCheckPopup, "Internet", "No internet connection. Please try again."));
		menus.Add(OkPopup(GameManager.GameState.CoinsEarnedPopUp, "CoinsEarned", "You earned coins on the Main Event!"));
		menus.Add(CharacterSelection());
		menus.Add(CharacterPurchasePopup());
	}

	static BaseMenu MainMenu()
	{
		// The main menu needs no script of its own: its three buttons push the other menus through
		// MenuManager.
		BaseMenu menu = Menu<BaseMenu>(GameManager.GameState.MainMenu, false);
		GameObject go = menu.gameObject;
		// The argument names a GameState. If PushMenu takes that enum, Host.ConvertArg parses the
		// text as an enum name, ignoring case, and rejects any name the enum does not define.
		Button("MainPlayButton", go, "MenuManager", "PushMenu", "CharacterSelection");
		Button("MainSettingsButton", go, "MenuManager", "PushMenu", "SettingsPopup");
		Button("MainQuitButton", go, "MenuManager", "PushMenu", "QuitGamePopup");
		return menu;
	}

	static BaseMenu QuitGamePopup()
	{
		QuitPopupController menu = Menu<QuitPopupController>(GameManager.GameState.QuitGamePopup, true);
		GameObject go = menu.gameObject;
		Label("QuitMessage", go, "Do you want to quit?");
		Button("QuitNoButton", go, "QuitPopupController", "OnNoButtonClicked");
		Button("QuitRateUsButton", go, "QuitPopupController", "OnRateUsButtonClicked");
		Button("QuitYesButton", go, "QuitPopupController", "OnYesButtonClicked");
		return menu;
	}

	static BaseMenu SettingsPopup()
	{
		SettingsPopupController menu = Menu<SettingsPopupController>(GameManager.GameState.SettingsPopup, true);
		GameObject go = menu.gameObject;
		menu.popupTween = PopupTween(go);
		// Each On and Off button is a child of its toggle's object, not of the popup. The toggle's
		// object then holds the pair that `show` lists under it.
		menu.sound = Add<UIToggle>("SoundToggle", go);
		menu.soundOn = Button("SoundOnButton", menu.sound.gameObject, "SettingsPopupController", "SetVolumeStateOn");
		menu.soundOff = Button("SoundOffButton", menu.sound.gameObject, "SettingsPopupController", "SetVolumeStateOff");
		menu.music = Add<UIToggle>("MusicToggle", go);
		menu.musicOn = Button("MusicOnButton", menu.music.gameObject, "SettingsPopupController", "SetMusicStateOn");
		menu.musicOff = Button("MusicOffButton", menu.music.gameObject, "SettingsPopupController", "SetMusicStateOff");

		// The slider's children: background, foreground (1) and thumb (2), as NGUI lays them out.
		menu.globalVolume = Add<UISlider>("VolumeSlider", go);
		GameObject slider = menu.globalVolume.gameObject;
		// Without colliders on the slider and its thumb, the slider has nothing to take presses.
		slider.AddComponent<BoxCollider>();
		Obj("VolumeBackground", slider);
		Obj("VolumeForeground", slider);
		Obj("VolumeThumb", slider).AddComponent<BoxCollider>();
		// The slider's onChange calls ExampleSlider.OnValueChange. That method passes
		// UIProgressBar.current.value as invariant-culture text to OnVolumeChange, and Host
		// converts it back to the method's parameter type. For example, a value of 0.5 is sent as
		// "0.5".
		ExampleSlider onChange = slider.AddComponent<ExampleSlider>();
		onChange.target = "SettingsPopupController";
		onChange.method = "OnVolumeChange";
		EventDelegate.Add(menu.globalVolume.onChange, new EventDelegate(onChange, "OnValueChange"));

		// The added UIButton gives the controller an isEnabled flag it can switch. When that flag
		// is false, Host.Click reports the button as disabled and does not tap it.
		menu.socialHubLoginButton = Button("SettingsLoginButton", go, "SettingsPopupController", "OnLoginButtonClicked").AddComponent<UIButton>();
		Button("SettingsRateUsButton", go, "SettingsPopupController", "RateUsButtonClicked");
		Button("SettingsCloseButton", go, "SettingsPopupController", "OnCancelButtonClicked");
		return menu;
	}

	// The menu that brings the social hub (a scene object) forward; its buttons call the hub.
	static BaseMenu SocialHub()
	{
		SocialHubPanel menu = Menu<SocialHubPanel>(GameManager.GameState.SocialHub, true);
		GameObject go = menu.gameObject;
		Button("SocialInviteButton", go, "SocialHub", "InviteFriendsUsingList");
		Button("SocialAskButton", go, "SocialHub", "AskFriendsUsingList");
		Button("SocialGiftButton", go, "SocialHub", "SendGiftFriendsUsingList");
		Button("SocialLoginButton", go, "SocialHub", "LoginFB");
		Button("SocialCloseButton", go, "SocialHub", "OnCloseButtonClicked");
		return menu;
	}

	static BaseMenu Store()
	{
		Store menu = Menu<Store>(GameManager.GameState.Store, true);
		// Every store widget hangs under StorePopup, not under the menu root, and that child also
		// carries the popup tween.
		menu.basePopUp = Obj("StorePopup", menu.gameObject);
		PopupTween(menu.basePopUp);
		GameObject go = menu.basePopUp;
		// The plain bundles show once their limited bundle has been bought.
		menu.bundle1Button = Bundle("Bundle1Button", go, "PackageOneClicked", "1000 coins", false);
		menu.bundle2Button = Bundle("Bundle2Button", go, "PackageTwoClicked", "3000 coins + 20 gems", false);
		menu.bundle3Button = Bundle("Bundle3Button", go, "PackageThreeClicked", "8000 coins + 60 gems", false);
		menu.bundle1LimitedButton = Bundle("Bundle1LimitedButton", go, "PackageOneLimitedClicked", "2000 coins, once only", true);
		menu.bundle2LimitedButton = Bundle("Bundle2LimitedButton", go, "PackageTwoLimitedClicked", "6000 coins + 40 gems, once only", true);
		menu.bundle3LimitedButton = Bundle("Bundle3LimitedButton", go, "PackageThreeLimitedClicked", "16000 coins + 120 gems, once only", true);
		menu.limitedIcon = Add<UISprite>("LimitedIcon", go).gameObject;
		menu.limitedIcon.GetComponent<UISprite>().spriteName = "limited_offer";
		Button("AdsFreeButton", go, "Store", "AdsFreeItemsCallback");
		Button("RestoreButton", go, "Store", "RestoreButtonClicked");
		Button("StoreCloseButton", go, "Store", "StoreCrossButtonClicked");
		return menu;
	}

	/// <summary>
	/// Wraps Button with a price label and sets the object's active state. Inactive bundles are
	/// hidden from `show`, and Host does not find them while they or a parent are inactive.
	/// </summary>
	static GameObject Bundle(string name, GameObject parent, string method, string text, bool active)
	{
		GameObject go = Button(name, parent, "Store", method);
		Label("Label", go, text);
		go.SetActive(active);
		return go;
	}

	static BaseMenu NotEnoughCoinsPopup()
	{
		NotEnoughCoinsPopupController menu = Menu<NotEnoughCoinsPopupController>(GameManager.GameState.NotEnoughCoinsPopup, true);
		GameObject go = menu.gameObject;
		menu.tweenScale = PopupTween(go);
		Label("NotEnoughMessage", go, "Not enough coins or gems!");
		Button("GetCoinsButton", go, "NotEnoughCoinsPopupController", "OnGetCoinsClicked");
		Button("NotEnoughCloseButton", go, "NotEnoughCoinsPopupController", "BackBtnPressed");
		return menu;
	}

	// A plain popup with a message and an OK button that closes it.
	static BaseMenu OkPopup(GameManager.GameState state, string prefix, string text)
	{
		// Both OK popups close themselves by popping the top menu, so they return to whichever
		// menu opened them.
		BaseMenu menu = Menu<BaseMenu>(state, true);
		Label(prefix + "Message", menu.gameObject, text);
		Button(prefix + "OkButton", menu.gameObject, "MenuManager", "PopMenu");
		return menu;
	}

	static BaseMenu CharacterSelection()
	{
		CharacterSelectionPanel menu = Menu<CharacterSelectionPanel>(GameManager.GameState.CharacterSelection, false);
		GameObject go = menu.gameObject;
		// The character names are copied in the order DataProvider returns them. A character's
		// index in this array matches its place in that data.
		ArrayList characters = DataProvider.getCharactersData();
		menu.charactersNames = new string[characters.Count];
		for (int i = 0; i < characters.Count; i++)
		{
			menu.charactersNames[i] = ((BaseCharacter.CharacterData)characters[i]).name;
		}

		// The rank badges, shown when the player has a rank.
		menu.container = Obj("BadgesContainer", go, false);
		menu.badgesWindow = Obj("BadgesWindow", menu.container);
		menu.badgesGrid = Add<UIGrid>("BadgesGrid", menu.container);
		// The rank-up flow: the grid scrolls, the badge pops (GridTweenEnd), flies to its place
		// (ShowPlayerBadgeTween), then the flow ends (EndCompleteFlowTween).
		TweenPosition gridTween = menu.badgesGrid.gameObject.AddComponent<TweenPosition>();
		gridTween.enabled = false;
		gridTween.onFinished.Add(new EventDelegate(menu, "GridTweenEnd"));
		// Builds badges 0 through 10, eleven in all, each with a greyed texture. Each badge also
		// gets an inactive Glow child that holds its frame, share object and rays.
		for (int i = 0; i <= 10; i++)
		{
			UITexture badge = Add<UITexture>("Badge" + i, menu.badgesGrid.gameObject);
			badge.mainTexture = new Texture("Stat Badges/greyed/" + i);
			// The badge colliders start disabled, so badges cannot be tapped until the panel
			// enables them.
			badge.gameObject.AddComponent<BoxCollider>().enabled = false;
			GameObject colored = Obj("Badge" + i + "Glow", badge.gameObject, false);
			Obj("Badge" + i + "Frame", colored);
			Obj("Badge" + i + "Share", colored);
			TweenRotation rays = Add<TweenRotation>("Badge" + i + "Rays", colored, false);
			// The rays tween turns a full circle, 0 to -360 degrees on z, over 4 seconds. It stays
			// idle until it is enabled.
			rays.to = new Vector3(0f, 0f, -360f);
			rays.duration = 4f;
			rays.enabled = false;
		}
		menu.playerBadge = Obj("PlayerBadge", menu.container);
		TweenScale badgePop = menu.playerBadge.AddComponent<TweenScale>();
		badgePop.enabled = false;
		badgePop.onFinished.Add(new EventDelegate(menu, "ShowPlayerBadgeTween"));
		// A second TweenScale and a TweenAlpha are added without callbacks. Only the first
		// TweenScale reports back to the panel when it finishes.
		menu.playerBadge.AddComponent<TweenScale>().enabled = false;
		menu.playerBadge.AddComponent<TweenAlpha>().enabled = false;
		TweenPosition badgeFlight = menu.playerBadge.AddComponent<TweenPosition>();
		badgeFlight.enabled = false;
		badgeFlight.onFinished.Add(new EventDelegate(menu, "EndCompleteFlowTween"));
		Add<UITexture>("PlayerBadgeIcon", menu.playerBadge);

		// Screen 1 is the story intro with its skip button; screen 2 the choice with play.
		menu.screen1 = Obj("IntroScreen", go);
		menu.screen2 = Obj("SelectScreen", go, false);
		// Both buttons sit on the menu root rather than under either screen, so they stay
		// reachable whichever screen is active.
		menu.skipbutton = Button("CharacterSkipButton", go, "CharacterSelectionPanel", "SkipButtonClicked");
		menu.playButton = Button("CharacterPlayButton", go, "CharacterSelectionPanel", "OnPlayButtonClicked");
		menu.BookCanvas = Obj("BookCanvas", go);
		Button("CharacterBackButton", go, "CharacterSelectionPanel", "BackBtnPressed");

		// The handler sits on the grid it fills, so the thumbnails it adds are the grid's children.
		UIScrollView scrollView = Add<UIScrollView>("CharacterScrollView", go);
		CharacterListHandler list = Add<CharacterListHandler>("CharacterGrid", scrollView.gameObject);
		list.categoriesScrollView = scrollView;
		list.categoriesGrid = list.gameObject.AddComponent<UIGrid>();
		list.categoryPrefab = CharacterThumbnailPrefab();
		list.characterNameLabel = Add<UILabel>("CharacterNameLabel", go);
		// As with the settings login button, the UIButton supplies the isEnabled flag that
		// Host.Click checks before it taps.
		list.watchVideoButton = Button("WatchStoryButton", go, "CharacterSelectionPanel", "OnWatchVideoButtonClicked").AddComponent<UIButton>();
		Button("NextCharacterButton", go, "CharacterListHandler", "onNextsButtonClicked");
		Button("PreviousCharacterButton", go, "CharacterListHandler", "onPrevoiusButtonClicked");
		// Four idle controllers, named Character1Idle to Character4Idle from i + 1. The model
		// below is given the same array.
		list.deafultIdleAnimationController = new RuntimeAnimatorController[4];
		for (int i = 0; i < 4; i++)
		{
			list.deafultIdleAnimationController[i] = new RuntimeAnimatorController("Character" + (i + 1) + "Idle");
		}
		list.character = CharacterModel(go, list.deafultIdleAnimationController);
		return menu;
	}

	// One character's thumbnail in the list: its texture, and a lock with the price.
	static GameObject CharacterThumbnailPrefab()
	{
		// The prefab is a template the list handler copies. Its BoxCollider lets each copied
		// thumbnail take taps, and its lock object groups the price label and currency icon.
		GameObject go = Engine.CreatePrefab("CharacterThumbnail");
		BaseCharacter character = go.AddComponent<BaseCharacter>();
		character.characterTexture = go.AddComponent<UITexture>();
		go.AddComponent<BoxCollider>();
		character.lockObject = Obj("Lock", go);
		character.priceLabel = Add<UILabel>("Price", character.lockObject);
		character.currencyIcon = Add<UISprite>("Currency", character.lockObject);
		return go;
	}

	// The 3D model on the character selection screen, turning on its stand.
	static GameObject CharacterModel(GameObject parent, RuntimeAnimatorController[] idleControllers)
	{
		// The model is built by PlayStages.Character with the selection screen's dress-up
		// controller. The turn goes from -180 to 180 degrees, one full turn, over 10 seconds, and
		// it stays disabled until something enables it.
		GameObject go = PlayStages.Character<CharacterSelectionDressupController>("CharacterModel", parent, idleControllers).gameObject;
		TweenRotation turn = go.AddComponent<TweenRotation>();
		turn.from = new Vector3(0f, -180f, 0f);
		turn.to = new Vector3(0f, 180f, 0f);
		turn.duration = 10f;
		turn.enabled = false;
		return go;
	}

	static BaseMenu CharacterPurchasePopup()
	{
		CharacterPurchasePopupController menu = Menu<CharacterPurchasePopupController>(GameManager.GameState.CharacterPurchasePopup, true);
		GameObject go = menu.gameObject;
		Label("CharacterPurchaseMessage", go, "Unlock this character?");
		// These fields are only created empty here. The purchase controller fills the thumbnail,
		// name, price and currency from the chosen character before the popup is shown.
		menu.characterThumbnail = Add<UITexture>("Thumbnail", go);
		menu.characterNameLabel = Add<UILabel>("Name", go);
		menu.characterPriceLabel = Add<UILabel>("Price", go);
		menu.currencySprite = Add<UISprite>("Currency", go);
		// Yes and No call the popup's own controller, found by Host as the first active component
		// of that type.
		Button("CharacterBuyYesButton", go, "CharacterPurchasePopupController", "OnYesButtonClicked");
		Button("CharacterBuyNoButton", go, "CharacterPurchasePopupController", "OnNoButtonClicked");
		return menu;
	}
}
