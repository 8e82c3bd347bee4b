/*
 * Static catalogue tables tied together by string ids. Category ids link categories, stages,
 * rewards and items, and stage ids key the target and reward dictionaries. getStageData and
 * getPremiumStageData read their targets from getStagesBaseTargetPoints. Each item getter passes
 * its rows through AddItem, which derives the image names and applies one shared lock flag. Every
 * getter returns its rows in a fixed order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ItemCurrency = BaseItem.BaseData.CurrencyType;
using StageCurrency = BaseStage.BaseStageData.CurrencyType;
using StageCategory = BaseStage.BaseStageData.StageCategory;

/// <summary>
/// The game's catalogue: categories, stages, rewards, wardrobe items and characters. Every call
/// builds new objects, so GameManager.PoupulateItemsLists can reload it at any time.
/// An item's thumbnail is named after its id (e.g. "gown_01"), its mesh texture after the id plus
/// "_01" (e.g. "gown_01_01").
/// </summary>
public static class DataProvider
{
	#region Category Ids
	/// <summary>
	/// Category ids are strings, not ints, and every category-id list in this class uses these
	/// constants. Changing one here moves that category for all stages, rewards and items at once.
	/// </summary>
	private const string GOWNS = "1";
	private const string SHIRTS = "2";
	private const string PANTS = "3";
	private const string SKIRTS = "4";
	private const string SWIMSUITS = "5";
	private const string SHOES = "6";
	private const string HATS = "7";
	private const string BAGS = "8";
	private const string HAIRS = "9";
	private const string ACCESSORIES = "10";
	private const string JEWELLERY = "11";
	#endregion

	#region Categories
	/// <summary>
	/// Rows are in id order, 1 to 11. Each row holds the id, display name, description, a message
	/// text, a sprite name and a flag that is true on every row. For Hats, Accessories and
	/// Jewellery, the message names a stage to play rather than saying the category is absent.
	/// </summary>
	public static ArrayList getCategoryData()
	{
		ArrayList list = new ArrayList();
		list.Add(new BaseCategory.CategoryData(GOWNS, "Gowns", "Long dresses for the big events", "Gowns are not available on this stage", "gown", true));
		list.Add(new BaseCategory.CategoryData(SHIRTS, "Shirts", "Tops, tees and blouses", "Shirts are not available on this stage", "tops", true));
		list.Add(new BaseCategory.CategoryData(PANTS, "Pants", "Jeans and trousers", "Pants are not available on this stage", "pants", true));
		list.Add(new BaseCategory.CategoryData(SKIRTS, "Skirts", "Short and long skirts", "Skirts are not available on this stage", "skirts", true));
		list.Add(new BaseCategory.CategoryData(SWIMSUITS, "SwimSuits", "Swimsuits for sunny days", "Swimsuits are not available on this stage", "swimsuit", true));
		list.Add(new BaseCategory.CategoryData(SHOES, "Shoes", "Heels, flats and sneakers", "Shoes are not available on this stage", "shoes", true));
		list.Add(new BaseCategory.CategoryData(HATS, "Hats", "Caps and sun hats", "Play Skate Park to unlock Hats", "hats", true));
		list.Add(new BaseCategory.CategoryData(BAGS, "Bags", "Clutches, totes and purses", "Bags are not available on this stage", "bags", true));
		list.Add(new BaseCategory.CategoryData(HAIRS, "Hairs", "Hair styles", "Hairs are not available on this stage", "hairs", true));
		list.Add(new BaseCategory.CategoryData(ACCESSORIES, "Accessories", "Glasses and gloves", "Play Cafe to unlock Accessories", "accessories", true));
		list.Add(new BaseCategory.CategoryData(JEWELLERY, "Jewellery", "Necklaces, earrings and crowns", "Play Beach to unlock Jewellery", "jewellery", true));
		return list;
	}

	/// <summary>
	/// Maps display names to ids. The keys must match the names in getCategoryData letter for
	/// letter, including the capital S of "SwimSuits". Dictionary.Add throws ArgumentException on a
	/// duplicate name.
	/// </summary>
	public static Dictionary<string, string> getCategoryDictionary()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("Gowns", GOWNS);
		dictionary.Add("Shirts", SHIRTS);
		dictionary.Add("Pants", PANTS);
		dictionary.Add("Skirts", SKIRTS);
		dictionary.Add("SwimSuits", SWIMSUITS);
		dictionary.Add("Shoes", SHOES);
		dictionary.Add("Hats", HATS);
		dictionary.Add("Bags", BAGS);
		dictionary.Add("Hairs", HAIRS);
		dictionary.Add("Accessories", ACCESSORIES);
		dictionary.Add("Jewellery", JEWELLERY);
		return dictionary;
	}
	#endregion

	#region Stages
	// Base target points of each stage. The map raises a target by stageScoreMultiplier percent
	// per play: target = base + base * multiplier / 100 * (plays + 1).
	public static Dictionary<string, int> getStagesBaseTargetPoints()
	{
		// Bases rise by 10 per regular stage, from 100 for Stage01 to 170 for Stage08, and the
		// premium stage has 200. Every key must match a stage id, because the stage getters index
		// this dictionary directly and a missing key throws KeyNotFoundException. Under the
		// formula above, a multiplier of 10 and no plays give 100 + 100 * 10 / 100 * 1 = 110 for
		// Stage01.
		Dictionary<string, int> targets = new Dictionary<string, int>();
		targets.Add("Stage01", 100);
		targets.Add("Stage02", 110);
		targets.Add("Stage03", 120);
		targets.Add("Stage04", 130);
		targets.Add("Stage05", 140);
		targets.Add("Stage06", 150);
		targets.Add("Stage07", 160);
		targets.Add("Stage08", 170);
		targets.Add("PremiumStage01", 200);
		return targets;
	}

	/// <summary>
	/// Builds the eight regular stages in order. Each row holds id, name, category, description,
	/// target points, a number (10 up to Stage05, 15 after), the allowed categories, a second
	/// category list drawn from the allowed ones, currency, price and a flag. allCategories is one
	/// list object, passed to each of Stage04 to Stage08.
	/// </summary>
	public static ArrayList getStageData()
	{
		List<string> allCategories = Ids(GOWNS, SHIRTS, PANTS, SKIRTS, SWIMSUITS, SHOES, HATS, BAGS, HAIRS, ACCESSORIES, JEWELLERY);
		Dictionary<string, int> targets = getStagesBaseTargetPoints();

		ArrayList list = new ArrayList();
		// The allowed lists grow by one category per stage. Stage01 lacks Hats, Accessories and
		// Jewellery, Stage02 adds Hats, Stage03 adds Accessories, and Stage04 onward allow all
		// eleven. Stage01 is the only regular stage priced 0 with its flag false.
		list.Add(new BaseStage.BaseStageData("Stage01", "Baker Road", StageCategory.Formal,
			"The bakery opens its doors on Baker Road. Dress up for the opening party!",
			targets["Stage01"], 10, Ids(GOWNS, SHIRTS, PANTS, SKIRTS, SWIMSUITS, SHOES, BAGS, HAIRS), Ids(GOWNS, SHOES, BAGS),
			StageCurrency.Coins, 0, false));
		// Coin prices rise 300, 600, 1000 and 1500 from Stage02 to Stage05.
		list.Add(new BaseStage.BaseStageData("Stage02", "Skate Park", StageCategory.Casual,
			"A sunny afternoon at the skate park. Sporty and cool is the look.",
			targets["Stage02"], 10, Ids(GOWNS, SHIRTS, PANTS, SKIRTS, SWIMSUITS, SHOES, HATS, BAGS, HAIRS), Ids(SHIRTS, PANTS, HATS),
			StageCurrency.Coins, 300, true));
		list.Add(new BaseStage.BaseStageData("Stage03", "Cafe", StageCategory.Casual,
			"Coffee with friends at the new cafe. Keep it pretty and relaxed.",
			targets["Stage03"], 10, Ids(GOWNS, SHIRTS, PANTS, SKIRTS, SWIMSUITS, SHOES, HATS, BAGS, HAIRS, ACCESSORIES), Ids(SHIRTS, SKIRTS, ACCESSORIES),
			StageCurrency.Coins, 600, true));
		list.Add(new BaseStage.BaseStageData("Stage04", "Beach", StageCategory.Casual,
			"Sun, sand and a beach party. Time for a swimsuit!",
			targets["Stage04"], 10, allCategories, Ids(SWIMSUITS, HATS, ACCESSORIES),
			StageCurrency.Coins, 1000, true));
		list.Add(new BaseStage.BaseStageData("Stage05", "Restaurant", StageCategory.Formal,
			"Dinner at the finest restaurant in town. Elegance is a must.",
			targets["Stage05"], 10, allCategories, Ids(GOWNS, BAGS, JEWELLERY),
			StageCurrency.Coins, 1500, true));
		// Stage06 to Stage08 switch to gems (20, 30 and 40), pass 15 where the earlier stages pass
		// 10, and leave the second category list empty.
		list.Add(new BaseStage.BaseStageData("Stage06", "Promotions House", StageCategory.Formal,
			"A photo shoot at the Promotions House. Shine for the cameras!",
			targets["Stage06"], 15, allCategories, new List<string>(),
			StageCurrency.Gems, 20, true));
		list.Add(new BaseStage.BaseStageData("Stage07", "Sorority House Invite", StageCategory.Formal,
			"You are invited to the Sorority House ball. Be the star of the night.",
			targets["Stage07"], 15, allCategories, new List<string>(),
			StageCurrency.Gems, 30, true));
		list.Add(new BaseStage.BaseStageData("Stage08", "Courts", StageCategory.Formal,
			"The grand gala at the Courts. Only the most glamorous outfits will do.",
			targets["Stage08"], 15, allCategories, new List<string>(),
			StageCurrency.Gems, 40, true));
		return list;
	}

	/// <summary>
	/// Uses the same row layout as getStageData. The premium stage passes 0 for the number, allows
	/// all eleven categories with an empty second list, costs 1 ticket and has its flag false. It
	/// calls getStagesBaseTargetPoints again, building a whole new dictionary to read one entry.
	/// </summary>
	public static ArrayList getPremiumStageData()
	{
		ArrayList list = new ArrayList();
		list.Add(new BaseStage.BaseStageData("PremiumStage01", "Main Event", StageCategory.Formal,
			"The biggest fashion show of the season. Win trophies and climb the ranks!",
			getStagesBaseTargetPoints()["PremiumStage01"], 0,
			Ids(GOWNS, SHIRTS, PANTS, SKIRTS, SWIMSUITS, SHOES, HATS, BAGS, HAIRS, ACCESSORIES, JEWELLERY), new List<string>(),
			StageCurrency.Tickets, 1, false));
		return list;
	}

	// Cash is paid in full for three stars (half for two, a fifth for one); gems on the first play.
	public static Dictionary<string, BaseStage.StageReward> getStagesRewardData()
	{
		// Each dictionary key must match the stage id inside its StageReward. Each reward holds
		// two numbers and a list of category ids. Across Stage01 to Stage08 the smaller number
		// climbs from 4 to 12 and the larger from 250 to 800, and the premium stage has 10 and
		// 500. Only Stage01 to Stage03 list a category: Hats, Accessories and Jewellery in turn.
		Dictionary<string, BaseStage.StageReward> rewards = new Dictionary<string, BaseStage.StageReward>();
		rewards.Add("Stage01", new BaseStage.StageReward("Stage01", 4, 250, Ids(HATS)));
		rewards.Add("Stage02", new BaseStage.StageReward("Stage02", 4, 300, Ids(ACCESSORIES)));
		rewards.Add("Stage03", new BaseStage.StageReward("Stage03", 6, 350, Ids(JEWELLERY)));
		rewards.Add("Stage04", new BaseStage.StageReward("Stage04", 6, 400, new List<string>()));
		rewards.Add("Stage05", new BaseStage.StageReward("Stage05", 8, 500, new List<string>()));
		rewards.Add("Stage06", new BaseStage.StageReward("Stage06", 10, 600, new List<string>()));
		rewards.Add("Stage07", new BaseStage.StageReward("Stage07", 10, 700, new List<string>()));
		rewards.Add("Stage08", new BaseStage.StageReward("Stage08", 12, 800, new List<string>()));
		rewards.Add("PremiumStage01", new BaseStage.StageReward("PremiumStage01", 10, 500, new List<string>()));
		return rewards;
	}
	#endregion

	#region Items
	// Items 10-13 are the four characters' own gowns.
	public static ArrayList getGownsData()
	{
		// After the id and category, AddItem takes the name, a mesh id (0 or 1 here), formal
		// points, casual points, currency and price. Gowns score high on formal and low on casual,
		// except the two day dresses at 30/30 and 28/32. gown_07 and gown_08 are priced in gems.
		ArrayList list = new ArrayList();
		AddItem(list, new Gown.GownData(), "gown_01", GOWNS, "Rose Ball Gown", 0, 45, 12, ItemCurrency.Coins, 150);
		AddItem(list, new Gown.GownData(), "gown_02", GOWNS, "Blue Evening Gown", 1, 50, 10, ItemCurrency.Coins, 250);
		AddItem(list, new Gown.GownData(), "gown_03", GOWNS, "Silver Party Gown", 0, 48, 14, ItemCurrency.Coins, 300);
		AddItem(list, new Gown.GownData(), "gown_04", GOWNS, "Lilac Prom Gown", 1, 52, 12, ItemCurrency.Coins, 400);
		AddItem(list, new Gown.GownData(), "gown_05", GOWNS, "Golden Gala Gown", 0, 55, 10, ItemCurrency.Coins, 500);
		AddItem(list, new Gown.GownData(), "gown_06", GOWNS, "Emerald Gown", 1, 55, 12, ItemCurrency.Coins, 600);
		AddItem(list, new Gown.GownData(), "gown_07", GOWNS, "Ruby Gown", 0, 58, 10, ItemCurrency.Gems, 10);
		AddItem(list, new Gown.GownData(), "gown_08", GOWNS, "Pearl Gown", 1, 60, 10, ItemCurrency.Gems, 15);
		AddItem(list, new Gown.GownData(), "gown_09", GOWNS, "Summer Sundress", 0, 30, 30, ItemCurrency.Coins, 100);
		AddItem(list, new Gown.GownData(), "gown_10", GOWNS, "Floral Day Dress", 1, 28, 32, ItemCurrency.Coins, 120);
		// The four character gowns cost 0 coins and each score 30 formal and 20 casual.
		AddItem(list, new Gown.GownData(), "gown_11", GOWNS, "Ava's Gown", 0, 30, 20, ItemCurrency.Coins, 0);
		AddItem(list, new Gown.GownData(), "gown_12", GOWNS, "Bella's Gown", 1, 30, 20, ItemCurrency.Coins, 0);
		AddItem(list, new Gown.GownData(), "gown_13", GOWNS, "Chloe's Gown", 0, 30, 20, ItemCurrency.Coins, 0);
		AddItem(list, new Gown.GownData(), "gown_14", GOWNS, "Daisy's Gown", 1, 30, 20, ItemCurrency.Coins, 0);
		return list;
	}

	public static ArrayList getShirtsData()
	{
		ArrayList list = new ArrayList();
		// Shirts lean casual, and the Sequin Top in the last row is the only shirt priced in gems.
		AddItem(list, new Shirt.ShirtData(), "shirt_01", SHIRTS, "White Tee", 0, 10, 25, ItemCurrency.Coins, 50);
		AddItem(list, new Shirt.ShirtData(), "shirt_02", SHIRTS, "Denim Shirt", 1, 12, 28, ItemCurrency.Coins, 150);
		AddItem(list, new Shirt.ShirtData(), "shirt_03", SHIRTS, "Silk Blouse", 0, 18, 22, ItemCurrency.Coins, 250);
		AddItem(list, new Shirt.ShirtData(), "shirt_04", SHIRTS, "Sequin Top", 1, 20, 30, ItemCurrency.Gems, 5);
		return list;
	}

	public static ArrayList getPantsData()
	{
		ArrayList list = new ArrayList();
		// All four pants use mesh id 0, and pants_04 is the one priced in gems.
		AddItem(list, new Pants.PantsData(), "pants_01", PANTS, "Blue Jeans", 0, 8, 22, ItemCurrency.Coins, 60);
		AddItem(list, new Pants.PantsData(), "pants_02", PANTS, "Black Jeans", 0, 10, 24, ItemCurrency.Coins, 150);
		AddItem(list, new Pants.PantsData(), "pants_03", PANTS, "Cargo Pants", 0, 6, 26, ItemCurrency.Coins, 200);
		AddItem(list, new Pants.PantsData(), "pants_04", PANTS, "Leather Pants", 0, 14, 28, ItemCurrency.Gems, 5);
		return list;
	}

	public static ArrayList getSkirtsData()
	{
		ArrayList list = new ArrayList();
		// Skirts alternate mesh ids 0 and 1, and only the Pencil Skirt scores more formal than
		// casual.
		AddItem(list, new Skirt.SkirtData(), "skirt_01", SKIRTS, "Pleated Skirt", 0, 15, 22, ItemCurrency.Coins, 80);
		AddItem(list, new Skirt.SkirtData(), "skirt_02", SKIRTS, "Denim Skirt", 1, 12, 25, ItemCurrency.Coins, 150);
		AddItem(list, new Skirt.SkirtData(), "skirt_03", SKIRTS, "Pencil Skirt", 0, 22, 15, ItemCurrency.Coins, 250);
		AddItem(list, new Skirt.SkirtData(), "skirt_04", SKIRTS, "Tutu Skirt", 1, 18, 28, ItemCurrency.Coins, 300);
		return list;
	}

	public static ArrayList getSwimSuitsData()
	{
		ArrayList list = new ArrayList();
		// Swimsuits score 2 formal against 40 to 45 casual, making them the most casual-leaning
		// items in the catalogue.
		AddItem(list, new Swimsuits.SwimsuitData(), "swimsuit_01", SWIMSUITS, "Striped Swimsuit", 0, 2, 40, ItemCurrency.Coins, 100);
		AddItem(list, new Swimsuits.SwimsuitData(), "swimsuit_02", SWIMSUITS, "Polka Dot Bikini", 0, 2, 42, ItemCurrency.Coins, 200);
		AddItem(list, new Swimsuits.SwimsuitData(), "swimsuit_03", SWIMSUITS, "Floral Swimsuit", 0, 2, 45, ItemCurrency.Coins, 300);
		AddItem(list, new Swimsuits.SwimsuitData(), "swimsuit_04", SWIMSUITS, "Sporty Swimsuit", 0, 2, 44, ItemCurrency.Gems, 5);
		return list;
	}

	// Items 9-12 are the four characters' own shoes.
	public static ArrayList getShoesData()
	{
		ArrayList list = new ArrayList();
		// Rows 0 to 3 use mesh id 0 and score formal, while rows 4 to 7 use mesh id 1 and lean
		// casual. Only shoes_04 costs gems.
		AddItem(list, new Shoes.ShoesData(), "shoes_01", SHOES, "Red Heels", 0, 22, 10, ItemCurrency.Coins, 120);
		AddItem(list, new Shoes.ShoesData(), "shoes_02", SHOES, "Silver Heels", 0, 24, 10, ItemCurrency.Coins, 200);
		AddItem(list, new Shoes.ShoesData(), "shoes_03", SHOES, "Black Pumps", 0, 20, 12, ItemCurrency.Coins, 150);
		AddItem(list, new Shoes.ShoesData(), "shoes_04", SHOES, "Glass Slippers", 0, 25, 8, ItemCurrency.Gems, 8);
		AddItem(list, new Shoes.ShoesData(), "shoes_05", SHOES, "White Sneakers", 1, 8, 22, ItemCurrency.Coins, 90);
		AddItem(list, new Shoes.ShoesData(), "shoes_06", SHOES, "Pink Sneakers", 1, 8, 24, ItemCurrency.Coins, 150);
		AddItem(list, new Shoes.ShoesData(), "shoes_07", SHOES, "Beach Sandals", 1, 6, 22, ItemCurrency.Coins, 100);
		AddItem(list, new Shoes.ShoesData(), "shoes_08", SHOES, "Ankle Boots", 1, 16, 20, ItemCurrency.Coins, 250);
		AddItem(list, new Shoes.ShoesData(), "shoes_09", SHOES, "Ballet Flats", 0, 18, 18, ItemCurrency.Coins, 180);
		AddItem(list, new Shoes.ShoesData(), "shoes_10", SHOES, "Ava's Shoes", 0, 15, 15, ItemCurrency.Coins, 0);
		AddItem(list, new Shoes.ShoesData(), "shoes_11", SHOES, "Bella's Shoes", 1, 15, 15, ItemCurrency.Coins, 0);
		AddItem(list, new Shoes.ShoesData(), "shoes_12", SHOES, "Chloe's Shoes", 0, 15, 15, ItemCurrency.Coins, 0);
		AddItem(list, new Shoes.ShoesData(), "shoes_13", SHOES, "Daisy's Shoes", 1, 15, 15, ItemCurrency.Coins, 0);
		return list;
	}

	// Items 10-13 are the four characters' own hair styles.
	public static ArrayList getHairData()
	{
		ArrayList list = new ArrayList();
		// Two styles cost gems, hair_08 and hair_10. The four character styles cost 0 and score 15
		// on both formal and casual.
		AddItem(list, new Hairs.HairData(), "hair_01", HAIRS, "Long Waves", 0, 18, 18, ItemCurrency.Coins, 100);
		AddItem(list, new Hairs.HairData(), "hair_02", HAIRS, "Updo Bun", 1, 24, 12, ItemCurrency.Coins, 200);
		AddItem(list, new Hairs.HairData(), "hair_03", HAIRS, "High Ponytail", 0, 12, 22, ItemCurrency.Coins, 80);
		AddItem(list, new Hairs.HairData(), "hair_04", HAIRS, "Braided Crown", 1, 22, 16, ItemCurrency.Coins, 250);
		AddItem(list, new Hairs.HairData(), "hair_05", HAIRS, "Pixie Cut", 0, 14, 20, ItemCurrency.Coins, 150);
		AddItem(list, new Hairs.HairData(), "hair_06", HAIRS, "Curly Bob", 1, 16, 20, ItemCurrency.Coins, 180);
		AddItem(list, new Hairs.HairData(), "hair_07", HAIRS, "Side Braid", 0, 18, 22, ItemCurrency.Coins, 220);
		AddItem(list, new Hairs.HairData(), "hair_08", HAIRS, "Glam Curls", 1, 25, 14, ItemCurrency.Gems, 8);
		AddItem(list, new Hairs.HairData(), "hair_09", HAIRS, "Beach Waves", 0, 12, 25, ItemCurrency.Coins, 300);
		AddItem(list, new Hairs.HairData(), "hair_10", HAIRS, "Princess Locks", 1, 25, 15, ItemCurrency.Gems, 10);
		AddItem(list, new Hairs.HairData(), "hair_11", HAIRS, "Ava's Hair", 0, 15, 15, ItemCurrency.Coins, 0);
		AddItem(list, new Hairs.HairData(), "hair_12", HAIRS, "Bella's Hair", 1, 15, 15, ItemCurrency.Coins, 0);
		AddItem(list, new Hairs.HairData(), "hair_13", HAIRS, "Chloe's Hair", 0, 15, 15, ItemCurrency.Coins, 0);
		AddItem(list, new Hairs.HairData(), "hair_14", HAIRS, "Daisy's Hair", 1, 15, 15, ItemCurrency.Coins, 0);
		return list;
	}

	public static ArrayList getHatsData()
	{
		ArrayList list = new ArrayList();
		// Hats lean casual, and none is priced in gems.
		AddItem(list, new Hat.HatData(), "hat_01", HATS, "Straw Hat", 0, 5, 18, ItemCurrency.Coins, 60);
		AddItem(list, new Hat.HatData(), "hat_02", HATS, "Baseball Cap", 1, 3, 20, ItemCurrency.Coins, 80);
		AddItem(list, new Hat.HatData(), "hat_03", HATS, "Sun Hat", 0, 8, 20, ItemCurrency.Coins, 150);
		AddItem(list, new Hat.HatData(), "hat_04", HATS, "Fedora", 1, 12, 16, ItemCurrency.Coins, 200);
		return list;
	}

	public static ArrayList getBagsData()
	{
		ArrayList list = new ArrayList();
		// bag_04 is the only bag priced in gems.
		AddItem(list, new Bag.BagData(), "bag_01", BAGS, "Pink Clutch", 0, 15, 10, ItemCurrency.Coins, 80);
		AddItem(list, new Bag.BagData(), "bag_02", BAGS, "Canvas Tote", 1, 8, 16, ItemCurrency.Coins, 120);
		AddItem(list, new Bag.BagData(), "bag_03", BAGS, "Beaded Purse", 0, 18, 10, ItemCurrency.Coins, 200);
		AddItem(list, new Bag.BagData(), "bag_04", BAGS, "Designer Handbag", 1, 20, 14, ItemCurrency.Gems, 6);
		return list;
	}

	// Names with "Glasses" go on the goggles slot, names with "Gloves" on the gloves slot.
	public static ArrayList getAccessoriesData()
	{
		ArrayList list = new ArrayList();
		// For accessories_03, Lace Gloves, AddItem makes the texture name "accessories_03_01".
		AddItem(list, new Accessories.AccessoriesData(), "accessories_01", ACCESSORIES, "Sun Glasses", 0, 5, 18, ItemCurrency.Coins, 70);
		AddItem(list, new Accessories.AccessoriesData(), "accessories_02", ACCESSORIES, "Heart Glasses", 0, 4, 20, ItemCurrency.Coins, 120);
		AddItem(list, new Accessories.AccessoriesData(), "accessories_03", ACCESSORIES, "Lace Gloves", 0, 15, 5, ItemCurrency.Coins, 100);
		AddItem(list, new Accessories.AccessoriesData(), "accessories_04", ACCESSORIES, "Satin Gloves", 0, 20, 4, ItemCurrency.Coins, 200);
		return list;
	}

	// A name with "Crown" goes on the crown slot, the others on the jewellery slot.
	public static ArrayList getJewelleryData()
	{
		ArrayList list = new ArrayList();
		// Only jewellery_04 costs gems, at 10.
		AddItem(list, new Jewellery.JewelleryData(), "jewellery_01", JEWELLERY, "Pearl Necklace", 0, 15, 8, ItemCurrency.Coins, 100);
		AddItem(list, new Jewellery.JewelleryData(), "jewellery_02", JEWELLERY, "Diamond Earrings", 1, 18, 8, ItemCurrency.Coins, 250);
		AddItem(list, new Jewellery.JewelleryData(), "jewellery_03", JEWELLERY, "Silver Choker", 0, 12, 10, ItemCurrency.Coins, 150);
		AddItem(list, new Jewellery.JewelleryData(), "jewellery_04", JEWELLERY, "Tiara Crown", 0, 25, 6, ItemCurrency.Gems, 10);
		return list;
	}
	#endregion

	#region Characters
	public static ArrayList getCharactersData()
	{
		// Each row holds id, name, two image names, a lock flag from Configuration, a number,
		// currency and price. All four are priced in gems, so CharacterPurchasePopupController
		// shows its gems sprite for each of them. Ava costs 0 and the others cost 10, 15 and 20.
		ArrayList list = new ArrayList();
		list.Add(new BaseCharacter.CharacterData("1", "Ava", "character_1", "character_1_locked", Configuration.CHARACTER1_LOCK, 0, BaseCharacter.CharacterData.CurrencyType.Gems, 0));
		list.Add(new BaseCharacter.CharacterData("2", "Bella", "character_2", "character_2_locked", Configuration.CHARACTER2_LOCK, 0, BaseCharacter.CharacterData.CurrencyType.Gems, 10));
		list.Add(new BaseCharacter.CharacterData("3", "Chloe", "character_3", "character_3_locked", Configuration.CHARACTER3_LOCK, 0, BaseCharacter.CharacterData.CurrencyType.Gems, 15));
		list.Add(new BaseCharacter.CharacterData("4", "Daisy", "character_4", "character_4_locked", Configuration.CHARACTER4_LOCK, 0, BaseCharacter.CharacterData.CurrencyType.Gems, 20));
		return list;
	}
	#endregion

	#region Helpers
	// The thumbnail is named after the item id, the mesh texture after the id plus "_01".
	private static void AddItem(ArrayList list, BaseItem.BaseData item, string itemId, string categoryId, string itemName, int itemMeshId, float points_formal, float points_casual, ItemCurrency currencyType, float price)
	{
		// The item id is passed twice, as the id and as the thumbnail name. Every item gets the
		// same Configuration.ALL_ITEMS_LOCKED flag, so no item is locked or unlocked individually
		// here. For hat_03, the call gets category "7" and texture "hat_03_01".
		item.InitializeItem(itemId, categoryId, itemName, itemId, itemMeshId, itemId + "_01", points_formal, points_casual, currencyType, price, Configuration.ALL_ITEMS_LOCKED);
		list.Add(item);
	}

	private static List<string> Ids(params string[] ids)
	{
		// Each call returns a new list, so no two lists built through it are the same object.
		return new List<string>(ids);
	}
	#endregion
}
