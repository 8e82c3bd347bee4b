/*
 * Plays a character's catwalk celebration. A chain of TweenPosition components on the character
 * moves it, while the Animator's "isWalkFinished" flag switches between walking and posing, and
 * delayed Invoke calls move on to the next step. Stages whose id contains "Premium" switch seven
 * camera objects on one at a time, each with its own tween; other stages use one camera position
 * tween, an FOV tween and sparkle emitters. The character's tweens are picked by index in
 * GetComponents order, so the order of the components on the object matters. The skip methods
 * cancel pending Invokes and snap the character and cameras to the final idle state.
 */
using UnityEngine;

public class CelebrationDressupController : DressupController {

	public TweenPosition cameraTweenPosition;
	public GameObject sparkleParticleLeft, sparkleParticleRight;
	public RuntimeAnimatorController catWalkAnimation;
	public TweenPosition cameraPanningTween;
	public TweenFOV cameraFOVTween;
	public Vector3 defaultCameraPosition;
	public GameObject petalParticles, petalParticles2, petalParticles3, bubbleParticles;
	public GameObject camera1, camera2, camera3, camera4, camera5, camera6, camera7;
	/// <summary>
	/// Runs by name 5 seconds after PosesAnimationFinished; it stops emission but leaves the
	/// sparkle objects active.
	/// </summary>
	private void HideParticles(){
		sparkleParticleLeft.GetComponent<ParticleEmitter>().emit = false;
		sparkleParticleRight.GetComponent<ParticleEmitter>().emit = false;
	}

	/// <summary>
	/// Starts the walk with the catwalk controller, facing -90 on Y. Every position tween on the
	/// character is reset and disabled, and then only index 0 plays, so the first component must be
	/// the entry leg; indexing 0 throws if the character has none.
	/// </summary>
	public void InitializeTweens(){
		transform.GetComponent<Animator> ().runtimeAnimatorController = catWalkAnimation;
		TweenPosition[] tweenPositions = gameObject.transform.GetComponents<TweenPosition> ();
		transform.eulerAngles = Vector3.up * -90;
        cameraPanningTween.transform.localPosition = defaultCameraPosition;
        cameraPanningTween.ResetToBeginning();
        cameraPanningTween.enabled = false;
        // Non-premium stages restart the FOV zoom from its beginning.
        if (!GameManager.Instance.selectedStageData.stageId.Contains("Premium"))
        {
            cameraFOVTween.ResetToBeginning();
            cameraFOVTween.enabled = false;
            cameraFOVTween.PlayForward();
        }
        // Premium stages start on camera1 alone, with its tween replayed from the start.
        if (GameManager.Instance.selectedStageData.stageId.Contains("Premium"))
        {
            camera1.GetComponent<TweenPosition>().ResetToBeginning();
            camera1.SetActive(true);
            camera2.SetActive(false);
            camera3.SetActive(false);
            camera4.SetActive(false);
            camera5.SetActive(false);
            camera6.SetActive(false);
            camera7.SetActive(false);
            camera1.GetComponent<TweenPosition>().PlayForward();
        }
		// Disabling each tween after resetting it keeps it idle until a later step plays it by
		// index.
		for (int i = 0; i < tweenPositions.Length; i++) {
			tweenPositions [i].ResetToBeginning ();
			tweenPositions [i].enabled = false;
		}
		tweenPositions [0].PlayForward ();
	}

	public void RotateCharacter1(){
        if (!GameManager.Instance.selectedStageData.stageId.Contains("Premium"))
        {
            sparkleParticleLeft.SetActive(true);
            sparkleParticleRight.SetActive(true);
        }
		// Faces the front (Y 0) and poses before the idle controller for the selected character
		// replaces the walk.
		transform.eulerAngles = new Vector3 (transform.localRotation.x, 0, transform.localRotation.z);
		transform.GetComponent<Animator> ().SetBool ("isWalkFinished",true);
		transform.GetComponent<Animator> ().runtimeAnimatorController = deafultIdleAnimationController [GameManager.Instance.selectedCharacterIndex];
		// After 2.5 seconds ShowFrontTweenPosition turns the walk back on and plays tween 1.
		Invoke ("ShowFrontTweenPosition", 2.5f);

	}

	void ShowFrontTweenPosition(){
		transform.GetComponent<Animator> ().SetBool ("isWalkFinished",false);
		transform.GetComponent<Animator> ().runtimeAnimatorController = catWalkAnimation;
		transform.GetComponents<TweenPosition> () [1].PlayForward ();
	}

	/// <summary>
	/// Stops the sparkles and poses; PlayingFinalIdleAnim follows 8 seconds later.
	/// </summary>
	public void PlayingPosingAnimations2(){
		sparkleParticleLeft.GetComponent<ParticleEmitter>().emit = false;
		sparkleParticleRight.GetComponent<ParticleEmitter>().emit = false;
		transform.GetComponent<Animator> ().SetBool ("isWalkFinished",true);
		Invoke ("PlayingFinalIdleAnim", 8);

	}

	/// <summary>
	/// Sparkles run for 5 seconds while the character turns to 180 on Y and walks tween 2.
	/// </summary>
	public void PosesAnimationFinished(){
		sparkleParticleLeft.GetComponent<ParticleEmitter>().emit = true;
		sparkleParticleRight.GetComponent<ParticleEmitter>().emit = true;
		Invoke ("HideParticles", 5);
		transform.GetComponent<Animator> ().SetBool ("isWalkFinished",false);
		transform.eulerAngles = new Vector3 (transform.localRotation.x, 180, transform.localRotation.z);
		transform.GetComponents<TweenPosition> () [2].PlayForward();
	}

	/// <summary>
	/// Poses facing the front at the centre; after 8 seconds PosesAnimationFinishedAgain turns it
	/// to 180 and plays tween 3.
	/// </summary>
	public void RampPosingAtCenter3(){
		transform.GetComponent<Animator> ().SetBool ("isWalkFinished",true);
		transform.eulerAngles = new Vector3 (transform.localRotation.x, 0, transform.localRotation.z);
		Invoke ("PosesAnimationFinishedAgain", 8);
	}

	public void PosesAnimationFinishedAgain(){
		transform.GetComponent<Animator> ().SetBool ("isWalkFinished",false);
		transform.eulerAngles = new Vector3 (transform.localRotation.x, 180, transform.localRotation.z);
		transform.GetComponents<TweenPosition> () [3].PlayForward();
	}
	/// <summary>
	/// Turns to -90 on Y and walks tween 4.
	/// </summary>
	public void RotatingCharacterAtRampEnd4(){
		transform.eulerAngles = new Vector3 (transform.localRotation.x, -90, transform.localRotation.z);
		transform.GetComponents<TweenPosition> () [4].PlayForward();
	}
	public void PlayingPosingAnimationsBottomRight(){
		transform.GetComponent<Animator> ().SetBool ("isWalkFinished",true);
		Invoke ("PosesAnimationFinishedBottmRight", 8);
	}
	/// <summary>
	/// Walks tween 4 backwards while facing 90. The first onFinished handler is removed before the
	/// tween reverses, and RotatingCharacterAtRampEndFinal5 is added, so the end of the reversed
	/// leg calls that method instead of the earlier handler; onFinished[0] throws if the list is
	/// empty.
	/// </summary>
	public void PosesAnimationFinishedBottmRight(){
		transform.GetComponent<Animator> ().SetBool ("isWalkFinished",false);
		transform.eulerAngles = new Vector3 (transform.localRotation.x, 90, transform.localRotation.z);
		transform.GetComponents<TweenPosition> () [4].RemoveOnFinished(transform.GetComponents<TweenPosition> () [4].onFinished[0]);
		transform.GetComponents<TweenPosition> () [4].PlayReverse();
		transform.GetComponents<TweenPosition> () [4].AddOnFinished (this.RotatingCharacterAtRampEndFinal5);
	}
	/// <summary>
	/// Replays tween 1 from its start, facing the front, and swaps its first finished handler for
	/// PlayingFinalIdleAnim.
	/// </summary>
	public void RotatingCharacterAtRampEndFinal5(){
		transform.eulerAngles = new Vector3 (transform.localRotation.x, 0, transform.localRotation.z);
		transform.GetComponents<TweenPosition> () [1].ResetToBeginning();
		transform.GetComponents<TweenPosition> () [1].RemoveOnFinished(transform.GetComponents<TweenPosition> () [1].onFinished[0]);
		transform.GetComponents<TweenPosition> () [1].PlayForward();
		transform.GetComponents<TweenPosition> () [1].AddOnFinished (this.PlayingFinalIdleAnim);
	}

	/// <summary>
	/// Poses, then after 8.7 seconds PlayIdleAnim switches to the idle controller.
	/// </summary>
	public void PlayingFinalIdleAnim(){
		transform.GetComponent<Animator> ().SetBool ("isWalkFinished",true);
		Invoke ("PlayIdleAnim", 8.7f);

	}

	/// <summary>
	/// Non-premium stages play the camera position tween. Premium stages chain the cameras: camera5
	/// runs for 3 seconds, camera6 for 17, and camera7 for 10, so camera4 comes back 30 seconds
	/// after this call.
	/// </summary>
	void PlayIdleAnim(){
		transform.GetComponent<Animator> ().runtimeAnimatorController = deafultIdleAnimationController[GameManager.Instance.selectedCharacterIndex];
        if (!GameManager.Instance.selectedStageData.stageId.Contains("Premium"))
        {
            cameraTweenPosition.ResetToBeginning();
            cameraTweenPosition.PlayForward();
        }
        else
        {
            camera4.SetActive(false);
            camera5.SetActive(true);
            camera5.GetComponent<TweenPosition>().PlayForward();
            Invoke("ShowCamera6", 3);
        }
	}
    private void ShowCamera6()
    {
        camera5.SetActive(false);
        // Resetting after deactivation lets a later run start camera5 from the beginning.
        camera5.GetComponent<TweenPosition>().ResetToBeginning();
        camera6.SetActive(true);
        Invoke("ShowCamera7", 17);
    }
    public void ShowCamera7()
    {
        camera6.SetActive(false);
        camera7.SetActive(true);
        camera7.GetComponent<TweenPosition>().PlayForward();
        Invoke("ResetCamera4Pos", 10);
    }
    /// <summary>
    /// All three petal emitters run for 10 seconds.
    /// </summary>
    public void ShowPetalParticles()
    {
        petalParticles.GetComponent<ParticleEmitter>().emit = true;
        petalParticles2.GetComponent<ParticleEmitter>().emit = true;
        petalParticles3.GetComponent<ParticleEmitter>().emit = true;
        Invoke("HidePetalsParticles", 10);
    }
    public void HidePetalsParticles()
    {
        petalParticles.GetComponent<ParticleEmitter>().emit = false;
        petalParticles2.GetComponent<ParticleEmitter>().emit = false;
        petalParticles3.GetComponent<ParticleEmitter>().emit = false;
    }
    /// <summary>
    /// Bubbles stay active from camera2 until ShowCamera4 turns them off.
    /// </summary>
    public void ShowCamera2()
    {
        camera1.SetActive(false);
        camera2.SetActive(true);
        camera2.GetComponent<TweenPosition>().PlayForward();
        bubbleParticles.SetActive(true);
    }
    public void ShowCamera3()
    {
        camera2.SetActive(false);
        camera2.GetComponent<TweenPosition>().ResetToBeginning();
        camera3.SetActive(true);
        camera3.GetComponent<TweenPosition>().PlayForward();
        // ShowCamera4 follows 5 seconds after camera3 starts.
        Invoke("ShowCamera4", 5);
    }
    public void ShowCamera4()
    {
        ShowPetalParticles();
        bubbleParticles.SetActive(false);
        camera3.SetActive(false);
        camera3.GetComponent<TweenPosition>().ResetToBeginning();
        camera4.SetActive(true);
    }
    /// <summary>
    /// Ends the premium camera chain and also the premium skip: camera7 resets and camera4 plays
    /// its tween.
    /// </summary>
    private void ResetCamera4Pos()
    {
        camera7.SetActive(false);
        camera7.GetComponent<TweenPosition>().ResetToBeginning();
        camera4.SetActive(true);
        camera4.GetComponent<TweenPosition>().PlayForward();
    }
	/// <summary>
	/// The gown is applied first. Without a gown, pants apply only if there is no skirt, and a
	/// skirt only if there are no pants. When both are set, neither changes; when both are null,
	/// both calls receive null. The swimsuit applies only when gown, shirt, pants and skirt are all
	/// null, and accessories always apply.
	/// </summary>
	public override void WearOutFit (OutFit outfit)
	{
		ChangeGown (outfit.gown);
		if (outfit.gown == null) {
			ChangeShirt (outfit.shirt);
			if (outfit.skirt == null) {
				ChangePants (outfit.pants);
			}
			if (outfit.pants == null) {
				ChangeSkirt (outfit.skirt);
			}
			if (outfit.gown == null && outfit.shirt == null && outfit.pants == null && outfit.skirt == null) {
				ChangeSwimsuit (outfit.swimsuit);
			}
		}
		ChangeShoes (outfit.shoes);
		ChangeHairs (outfit.hairs);
		ChangeHat (outfit.hat);
		ChangeGoggles (outfit.goggles);
		ChangeCrown (outfit.crown);
		ChangeGloves (outfit.gloves);
		ChangeJewellery (outfit.jewellery);
		ChangeBag (outfit.bag);
	}
    /// <summary>
    /// CancelInvoke drops every pending delayed step of this behaviour. Only camera4 is left
    /// active, the first two character tweens stop, and the character stands at (0, 0, 9) facing
    /// the front in its idle pose. ResetCamera4Pos then plays camera4's tween.
    /// </summary>
    public void SkipPremiumCelebrationScene()
    {
        CancelInvoke();
        camera1.SetActive(false);
        camera2.SetActive(false);
        camera3.SetActive(false);
        camera4.SetActive(true);
        camera5.SetActive(false);
        camera6.SetActive(false);
        camera7.SetActive(false);
        transform.GetComponents<TweenPosition>()[0].enabled = false;
        transform.GetComponents<TweenPosition>()[1].enabled = false;
        transform.eulerAngles = new Vector3(transform.localRotation.x, 0, transform.localRotation.z);
        transform.GetComponent<Animator>().SetBool("isWalkFinished", true);
        transform.localPosition = new Vector3(0f, 0f, 9f);
        transform.GetComponent<Animator>().runtimeAnimatorController = deafultIdleAnimationController[GameManager.Instance.selectedCharacterIndex];
        ResetCamera4Pos();
    }
    /// <summary>
    /// The non-premium skip resets and disables the FOV tween, plays the camera position tween, and
    /// places the character at (0, 0.62, 9) in its idle pose.
    /// </summary>
    public void SkipCelebrationScene()
    {
        CancelInvoke();
        cameraFOVTween.ResetToBeginning();
        cameraFOVTween.enabled = false;
        cameraTweenPosition.ResetToBeginning();
        cameraTweenPosition.PlayForward();
        transform.GetComponents<TweenPosition>()[0].enabled = false;
        transform.GetComponents<TweenPosition>()[1].enabled = false;
        transform.eulerAngles = new Vector3(transform.localRotation.x, 0, transform.localRotation.z);
        transform.GetComponent<Animator>().SetBool("isWalkFinished", true);
        transform.localPosition = new Vector3(0f, 0.62f, 9f);
        transform.GetComponent<Animator>().runtimeAnimatorController = deafultIdleAnimationController[GameManager.Instance.selectedCharacterIndex];
    }
    /// <summary>
    /// Disables tween 1 alone; the other tweens are untouched.
    /// </summary>
    public void DisableFrontTweenPosition()
    {
        transform.GetComponents<TweenPosition>()[1].enabled = false;
    }
}
