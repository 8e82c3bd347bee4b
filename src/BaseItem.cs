/*
 * Controls one wearable item tile. Both ApplyUIChanges overloads read saved preferences to set the
 * lock state and show a price and currency icon when locked; the overload that takes a path also
 * loads the thumbnail. Clicking a locked item stores it in GameManager and opens the purchase
 * popup, while an unlocked item goes to the dress controller to be worn. The lock key is itemId +
 * "_" + itemMaterialId, written by UnlockItem, after which WearRecentlyUnlockedItem can put the
 * item on.
 */
using UnityEngine;

public class BaseItem : MonoBehaviour {

    public UITexture itemTexture;
    public GameObject lockObject;
    public UILabel priceLabel;
    public UISprite currencyIcon;


    /// <summary>
    /// Item record; with the parameterless constructor both point values start at 0 and isLocked
    /// starts as true.
    /// </summary>
    public class BaseData
    {
        public string itemId;
        public string categoryId;
        public string itemName;
        public string gridImageId;
        
        public string itemMaterialId;
        public int itemMeshId;
        public float points_formal = 0.0f;
        public float points_casual = 0.0f;
        public enum CurrencyType { Coins = 0, Gems, Tickets, IAP };
        public CurrencyType currencyType;
        public float price;
        public bool isLocked = true;

        public BaseData() { }

        public BaseData(string itemId, string categoryId, string itemName, string gridImageId, string itemMaterialId, int itemMeshId, float points_formal, float points_casual, CurrencyType currencyType, float price, bool isLocked = true)
        {
            this.itemId = itemId;
            this.categoryId = categoryId;
            this.itemName = itemName;
            this.gridImageId = gridImageId;
         
            this.itemMaterialId = itemMaterialId;
            this.itemMeshId = itemMeshId;
            this.currencyType = currencyType;
            this.points_casual = points_casual;
            this.points_formal = points_formal;
            this.price = price;
            this.isLocked = isLocked;
        
        }

        /// <summary>
        /// The parameter order differs from the constructor: itemMeshId comes before itemMaterialId
        /// here, so a positional argument list cannot be copied between the two.
        /// </summary>
        public virtual void InitializeItem(string itemId, string categoryId, string itemName, string gridImageId, int itemMeshId , string itemMaterialId, float points_formal, float points_casual, CurrencyType currencyType, float price, bool isLocked = true)
        {
            this.itemId = itemId;
            this.categoryId = categoryId;
            this.itemName = itemName;
            this.gridImageId = gridImageId;
            
            this.itemMaterialId = itemMaterialId;
            this.itemMeshId = itemMeshId;
            this.currencyType = currencyType;
            this.points_casual = points_casual;
            this.points_formal = points_formal;

            this.price = price;
            this.isLocked = isLocked;
        }

        /// <summary>
        /// Copies from the argument into this instance, the reverse of Clone's direction.
        /// </summary>
        public virtual void InitializeItem(BaseData item)
        {
            this.itemId = item.itemId;
            this.categoryId = item.categoryId;
            this.itemName = item.itemName;
            this.gridImageId = item.gridImageId;
            this.itemMaterialId = item.itemMaterialId;
            this.itemMeshId = item.itemMeshId;
            this.currencyType = item.currencyType;
            this.points_casual = item.points_casual;
            this.points_formal = item.points_formal;
            this.price = item.price;
            this.isLocked = item.isLocked;
        }

        /// <summary>
        /// Copies this instance's fields into the argument, overwriting it.
        /// </summary>
        public virtual void Clone(BaseData objToClone)
        {
            objToClone.itemId = this.itemId;
            objToClone.categoryId = this.categoryId;
            objToClone.itemName = this.itemName;
            objToClone.gridImageId = this.gridImageId;
            objToClone.itemMaterialId = this.itemMaterialId;
            objToClone.itemMeshId = itemMeshId;
            objToClone.currencyType = this.currencyType;
            objToClone.points_casual = this.points_casual;
            objToClone.points_formal = this.points_formal;
            objToClone.price = this.price;
            objToClone.isLocked = this.isLocked;
        }
    }

    public BaseData baseData;

    // Use this for initialization
    void Start () {
	
	}
	
    public virtual void OnClick()
    {
        if (baseData.isLocked)
        {
            // The tile is stored in GameManager before PushMenu runs, so it is already set when
            // the purchase popup opens.
            GameManager.Instance.itemToPurchase = this;
            MenuManager.Instance.PushMenu(GameManager.GameState.ItemPurchasePopup);
        }
        else
        {
            GameManager.Instance.characterDressController.ChangeItem(baseData);
        }
    }

    public virtual void ApplyUIChanges()
    {
        if(lockObject != null)
        {
            // Unlocked only if the stored string is "True"; a missing key defaults to "false". For
            // example, itemId "7" with itemMaterialId "red" reads the key "7_red", so one item id
            // in different materials is unlocked separately.
            baseData.isLocked = !(PlayerPrefs.GetString(baseData.itemId + "_" + baseData.itemMaterialId, "false").CompareTo("True") == 0 ? true : false);
            if (!baseData.isLocked)
            {
                lockObject.SetActive(false);
            }

            else
            {
                lockObject.SetActive(true);
                // Because price is a float, 50 shows as "50" and 2.5 as "2.5".
                priceLabel.text = baseData.price + "";
                
                // IAP has no branch and leaves the current icon sprite in place.
                if (baseData.currencyType == BaseData.CurrencyType.Coins)
                {
                    currencyIcon.spriteName = "coin";
                }
                else if (baseData.currencyType == BaseData.CurrencyType.Gems)
                {
                    currencyIcon.spriteName = "gems";
                }
                else if (baseData.currencyType == BaseData.CurrencyType.Tickets)
                {
                    currencyIcon.spriteName = "ticket";
                }
            }
        }
    }

    /// <summary>
    /// resourcePath is joined directly to gridImageId, so it needs its own trailing separator:
    /// "Items/" with gridImageId "a1" loads "Items/a1".
    /// </summary>
    public virtual void ApplyUIChanges(string resourcePath)
    {
        itemTexture.mainTexture = Resources.Load<Texture>(resourcePath + baseData.gridImageId);
        itemTexture.MakePixelPerfect();

        if (lockObject != null)
        {
            // Same lock derivation and price display as the parameterless overload, run after the
            // texture is loaded.
            baseData.isLocked = !(PlayerPrefs.GetString(baseData.itemId + "_" + baseData.itemMaterialId, "false").CompareTo("True") == 0 ? true : false);
            if (!baseData.isLocked)
            {
                lockObject.SetActive(false);
            }

            else
            {
                lockObject.SetActive(true);
                priceLabel.text = baseData.price + "";

                if (baseData.currencyType == BaseData.CurrencyType.Coins)
                {
                    currencyIcon.spriteName = "coin";
                }
                else if (baseData.currencyType == BaseData.CurrencyType.Gems)
                {
                    currencyIcon.spriteName = "gems";
                }
                else if (baseData.currencyType == BaseData.CurrencyType.Tickets)
                {
                    currencyIcon.spriteName = "ticket";
                }
            }
        }

    }

    public virtual void UnlockItem()
    {
        baseData.isLocked = false;
        PlayerPrefs.SetString(baseData.itemId + "_" + baseData.itemMaterialId, "True");
        PlayerPrefs.Save();
    }

    public virtual void WearRecentlyUnlockedItem()
    {
        // Does nothing while the item is locked, so it only dresses the item once UnlockItem or
        // saved data has cleared the lock.
        if(!baseData.isLocked)
        {
            GameManager.Instance.characterDressController.ChangeItem(baseData);
        }
    }
}
