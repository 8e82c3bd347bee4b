/*
 * Wardrobe screen: enabling or disabling it toggles GameManager's shared wardrobe stage object.
 * Start clears the player's points, resets the tagged character and picks the closet material, and
 * Next pushes the celebration screen.
 */
using UnityEngine;

public class WardrobeMenu : BaseMenu
{
	void OnEnable(){
		// The greeting sound plays only when both GameManager and its wardrobe stage are present.
		if(GameManager.Instance!=null&& GameManager.Instance.wardrobeStage!=null){
			GameManager.Instance.wardrobeStage.SetActive(true);
			NuttySoundManager.Instance.PlaySound(ClipState.Hello);
		}

	}

	void OnDisable(){
		if(GameManager.Instance!=null&& GameManager.Instance.wardrobeStage!=null){
			GameManager.Instance.wardrobeStage.SetActive(false);
		}
	}

	void Start()
	{
		HudController.Instance.RepositionButtonsGrid();

		// Both point totals start at zero on entry, and the HUD shows the reset stage points.
		GameManager.Instance.player.stylePoints = 0;
		GameManager.Instance.player.currentStagePoints = 0;
		HudController.Instance.UpdateStylePoints(GameManager.Instance.player.currentStagePoints);
		
		GameObject character = GameObject.FindGameObjectWithTag ("WardrobeCharacter");
		if (character != null) {
			character.SendMessage("ResetStylePointsAndOutfit");
		}

		// change rendererr texture in wardrobe.
		if (GameManager.Instance != null && GameManager.Instance.wardrobeRenderer != null) {
			// Any stageId containing "Premium" selects the premium closet here and the premium
			// celebration in NextButtonPressed.
			if (GameManager.Instance.selectedStageData.stageId.Contains("Premium")) {
				GameManager.Instance.wardrobeRenderer.material = GameManager.Instance.premiumClosetMaterial;
			} else {
				GameManager.Instance.wardrobeRenderer.material = GameManager.Instance.closetMaterial;
			}
		}
	}

	public override void NextButtonPressed()
	{
		if (GameManager.Instance.selectedStageData.stageId.Contains("Premium")) {
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.PremiumCelebration);
		} else {
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StageCelebration);
		}
	}
}
