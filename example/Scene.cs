using System;
using System.Collections.Generic;
using UnityEngine;
using static SceneTools;

// Builds the game's scene in code, as the scene file of the game would hold it: the GameManager
// object with its stages, the social hub, the two sound managers, the UI camera, the HUD and the
// MenuManager with one prefab per menu. Objects are built inactive, wired, then activated in the
// order their Awake needs (the GameManager first).
public static class Scene
{
	// The managers' objects, which `show` leaves out of what is shown.
	public static List<GameObject> fixedObjects = new List<GameObject>();

	public static void Build(string prefsFile)
	{
		Engine.Reset();
		if (prefsFile != null)
		{
			PlayerPrefs.UseFile(prefsFile);
		}
		fixedObjects.Clear();

		// The GameManager first: its Awake loads the catalogue and the other scripts reach it.
		GameObject gmObject = Obj("GameManager", null, false);
		gmObject.tag = "GameManager";
		GameManager gm = gmObject.AddComponent<GameManager>();
		gm.player = new NuttyPlayer();
		gm.initialState = GameManager.GameState.MainMenu;
		gm.BooksCanvas = BuildBooksCanvas();
		gm.socialhub = BuildSocialHub();
		gmObject.AddComponent<InternetChecker>();
		gmObject.AddComponent<InAppPurchases>();
		gmObject.SetActive(true);
		fixedObjects.Add(gmObject);

		PlayStages.Build(gm);

		GameObject uiCamera = Obj("UI Camera", null);
		uiCamera.AddComponent<Camera>().depth = 10;
		uiCamera.AddComponent<UICamera>();
		fixedObjects.Add(uiCamera);

		Activate(BuildNuttySoundManager());
		Activate(BuildSoundManager());
		Activate(gm.socialhub.gameObject);
		Activate(BuildHud());

		Resources.Register("SocialPrefab/playerScore", BuildPlayerScorePrefab());

		List<BaseMenu> menus = new List<BaseMenu>();
		MenusHome.Add(menus);
		MenusPlay.Add(menus);
		GameObject menuManagerObject = Obj("MenuManager", null, false);
		MenuManager menuManager = menuManagerObject.AddComponent<MenuManager>();
		menuManager.menuPrefabs = menus.ToArray();
		menuManager.menuRoot = Obj("Menus", null);
		fixedObjects.Add(menuManager.menuRoot);
		Activate(menuManagerObject);

		// Start runs: the MenuManager shows the first menu.
		Engine.Frame();
	}

	static void Activate(GameObject go)
	{
		go.SetActive(true);
		fixedObjects.Add(go);
	}

	// The story book that character selection shows and GameManager.Bookobj copies.
	static GameObject BuildBooksCanvas()
	{
		GameObject book = Obj("BooksCanvas", null, false);
		Add<UITexture>("BookPage", book).mainTexture = new Texture("Book/Page1");
		return book;
	}

	// Parked off-screen by its Start; SocialHubPanel brings it forward while its menu is on top.
	static SocialHub BuildSocialHub()
	{
		GameObject hubObject = Obj("SocialHub", null, false);
		SocialHub hub = hubObject.AddComponent<SocialHub>();
		hub.tweenScale = hubObject.AddComponent<TweenScale>();
		hub.tweenScale.from = new Vector3(0.5f, 0.5f, 1f);
		hub.tweenScale.duration = 0.5f;
		hub.tweenScale.enabled = false;
		hub.ScoreScrollList = Add<UIScrollView>("ScoreScrollList", hubObject);
		Add<UIGrid>("ScoreGrid", hub.ScoreScrollList.gameObject);
		return hub;
	}

	// One leaderboard row, as SocialHub.creatScroreItem fills it.
	static GameObject BuildPlayerScorePrefab()
	{
		GameObject row = Engine.CreatePrefab("playerScore");
		Add<UITexture>("base", row);
		Add<UILabel>("indexLabel", row);
		Add<UITexture>("ProfilePic", row);
		Add<UILabel>("Name", row);
		Add<UILabel>("Score", row);
		Add<UITexture>("badge", row);
		return row;
	}

	// One Sound per ClipState, each with a blank clip named after its state; BGM_ ones loop.
	static GameObject BuildNuttySoundManager()
	{
		GameObject go = Obj("NuttySoundManager", null, false);
		NuttySoundManager manager = go.AddComponent<NuttySoundManager>();
		manager.toLoad = new List<AudioClip>();
		manager.listLoop = new List<Sound>();
		manager.listOneShot = new List<Sound>();
		manager.MAX_SOUND_ONESHOT = 6;
		foreach (ClipState state in Enum.GetValues(typeof(ClipState)))
		{
			string name = state.ToString();
			bool loop = name.StartsWith("MUSIC_") || name.StartsWith("LOOP_") || name.StartsWith("BGM_");
			Sound sound = new Sound();
			sound.clip = new AudioClip(name, loop ? 8f : 2f);
			sound.loop = loop;
			if (loop)
			{
				manager.listLoop.Add(sound);
			}
			else
			{
				manager.listOneShot.Add(sound);
			}
		}
		manager.audioSourcesLoop = new AudioSource[manager.listLoop.Count];
		for (int i = 0; i < manager.audioSourcesLoop.Length; i++)
		{
			manager.audioSourcesLoop[i] = go.AddComponent<AudioSource>();
		}
		manager.audioSourcesOneShot = new AudioSource[manager.MAX_SOUND_ONESHOT];
		for (int i = 0; i < manager.audioSourcesOneShot.Length; i++)
		{
			manager.audioSourcesOneShot[i] = go.AddComponent<AudioSource>();
		}
		return go;
	}

	// The simple sound manager: its four sources and clip arrays (sfxClips in SoundClipName order).
	static GameObject BuildSoundManager()
	{
		GameObject go = Obj("SoundManager", null, false);
		SoundManager manager = go.AddComponent<SoundManager>();
		manager.mainMenuBGMAudioSource = Add<AudioSource>("MainMenuBGMSource", go);
		manager.sfxAudioSource = Add<AudioSource>("SFXSource", go);
		manager.starsPopAudioSource = Add<AudioSource>("StarsPopSource", go);
		manager.voiceOverAudioSource = Add<AudioSource>("VoiceOverSource", go);
		manager.bgmClips = new AudioClip[] { new AudioClip("MainMenuBGM", 8f), new AudioClip("PlayBGM", 8f) };
		string[] sfxNames = Enum.GetNames(typeof(SoundManager.SoundClipName));
		manager.sfxClips = new AudioClip[sfxNames.Length];
		for (int i = 0; i < sfxNames.Length; i++)
		{
			manager.sfxClips[i] = new AudioClip(sfxNames[i], 2f);
		}
		manager.itemChangeClips = new AudioClip[] { new AudioClip("ItemChange1", 2f), new AudioClip("ItemChange2", 2f), new AudioClip("ItemChange3", 2f) };
		manager.photoshootClips = new AudioClip[] { new AudioClip("Photoshoot1", 2f), new AudioClip("Photoshoot2", 2f) };
		// Its volume sliders, whose onChange calls it as NGUI's would.
		EventDelegate.Add(Add<UISlider>("SFXVolumeSlider", go).onChange, new EventDelegate(manager, "SFXVolumeControl"));
		EventDelegate.Add(Add<UISlider>("MusicVolumeSlider", go).onChange, new EventDelegate(manager, "MainVolumeControl"));
		return go;
	}

	// The HUD: balances, style meter, stage progress, mandatory category and the buttons grid.
	static GameObject BuildHud()
	{
		GameObject go = Obj("HUD", null, false);
		HudController hud = go.AddComponent<HudController>();
		hud.currencyBar = Obj("CurrencyBar", go);
		hud.coinsLabel = Add<UILabel>("CoinsLabel", hud.currencyBar);
		hud.gemsLabel = Add<UILabel>("GemsLabel", hud.currencyBar);
		hud.ticketsLabel = Add<UILabel>("TicketsLabel", hud.currencyBar);
		hud.ticketsLabelTween = hud.ticketsLabel.gameObject.AddComponent<TweenScale>();
		hud.ticketsLabelTween.from = new Vector3(1.5f, 1.5f, 1f);
		hud.ticketsLabelTween.duration = 0.5f;
		hud.ticketsLabelTween.enabled = false;

		hud.styleMeter = Obj("StyleMeter", go);
		hud.styleMeterFill = Add<UISprite>("StyleMeterFill", hud.styleMeter);
		hud.styleMeterFill.spriteName = "style_meter_fill";
		hud.styleMeterFill.fillAmount = 0f;

		hud.stageProgress = Obj("StageProgress", go);
		hud.stageProgressFill = Add<UISprite>("StageProgressFill", hud.stageProgress);
		hud.stageProgressFill.spriteName = "stage_progress_fill";
		hud.stageProgressFill.fillAmount = 0f;
		hud.mandatoryCategorySprite = Add<UISprite>("MandatoryCategorySprite", hud.stageProgress);

		hud.buttonsGrid = Add<UIGrid>("HudButtonsGrid", go);
		hud.storeButton = Obj("StoreButton", hud.buttonsGrid.gameObject);
		hud.storeButton.AddComponent<ShopButtonScript>();
		hud.mapButton = Obj("MapButton", hud.buttonsGrid.gameObject);
		ExampleButton map = hud.mapButton.AddComponent<ExampleButton>();
		map.target = "MiniGame";
		map.method = "OnMapButtonClicked";
		return go;
	}
}
