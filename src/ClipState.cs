/// <summary>
/// Every sound the game plays. Clips are named after these values; names starting with BGM_ are
/// looped music. DressupController.PlayRandomSound draws the wardrobe compliments, values 36 to 46.
/// </summary>
public enum ClipState
{
	// Music
	BGM_MENU,
	BGM_CHARACTER_SELECTION,
	BGM_MISSION_SELECTION,
	BGM_DRESSUP_SCENE,
	BGM_KITCHEN,
	BGM_STAGE,

	// Interface
	Click,
	Popup,
	Popup_Events,
	Popup_Login,
	Popup_Setting,
	Popup_Shop,
	Stage_Popup,
	Shop_Bar_Item_Click,
	Kitchen_Bar_up,
	Pop_up_Stage_star_1_star,
	Pop_up_Stage_star_2_star,
	Pop_up_Stage_star_3_star,
	Progress_Bar_Star,
	Progress_Bar_Don,
	Impact,
	Loose,
	Coin,
	Coin_2,
	Coin_3,
	Food_Recieved,
	Crowd_Long,
	Short_Crowd,

	// Voice lines
	Hello,
	helpMissUniverse,
	ISureDo,
	MakeSomeMoney,
	Need_Cash,
	Need_Coins,

	// Wardrobe compliments (36 - 46)
	Wow = 36,
	Beautiful = 37,
	Gorgeous = 38,
	Amazing = 39,
	Fabulous = 40,
	Stunning = 41,
	Lovely = 42,
	Perfect = 43,
	Pretty = 44,
	Awesome = 45,
	Cute = 46
}
