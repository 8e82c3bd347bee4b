/*
 * Plays, pauses and fades game audio through pools of AudioSource components on one object, and
 * picks music or one-shot handling by a clip-name prefix. Setting updateSounds makes Update run
 * AddConfigurations, which turns the toLoad clips into Sound entries in listLoop or listOneShot
 * and rebuilds the pools. A play request looks up the Sound by its ClipState, and playSound puts
 * the clip on a free pooled source; later lookups find that source again by matching its clip name
 * to the enum name. A shared list of paused names lets Pause and Resume restore only what they
 * paused, and GameManager state changes choose which background music runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// With this attribute Update also runs in the editor, so ticking updateSounds in the inspector
/// rebuilds the sources without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class NuttySoundManager : MonoBehaviour
{
	public List<AudioClip> toLoad;
	public bool updateSounds;
	public List<Sound> listLoop;
	public List<Sound> listOneShot;
	public bool noSound;
	public bool noMusic;
	/// <summary>
	/// These are the pools filled by AddConfigurations: one loop source per music entry, and
	/// MAX_SOUND_ONESHOT one-shot sources.
	/// </summary>
	public AudioSource[] audioSourcesLoop;
	public AudioSource[] audioSourcesOneShot;
	/// <summary>
	/// When every one-shot source is busy, playSound takes over a random one.
	/// </summary>
	public int MAX_SOUND_ONESHOT;
	private static NuttySoundManager _instance;
	/// <summary>
	/// Holds clip names, not sources, paused by Pause or pauseSound. Entries are unique, so sources
	/// that share a clip name share one entry.
	/// </summary>
	private List<String> paused=new List<String>();
	private ClipState clipNotToStop ;

	public float gameStateChangeFadeDelay = 0.5f ;
	public static NuttySoundManager Instance {
		get { return _instance; }
	}

	private bool soundEnabled=true;
	public bool SoundEnabled {
		// On first read the key is written as "True", so sound defaults to on. The setter stores
		// bool.ToString(), which Convert.ToBoolean parses back.
		get {
			if (!PlayerPrefs.HasKey ("GAME_SOUND")) {
				PlayerPrefs.SetString ("GAME_SOUND", "True");
			}
			soundEnabled =Convert.ToBoolean( PlayerPrefs.GetString ("GAME_SOUND"));

			return soundEnabled; }
		set { 
			soundEnabled = value; 
			PlayerPrefs.SetString ("GAME_SOUND", soundEnabled.ToString ());
		}
	}

	private float globalVolume ;
	public float GlobalVolume {
		get {
			if (!PlayerPrefs.HasKey ("globalVolume")) {
				PlayerPrefs.SetFloat ("globalVolume", 1);
			}
			globalVolume =PlayerPrefs.GetFloat ("globalVolume");

			return globalVolume; }
		set { 
			globalVolume = value; 
			PlayerPrefs.SetFloat ("globalVolume", globalVolume);
		}
	}

	/// <summary>
	/// Saves the value, which defaults to 1 when missing, and applies it to AudioListener.volume,
	/// which scales all audio output.
	/// </summary>
	public void OnVolumeChange(float val)
	{
		
		GlobalVolume = val;
		AudioListener.volume = val;
	}


	private bool musicEnabled=true;
	public bool MusicEnabled {
		get {
			if (!PlayerPrefs.HasKey ("GAME_MUSIC")) {
				PlayerPrefs.SetString ("GAME_MUSIC", "True");
			}
			musicEnabled =  Convert.ToBoolean(PlayerPrefs.GetString ("GAME_MUSIC"));
			return musicEnabled; }
		set { 
			musicEnabled = value;
			PlayerPrefs.SetString ("GAME_MUSIC", musicEnabled.ToString ());
		}
	}

	/// <summary>
	/// A null entry in toLoad ends the method at once, before any source is touched. Clips are
	/// sorted by isLoop and added only if no Sound already holds the same clip. Every AudioSource
	/// on this object is then destroyed and recreated: one per music entry, MAX_SOUND_ONESHOT for
	/// one-shots, and none for an empty list. DestroyImmediate works in edit mode as well as in
	/// play mode.
	/// </summary>
	private void AddConfigurations() {

		foreach (var toLoadClip in toLoad) {
			if (toLoadClip == null) {
				return;
			}
			List<Sound> listAdd= isLoop(toLoadClip.name)?listLoop:listOneShot; 
			if (listAdd.Find(x => x.clip==toLoadClip)==null) {
				listAdd.Add (new Sound {clip = toLoadClip, loop =isLoop(toLoadClip.name)});
			}
		}
		AudioSource[] audioSources = transform.GetComponents<AudioSource>();
		foreach (var item in audioSources)
		{
			DestroyImmediate(item);

		}
		audioSourcesLoop=new AudioSource[0];
		audioSourcesOneShot=new AudioSource[0];
		if(listLoop.Count==0)
		{
			//no need for sound
		}
		else
		{
			audioSourcesLoop=new AudioSource[listLoop.Count];
			for (int i = 0; i < listLoop.Count; i++)
			{
				audioSourcesLoop[i]=gameObject.AddComponent<AudioSource>();
			}
		}

		if(listOneShot.Count==0)
		{
			//no need for sound
		}
		else
		{
			audioSourcesOneShot=new AudioSource[MAX_SOUND_ONESHOT];
			for (int i = 0; i < MAX_SOUND_ONESHOT; i++)
			{
				audioSourcesOneShot[i]=gameObject.AddComponent<AudioSource>();
			}
		}
		// Writes the inspector switches into the saved preferences, overriding whatever the player
		// saved. Clearing toLoad keeps the same clips from being added again on the next rebuild.
		SoundEnabled = !noSound;
		MusicEnabled = !noMusic;
		toLoad.Clear();
		paused.Clear ();
	}

	void Update () {
		if(updateSounds)
		{
			// The flag is reset first, so each request causes exactly one rebuild.
			updateSounds=false;
			AddConfigurations();
		}
	}

	/// <summary>
	/// Music versus one-shot is decided only by prefix: "BGM_MENU" loops and uses the music pool,
	/// while "Popup" does not.
	/// </summary>
	private bool isLoop(string name) {
		return   name.StartsWith ("MUSIC_") || name.StartsWith ("LOOP_") || name.StartsWith ("BGM_");
	}
	void Awake(){
		// A second copy destroys itself and its GameObject. The survivor is kept across scene
		// loads and subscribes to GameManager state changes, so GameManager.Instance must already
		// exist when this Awake runs.
		if (_instance != null && _instance != this) {
			Destroy (this);
			Destroy (this.gameObject);
			return;
		} else {
			_instance = this;
		}
		DontDestroyOnLoad (Instance);
		GameManager.Instance.GameStateChanged += OnGameStateChangedSetMusic;

	}
	/// <summary>
	/// Searches only the list chosen by isLoop on the enum name and skips entries whose clip is
	/// null. Returns the first entry whose clipState matches, or null.
	/// </summary>
	private Sound getSound(ClipState clipState ) {
		Sound currentSound=null;
		if (isLoop (clipState.ToString ())) {
			for (int i = 0; i < listLoop.Count; i++) {
				if (listLoop [i].clip == null) {
					continue;
				}
				if (clipState == listLoop [i].clipState) {
					currentSound = listLoop [i];
					break;
				}
			}
		} else {
			for (int i = 0; i < listOneShot.Count; i++) {
				if (listOneShot [i].clip == null) {
					continue;
				}
				if (clipState == listOneShot [i].clipState) {
					currentSound = listOneShot [i];
					break;
				}
			}
		}
		return currentSound;
	}

	private AudioSource getAudioSource(ClipState clipState ) {
		return getAudioSource (clipState, false);
	}
	/// <summary>
	/// Matches a pooled source by comparing its clip's name with the enum name, so clip assets must
	/// be named exactly like their ClipState members. With isPlaying true, a matching source that
	/// is stopped or paused is skipped; otherwise the first match is returned even if it is silent.
	/// </summary>
	private AudioSource getAudioSource(ClipState clipState,bool isPlaying ) {
		AudioSource currentAudio=null;
		if (isLoop (clipState.ToString())) {
			for (int i = 0; i < audioSourcesLoop.Length; i++) {
				if (audioSourcesLoop [i].clip == null) {
					continue;
				}
				if (audioSourcesLoop [i].clip.name.Equals(clipState.ToString())) {
					if (!isPlaying || (isPlaying && audioSourcesLoop [i].isPlaying)) {
						currentAudio = audioSourcesLoop [i];
						break;
					}
				}
			}
		} else {
			for (int i = 0; i < audioSourcesOneShot.Length; i++) {
				if (audioSourcesOneShot [i].clip == null) {
					continue;
				}
				if (audioSourcesOneShot [i].clip.name.Equals(clipState.ToString())) {
					if (!isPlaying || (isPlaying && audioSourcesOneShot [i].isPlaying)) {
						currentAudio = audioSourcesOneShot [i];
						break;
					}
				}
			}
		}
		return currentAudio;
	}

	/// <summary>
	/// Starts the clip only when no pooled source holding it is playing; a paused copy does not
	/// count as playing.
	/// </summary>
	public void PlaySoundIfNotPlaying(ClipState clipState)
	{
		AudioSource sound=getAudioSource(clipState,true);
		if(sound==null)
		{
			PlaySound (clipState);
			
			return;
		}
	}

	/// <summary>
	/// Returns the first source whose clip has that name. That is the one just started unless
	/// another source already held the same clip.
	/// </summary>
	public AudioSource PlaySound(ClipState clipState) {
		Sound currentSound=getSound(clipState);
		if (currentSound==null) {
			return null;
		}
		playSound (currentSound.clip, currentSound.volume, currentSound.loop);
		return getAudioSource(clipState);
	}

	public void PlaySoundDelay(ClipState clipState,float delay) {
		Sound currentSound=getSound(clipState);
		if (currentSound==null) {
			return;
		}
		playSound (currentSound.clip, currentSound.volume, currentSound.loop,delay);
		AudioSource source=getAudioSource(clipState);
		if (source==null) {
			return;
		}
	}


	/// <summary>
	/// Skipped when music is off, by the saved setting or by noMusic, or when the clip is already
	/// playing. Removing the name from paused keeps setPause(false) from calling Play on it.
	/// </summary>
	public void PlayMusic(ClipState clipState) {
		if (!MusicEnabled || noMusic) {
			return;
		}
		if (isMusicPlaying (clipState)) {
			return;
		}
		Sound currentSound=getSound(clipState);
		if (currentSound==null) {
			return;
		}
		playSound (currentSound.clip, currentSound.volume, currentSound.loop);
		removePaused (clipState.ToString());
	}

	public void PlayMusic(ClipState clipState,float delay) {
		if (!MusicEnabled || noMusic) {
			return;
		}
		if (isMusicPlaying (clipState)) {
			return;
		}
		PlayMusicDelay (clipState, delay);
	}

	private void PlayMusicDelay(ClipState clipState,float delay) {	
		Sound currentSound=getSound(clipState);

		if (currentSound==null) {
			return;
		}
		playSound (currentSound.clip, currentSound.volume, currentSound.loop,delay);
		removePaused (clipState.ToString());
	}

	/// <summary>
	/// Plays on the given object's own AudioSource instead of the pool. A new component is added
	/// when the object has none or its clip has another name, so each such call adds one more
	/// component.
	/// </summary>
	public void PlaySoundPositional(ClipState clipState, GameObject obj,float delay) {
		Sound currentSound=getSound(clipState);
		if (currentSound==null) {
			return;
		}
		var objaudioSource =obj.GetComponent<AudioSource>();
		if(objaudioSource==null||!objaudioSource.clip.name.Equals(clipState.ToString()))
		{
			var currentAudioSource = obj.AddComponent<AudioSource>();
			currentAudioSource.clip = currentSound.clip;
			currentAudioSource.loop = currentSound.loop;
			currentAudioSource.volume = currentSound.volume;
			currentAudioSource.PlayDelayed (delay);
		}
		else
		{
			objaudioSource.PlayDelayed (delay);
		}
		removePaused (clipState.ToString());
	}

	public void PlaySoundState(ClipState clip) {
	}

	/// <summary>
	/// Picks the first source in the matching pool that is not playing. If all are busy, i ends
	/// equal to the pool length and a random source is taken, cutting off what it was playing. For
	/// a pool of 3, Random.Range(0, 3) returns 0, 1 or 2.
	/// </summary>
	private void playSound(AudioClip clip,float volume=1f,bool loop=false,float delay=0f) {
		AudioSource source=null;
		int i = 0;
		if(loop)
		{
			do {
				if (!audioSourcesLoop [i].isPlaying) {
					source = audioSourcesLoop [i];
				} else {
					i++;	
				}
			} while (source == null && i < audioSourcesLoop.Length);
			if (i >= audioSourcesLoop.Length) {
				source=audioSourcesLoop[UnityEngine.Random.Range(0,audioSourcesLoop.Length)];
			}
		}
		else
		{
			do {
				if (i >= audioSourcesOneShot.Length) {
					break;
				}
				if (!audioSourcesOneShot [i].isPlaying) {
					source = audioSourcesOneShot [i];
				} else {
					i++;
				}
			} while (source == null && i < audioSourcesOneShot.Length);
			if (i >= audioSourcesOneShot.Length) {
				source=audioSourcesOneShot[UnityEngine.Random.Range(0,audioSourcesOneShot.Length)];
			}
		}
		if (source == null) {
			return;
		}
		source.clip = clip;
		source.volume =volume;
		if(loop)
		{
			// A disabled setting still plays the clip, only at volume 0, so the source stays busy
			// and isPlaying reports true.
			if(!MusicEnabled)
			{
				source.volume=0;
			}
		} else if(!SoundEnabled)
		{
			source.volume=0;
		}

		source.loop = loop;
		source.PlayDelayed(delay);
		source.panStereo = 0f;


	}

	/// <summary>
	/// Returns false when no pooled source holds the clip. Otherwise it reports on the first
	/// matching source, even if another copy of the clip is the one playing.
	/// </summary>
	public bool isMusicPlaying(ClipState clipState) {
		AudioSource music=getAudioSource(clipState);
		if (music==null) {
			return false;
		}
		return music.isPlaying;
	}
	/// <summary>
	/// Starts the clip through playSound, then ramps its volume from 0 to the configured value over
	/// fadeIn seconds. If the relevant setting is off, the volume stays 0 and no fade runs. The
	/// name is also added to paused, which setPause(false) checks.
	/// </summary>
	public void PlaySoundFadeIn(ClipState clipState,float fadeIn) {
		Sound sound=getSound(clipState);
		if (sound==null) {
			return;
		}
		playSound (sound.clip, sound.volume,sound.loop);
		addPaused (clipState.ToString());
		AudioSource source=getAudioSource(clipState);
		if (source==null) {
			return;
		}
		if (isLoop (source.clip.name) ) {
			if(!MusicEnabled)
			{
				source.volume = 0;
				return;
			}
		} else if(!SoundEnabled)
		{	
			source.volume = 0;
			return;
		}
		StartCoroutine(fadeInSound (source, fadeIn,sound.volume));
	}

	/// <summary>
	/// Each frame, i grows by deltaTime/duration. With a duration of 0.5 at 60 frames per second,
	/// that is about 0.033 a frame, so the ramp ends after about 30 frames. Mathf.Lerp clamps i, so
	/// the last step sets the full volume.
	/// </summary>
	public IEnumerator fadeInSound(AudioSource source, float duration,float volume)
	{
		float i=0;
		float step = 1.0f/duration;
		while(i<=1f)
		{
			i += step * Time.deltaTime;
			source.volume = Mathf.Lerp(0f, volume, i);
			yield return false;
		}
	}

	/// <summary>
	/// Fades only a source that is currently playing. With the setting off, the source is muted and
	/// left running rather than stopped.
	/// </summary>
	public void StopSoundFadeOut(ClipState clipState,float duration) {
		AudioSource source=getAudioSource(clipState,true);
		if (source==null) {			
			return;
		}
		if(!source.isPlaying)
		{
			source.Stop ();
			return;
		}
		removePaused (clipState.ToString());
		if (isLoop (source.clip.name)) {
			if(!MusicEnabled)
			{
				source.volume = 0;
				return;
			}
		} else if(!SoundEnabled)
		{
			source.volume = 0;
			return;
		}
		StartCoroutine(fadeOutSound (source, duration));
	}
	/// <summary>
	/// When the ramp finishes, the source is stopped and its clip cleared. getAudioSource then no
	/// longer finds it, and isMusicPlaying returns false for that clip.
	/// </summary>
	private IEnumerator fadeOutSound(AudioSource source, float duration)
	{
		float i=0;
		float step = 1.0f/duration;
		float volume = source.volume;

		while(i<1f)
		{
			i += step * Time.deltaTime;
			// Fades from the volume the source had when the fade began.
			source.volume = Mathf.Lerp(volume, 0f, i);
			yield return false;
		}
		source.Stop ();
		source.clip = null;
	}

	/// <summary>
	/// The pause and resume methods share pauseSound and resumeSound and differ only in which
	/// setting gates them; with that setting off, they do nothing.
	/// </summary>
	public void PauseSound(ClipState clipState) {
		if(!SoundEnabled || noSound)
		{
			return;
		}
		pauseSound (clipState);
	}

	public void ResumeSound(ClipState clipState) {
		if(!SoundEnabled || noSound)
		{
			return;
		}
		resumeSound (clipState);
	}

	public void PauseMusic(ClipState clipState) {
		if(!MusicEnabled || noMusic)
		{
			return;
		}
		pauseSound (clipState);
	}

	public void ResumeMusic(ClipState clipState) {
		if(!MusicEnabled || noMusic)
		{
			return;
		}
		resumeSound (clipState);
	}

	private void pauseSound(ClipState clipState) {
		AudioSource source=getAudioSource(clipState,true);
		if (source==null||!source.isPlaying) {
			return;
		}
		source.Pause();
		addPaused (clipState.ToString());
	}

	/// <summary>
	/// Takes the first source holding the clip, playing or not, and does nothing if it is already
	/// playing.
	/// </summary>
	private void resumeSound(ClipState clipState) {
		AudioSource source=getAudioSource(clipState);
		if (source==null||source.isPlaying) {
			return;
		}
		source.Play();
		removePaused (clipState.ToString());
	}

	public  void Pause() {
		setPause (true);
	}
	public  void Resume() {
		setPause (false);
	}

	/// <summary>
	/// Walks both pools, and handles each pool only when its setting is on. Pausing records every
	/// playing clip's name. Resuming plays only sources whose name was recorded, then removes the
	/// name, so a second source with the same clip name is not resumed.
	/// </summary>
	private void setPause(bool pause) {
		if (SoundEnabled && !noSound) {
			foreach (var audioSource in audioSourcesOneShot) {
				if(audioSource==null || audioSource.clip==null)
				{
					continue;
				}
				if (pause && audioSource.isPlaying) {
					audioSource.Pause();
					addPaused(audioSource.clip.name);
				} else if (!pause && isPaused(audioSource.clip.name)) {
					audioSource.Play();
					removePaused (audioSource.clip.name);
				}
			}
		}
		if (MusicEnabled && !noMusic) {
			foreach (var audioSource in audioSourcesLoop) {
				if(audioSource==null || audioSource.clip==null)
				{
					continue;
				}
				if (pause && audioSource.isPlaying) {
					audioSource.Pause();
					addPaused(audioSource.clip.name);
				} else if (!pause && isPaused(audioSource.clip.name)) {
					audioSource.Play();
					removePaused (audioSource.clip.name);
				}
			}
		}
	}
	private void addPaused(string soundName) {
		if (paused.Contains (soundName)) {
			return;
		}
		paused.Add (soundName);
	}
	private void removePaused(string soundName) {
		if (!paused.Contains (soundName)) {
			return;
		}
		paused.RemoveAt (paused.IndexOf (soundName));
	}
	private void clearPaused() {
		paused.Clear ();
	}

	private bool isPaused(string soundName) {
		return paused.Contains (soundName);
	}



	/// <summary>
	/// adding sound for gamestate change 
	/// </summary>
	private void  OnGameStateChangedSetMusic(GameManager.GameState changedState) {
		
		// Popup-type states lower the running background music to a third; any other state goes
		// through FadeOutAllPreviousBGMS before the switch below starts the new state's audio.
		if  ( changedState == GameManager.GameState.Store || changedState == GameManager.GameState.SettingsPopup || 
			changedState == GameManager.GameState.PremiumLockedStagePopup || changedState == GameManager.GameState.LockedStageDetailsPopup ||
			changedState == GameManager.GameState.UnlockedStageDetailsPopup || changedState == GameManager.GameState.DailyBonusPopUp || 
			changedState == GameManager.GameState.SocialHub || changedState == GameManager.GameState.CharacterPurchasePopup || 
			changedState == GameManager.GameState.ItemPurchasePopup ) {

			VolumeDownPlayingBGMS ();
		} else {
			FadeOutAllPreviousBGMS ();
		}


		// Each scene state starts its own track with a fade-in unless that track is already
		// playing, and records it in clipNotToStop.
		switch (changedState) {

		case GameManager.GameState.MainMenu:
			if (!isMusicPlaying (ClipState.BGM_MENU)) {
				clipNotToStop = ClipState.BGM_MENU;
				PlaySoundFadeIn (ClipState.BGM_MENU, gameStateChangeFadeDelay);
			}
			break;
		case GameManager.GameState.CharacterSelection:
			if (!isMusicPlaying (ClipState.BGM_CHARACTER_SELECTION)) {
				clipNotToStop = ClipState.BGM_CHARACTER_SELECTION;
				PlaySoundFadeIn (ClipState.BGM_CHARACTER_SELECTION, gameStateChangeFadeDelay);
				// The extra clip plays only when arriving from the main menu.
				if(GameManager.Instance.previousState==GameManager.GameState.MainMenu)
				{
					PlaySound (ClipState.helpMissUniverse);
				}
			}
			break;
		case GameManager.GameState.Wardrobe:
			if (!isMusicPlaying (ClipState.BGM_DRESSUP_SCENE)) {
				clipNotToStop = ClipState.BGM_DRESSUP_SCENE;
				PlaySoundFadeIn (ClipState.BGM_DRESSUP_SCENE, gameStateChangeFadeDelay);
			}
			break;
		case GameManager.GameState.StageSelection:
			if (!isMusicPlaying (ClipState.BGM_MISSION_SELECTION)) {
				clipNotToStop = ClipState.BGM_MISSION_SELECTION;
				PlaySoundFadeIn (ClipState.BGM_MISSION_SELECTION, gameStateChangeFadeDelay);
			}
			break;
		case GameManager.GameState.MiniGame:
			if (!isMusicPlaying (ClipState.BGM_KITCHEN)) {
				clipNotToStop = ClipState.BGM_KITCHEN;
				PlaySoundFadeIn (ClipState.BGM_KITCHEN, gameStateChangeFadeDelay);
			}
			break;
		case GameManager.GameState.StageCelebration:
		case GameManager.GameState.PremiumCelebration:
			// The crowd clip starts at once, and the stage music starts after
			// gameStateChangeFadeDelay + 1.2 seconds, which is 1.7 seconds with the default of
			// 0.5.
			if (!isMusicPlaying (ClipState.BGM_STAGE)) {
				clipNotToStop = ClipState.BGM_STAGE;
				PlaySound(ClipState.Crowd_Long);
				PlaySoundDelay (ClipState.BGM_STAGE, gameStateChangeFadeDelay + 1.2f);
			}
			break;
		case GameManager.GameState.Store:
			PlaySound(ClipState.Popup_Shop);
			break;
		case GameManager.GameState.SettingsPopup:
			PlaySound(ClipState.Popup_Setting);
			break;
		case GameManager.GameState.UnlockedStageDetailsPopup:
			PlaySound(ClipState.Popup_Events);
			break;
		case GameManager.GameState.LockedStageDetailsPopup:
			PlaySound(ClipState.Popup_Events);
			break;
		case GameManager.GameState.PremiumLockedStagePopup:
			PlaySound(ClipState.Popup_Events);
			break;
		case GameManager.GameState.DailyBonusPopUp:
			PlaySound(ClipState.Stage_Popup);
			break;
		case GameManager.GameState.SocialHub:
			PlaySound(ClipState.Popup_Login);
			break;
		case GameManager.GameState.TaskCompletePopup:
			PlaySoundDelay (ClipState.Short_Crowd, gameStateChangeFadeDelay + 1.2f);
			PlaySound (ClipState.Popup);
			PlaySound (ClipState.Progress_Bar_Don);
			// When HalfVolumeofSound lowers the track, it also calls StopAllCoroutines, halting
			// any fade started earlier in this handler.
			HalfVolumeofSound (ClipState.BGM_STAGE);
			break;
		case GameManager.GameState.PremiumTaskCompletePopup:
			PlaySoundDelay (ClipState.Short_Crowd, gameStateChangeFadeDelay + 1.2f);
			PlaySound (ClipState.Popup);
			PlaySound (ClipState.Progress_Bar_Don);
			HalfVolumeofSound (ClipState.BGM_STAGE);

			break;
		case GameManager.GameState.MinigameGameOverPopUp:
			PlaySound(ClipState.Loose);
			break;
		}

	}
	/// <summary>
	/// Halves BGM_DRESSUP_SCENE and uses Invoke to call ResetSoundWardobeBG by name after the given
	/// clip's length. The reset doubles the volume back, for example 0.8 to 0.4 and back to 0.8.
	/// Nothing happens unless that music is playing.
	/// </summary>
	public void PlayingWardobeThenLowTheVolume(ClipState clipState)
	{
		if (isMusicPlaying (ClipState.BGM_DRESSUP_SCENE)) {
			AudioSource source = getAudioSource (ClipState.BGM_DRESSUP_SCENE);
			source.volume = source.volume / 2;
			AudioSource clipSource = getAudioSource (clipState);
			Invoke ("ResetSoundWardobeBG", clipSource.clip.length);
		}
	}
	public void ResetSoundWardobeBG()
	{
		if (isMusicPlaying (ClipState.BGM_DRESSUP_SCENE)) {
			AudioSource source = getAudioSource (ClipState.BGM_DRESSUP_SCENE);
			source.volume = source.volume*2;
		}
	}
	
	/// <summary>
	/// Fades out every BGM_ entry of listLoop except the one given; the parameter hides the field
	/// of the same name.
	/// </summary>
	private void StopAllPreviousBGMSExcept(ClipState clipNotToStop)
	{
		foreach (var sound in listLoop) {
			if (sound.clipState.ToString ().StartsWith ("BGM_") && sound.clipState != clipNotToStop) {
				StopSoundFadeOut (sound.clipState, gameStateChangeFadeDelay);
			} 
		}
	}

	private void VolumeDownPlayingBGMS()
	{
		foreach (var sound in listLoop) {
			if (sound.clipState.ToString ().StartsWith ("BGM_")) {
					HalfVolumeofSound (sound.clipState);
			} 
		}

	}
	/// <summary>
	/// For each playing BGM_ track, a source tagged "Half" has its volume tripled back, for example
	/// 0.3 to 0.9, and the method returns, leaving later tracks untouched. Any other playing track
	/// is faded out.
	/// </summary>
	private void FadeOutAllPreviousBGMS()
	{
		foreach (var sound in listLoop) {
			if (sound.clipState.ToString ().StartsWith ("BGM_")) {
				//Check if this current music was Faded earlier then fade it in
				AudioSource curAudioSource = getAudioSource (sound.clipState,true);
				if (curAudioSource != null) {
					if(curAudioSource.tag.Equals("Half"))
					{
						curAudioSource.volume = curAudioSource.volume*3;
						curAudioSource.tag = "Full";
						return;
					} else if(!curAudioSource.tag.Equals("Half")){
						StopSoundFadeOut (sound.clipState, gameStateChangeFadeDelay);
					}
				}
			} 
		}

	}

	/// <summary>
	/// Passing true unpauses and false pauses every one-shot source, whether or not it holds a
	/// clip; music and the paused list are not touched.
	/// </summary>
	public void PauseAllSounds(bool isEnabled){
		for (int i = 0; i < audioSourcesOneShot.Length; i++) {
			AudioSource audio =audioSourcesOneShot[i];
			if (isEnabled) {
				audio.UnPause ();
			} else {
				audio.Pause ();
			}
		}
	}
	/// <summary>
	/// Pauses only BGM_ tracks that are playing and does not record them in paused, so Resume does
	/// not bring them back; ResumeAllBGMS does.
	/// </summary>
	public void PauseAllBGMS()
	{
		foreach (var sound in listLoop) {
			if (sound.clipState.ToString ().StartsWith ("BGM_")) {
				AudioSource curAudioSource = getAudioSource (sound.clipState, true);
				if (curAudioSource != null) {
					curAudioSource.Pause ();
				} 
			}
		}
	}
	/// <summary>
	/// Plays the first source of each BGM_ entry that still holds its clip. A source tagged "Half"
	/// is first set to a third of its configured Sound volume, not of its current volume.
	/// </summary>
	public void ResumeAllBGMS()
	{
		foreach (var sound in listLoop) {
			if (sound.clipState.ToString ().StartsWith ("BGM_")) {
				AudioSource curAudioSource = getAudioSource (sound.clipState);
				if (curAudioSource != null) {
					if(curAudioSource.tag=="Half") {
						curAudioSource.volume=sound.volume/3;
					}
					curAudioSource.Play ();
				}
			} 
		}

	}

	/// <summary>
	/// Component.tag is the GameObject's tag, so all pooled sources here share one marker: once it
	/// is "Half", calls for any other track also return early, until FadeOutAllPreviousBGMS sets
	/// "Full". StopAllCoroutines then halts every fade running on this component, including
	/// fade-outs that would have stopped a track.
	/// </summary>
	public void HalfVolumeofSound(ClipState clipState)
	{
		
		AudioSource music=getAudioSource (clipState,true);
		if (music==null || music.tag.Equals("Half")) {
			return;
		}
		music.tag="Half";
		// Divides by 3 despite the name. The tag records this so FadeOutAllPreviousBGMS can
		// multiply it back, and so a second popup does not lower it again.
		music.volume=music.volume/3;
		StopAllCoroutines ();
	}
}
