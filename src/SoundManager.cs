/*
 * Owns four AudioSources for menu music, effects, star pops and voice-over, found through a lazily
 * cached singleton. Effects are picked by SoundClipName, whose ordinal indexes sfxClips, or drawn
 * from ShuffleBags built from the item-change and photoshoot clips. Awake starts muted, so nothing
 * plays until ResumeAllSounds sets isSoundEnabled again. Every Play method calls Play only when
 * sound is enabled and its source is idle.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{	
	public AudioSource mainMenuBGMAudioSource;
	public AudioSource sfxAudioSource;
	public AudioSource starsPopAudioSource;
	public AudioSource voiceOverAudioSource;
	public AudioClip[] bgmClips;
	public AudioClip[] sfxClips;
	public AudioClip[] itemChangeClips;
	public AudioClip[] photoshootClips;
	public enum SoundClipName
	{
		Tap,
		Congratulations,
		VoteDetails,
		Level1,
		Level2,
		Level3,
		Level4,
		Level5,
		Level6,
		Level7,
		Level8,
		Photoshoot,
		CameraShutter,
		StarPop,
		Magical,
		StarSplash,
		Popup
	}

	#region Singleton
	private static SoundManager instance;
	public static SoundManager Instance
	{
		get
		{	
			// The lookup runs only while instance is null, after which the found object is reused.
			if (instance == null)
				instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			
			return instance;
		}
	}
	#endregion
	public bool isSoundEnabled = true;
	private ShuffleBag<AudioClip> randomSoundsBag;
	private ShuffleBag<AudioClip> randomPhotoshootSoundsBag;

	void Awake ()
	{	
		sfxAudioSource.maxDistance = 5;
		sfxAudioSource.minDistance = 5;
		starsPopAudioSource.volume = 0.8f;
		// Starting muted means every Play call is ignored until ResumeAllSounds runs.
		MuteAllSounds ();
		// A bag is created only for a non-empty array, and the random play methods check the same
		// length before using it.
		if (itemChangeClips.Length > 0) 
		{
			randomSoundsBag = new ShuffleBag<AudioClip> (itemChangeClips);
		}
		if (photoshootClips.Length > 0) 
		{
			randomPhotoshootSoundsBag = new ShuffleBag<AudioClip> (photoshootClips);
		}
	}
	void gameManager_OnGameStateChanged (GameManager.GameState changedState)
	{
	}

	public void PlayMainMenuBGMClip()
	{
		mainMenuBGMAudioSource.clip = bgmClips [0];
		mainMenuBGMAudioSource.volume = 0.5f;
		mainMenuBGMAudioSource.loop = true;
		if (isSoundEnabled && !mainMenuBGMAudioSource.isPlaying){
			mainMenuBGMAudioSource.Play ();
		}
	}
	void PlayPlayBGMClip()
	{
	}

	public void StopAudioSource(AudioSource source)
	{
		source.Stop();
	}

	public void PlayLevelDetailClip (string levelName, bool loop)
	{
	}
	
	public void PlaySFXClip (SoundClipName clipIndex, bool loop)
	{
		// The enum's ordinal is the array index, so sfxClips must follow SoundClipName's order;
		// e.g. Popup is 16 and needs at least 17 clips.
		sfxAudioSource.clip = sfxClips [(int)clipIndex];
		sfxAudioSource.loop = loop;
		if (isSoundEnabled && !sfxAudioSource.isPlaying){
			sfxAudioSource.Play ();
		}
	}
	
	public void PlayRandomSFXClip()
	{
		if (itemChangeClips.Length > 0) 
		{
			sfxAudioSource.clip = randomSoundsBag.Next();
			sfxAudioSource.loop = false;
			if (isSoundEnabled && !sfxAudioSource.isPlaying){
				sfxAudioSource.Play ();
			}
		}
	}

	public void PlayRandomPhotoshootClip()
	{
		if (photoshootClips.Length > 0) 
		{
			sfxAudioSource.clip = randomPhotoshootSoundsBag.Next();
			sfxAudioSource.loop = false;
			if (isSoundEnabled && !sfxAudioSource.isPlaying){
				sfxAudioSource.Play ();
			}
		}
	}

	public void PlayStarPopClip (SoundClipName clipIndex, bool loop)
	{
		starsPopAudioSource.clip = sfxClips [(int)clipIndex];
		starsPopAudioSource.loop = loop;
		if (isSoundEnabled && !starsPopAudioSource.isPlaying) {
			starsPopAudioSource.Play ();
		}
	}

	public void SFXVolumeControl () 
	{
		// Reads the NGUI progress bar currently firing its change event, so it is meant to be
		// called from that slider's callback.
		sfxAudioSource.volume = UIProgressBar.current.value;
		starsPopAudioSource.volume = UIProgressBar.current.value;
	}
	
	public void MainVolumeControl () 
	{
		mainMenuBGMAudioSource.volume = UIProgressBar.current.value;
	}
	
	public void StopAllSounds ()
	{
		mainMenuBGMAudioSource.Stop ();
		sfxAudioSource.Stop ();
	}
	
	public void MuteAllSounds ()
	{
		if (isSoundEnabled == true) {
			isSoundEnabled = false;
			// Music is paused rather than stopped, so ResumeAllSounds can continue it with Play.
			mainMenuBGMAudioSource.Pause ();
			sfxAudioSource.volume = 0;
		}
	}
	
	//Called when resuming the app
	public void ResumeAllSounds ()
	{
		if (isSoundEnabled == false) {
			isSoundEnabled = true;
			if(!mainMenuBGMAudioSource.isPlaying){
				mainMenuBGMAudioSource.Play ();
			}
			// Resuming resets effect and star-pop volumes to fixed values, replacing whatever the
			// sliders had set.
			sfxAudioSource.volume = 0.7f;
			starsPopAudioSource.volume = 0.8f;
		}
	}

}
