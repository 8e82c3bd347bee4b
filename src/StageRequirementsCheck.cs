/*
 * Measures how much of the selected stage's mandatory outfit categories the current outfit covers,
 * returning the covered share from 0 to 1, and updates the HUD's mandatory-category sprite as it
 * goes. The category list comes from GameManager's selected stage data, and a fixed table turns
 * ids into thumbnail sprite names.
 */
using UnityEngine;
using System.Collections.Generic;

/*
	StageRequirementsCheck checks completed stage data and determines the current level of completion of the current stage.
*/

public class StageRequirementsCheck
{
	public float currentCompletedPercentage;
	// The number of mandatory categories to be completed to finish the stage
	public float currentStageTarget;
	// The ids of mandatory categories given by the data set
	public List<string> mandatoryCategoryIds;

	public StageRequirementsCheck ()
	{
		currentCompletedPercentage = 0.0f;
		currentStageTarget = 0.0f;
		mandatoryCategoryIds = null;
	}

	public float CheckStageRequirements( List<string> currentOutfitIds )
	{
		// Without a GameManager, whatever mandatoryCategoryIds already holds is used.
		if (GameManager.Instance != null)
		{
			mandatoryCategoryIds = GameManager.Instance.selectedStageData.mandatoryCategoryIds;
		}

		float completionValue = 0.0f;

		// A null list or an empty outfit skips the count and returns 0.
		if (mandatoryCategoryIds != null && currentOutfitIds.Count > 0) 
		{
			for(int i=0; i<mandatoryCategoryIds.Count ;i++ )
			{
				// Check if we have the Category
				if ( currentOutfitIds.Contains( mandatoryCategoryIds[i] ) )
				{
					completionValue ++;

					if(GameManager.Instance.selectedStageData.stageId == "Stage01")
					{

						HudController.Instance.SetMandatoryCateogrySprite(ConvertIdToThumbnailName(mandatoryCategoryIds[0]));
					}
				
				} else {
					// Each missing category overwrites the sprite in turn, so the last missing one
					// in list order is what remains. On Stage01, every pass ends by showing the
					// first category instead.
					HudController.Instance.SetMandatoryCateogrySprite(ConvertIdToThumbnailName(mandatoryCategoryIds[i]));

					if(GameManager.Instance.selectedStageData.stageId == "Stage01")
					{
						HudController.Instance.SetMandatoryCateogrySprite(ConvertIdToThumbnailName(mandatoryCategoryIds[0]));
					}
				}
			}
			Debug.Log("Current Stage Progress = " + completionValue);
			// Example: 3 mandatory ids with 2 of them present give 2 / 3, about 0.67.
			completionValue /= mandatoryCategoryIds.Count;
		} 
		return completionValue;
	}

	private string ConvertIdToThumbnailName(string id)
	{
		string thumbnailName = string.Empty;
		
		// Ids outside "1" to "11" fall through and return an empty name.
		switch (id)
		{
			case "1":
				thumbnailName = "gown";
				break;
			case "2":
				thumbnailName = "tops";
				break;
			case "3":
				thumbnailName = "pants";
				break;
			case "4":
				thumbnailName = "skirts";
				break;
			case "5":
				thumbnailName = "swimsuit";
				break;
			case "6":
				thumbnailName = "shoes";
				break;
			case "7":
				thumbnailName = "hats";
				break;
			case "8":
				thumbnailName = "bags";
				break;
			case "9":
				thumbnailName = "hairs";
				break;
			case "10":
				thumbnailName = "accessories";
				break;
			case "11":
				thumbnailName = "jewellery";
				break;
		}
		return thumbnailName;
	}
}
