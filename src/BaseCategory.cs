/*
 * Drives one category tile in a selection grid. ApplyUIChanges reads saved player preferences to
 * set the lock state, then sets the lock, star and sprite visuals. The click handlers either pass
 * the click up to a parent or show a short info popup. Unlock state is saved under categoryId +
 * "_" + categoryName: UnlockCategory writes it and ApplyUIChanges reads it back, so ApplyUIChanges
 * has to run after categoryData is assigned to show the right state.
 */
using UnityEngine;

public class BaseCategory : MonoBehaviour {

    public UISprite categorySprite;
    public GameObject lockObject;
    public GameObject infoObject;
    public GameObject infoPopUp;
    public GameObject starObject;
    public UILabel infoText;

    /// <summary>
    /// Plain record for a category; its Clone copies this instance's fields into the argument,
    /// overwriting it, rather than returning a new object.
    /// </summary>
    public class CategoryData
    {
        public string categoryId;
        public string categoryName;
        public string gridImageId;
        public string categoryDetails;
        public bool isLocked;
        public string infoText;

        public CategoryData() { }

        public CategoryData( string categoryId, string categoryName, string categoryDetails, string infoText, string gridImageId, bool  isLocked)
        {
            this.categoryId = categoryId;
            this.categoryName = categoryName;
            this.gridImageId = gridImageId;
            this.categoryDetails = categoryDetails;
            this.isLocked = isLocked;
            this.infoText = infoText;
        }

        public virtual void Clone(CategoryData objToClone)
        {
            objToClone.categoryId = this.categoryId;
            objToClone.categoryName = this.categoryName;
            objToClone.gridImageId = this.gridImageId;
            objToClone.categoryDetails = this.categoryDetails;
            objToClone.isLocked = this.isLocked;
            objToClone.infoText = this.infoText;

        }
    }

    public CategoryData categoryData;
    /// <summary>
    /// When true, ApplyUIChanges shows the star object on an unlocked tile.
    /// </summary>
    public bool isMandatory;

    // Use this for initialization
    void Start () {
	}
	
    public void OnCategoryClicked()
    {
        // Unlocked tiles send OnItemClicked up to the ancestors with this tile's GameObject;
        // locked tiles show the lock info popup instead.
        if (!categoryData.isLocked)
        {
            SendMessageUpwards("OnItemClicked", gameObject.transform.gameObject);
            // Only stages whose id contains "Stage01" also ask the dress controller to run
            // MandatoryCategoryCheck after the click.
            if (GameManager.Instance.selectedStageData.stageId.Contains("Stage01"))
            {
                GameManager.Instance.characterDressController.SendMessage("MandatoryCategoryCheck");
            }
        }
        else
        {
            OnLockClicked();
        }
    }
    public virtual void ApplyUIChanges()
    {
        // All indicators start hidden, so a reused tile does not keep visuals from its previous
        // data.
        if (lockObject != null) lockObject.SetActive(false);
        starObject.SetActive(false);
        infoObject.SetActive(false);

        if (lockObject != null)
        {

            // A stage whose id contains "Premium" treats the category as unlocked without reading
            // saved data.
            if (GameManager.Instance.selectedStageData.stageId.Contains("Premium"))
            {
                categoryData.isLocked = false;
            }
            else
            {
                // Unlocked only if the stored string equals "True", as UnlockCategory writes it; a
                // missing key falls back to "false" and the tile stays locked. For example,
                // categoryId "C1" with categoryName "Hats" reads the key "C1_Hats".
                categoryData.isLocked = !(PlayerPrefs.GetString(categoryData.categoryId + "_" + categoryData.categoryName, "false").CompareTo("True") == 0 ? true : false);
            }
            if (categoryData.isLocked)
            {
                lockObject.SetActive(true);
            }
            else
            {
                lockObject.SetActive(false);

                if (isMandatory)
                    starObject.SetActive(true);
            }
        }

        categorySprite.spriteName = categoryData.gridImageId;
        categorySprite.MakePixelPerfect();
    }

    public virtual void UnlockCategory()
    {
        categoryData.isLocked = false;

        PlayerPrefs.SetString(categoryData.categoryId + "_" + categoryData.categoryName, "True");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Toggles the highlight by suffix: "hat" becomes "hatgreen", and any name containing "green"
    /// goes back to gridImageId.
    /// </summary>
    public virtual void ToggleSelectedState()
    {
        if (categorySprite.spriteName.Contains("green"))
        {
            categorySprite.spriteName = categoryData.gridImageId;
            categorySprite.MakePixelPerfect();
        }
        else
        {
            categorySprite.spriteName = categorySprite.spriteName + "green";
            categorySprite.MakePixelPerfect();
        }
    }

    bool IsCategoryLocked()
    {
        return categoryData.isLocked;
    }

    public void OnLockClicked()
    {
        infoText.text = categoryData.infoText;
        infoPopUp.SetActive (true);
        // The popup closes itself after 1.5 seconds through OnInfoCloseButtonClicked; the other
        // popup handlers below use the same delay.
        Invoke("OnInfoCloseButtonClicked", 1.5f);
    }

    public void OnFeatureStarClicked()
    {
        infoText.text = "Mandatory Category";
        infoPopUp.SetActive(true);
        Invoke("OnInfoCloseButtonClicked", 1.5f);
    }

    public void OnInfoClicked()
    {
        infoText.text = "New Items Unlocked";
        infoPopUp.SetActive(true);
        Invoke("OnInfoCloseButtonClicked", 1.5f);
    }

    public void OnInfoCloseButtonClicked()
    {
        infoText.text = "";
        infoPopUp.SetActive(false);
    }

}
