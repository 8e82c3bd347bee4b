/*
 * Represents one stage button holding that stage's rules and reward data. It reads saved
 * preferences to set the lock state, and on click it stores its data in GameManager and opens
 * either the locked or the unlocked details popup. Player preferences also hold a star count and a
 * play counter for each stage, keyed by stageId. The lock key is stageId + "_" + stageName,
 * written by UnlockStage and read by ApplyUIChanges.
 */
using UnityEngine;
using System.Collections.Generic;


public class BaseStage : MonoBehaviour {

    #region SERIALIZABLE CLASSES

    /// <summary>
    /// Reward record for a stage; Clone assigns the list reference, so the source and the target
    /// share one rewardedCategoryIds list.
    /// </summary>
    public class StageReward
    {
        public string stageId;
        public int gems;
        public int cash;
        public List<string> rewardedCategoryIds;

        public StageReward() { }

        public StageReward(string stageId, int gems, int cash, List<string> rewardedCategoryIds)
        {
            this.stageId = stageId;
            this.gems = gems;
            this.cash = cash;
            this.rewardedCategoryIds = rewardedCategoryIds;
        }

        public void Clone(StageReward objectToClone)
        {
            objectToClone.stageId = this.stageId;
            objectToClone.gems = this.gems;
            objectToClone.cash = this.cash;
            objectToClone.rewardedCategoryIds = this.rewardedCategoryIds;
        }
    }

    

    /// <summary>
    /// Stage rules record; as with StageReward, Clone shares the two id lists with the target
    /// instead of copying their contents.
    /// </summary>
    public class BaseStageData
    {
        public string stageId;
        public enum StageCategory { Formal = 0, Casual };
        public StageCategory stageCategory;
        public List<string> unlockedCategoryIds;
        public List<string> mandatoryCategoryIds;
        public string stageName;
        public string stageDescription;
        public bool isLocked;
        public int stageTargetPoints;
        public int stageScoreMultiplier;

        public float price;
        public enum CurrencyType { Coins = 0, Gems, Tickets, IAP };
        public CurrencyType currencyType;

        public BaseStageData() { }

        public BaseStageData(string stageId, string stageName, StageCategory stageCategory, string stageDescription, int stageTargetPoints, int stageScoreMultiplier, List<string> unlockedCategoryIds, List<string> mandatoryCategoryIds,  CurrencyType currencyType, float price, bool isLocked)
        {
            this.stageId = stageId;
            this.stageCategory = stageCategory;
            this.unlockedCategoryIds = unlockedCategoryIds;
            this.mandatoryCategoryIds = mandatoryCategoryIds;
            this.stageName = stageName;
            this.stageDescription = stageDescription;
            this.isLocked = isLocked;
            this.stageTargetPoints = stageTargetPoints;
            this.stageScoreMultiplier = stageScoreMultiplier;
            this.price = price;
            this.currencyType = currencyType;
        }

        public void Clone(BaseStageData objectToClone)
        {
            objectToClone.stageId = this.stageId;
            objectToClone.stageCategory = this.stageCategory;
            objectToClone.unlockedCategoryIds = this.unlockedCategoryIds;
            objectToClone.mandatoryCategoryIds = this.mandatoryCategoryIds;
            objectToClone.stageName = this.stageName;
            objectToClone.stageDescription = this.stageDescription;
            objectToClone.isLocked = this.isLocked;
            objectToClone.stageTargetPoints = this.stageTargetPoints;
            objectToClone.stageScoreMultiplier = this.stageScoreMultiplier;
            objectToClone.price = price = this.price;
            objectToClone.currencyType = currencyType;
        }
    }
    #endregion

    public BaseStageData baseStageData;
    public StageReward baseStageReward;

    /*UI-Related*/
    public GameObject lockObject;
    public UILabel stageName;
    public UILabel stageCurrencyLabel;
    public UISprite stageCurrencyIcon;

    public UISprite stageNameBg;

    public string unlockButtonSprite;
    public string LockButtonSprite;


    /// <summary>
    /// Creating both records here means baseStageData and baseStageReward are non-null before any
    /// data is assigned to them.
    /// </summary>
    public BaseStage()
    {
        baseStageData = new BaseStageData();
        baseStageReward = new StageReward();
    }
    /// <summary>
    /// Copies this stage's data and UI references into the argument, which then points at the same
    /// labels, sprites and lock object as this stage.
    /// </summary>
    public void CloneStage(BaseStage stageToClone)
    {
        baseStageData.Clone(stageToClone.baseStageData);
        baseStageReward.Clone(stageToClone.baseStageReward);

        stageToClone.lockObject = lockObject;
        stageToClone.stageName = stageName;
        stageToClone.stageCurrencyLabel = stageCurrencyLabel;
        stageToClone.stageCurrencyIcon = stageCurrencyIcon;
        stageToClone.stageNameBg = stageNameBg;
    }

    public virtual void OnClick()
    {
        GameManager.Instance.selectedStageData = new BaseStageData();
        // GameManager gets this stage's own data object, so later changes to it, such as
        // UnlockStage clearing isLocked, are visible through selectedStageData.
        GameManager.Instance.selectedStageData = baseStageData;

        if (baseStageData.isLocked)
        {
            // stageToPurchase is set only for locked stages and left unchanged otherwise.
            GameManager.Instance.stageToPurchase = this;
            MenuManager.Instance.PushMenu(GameManager.GameState.LockedStageDetailsPopup);
        }
        else
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.UnlockedStageDetailsPopup);
        }
    }

    public virtual void ApplyUIChanges()
    {
        // The name label is always set, but the lock state is refreshed only when lockObject
        // exists.
        stageName.text = baseStageData.stageName;

        if (lockObject != null)
        {
            // Unlocked only if the stored value is "True"; a missing key defaults to "false", so a
            // stage with no saved value starts locked.
            baseStageData.isLocked = !(PlayerPrefs.GetString(baseStageData.stageId + "_" + baseStageData.stageName, "false").CompareTo("True") == 0 ? true : false);
            Debug.Log("Stage Lock Status: " + baseStageData.isLocked);
            if (!baseStageData.isLocked)
            {
                lockObject.SetActive(false);
                // The name background swaps between the sprite names held in unlockButtonSprite
                // and LockButtonSprite.
                stageNameBg.spriteName = unlockButtonSprite;
                stageNameBg.MakePixelPerfect();
            }

            else
            {
                lockObject.SetActive(true);
                stageCurrencyLabel.text = baseStageData.price + "";
                stageNameBg.spriteName = LockButtonSprite;
                stageNameBg.MakePixelPerfect();
                
            }
        }
    }

    public virtual void UnlockStage()
    {
        baseStageData.isLocked = false;
        PlayerPrefs.SetString(baseStageData.stageId + "_" + baseStageData.stageName, "True");
        PlayerPrefs.Save();
    }

    public virtual void SetStageStars(int stars)
    {
        PlayerPrefs.SetInt("STARS_" + baseStageData.stageId, stars);
        PlayerPrefs.Save();
    }

    public virtual int GetStageStars()
    {
        // A stage with no saved stars reports 0.
        return PlayerPrefs.GetInt("STARS_" + baseStageData.stageId, 0);
    }

    public virtual int GetStagePlayCounter()
    {
        // A missing counter is created as 0 and saved, so the key exists after the first call.
        if (PlayerPrefs.HasKey(baseStageData.stageId + "_PLAY_COUNT"))
        {
            return PlayerPrefs.GetInt(baseStageData.stageId + "_PLAY_COUNT", 0);
        }

        else
        {
            PlayerPrefs.SetInt(baseStageData.stageId + "_PLAY_COUNT", 0);
            PlayerPrefs.Save();
            return PlayerPrefs.GetInt(baseStageData.stageId + "_PLAY_COUNT", 0);
        }
    }

    public virtual void IncrementPlayCounter()
    {
        // Reads the counter and then writes it back plus one: 0 becomes 1 on the first play and 1
        // becomes 2 on the next.
        PlayerPrefs.SetInt(baseStageData.stageId + "_PLAY_COUNT", GetStagePlayCounter() + 1);
        PlayerPrefs.Save();
    }
}
