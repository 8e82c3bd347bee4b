/*
 * Holds one item per clothing slot. Each Change method sets its slot and clears the slots that
 * cannot be worn with it, but only when the new item is not null. It then rescores the whole
 * outfit. The score is written into GameManager.Instance.player as raw style points and as a 0 to
 * 1 fraction of the stage target. The constructors only assign slots, so nothing is scored until
 * the first Change call.
 */
using System.Collections.Generic;

/// <summary>
/// The items a character wears, one per slot. Putting an item on takes off the ones it cannot be
/// worn with and scores the outfit for the selected stage.
/// </summary>
public class OutFit
{
	public BaseItem.BaseData gown;
	public BaseItem.BaseData shirt;
	public BaseItem.BaseData pants;
	public BaseItem.BaseData skirt;
	public BaseItem.BaseData swimsuit;
	public BaseItem.BaseData hairs;
	public BaseItem.BaseData shoes;
	public BaseItem.BaseData hat;
	public BaseItem.BaseData goggles;
	public BaseItem.BaseData crown;
	public BaseItem.BaseData gloves;
	public BaseItem.BaseData jewellery;
	public BaseItem.BaseData bag;
	public BaseItem.BaseData skin;

	// Ids of the categories worn, checked against the stage's mandatory categories
	public List<string> currentWearCategories = new List<string>();

	/// <summary>
	/// Leaves every slot null.
	/// </summary>
	public OutFit() { }

	/// <summary>
	/// Slots are taken as given. Conflicting items are not cleared and no points are computed here.
	/// </summary>
	public OutFit(BaseItem.BaseData gown, BaseItem.BaseData shirt, BaseItem.BaseData pants, BaseItem.BaseData skirt, BaseItem.BaseData swimsuit, BaseItem.BaseData hairs, BaseItem.BaseData shoes, BaseItem.BaseData hat, BaseItem.BaseData goggles, BaseItem.BaseData crown, BaseItem.BaseData gloves, BaseItem.BaseData jewellery, BaseItem.BaseData bag, BaseItem.BaseData skin)
	{
		this.gown = gown;
		this.shirt = shirt;
		this.pants = pants;
		this.skirt = skirt;
		this.swimsuit = swimsuit;
		this.hairs = hairs;
		this.shoes = shoes;
		this.hat = hat;
		this.goggles = goggles;
		this.crown = crown;
		this.gloves = gloves;
		this.jewellery = jewellery;
		this.bag = bag;
		this.skin = skin;
	}

	#region Change Items
	public void ChangeGown(BaseItem.BaseData gown)
	{
		this.gown = gown;
		// Passing null only removes the gown and leaves the other slots as they are.
		if (gown != null)
		{
			shirt = null;
			pants = null;
			skirt = null;
			swimsuit = null;
		}
		UpdateStylePoints();
	}

	public void ChangeShirt(BaseItem.BaseData shirt)
	{
		this.shirt = shirt;
		// A shirt can be worn with pants or a skirt, so only the gown and swimsuit are cleared.
		if (shirt != null)
		{
			gown = null;
			swimsuit = null;
		}
		UpdateStylePoints();
	}

	public void ChangePants(BaseItem.BaseData pants)
	{
		this.pants = pants;
		if (pants != null)
		{
			// Pants and skirt exclude each other, and both exclude the gown and swimsuit.
			gown = null;
			skirt = null;
			swimsuit = null;
		}
		UpdateStylePoints();
	}

	public void ChangeSkirt(BaseItem.BaseData skirt)
	{
		this.skirt = skirt;
		if (skirt != null)
		{
			gown = null;
			pants = null;
			swimsuit = null;
		}
		UpdateStylePoints();
	}

	public void ChangeSwimSuit(BaseItem.BaseData swimsuit)
	{
		this.swimsuit = swimsuit;
		if (swimsuit != null)
		{
			// A swimsuit clears every other body garment.
			gown = null;
			shirt = null;
			pants = null;
			skirt = null;
		}
		UpdateStylePoints();
	}

	public void ChangeShoes(BaseItem.BaseData shoes)
	{
		// Shoes, hair, goggles, gloves, jewellery and bag conflict with no other slot.
		this.shoes = shoes;
		UpdateStylePoints();
	}

	public void ChangeHairs(BaseItem.BaseData hairs)
	{
		this.hairs = hairs;
		UpdateStylePoints();
	}

	public void ChangeHat(BaseItem.BaseData hat)
	{
		this.hat = hat;
		// Hat and crown exclude each other.
		if (hat != null)
		{
			crown = null;
		}
		UpdateStylePoints();
	}

	public void ChangeCrown(BaseItem.BaseData crown)
	{
		this.crown = crown;
		if (crown != null)
		{
			hat = null;
		}
		UpdateStylePoints();
	}

	public void ChangeGoggles(BaseItem.BaseData goggles)
	{
		this.goggles = goggles;
		UpdateStylePoints();
	}

	public void ChangeGloves(BaseItem.BaseData gloves)
	{
		this.gloves = gloves;
		UpdateStylePoints();
	}

	public void ChangeJewellery(BaseItem.BaseData jewellery)
	{
		this.jewellery = jewellery;
		UpdateStylePoints();
	}

	public void ChangeBag(BaseItem.BaseData bag)
	{
		this.bag = bag;
		UpdateStylePoints();
	}
	#endregion

	/// <summary>
	/// Style points: the worn items' formal or casual points, as the selected stage asks (formal
	/// when none is selected). Stage points: style points / stage target, at most 1.
	/// </summary>
	void UpdateStylePoints()
	{
		BaseStage.BaseStageData stage = GameManager.Instance.selectedStageData;
		// Only a Casual stage uses casual points. Any other category, or no selected stage, uses
		// formal points.
		bool casual = stage != null && stage.stageCategory == BaseStage.BaseStageData.StageCategory.Casual;

		float points = 0f;
		// Skin is scored too, although no Change method here sets it.
		BaseItem.BaseData[] items = { gown, shirt, pants, skirt, swimsuit, hairs, shoes, hat, goggles, crown, gloves, jewellery, bag, skin };
		foreach (BaseItem.BaseData item in items)
		{
			if (item != null)
			{
				points += casual ? item.points_casual : item.points_formal;
			}
		}

		NuttyPlayer player = GameManager.Instance.player;
		player.stylePoints = points;
		// A target of zero or less gives progress 0 and avoids dividing by zero. For example, 45
		// points against a target of 60 gives 0.75, and 90 points gives 1.5, which is capped at 1.
		if (player.currentStageTargetPoints > 0)
		{
			player.currentStagePoints = points / player.currentStageTargetPoints;
			if (player.currentStagePoints > 1f)
			{
				player.currentStagePoints = 1f;
			}
		}
		else
		{
			player.currentStagePoints = 0f;
		}
	}
}
