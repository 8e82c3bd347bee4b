/*
 * Each test begins from the fresh scene that the GameTest constructor builds, then sends commands
 * through Do: clicks on named buttons, calls of members by name, waits in seconds of game time,
 * and switching the network on or off. It then checks the results: the state on top of the
 * navigation stack, PlayerPrefs values, HUD labels, which scene objects are active and which audio
 * sources are playing. The three helpers find things in the live scene by name. Their null results
 * are used to prove that something stopped or was hidden.
 */
using System;
using System.IO;
using Parse;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

// The home screens, the store, the social hub, sounds, the helpers and saved progress, driven as
// the example's user drives them.
public class HomeJobTests : GameTest
{
	// The scene's audio source playing the clip of that name, or null.
	static AudioSource Source(string clip)
	{
		// Scans every scene object and returns the first source that is playing a clip with that
		// exact name. A source that holds the clip but is paused or stopped does not count, so
		// Assert.Null here means no such sound is audible.
		foreach (GameObject go in Engine.SceneObjects)
		{
			foreach (AudioSource source in go.GetComponents<AudioSource>())
			{
				if (source.isPlaying && source.clip != null && source.clip.name == clip)
				{
					return source;
				}
			}
		}
		return null;
	}

	// The texture the active mesh of that name wears.
	static string Worn(string mesh)
	{
		// Resources placeholders are named after their load path, so the name returned here is the
		// path the game loaded the texture from, for example Dresses/Gowns/MeshImages/gown_11_01.
		return Active(mesh).GetComponent<Renderer>().sharedMaterial.mainTexture.name;
	}

	static BaseCharacter Character(string name)
	{
		return Active(name).GetComponent<BaseCharacter>();
	}

	[Fact]
	public void StartLoadsCatalogueAndShowsMainMenuWithMusicAndHud()
	{
		// A fresh scene has 8 stages, 1 premium stage, 11 categories and 4 characters, and the
		// player starts with 100 coins, 5 gems and 0 tickets. On the main menu the currency bar is
		// shown but the store button is not.
		Assert.Equal(State.MainMenu, Top);
		Assert.NotNull(Active("MainPlayButton"));
		Assert.Equal(new[] { 8, 1, 11, 4 }, new[] { Game.stagesList.Count, Game.premiumStageList.Count,
			Game.categoryList.Count, Game.charactersList.Count });
		Assert.True(NuttySoundManager.Instance.isMusicPlaying(ClipState.BGM_MENU));
		HudController hud = HudController.Instance;
		Assert.True(hud.currencyBar.activeInHierarchy);
		Assert.False(hud.storeButton.activeSelf);
		Assert.Equal(new[] { "100", "5", "0" }, new[] { hud.coinsLabel.text, hud.gemsLabel.text, hud.ticketsLabel.text });
	}

	[Fact]
	public void QuitPopupGoesBackRatesAndQuits()
	{
		Do("click MainQuitButton");
		Assert.Equal(State.QuitGamePopup, Top);
		// No returns to the main menu, and Rate Us only opens the store page; only Yes sets
		// Engine.QuitRequested.
		Do("click QuitNoButton");
		Assert.Equal(State.MainMenu, Top);
		string output = Do("click MainQuitButton", "click QuitRateUsButton");
		Assert.Contains("Application.OpenURL: market://details?id=com.example.fashiongame", output);
		Assert.False(Engine.QuitRequested);
		Do("click QuitYesButton");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void SettingsSwitchSoundAndMusicKeepVolumeRateAndOpenSocialHub()
	{
		// The button named On is the one shown while that sound is on, so clicking SoundOnButton
		// turns sound off: the listener volume drops to 0 and SoundOffButton takes its place.
		Do("click MainSettingsButton", "wait 3", "click SoundOnButton");
		Assert.Equal(State.SettingsPopup, Top);
		Assert.Equal(0f, AudioListener.volume);
		Assert.NotNull(Active("SoundOffButton"));
		// Sound back on plays the switch's click, not the popup's sounds that had ended; music off
		// leaves the sound effects audible.
		Do("click SoundOffButton");
		Assert.Single(Array.FindAll(NuttySoundManager.Instance.audioSourcesOneShot, s => s.isPlaying));
		Do("click MusicOnButton");
		Assert.Equal(1f, AudioListener.volume);
		Assert.NotNull(Active("MusicOffButton"));
		// Music off stops every source playing BGM_MENU, even though the listener volume is back
		// at 1.
		Assert.Null(Source("BGM_MENU"));
		Do("click MusicOffButton");
		Assert.NotNull(Source("BGM_MENU"));
		// Both switched off: saved, and the music stays silent though the volume moves.
		Do("click SoundOnButton", "click MusicOnButton", "call VolumeSlider value 0.5");
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("globalVolume"));
		// The switches are saved as the strings "False", not as ints, and the slider value is
		// saved as the float 0.5.
		Assert.Equal(new[] { "False", "False" }, new[] { PlayerPrefs.GetString("GAME_SOUND"), PlayerPrefs.GetString("GAME_MUSIC") });

		string output = Do("click SettingsRateUsButton", "click SettingsCloseButton", "wait 1");
		Assert.Contains("Application.OpenURL: market://details?id=com.example.fashiongame", output);
		Assert.Equal(State.MainMenu, Top);
		// Back on the main menu the music source is playing again, but at volume 0 because music
		// is still switched off.
		Assert.Equal(0f, Source("BGM_MENU").volume);
		Do("click MainSettingsButton");
		SettingsPopupController settings = Shown<SettingsPopupController>();
		// The reopened popup reads its slider and switches back from the saved values.
		Assert.Equal(0.5f, settings.globalVolume.value);
		Assert.False(settings.sound.value || settings.music.value);

		Do("click SettingsLoginButton");
		Assert.Equal(State.SocialHub, Top);
		// The social hub counts as shown when its x position is below 1000; closing it moves it to
		// 1000 or beyond.
		Assert.True(Game.socialhub.transform.localPosition.x < 1000f);
		Do("click SocialCloseButton");
		Assert.Equal(State.SettingsPopup, Top);
	}

	[Fact]
	public void CharacterSelectionListsDressesWrapsPlaysStoryAndShowsRank()
	{
		// With 3 stars on Stage01, badge 1 shows its coloured texture on character selection.
		PlayerPrefs.SetInt("STARS_Stage01", 3);
		Do("click MainPlayButton", "wait 1");
		Assert.Equal(State.CharacterSelection, Top);
		UILabel name = Shown<CharacterListHandler>().characterNameLabel;
		Assert.Equal("Ava", name.text);
		Assert.Equal("Dresses/Gowns/MeshImages/gown_11_01", Worn("GownMesh0"));
		Assert.False(Character("Ava").lockObject.activeSelf);
		Assert.True(Character("Bella").lockObject.activeSelf);
		Assert.Equal("10", Character("Bella").priceLabel.text);
		Assert.Equal(200f, Character("Bella").transform.localPosition.x);
		Assert.Equal("gems", Character("Bella").currencyIcon.spriteName);
		Assert.Equal("Stat Badges/Colored/1", Active("Badge1").GetComponent<UITexture>().mainTexture.name);
		// Without a rank, the end of the badge flow lights badge 1: there is no badge 0.
		PlayerPrefs.SetInt("STARS_Stage01", 0);
		Do("call CharacterSelectionPanel EndCompleteFlowTween");
		Assert.Equal(0, Player.xp);
		CharacterSelectionPanel panel = Shown<CharacterSelectionPanel>();
		Assert.True(panel.badgesGrid.transform.Find("Badge1/Badge1Glow/Badge1Rays").gameObject.activeSelf);
		Assert.False(panel.badgesGrid.transform.Find("Badge0/Badge0Glow/Badge0Rays").gameObject.activeSelf);
		Assert.Equal("Stat Badges/greyed/0", Active("Badge0").GetComponent<UITexture>().mainTexture.name);

		// Previous from Ava, the first character, wraps round to Daisy. Only Daisy's gown mesh
		// stays active.
		Do("click PreviousCharacterButton");
		Assert.Equal("Daisy", name.text);
		Assert.Equal("Dresses/Gowns/MeshImages/gown_14_01", Worn("GownMesh1"));
		Assert.Null(Active("GownMesh0"));
		Do("click NextCharacterButton");
		Assert.Equal("Ava", name.text);

		// The story movie only prints its path here. Skipping records VIDEO_PLAYED as 1 and
		// replaces the skip button with the play button.
		string output = Do("click WatchStoryButton", "click CharacterSkipButton");
		Assert.Contains("Handheld.PlayFullScreenMovie: Start_Test_3d Dressup.mp4", output);
		Assert.Equal(1, PlayerPrefs.GetInt(CharacterSelectionPanel.VIDEO_PLAYED));
		Assert.NotNull(Active("CharacterPlayButton"));
		Assert.Null(Active("CharacterSkipButton"));
	}

	[Fact]
	public void LockedCharacterWithoutGemsShowsNotEnoughPopupThenStore()
	{
		// Bella costs 10 gems, so with the starting 5 the purchase opens the not-enough popup and
		// no gems are taken.
		Do("click MainPlayButton", "click CharacterSkipButton", "click Bella", "click CharacterPlayButton");
		Assert.Equal(State.CharacterPurchasePopup, Top);
		Assert.Equal("Bella", Shown<CharacterPurchasePopupController>().characterNameLabel.text);
		Do("click CharacterBuyYesButton");
		Assert.Equal(State.NotEnoughCoinsPopup, Top);
		Assert.Equal(5, Player.jewels);
		Do("click GetCoinsButton");
		Assert.Equal(State.Store, Top);
	}

	[Fact]
	public void LockedCharacterIsBoughtWithGemsSavedAndPlaysToTheMap()
	{
		// With 50 gems the purchase leaves 50 − 10 = 40 gems. The unlock is saved as the string
		// "True" under "2_Bella".
		Player.jewels = 50;
		Do("click MainPlayButton", "click CharacterSkipButton", "click Bella", "click CharacterPlayButton",
			"click CharacterBuyYesButton");
		Assert.Equal(State.CharacterSelection, Top);
		Assert.Equal(40, Player.jewels);
		Assert.Equal("True", PlayerPrefs.GetString("2_Bella"));
		Assert.False(Character("Bella").lockObject.activeSelf);
		Do("click CharacterPlayButton");
		Assert.Equal(State.StageSelection, Top);
	}

	[Fact]
	public void StoreGrantsOnlyWhatBillingPaidAndShowsLimitedBundlesAsSaved()
	{
		// The limited bundle 2 button is shown in place of the normal one.
		Do("click MainPlayButton", "click StoreButton");
		Assert.Equal(State.Store, Top);
		Assert.NotNull(Active("Bundle2LimitedButton"));
		Assert.Null(Active("Bundle2Button"));
		// Declined purchases, and calls that would grant without billing, give nothing.
		string output = Do("click Bundle2LimitedButton", "click StoreButton", "click AdsFreeButton",
			"click StoreButton", "click RestoreButton", "call InAppPurchases GrantBundle 50000 500",
			"call NuttyPlayer jewels 999", "call GameManager AdsfreePurchased true", "call PlayerPrefs SetInt ADSFREE_PURCHASED 1");
		// The base constructor resets billing, so every purchase is declined and restore finds
		// nothing owned.
		Assert.Contains("Billing: purchase of bundle2_limited declined", output);
		Assert.Contains("Billing: purchase of ads_free declined", output);
		Assert.Contains("Billing: restore found 0 owned product(s)", output);
		// After each declined purchase the store has closed back to character selection.
		Assert.Equal(State.CharacterSelection, Top);
		// The call commands above left coins at 100 and gems at 5, left ads-free unset, and saved
		// no limited bundle.
		Assert.Equal(new[] { 100, 5 }, new[] { Player.coins, Player.jewels });
		Assert.False(Game.AdsfreePurchased);
		Assert.Equal("", PlayerPrefs.GetString("Bundle2LimitedPurchased"));

		// An item bought in the store closes it; the screen logged is the one it was opened from.
		output = Do("click StoreButton", "call Store ItemPurchase", "wait 1.5");
		// Waiting 1.5 seconds lets the store close after an item purchase. The analytics line then
		// names the screen the store was opened from.
		Assert.Contains("Analytics: screen Character Selection Screen", output);
	}

	[Fact]
	public void SocialHubClicksChecksInternetGrantsTicketsAndShowsCoinsEarnedOnce()
	{
		Do("click MainSettingsButton", "click SettingsLoginButton");
		Assert.Equal(State.SocialHub, Top);
		Assert.True(Game.socialhub.transform.localPosition.x < 1000f);
		foreach (string button in new[] { "SocialInviteButton", "SocialAskButton", "SocialGiftButton" })
		{
			// Waiting 3 seconds lets the previous click sound end, so a Click found playing after
			// this step comes from this button.
			Do("wait 3", "click " + button);
			Assert.NotNull(Source("Click"));
		}

		// Each login attempt rechecks the connection, and 4 seconds is enough for the check to
		// finish. The result follows the simulated network.
		Do("net off", "click SocialLoginButton", "wait 4");
		Assert.False(Game.internetIsAvailable);
		Do("net on", "click SocialLoginButton", "wait 4");
		Assert.True(Game.internetIsAvailable);

		// Logging in granted one ticket. Backdating socialTime by 7 hours, stored as
		// DateTime.ToBinary text, makes the next frame grant a second one, for a count of 2.
		Assert.Equal(1, PlayerPrefs.GetInt("socialTicketCount"));
		PlayerPrefs.SetString("socialTime", DateTime.Now.AddHours(-7).ToBinary().ToString());
		Do("wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("socialTicketCount"));

		// After a premium stage, closing the hub shows the coins-earned popup. Once it is
		// acknowledged, the next close goes straight back to settings.
		Game.PremiumStagePlayed = true;
		Do("click SocialCloseButton");
		Assert.Equal(State.CoinsEarnedPopUp, Top);
		Assert.True(Game.socialhub.transform.localPosition.x >= 1000f);
		Do("click CoinsEarnedOkButton", "click SettingsLoginButton", "click SocialCloseButton");
		Assert.Equal(State.SettingsPopup, Top);
	}

	[Fact]
	public void CloudCallsReachTheCloudWithInstallationAndParameters()
	{
		// 7200000 ms is two hours. Each cloud call prints its function name with the current
		// installation id and its arguments.
		string output = Do("call CloudAPI schedulePush 7200000 2", "call CloudAPI setInActiveSession 1");
		string id = ParseInstallation.CurrentInstallation.InstallationId.ToString();
		Assert.Contains("ParseCloud: schedulePush(pushType=2, currentInstallation=" + id + ", milliSeconds=7200000)", output);
		Assert.Contains("ParseCloud: setInActiveSession(currentInstallation=" + id + ", isReset=1)", output);
	}

	[Fact]
	public void SceneSwitchLoadsTheLevelAndChangesTheState()
	{
		// The switch records "Wardrobe" as the loaded level and moves the state to MiniGame,
		// keeping MainMenu as the previous state. The HUD then shows the map button instead of the
		// currency bar, and the kitchen music plays.
		Do("call NavigationManager SwitchSceneAndState Wardrobe MiniGame", "wait 1");
		Assert.Equal("Wardrobe", Engine.LoadedLevel);
		Assert.Equal(new[] { State.MiniGame, State.MainMenu }, new[] { Game.currentState, Game.previousState });
		Assert.True(HudController.Instance.mapButton.activeInHierarchy);
		Assert.False(HudController.Instance.currencyBar.activeSelf);
		Assert.True(NuttySoundManager.Instance.isMusicPlaying(ClipState.BGM_KITCHEN));
	}

	[Fact]
	public void MusicFollowsScreensPopupsLowerItAndSoundCallsWork()
	{
		NuttySoundManager sound = NuttySoundManager.Instance;
		Do("wait 1", "click MainSettingsButton");
		// An open popup lowers the menu music to a third of full volume; the check is to 3 decimal
		// places.
		Assert.Equal(1f / 3f, Source("BGM_MENU").volume, 3);
		Assert.NotNull(Source("Popup_Setting"));
		// A popup opened from a popup does not lower the music again.
		Do("click SettingsLoginButton", "wait 1", "click SocialCloseButton", "wait 1");
		Assert.Equal(1f / 3f, Source("BGM_MENU").volume, 3);
		Do("click SettingsCloseButton", "wait 1");
		// Closing the last popup restores full volume.
		Assert.Equal(1f, Source("BGM_MENU").volume, 3);
		Do("click MainPlayButton", "wait 1");
		Assert.NotNull(Source("BGM_CHARACTER_SELECTION"));
		Assert.Null(Source("BGM_MENU"));

		// PlaySound returns the one-shot source it chose, and that source is the one now playing
		// Wow.
		AudioSource wow = sound.PlaySound(ClipState.Wow);
		Assert.Contains(wow, sound.audioSourcesOneShot);
		Assert.Same(wow, Source("Wow"));
		Do("call NuttySoundManager PauseMusic BGM_CHARACTER_SELECTION");
		Assert.False(sound.isMusicPlaying(ClipState.BGM_CHARACTER_SELECTION));
		Do("call NuttySoundManager ResumeMusic BGM_CHARACTER_SELECTION");
		Assert.True(sound.isMusicPlaying(ClipState.BGM_CHARACTER_SELECTION));
		// Both 0.5-second fades finish within the 1-second wait. The old track is then gone and
		// the new one is at full volume.
		Do("call NuttySoundManager StopSoundFadeOut BGM_CHARACTER_SELECTION 0.5",
			"call NuttySoundManager PlaySoundFadeIn BGM_KITCHEN 0.5", "wait 1");
		Assert.Null(Source("BGM_CHARACTER_SELECTION"));
		Assert.Equal(1f, Source("BGM_KITCHEN").volume, 3);

		// Rebuilding the sound lists with sound and music not switched off keeps both on.
		sound.updateSounds = true;
		// Setting updateSounds makes the manager rebuild its lists on the next frame, which the
		// 0.1-second wait provides.
		Do("wait 0.1");
		Assert.True(sound.SoundEnabled && sound.MusicEnabled);
	}

	[Fact]
	public void SoundManagerStartsMutedPlaysClipsAndMutes()
	{
		SoundManager sounds = SoundManager.Instance;
		// The manager starts with sound disabled, so these calls play nothing until
		// ResumeAllSounds.
		Do("call SoundManager PlaySFXClip Tap false", "call SoundManager PlayMainMenuBGMClip");
		Assert.False(sounds.isSoundEnabled);
		Assert.False(sounds.sfxAudioSource.isPlaying || sounds.mainMenuBGMAudioSource.isPlaying);

		Do("call SoundManager ResumeAllSounds", "call SoundManager PlayMainMenuBGMClip",
			"call SoundManager PlaySFXClip Congratulations false", "call SoundManager PlayStarPopClip StarPop false");
		Assert.Same(sounds.mainMenuBGMAudioSource, Source("MainMenuBGM"));
		// Default volumes are 0.5 for menu music and 0.7 for effects.
		Assert.Equal(0.5f, sounds.mainMenuBGMAudioSource.volume);
		Assert.Same(sounds.sfxAudioSource, Source("Congratulations"));
		Assert.Equal(0.7f, sounds.sfxAudioSource.volume);
		Assert.Same(sounds.starsPopAudioSource, Source("StarPop"));

		// Each wait lets the previous effect end before a random clip is drawn. The draw follows
		// the seed of 7 from the base constructor, and only the name prefix is checked.
		Do("wait 3", "call SoundManager PlayRandomSFXClip");
		Assert.StartsWith("ItemChange", sounds.sfxAudioSource.clip.name);
		Do("wait 3", "call SoundManager PlayRandomPhotoshootClip");
		Assert.StartsWith("Photoshoot", sounds.sfxAudioSource.clip.name);
		Assert.True(sounds.sfxAudioSource.isPlaying);

		Do("call SFXVolumeSlider value 0.3", "call MusicVolumeSlider value 0.6");
		// The effects slider sets both the effects and star-pop sources to 0.3; the music slider
		// sets only the menu music to 0.6.
		Assert.Equal(new[] { 0.3f, 0.3f, 0.6f }, new[] { sounds.sfxAudioSource.volume, sounds.starsPopAudioSource.volume,
			sounds.mainMenuBGMAudioSource.volume });

		Do("call SoundManager MuteAllSounds");
		Assert.False(sounds.mainMenuBGMAudioSource.isPlaying);
		// Muting stops the music and sets effect volume to 0; resuming restarts the music.
		Assert.Equal(0f, sounds.sfxAudioSource.volume);
		Do("call SoundManager ResumeAllSounds");
		Assert.True(sounds.mainMenuBGMAudioSource.isPlaying);
		Do("call SoundManager StopAllSounds");
		Assert.False(sounds.mainMenuBGMAudioSource.isPlaying);
	}

	[Fact]
	public void TextHelpersSpaceAndCapitaliseAndSortersOrderAsNamed()
	{
		SocialHub hub = Game.socialhub;
		// Camel case is split into words: an all-capital run such as HTML stays together, and
		// digits start a new word. ToProperCase also capitalises the first letter.
		Assert.Equal(new[] { "Friends List", "HTML Page", "Level 2", "Friends List" }, new[] { hub.GetTabName("FriendsList"),
			hub.GetTabName("HTMLPage"), hub.GetTabName("Level2"), hub.ToProperCase("friendsList") });
		// Each Sort call prints its sorted arguments on one line. Level names sort by their
		// number, so Level2 comes before Level12, and "1,200" counts as 1200.
		string output = Do("call SocialHub.LevelSorter Sort Level12 Level2 Level7",
			"call ListSorterAscending Sort 300 1,200 45", "call ListSorterDescending Sort 300 1,200 45");
		Assert.Equal(new[] { "Level2 Level7 Level12", "45 300 1,200", "1,200 300 45" },
			output.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void PauseStopsGameTimeAndTheBookIsShownAndRemoved()
	{
		// Pausing sets timeScale to 0, so the close started in game time never finishes and
		// settings stays on top. After UnPauseGame and 1 second it completes.
		Do("call GameManager PauseGame", "click MainSettingsButton", "click SettingsCloseButton", "wait 1");
		Assert.True(Game.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(State.SettingsPopup, Top);
		Do("call GameManager UnPauseGame", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(State.MainMenu, Top);

		// Bookobj adds a "BooksCanvas(Clone)" object. Destroying it leaves the original
		// BooksCanvas active.
		Do("click MainPlayButton", "call GameManager Bookobj");
		Assert.NotNull(Active("BooksCanvas(Clone)"));
		Do("call GameManager DestoryBookFunc");
		Assert.Null(Active("BooksCanvas(Clone)"));
		Assert.NotNull(Active("BooksCanvas"));
	}

	[Fact]
	public void CoinsUnlocksAndStarsComeBackAfterQuitAndRestart()
	{
		// A unique temporary file holds this test's saves, so nothing else reads or writes them.
		// The finally block deletes the file.
		string path = Path.Combine(Path.GetTempPath(), "home-job-prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		try
		{
			Scene.Build(path);
			Player.coins = 250;
			Player.jewels = 30;
			PlayerPrefs.SetInt("STARS_Stage01", 2);
			// Chloe costs 15 gems here (30 − 15 = 15), and coins stay at 250. Quitting saves the
			// prefs to the file that the second build reloads.
			Do("click MainPlayButton", "click CharacterSkipButton", "click Chloe", "click CharacterPlayButton",
				"click CharacterBuyYesButton", "click CharacterBackButton", "click MainQuitButton", "click QuitYesButton");
			Assert.True(Engine.QuitRequested);

			Scene.Build(path);
			// Two stars on Stage01 give 2 trophies.
			Assert.Equal(new[] { 250, 15, 2 }, new[] { Player.coins, Player.jewels, Player.GetTotalTrophies() });
			Do("click MainPlayButton");
			Assert.False(Character("Chloe").lockObject.activeSelf);
			// Only the bought character is unlocked; Daisy stays locked.
			Assert.True(Character("Daisy").lockObject.activeSelf);
		}
		finally
		{
			File.Delete(path);
		}
	}
}
