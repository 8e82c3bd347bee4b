/*
 * Holds the game's shared state in one persistent object that every scene reaches through the
 * static Instance property. Awake keeps a single tagged copy alive across scene loads, routes
 * state changes to the HUD, sizes the per-level arrays and loads every catalog list from
 * DataProvider. Small progress flags persist through PlayerPrefs as 0/1 integers. Store code sets
 * itemToPurchase, characterToPurchase or stageToPurchase and then calls the matching Initiate
 * method, which debits coins or jewels and unlocks the target only when the balance covers the
 * price. Game state changes go from ChangeGameStateTo through the GameStateChanged event to
 * HudController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

// ReSharper disable PossibleNullReferenceException

// Manages game state, Also serves as a centralized nuclues for communicating between scenes.
// It's a singleton obejct, It stays alive when scene gets loaded/unloaded.
// All the public varibles/functions can be accessed from anywhere.

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Backing field for Instance; it is filled lazily by the getter or directly by the setter.
    /// </summary>
    private static GameManager instance;
    public static GameManager Instance {
        get
        {
            // The first access scans loaded objects and caches the result, so later reads are
            // cheap; if no GameManager exists yet, the result stays null and the scan repeats on
            // the next read.
            if (instance == null) {
                instance = FindObjectOfType<GameManager>();
            }
            
            return instance;
        }
        // Assigning here replaces the cached reference without touching any scene object.
        set { instance = value; }
    }
    public SocialHub socialhub;		//reference to the SocialHUB object
    #region Misc Persistent Data
    //Play Prefs serve as local Persisten Data

    public GameManager.GameState initialState = GameState.MainMenu;
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a key that was never written, so this flag and the ones
    /// below all read false on a fresh install until something sets them.
    /// </summary>
    public bool FirstTimePlaying {
        get { return PlayerPrefs.GetInt(FIRST_TIME_PLAYING) == 1 ? true : false; } //Vice Versa
        set { PlayerPrefs.SetInt(FIRST_TIME_PLAYING, value? 1 : 0); } //Returns 1 for True, 0 for false
    }
    public bool BakeryStagePlayed {
        get { return PlayerPrefs.GetInt(BAKERY_STAGE_PLAYED) == 1 ? true : false; }
        set { PlayerPrefs.SetInt(BAKERY_STAGE_PLAYED, value ? 1 : 0); }
    }

    public bool PremiumStagePlayed {
        get { return PlayerPrefs.GetInt(PREMIUM_STAGE_PLAYED) == 1 ? true : false; }
        set { PlayerPrefs.SetInt(PREMIUM_STAGE_PLAYED, value ? 1 : 0); }
    }

    public bool FirstStagePlayed {
        get { return PlayerPrefs.GetInt(FIRST_STAGE_PLAYED) == 1 ? true : false; }
        set { PlayerPrefs.SetInt(FIRST_STAGE_PLAYED, value ? 1 : 0); }
    }
    public bool AdsfreePurchased {
        get { return PlayerPrefs.GetInt(ADSFREE_PURCHASED) == 1 ? true : false; }
        set { PlayerPrefs.SetInt(ADSFREE_PURCHASED, value ? 1 : 0); }
    }
    /// <summary>
    /// These key strings are what PlayerPrefs stores under; renaming one makes previously saved
    /// values unreachable and the flag reads false again.
    /// </summary>
    public const string FIRST_TIME_PLAYING = "FIRST_TIME_PLAYING";
    public const string BAKERY_STAGE_PLAYED = "BAKERY_STAGE_PLAYED";
    public const string PREMIUM_STAGE_PLAYED = "PREMIUM_STAGE_PLAYED";
    public const string FIRST_STAGE_PLAYED = "FIRST_STAGE_PLAYED";
    public const string ADSFREE_PURCHASED = "ADSFREE_PURCHASED";

    #endregion

    #region Data That Needs To Be Set Before Starting A Level
    // Needs to be set before starting a new level

    public string selectedCategory;     // Purse, clothes, sunglasses, shoes, Perfume, purse, jewellery etc

    /// <summary>
    /// Set by stage selection before a level starts, together with selectedCategory.
    /// </summary>
    public BaseStage.BaseStageData selectedStageData; // Cafe, Beach, Restruant, Promotions house etc
    public ArrayList premiumStageList; //Union Bank, Courts etc.
    public ArrayList stagesList;       //Baker Road, Skate Park etc.
    /// <summary>
    /// Maps a stage key to its target score; filled by PoupulateItemsLists.
    /// </summary>
    public Dictionary<string,int> targetPointsDictionary; //Stage targets 320, 240 etc.
    public Dictionary<string, BaseStage.StageReward> stagesRewardDictionary;
    public ArrayList categoryList;      //Purse, clothes, sunglasses,
    public Dictionary<string,string> categoriesDictionary;      //Gown,Skirt,Pants,Top
    /// <summary>
    /// Sized to four in Awake and filled with one default outfit per selectable character.
    /// </summary>
    public OutFit[] charactersDefaultOutfit;  // Contains defaullt outfit for the separate kids
    #endregion
    public OutFit currentPreparedOutfit;    // Contains the kids outfit for playing the level

    #region Control Data For Minigame Levels
    public string categoryName;            // It would contain category name while starting a level

    public ArrayList gownsList;
    public ArrayList shirtsList;
    public ArrayList swimsuitsList;
    public ArrayList pantsList;
    public ArrayList skirtsList;
    public ArrayList bagsList;
    public ArrayList jewelleryList;
    public ArrayList hatsList;
    public ArrayList accessoriesList;
    public ArrayList hairsList;
    public ArrayList shoesList;
    public ArrayList eventsList;
    public ArrayList charactersList;
    #endregion

    #region Control Data For Store And Purchasing 
    public BaseItem itemToPurchase;
    public BaseCharacter characterToPurchase;
    public BaseStage stageToPurchase;
    #endregion
    #region Controll Data For CelebrationScene 
    /// <summary>
    /// Allocated with three slots in Awake, one per star shown after a level.
    /// </summary>
    public bool[] isStarsEarned;
    public int minigamesCoinsEarned;
    #endregion
    #region Controll Data For Bakery Stage Type Add On
    /// <summary>
    /// Both cupcake arrays are allocated with three entries in Awake and are indexed in parallel.
    /// </summary>
    public int[] cupcakesIndexs;
    public int[] cupcakesCollectCount;
    #endregion

    #region Material control Data
    public Material closetMaterial;
    public Material premiumClosetMaterial;
    public MeshRenderer wardrobeRenderer;
    #endregion

    #region Scene Object References
    public GameObject wardrobeStage;
    public GameObject BooksCanvas;
    public GameObject MainEvent;
    public GameObject celebrationStage;
    public GameObject premiumStage;
    public GameObject rampObject;
    public GameObject rampBackgroundObject;
    public CelebrationDressupController celebrationSceneCharacter;
    public CelebrationDressupController premiumCelebrationSceneCharacter;
    #endregion
    #region Player Object Data
    public NuttyPlayer player;
    public DressupController characterDressController;
    public int selectedCharacterIndex;
    public bool characterSlected;
    public bool rankIncreased;
    public bool hasReutrnedFromBakery;
    /// <summary>
    /// Holds a stagesList index; getNameFromUnlockedStages writes it when it finds an unlocked
    /// stage.
    /// </summary>
    public int setFocusOnAfterBakery;
    public GameObject cameraFlashObject;
    #endregion
    #region Internet Connection Checking Members
    public bool isCheckingInternet;
    public bool internetIsAvailable;
    #endregion
    #region Game State Members
    public GameManager.GameState currentState;
    public GameManager.GameState previousState;
    public bool isPaused;
    /// <summary>
    /// Created once per GameManager at field initialization, so it survives scene loads along with
    /// the object.
    /// </summary>
    public NavigationManager navigationManager = new NavigationManager();

    /// <summary>
    /// Each member has an explicit number, so reordering the members does not change any state's
    /// integer value.
    /// </summary>
    public enum GameState
    {
        Default = 0,
        MainMenu = 1,
        Wardrobe = 2,
        StageSelection = 3,
        CharacterSelection = 4,
        SettingsPopup = 5,
        MiniGame = 6,
        ItemPurchasePopup = 7,
        QuitGamePopup = 8,
        LockedStageDetailsPopup = 9,
        UnlockedStageDetailsPopup = 10,
        PremiumLockedStagePopup = 11,
        StageCelebration = 12,
        PremiumCelebration = 13,
        DailyBonusPopUp = 14,
        SocialHub = 15,
        TaskCompletePopup = 16,
        MiniGamePopup = 17,
        Store = 18,
        NotEnoughCoinsPopup = 19,
        CharacterPurchasePopup = 20,
        PremiumInvitePopup = 21,
        PremiumTaskCompletePopup = 22,
        MinigameGameOverPopUp = 23,
        InvitePopUp = 24,
        CoinsEarnedPopUp = 25,
        InternetConnectionCheckPopup = 26,
        IncentivisedVideoPopUp = 27
    }
    #endregion
    #region Game State Delegate
    public delegate void OnGameStateChange(GameManager.GameState g);
    /// <summary>
    /// Raised only by ChangeGameStateTo; Awake subscribes HandleGameStateChanged so the HUD follows
    /// every state change.
    /// </summary>
    public event OnGameStateChange GameStateChanged;
    private void HandleGameStateChanged(GameManager.GameState g)
    {
        // Forwards the new state to the HUD singleton so it can switch panels to match.
        HudController.Instance.ChangeHudAccordingToGameState(g);
    }
    public void ChangeGameStateTo(GameManager.GameState g)
    {
        // Invokes every subscriber synchronously; the event field stays null until Awake
        // subscribes, so this must not be called before Awake has run.
        GameStateChanged(g);
    }
    #endregion

    #region Pause Control
    public void PauseGame()
    {
        isPaused = true;
        // A timeScale of 0 freezes time-scaled motion and physics, but Update callbacks still run,
        // so UI can keep responding while paused.
        Time.timeScale = 0f;
    }
    public void UnPauseGame()
    {
        isPaused = false;
        Time.timeScale = 1f;
    }
    #endregion

    #region MonoBehaviour Events
    private void Awake()
    {
        // To mke sure there is SINGLE game manager obj , In case of any accidental creation of game manager from some scene.
        if (GameObject.FindGameObjectsWithTag("GameManager").Length > 1)
        {
            // The tag count includes this object, so more than one means another manager already
            // survived a scene load; the newcomer removes itself and returns before subscribing or
            // reloading data a second time.
            Destroy(gameObject);
            return;
        }
        else
        {
            // Keeps this object, and every reference it holds, alive when scenes are loaded or
            // unloaded.
            DontDestroyOnLoad(gameObject);
        }

        // Keep the screen awake
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Subscribes through Instance, which resolves to this object when it is the only manager
        // found.
        Instance.GameStateChanged += HandleGameStateChanged;

        isStarsEarned = new bool[3];
        cupcakesIndexs = new int[3];
        cupcakesCollectCount = new int[3];

        // Must be allocated before PoupulateItemsLists, which writes slots 0 through 3.
        charactersDefaultOutfit = new OutFit[4];
        PoupulateItemsLists();
    }
    // Use this for initialization
    private void Start()
    {

    }
    public void Bookobj()
    {
        // Spawns a new copy of the BooksCanvas prefab; only the most recent copy is remembered in
        // bookInstance.
        bookInstance = Instantiate(BooksCanvas) as GameObject;
    }
    public void DestoryBookFunc()
    {
        // Destroys the copy remembered by Bookobj; earlier copies are no longer referenced here.
        Destroy(bookInstance);
    }
    // Update is called once per frame
    public void Update()
    {
    }
    public void OnDestroy()
    {
        if (GameObject.FindGameObjectsWithTag("GameManager").Length < 1)
        {

        }
    }
    #endregion

#region GamePlay Methods
    public void PushTaskCompleteWindow()
    {
        // Both task-complete methods push a popup state onto the MenuManager stack rather than
        // changing state directly.
        Singleton<MenuManager>.Instance.PushMenu(GameState.TaskCompletePopup);
    }
    public void PushPremiumTaskCompleteWindow()
    {
        Singleton<MenuManager>.Instance.PushMenu(GameState.PremiumTaskCompletePopup);

    }
    /// <summary>
    /// Dispatches on currency type; any type other than Coins or Gems returns false without
    /// charging anything.
    /// </summary>
    bool DebitCurrency(int price, BaseItem.BaseData.CurrencyType currencyType) {
        switch(currencyType)
        {
            case BaseItem.BaseData.CurrencyType.Coins:
                return DebitCoins(price);
            case BaseItem.BaseData.CurrencyType.Gems:
                return DebitGems(price);
            default:
                return false;
        }
    }
    bool DebitCoins(int price)
    {
      
        // The check allows spending the whole balance: with 100 coins, a price of 100 leaves 0 and
        // returns true, while 101 returns false and changes nothing.
        if (price <= player.coins) {
            player.coins -= price;
            return true;
        }
        return false;
    }
    bool DebitGems(int price)
    {
        // Same rule for jewels: the balance is reduced only when it covers the full price.
        if (price <= player.jewels) 
        {
            player.jewels -= price;
            return true;
        }
        return false;
    }
    int ConvertCoinsToJewels(int coins)
    {
        // Integer division drops the remainder: 10 coins give 3 jewels, and 2 coins give 0.
        return coins / 3;
    }
    int ConvertJewelsToCoins(int jewels)
    {
        // Converting back multiplies by 3, so 10 coins become 3 jewels and then 9 coins, losing 1.
        return jewels* 3;
    }
    #endregion
#region List Creation and making data theed
    /// <summary>
    /// ****       Setup Data For The Game      ***
    /// 1) Setup The Lists For All Stages, Categories And Wardrobe Items.
    /// 2) Setup The Default Outfit For All 4 Kids. 
    /// </summary>
    public void PoupulateItemsLists()
    {
        // Each call replaces the current collections with fresh results from DataProvider, so any
        // references held elsewhere keep pointing at the old lists.
        targetPointsDictionary = DataProvider.getStagesBaseTargetPoints();
        premiumStageList = DataProvider.getPremiumStageData();
        stagesList = DataProvider.getStageData();
        stagesRewardDictionary = DataProvider.getStagesRewardData();
        categoryList = DataProvider.getCategoryData();
        categoriesDictionary = DataProvider.getCategoryDictionary();
        
        gownsList= DataProvider.getGownsData();
        shirtsList = DataProvider.getShirtsData();
        swimsuitsList = DataProvider.getSwimSuitsData();
        pantsList=DataProvider.getPantsData();
        skirtsList = DataProvider.getSkirtsData();
        hatsList = DataProvider.getHatsData();
        bagsList = DataProvider.getBagsData();
        jewelleryList = DataProvider.getJewelleryData();
        shoesList=DataProvider.getShoesData();
        accessoriesList =DataProvider.getAccessoriesData();
        hairsList= DataProvider.getHairData();
        charactersList = DataProvider.getCharactersData();

        // Character slot i takes gown and hair 10+i and shoe 9+i, so gownsList and hairsList need
        // at least 14 entries and shoesList at least 13; an entry that is not BaseItem.BaseData
        // becomes null through the as cast.
        charactersDefaultOutfit[0] = new OutFit(gownsList[10 ] as BaseItem.BaseData, null, null, null, null, hairsList[10] as BaseItem.BaseData, shoesList[9] as BaseItem.BaseData, null, null, null, null, null, null, null);
        charactersDefaultOutfit[1] = new OutFit(gownsList[11] as BaseItem.BaseData, null, null, null, null, hairsList[11] as BaseItem.BaseData, shoesList[10] as BaseItem.BaseData, null, null, null, null, null, null, null);
        charactersDefaultOutfit[2] = new OutFit(gownsList[12] as BaseItem.BaseData, null, null, null, null, hairsList[12] as BaseItem.BaseData, shoesList[11] as BaseItem.BaseData, null, null, null, null, null, null, null);
        charactersDefaultOutfit[3] = new OutFit(gownsList[13] as BaseItem.BaseData, null, null, null, null, hairsList[13] as BaseItem.BaseData, shoesList[12] as BaseItem.BaseData, null, null, null, null, null, null, null);
    }
    #endregion
    #region In-Game Purchasing
    public bool InitiatePurchase()
    {
        bool isSuccessfull = false;
        // With no item selected, the method returns false and nothing is debited.
        if (itemToPurchase != null) {
            if (itemToPurchase.baseData.currencyType == BaseItem.BaseData.CurrencyType.Coins) {
                // The price goes through an int cast before the debit; the item is unlocked,
                // refreshed and worn only after the debit succeeds.
                isSuccessfull = DebitCoins((int)itemToPurchase.baseData.price);
                if (isSuccessfull) {
                    itemToPurchase.UnlockItem ();
                    itemToPurchase.ApplyUIChanges ();
                    // SendMessage calls WearRecentlyUnlockedItem by name on the item's GameObject,
                    // so a component there must define a method with that exact name.
                    itemToPurchase.SendMessage ("WearRecentlyUnlockedItem");
                }
            } else if (itemToPurchase.baseData.currencyType == BaseItem.BaseData.CurrencyType.Gems) {
                isSuccessfull = DebitGems ((int)itemToPurchase.baseData.price);
                if (isSuccessfull) {
                    itemToPurchase.UnlockItem ();
                    itemToPurchase.ApplyUIChanges ();
                    itemToPurchase.SendMessage ("WearRecentlyUnlockedItem");
                }
                
            }
        }
        // False covers three cases: no item selected, a currency other than Coins or Gems, or a
        // balance that is too low.
        return isSuccessfull;
    }
    public bool InitiateCharacterPurchase()
    {
        bool isSuccessfull = false;
        if (characterToPurchase != null)
        {
            // Unlike the item path, a purchased character is unlocked and refreshed but not
            // equipped.
            if (characterToPurchase.characterData.currencyType == BaseCharacter.CharacterData.CurrencyType.Coins)
            {
                isSuccessfull = DebitCoins(characterToPurchase.characterData.price);
                if (isSuccessfull)
                {
                    characterToPurchase.UnlockCharacter();
                    characterToPurchase.ApplyUIChanges();
                }
            }
            else if (characterToPurchase.characterData.currencyType == BaseCharacter.CharacterData.CurrencyType.Gems)
            {
                isSuccessfull = DebitGems(characterToPurchase.characterData.price);
                if (isSuccessfull)
                {
                    characterToPurchase.UnlockCharacter();
                    characterToPurchase.ApplyUIChanges();
                }

            }
        }
        return isSuccessfull;
    }
    /// <summary>
    /// Follows the same debit-then-unlock order as the item and character purchases, using the
    /// stage's own price and currency type.
    /// </summary>
    public bool InitiateStagePurchase()
    {
        bool isSuccessfull = false;
        if (stageToPurchase != null)
        {
            if (stageToPurchase.baseStageData.currencyType == BaseStage.BaseStageData.CurrencyType.Coins)
            {
                isSuccessfull = DebitCoins((int)stageToPurchase.baseStageData.price);
                if (isSuccessfull)
                {
                    stageToPurchase.UnlockStage();
                    stageToPurchase.ApplyUIChanges();
                }
            }
            else if (stageToPurchase.baseStageData.currencyType == BaseStage.BaseStageData.CurrencyType.Gems)
            {
                isSuccessfull = DebitGems((int)stageToPurchase.baseStageData.price);
                if (isSuccessfull)
                {
                    stageToPurchase.UnlockStage();
                    stageToPurchase.ApplyUIChanges();
                }

            }
        }
        return isSuccessfull;
    }


#endregion
    private GameObject bookInstance;
    /// <summary>
    /// Makes up to five random picks, with repeats allowed, and returns the name of the first
    /// unlocked stage; the lookup needs a non-empty stagesList.
    /// </summary>
    public string getNameFromUnlockedStages()
    {
        for (int i = 0; i < 5; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so every index from 0 to
            // Count-1 can be chosen.
            int eventIndex = UnityEngine.Random.Range(0, GameManager.Instance.stagesList.Count);
            // A throwaway BaseStage wraps the stored data only so its fields can be read through
            // baseStageData.
            BaseStage tempStage = new BaseStage();
            tempStage.baseStageData = (Instance.stagesList[eventIndex] as BaseStage.BaseStageData);
            if (tempStage.baseStageData.isLocked == false)
            {
                Debug.Log("Unlock Stage Name = " + tempStage.baseStageData.stageName);
                // Storing the picked index lets later code focus that stage; when all five picks
                // are locked, this field keeps its old value.
                GameManager.Instance.setFocusOnAfterBakery = eventIndex;
                return tempStage.baseStageData.stageName;
            }
        }
        // Returned when none of the five picks was unlocked, so a caller can still get a name when
        // most stages are locked.
        return "Sorority House Invite";
    }
}
