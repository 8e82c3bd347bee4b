/*
 * Settings popup bound to the sound manager. Start copies the manager's sound and music flags into
 * the toggles and their on/off icons, sets whether the volume slider can be used, then sets the
 * slider's value. The four Set handlers write the flags, set AudioListener.volume and pause or
 * resume audio. Each of them calls CheckSliderHardState, which locks the slider when both sound
 * and music are off. Cancel plays the tween backwards and pops the menu after a delay.
 */
using UnityEngine;
using Parse;

public class SettingsPopupController : BaseMenu {

	public TweenScale popupTween;
	public UIToggle music;
	public UIToggle sound;
	public UISlider globalVolume;

	public UIButton socialHubLoginButton;
	public GameObject soundOn;
	public GameObject soundOff;
	
	public GameObject musicOn;
	public GameObject musicOff;

	public void OnCancelButtonClicked()
	{
		NuttySoundManager.Instance.PlaySound (ClipState.Click);
		popupTween.PlayReverse();
		// Invoke finds PopThePopup by this name; the 0.7 s delay leaves time for the reverse
		// tween.
		Invoke ("PopThePopup", 0.7f);
	}

	void PopThePopup()
	{
		UICamera.currentCamera.depth = 10;

		MenuManager.Instance.PopMenu ();
	}

	public void RateUsButtonClicked()
	{
		NuttySoundManager.Instance.PlaySound (ClipState.Click);
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_FEEDBACK, Constants.GA_ACTION_TYPE_FEEDBACK, "Rate Us Clicks",1);
		Application.OpenURL("market://details?id=com.example.fashiongame");
	}

	public void OnLoginButtonClicked()
	{
		NuttySoundManager.Instance.PlaySound (ClipState.Click);
		MenuManager.Instance.PushMenu (GameManager.GameState.SocialHub);
	}

	public void OnVolumeChange(float val)
	{
		Debug.Log (val);
		// The slider value is passed on unchanged.
		NuttySoundManager.Instance.OnVolumeChange (val);
	}

	void Start()
	{
		sound . value = NuttySoundManager.Instance.SoundEnabled;
		if (NuttySoundManager.Instance.SoundEnabled) 
		{
			soundOn.SetActive (true);
			soundOff.SetActive (false);
		} else 
		{
			soundOn.SetActive (false);
			soundOff.SetActive (true);
		}
		music . value = NuttySoundManager.Instance.MusicEnabled;
		if (NuttySoundManager.Instance.MusicEnabled) 
		{
			musicOn.SetActive (true);
			musicOff.SetActive (false);
		} else 
		{
			musicOn.SetActive (false);
			musicOff.SetActive (true);
		}
		// This runs before the slider value is set, and it also plays the click sound unless the
		// click is already playing.
		CheckSliderHardState ();
		globalVolume . value = NuttySoundManager.Instance.GlobalVolume;
	}

	public void SetVolumeStateOn()
	{
		// Turns sound off: the flag goes false, the listener is muted, and PauseAllSounds(false)
		// is the call made.
		NuttySoundManager.Instance.SoundEnabled = false;
		Debug.Log ("val");

		AudioListener.volume = 0;
		CheckSliderHardState ();
		
		soundOn.SetActive (false);
		soundOff.SetActive (true);
		if (NuttySoundManager.Instance.SoundEnabled) 
		{
			NuttySoundManager.Instance.PauseAllSounds (true);
		} else 
		{
			NuttySoundManager.Instance.PauseAllSounds (false);
		}
	}

	public void SetVolumeStateOff()
	{
		// Turns sound on with the listener at full volume 1, and PauseAllSounds(true) is the call
		// made.
		NuttySoundManager.Instance.SoundEnabled = true;
		Debug.Log ("val");

		AudioListener.volume = 1;
		CheckSliderHardState ();

		soundOn.SetActive (true);
		soundOff.SetActive (false);
		if (NuttySoundManager.Instance.SoundEnabled) 
		{
			NuttySoundManager.Instance.PauseAllSounds (true);
		} else 
		{
			NuttySoundManager.Instance.PauseAllSounds (false);
		}
	}

	public void SetMusicStateOn()
	{
		// Turns music off and pauses background music. The listener volume is set from the sound
		// flag alone: GlobalVolume when sound is on, 0 when it is off.
		NuttySoundManager.Instance.MusicEnabled = false;
		Debug.Log ("val");

		AudioListener.volume = NuttySoundManager.Instance.SoundEnabled ? NuttySoundManager.Instance.GlobalVolume : 0;

		if (!NuttySoundManager.Instance.MusicEnabled) 
		{
			NuttySoundManager.Instance.PauseAllBGMS ();
		} else 
		{
			NuttySoundManager.Instance.ResumeAllBGMS ();
		}

		CheckSliderHardState ();

		musicOn.SetActive (false);
		musicOff.SetActive (true);
	}

	public void SetMusicStateOff()
	{
		// Turns music on and resumes background music; the listener volume is set as in
		// SetMusicStateOn.
		NuttySoundManager.Instance.MusicEnabled = true;
		Debug.Log ("val");

		AudioListener.volume = NuttySoundManager.Instance.SoundEnabled ? NuttySoundManager.Instance.GlobalVolume : 0;

		if (!NuttySoundManager.Instance.MusicEnabled) 
		{
			NuttySoundManager.Instance.PauseAllBGMS ();
		} else 
		{
			NuttySoundManager.Instance.ResumeAllBGMS ();
		}

		CheckSliderHardState ();

		musicOn.SetActive (true);
		musicOff.SetActive (false);
	}

	void CheckSliderHardState()
	{
		NuttySoundManager.Instance.PlaySoundIfNotPlaying (ClipState.Click);

		// Children 1 and 2 are found by index, so reordering the slider's children breaks this.
		// With either sound or music on, the slider's collider, child 1 and child 2's collider are
		// enabled; otherwise all three are disabled.
		if (NuttySoundManager.Instance.SoundEnabled || NuttySoundManager.Instance.MusicEnabled) {
			globalVolume.gameObject.GetComponent<Collider> ().enabled = true;
			globalVolume.gameObject.transform.GetChild (1).gameObject.SetActive (true);
			globalVolume.gameObject.transform.GetChild (2).GetComponent<Collider> ().enabled = true;
		} else if (!NuttySoundManager.Instance.SoundEnabled && !NuttySoundManager.Instance.MusicEnabled) {
			globalVolume.gameObject.GetComponent<Collider> ().enabled = false;
			globalVolume.gameObject.transform.GetChild (1).gameObject.SetActive (false);
			globalVolume.gameObject.transform.GetChild (2).GetComponent<Collider> ().enabled = false;
		}
	}
}
