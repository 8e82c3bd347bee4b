/*
 * Runs the stage celebration screen. On enable it activates the shared celebration stage, dresses
 * the celebration character in the prepared outfit, loads the ramp and background textures of the
 * selected stage, and logs one analytics event for each filled outfit slot. On disable it
 * deactivates the stage again. The skip button hides itself and broadcasts a skip message by name.
 */
using UnityEngine;

public class StageCelebrationMenu : BaseMenu
{
	public GameObject flashes;

	void OnEnable()
	{
		// Without a GameManager instance nothing is shown, and the stage is not activated.
		if (GameManager.Instance != null)
		{
			if (GameManager.Instance.celebrationStage != null)
			{
				GameManager.Instance.celebrationStage.SetActive(true);
			}

			// This needs both a prepared outfit and a selected character. Otherwise the stage is
			// shown with no dressing, texture swap or logging.
			if (GameManager.Instance.currentPreparedOutfit != null && GameManager.Instance.characterSlected)
			{
				// Call init tweens so that tweens are set again
				GameManager.Instance.celebrationSceneCharacter.SendMessage("InitializeTweens");
				// SendMessage reaches InitializeTweens by name before the outfit is put on.
				// Renaming that method on the character breaks this call without a compile error.
				GameManager.Instance.celebrationSceneCharacter.WearOutFit(GameManager.Instance.currentPreparedOutfit);

				// Celebration Background and Ramp
				GameManager.Instance.rampObject.GetComponent<Renderer>().material.mainTexture = Resources.Load("CelebrationScene/" + GameManager.Instance.selectedStageData.stageName + "/ramp") as Texture;
				// Together with the ramp line above, the textures come from Resources under
				// CelebrationScene/<stageName>/, named ramp and bg. For example, stage name "Main
				// Event" reads "CelebrationScene/Main Event/bg". selectedStageData must be set
				// here, and a missing asset yields a null texture.
				GameManager.Instance.rampBackgroundObject.GetComponent<Renderer>().material.mainTexture = Resources.Load("CelebrationScene/" + GameManager.Instance.selectedStageData.stageName + "/bg") as Texture;

				// Each slot is checked on its own, so an outfit with four filled slots sends four
				// events. They share the same category and action and are labelled with the item
				// id followed by " Submitted".
				if (GameManager.Instance.currentPreparedOutfit.gown != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.gown.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.shoes != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.shoes.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.hairs != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.hairs.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.hat != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.hat.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.gloves != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.gloves.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.crown != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.crown.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.bag != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.bag.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.goggles != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.goggles.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.jewellery != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.jewellery.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.pants != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.pants.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.shirt != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.shirt.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.swimsuit != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.swimsuit.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.skin != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.skin.itemId + " Submitted", 1);
				}
				if (GameManager.Instance.currentPreparedOutfit.skirt != null)
				{
					// Logging for Analytics
					// Item Submitted
					UniversalAnalytics.LogEvent("Gameplay Closet", " Dress Submitted", GameManager.Instance.currentPreparedOutfit.skirt.itemId + " Submitted", 1);
				}
			}
		}
	}

	/// <summary>
	/// Unity calls Start only once, before the first frame the object is active. The flashes are
	/// turned on once and are not turned on again when the menu is re-enabled.
	/// </summary>
	void Start()
	{
		// Play the final flashes animation
		flashes.SetActive(true);
	}

	void OnDisable()
	{
		// This mirrors OnEnable, so the celebration stage is visible only while this menu is
		// enabled.
		if (GameManager.Instance != null && GameManager.Instance.celebrationStage != null)
		{
			GameManager.Instance.celebrationStage.SetActive(false);
		}
	}

	/// <summary>
	/// Listeners respond to the "SkipCelebrationScene" message by method name. The premium variant
	/// sends "SkipPremiumCelebrationScene" instead, so the two screens can be skipped separately.
	/// </summary>
	public void SkipButtonClicked(GameObject btn)
	{
		// disable the skip button
		btn.SetActive(false);

		// skip the celebration scene.
		NGUITools.Broadcast("SkipCelebrationScene");
	}
}
