/*
 * Represents one selectable character thumbnail. ApplyUIChanges loads its texture, reads saved
 * preferences to set the lock state, and shows a price and currency icon for locked characters.
 * OnClick records the selection in GameManager before notifying an ancestor. UnlockCharacter
 * writes the preference key id + "_" + name that ApplyUIChanges reads later.
 */
using UnityEngine;

public class BaseCharacter : MonoBehaviour {

    public UITexture characterTexture;
    public GameObject lockObject;
    public UILabel priceLabel;
    public UISprite currencyIcon;

    public class CharacterData
    {
        public string id;
        public string name;
        public string gridImageId;
        public string gridLockedImageId;
        public bool isLocked;
        public int rank;

        public enum CurrencyType { Coins = 0, Gems, Tickets , IAP };
        public CurrencyType currencyType = CurrencyType.Gems;
        public int price;

        public CharacterData() { }

        public CharacterData(string id, string name, string gridImageId, string gridLockedImageId, bool isLocked, int rank, CurrencyType currencyType, int price)
        {
            this.id = id;
            this.name = name;
            this.gridImageId = gridImageId;
            this.gridLockedImageId = gridLockedImageId;
            this.isLocked = isLocked;
            this.rank = rank;
            this.currencyType = currencyType;
            this.price = price;
        }

        /// <summary>
        /// Copies this record's fields into the argument, overwriting its previous values.
        /// </summary>
        public virtual void Clone(CharacterData objToClone)
        {
            objToClone.id = this.id;
            objToClone.name = this.name;
            objToClone.gridImageId = this.gridImageId;
            objToClone.gridLockedImageId = this.gridLockedImageId;
            objToClone.isLocked = this.isLocked;
            objToClone.rank = this.rank;
            objToClone.currencyType = this.currencyType;
            objToClone.price = this.price;

        }
    }

    public CharacterData characterData;

    // Use this for initialization
    void Start () {
	
	}
	
    public void OnClick()
    {
       
        // Both branches set the same index and send the same message. They differ only in whether
        // GameManager.characterToPurchase is cleared or points at this locked character, so
        // choosing an unlocked character drops any earlier purchase target.
        if (!characterData.isLocked)
        {
            GameManager.Instance.characterToPurchase = null;
            // Ids are 1-based numeric strings turned into a 0-based index: id "3" gives 2. A
            // non-numeric id makes int.Parse throw before the message is sent.
            GameManager.Instance.selectedCharacterIndex = int.Parse(characterData.id) - 1;
            SendMessageUpwards("OnCharacterClicked", gameObject.transform.gameObject);
            Debug.Log(GameManager.Instance.selectedCharacterIndex);
        }
        else
        {
            GameManager.Instance.characterToPurchase = this;
            GameManager.Instance.selectedCharacterIndex = int.Parse(characterData.id) - 1;
            SendMessageUpwards("OnCharacterClicked", gameObject.transform.gameObject);
            Debug.Log(GameManager.Instance.selectedCharacterIndex);
        }
        NuttySoundManager.Instance.PlaySoundIfNotPlaying(ClipState.Kitchen_Bar_up);
    }

	// Update is called once per frame
	void Update () {
	}

    public virtual void ApplyUIChanges()
    {

        // The thumbnail is loaded from the Resources folder CharactersThumbnails using gridImageId
        // as the file name.
        characterTexture.mainTexture = Resources.Load<Texture>("CharactersThumbnails/" + characterData.gridImageId);
        characterTexture.MakePixelPerfect();

        if (lockObject != null)
        {
            // Unlocked only when the stored value is "True"; a missing key defaults to "false", so
            // the character stays locked.
            characterData.isLocked = !(PlayerPrefs.GetString(characterData.id + "_" + characterData.name, "false").CompareTo("True") == 0 ? true : false);
            if (!characterData.isLocked)
            {
                lockObject.SetActive(false);
            }

            else
            {
                lockObject.SetActive(true);
                // Joining with an empty string turns the int price into text, so 250 shows as
                // "250".
                priceLabel.text = characterData.price + "";

                // IAP matches none of these branches, so the icon keeps whatever sprite it already
                // had.
                if (characterData.currencyType == CharacterData.CurrencyType.Coins)
                {
                    currencyIcon.spriteName = "coin";
                }
                else if (characterData.currencyType == CharacterData.CurrencyType.Gems)
                {
                    currencyIcon.spriteName = "gems";
                }
                else if (characterData.currencyType == CharacterData.CurrencyType.Tickets)
                {
                    currencyIcon.spriteName = "ticket";
                }
            }
        }

    }

    public virtual void UnlockCharacter()
    {
        characterData.isLocked = false;
        PlayerPrefs.SetString(characterData.id + "_" + characterData.name, "True");
        PlayerPrefs.Save();
    }
}
