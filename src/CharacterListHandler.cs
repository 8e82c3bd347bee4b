/*
 * Builds the character selection strip from GameManager's charactersList. It keeps the shown
 * model, highlighted thumbnail, name label and purchase candidate in step with
 * GameManager.Instance.selectedCharacterIndex. The next and previous buttons change that index
 * with wraparound, while a click on a thumbnail applies the index as it stands. Each step pauses
 * the model's spin tween and restarts it through a five-second Invoke. SetCharacter and
 * SetCategoryButtonState both index arrays by the selected index, so gridItems must be filled
 * before either runs.
 */
using UnityEngine;
using System.Collections;

public class CharacterListHandler : MonoBehaviour
{
	public UIScrollView categoriesScrollView;
	public GameObject      categoryPrefab                 ;
	public UIGrid          categoriesGrid                ;
	public UILabel characterNameLabel;
	public GameObject[]    gridItems;
	public GameObject   character;
	private TweenPosition scrollViewPosition;
	public RuntimeAnimatorController[]     deafultIdleAnimationController                 ;
	public UIButton watchVideoButton;
	// Use this for initialization
	void Start ()
	{
		// Start resets the selection to the first character and must fill gridItems before
		// OnCharacterClicked reads gridItems[0].
		GameManager.Instance.selectedCharacterIndex=0;
		gridItems=new GameObject[GameManager.Instance.charactersList.Count];
		GenerateCategoryList(GameManager.Instance.charactersList);
		OnCharacterClicked(gridItems[0]);
		character.GetComponent<TweenRotation>().enabled=false;
		Invoke("rotateCharacterAgain",5);
	}
	
	public virtual void UpdateCategoryList ()
	{
		BaseCharacter[] items = transform.GetComponentsInChildren<BaseCharacter>(true);
		
		foreach (BaseCharacter itemEntry in items) 
		{
			itemEntry.ApplyUIChanges();
		}
		categoriesGrid.Reposition();
	}
	public virtual void GenerateCategoryList(ArrayList itemList)
	{
		for(int i=0;i<itemList.Count;i++)
		{
			GameObject characterTexture = NGUITools.AddChild(gameObject,categoryPrefab);
			BaseCharacter baseCharacter = characterTexture.GetComponent<BaseCharacter>();
			baseCharacter.characterData = (BaseCharacter.CharacterData)itemList[i];
			characterTexture.name = baseCharacter.characterData.name;
			// Only unlocked entries get UnlockCharacter, and locked ones keep their locked state
			// for the purchase check.
			if(!baseCharacter.characterData.isLocked)
			{
				baseCharacter.UnlockCharacter();
			}
			baseCharacter.ApplyUIChanges();
			gridItems[i]=characterTexture;
		}
		categoriesGrid.Reposition();
		categoriesScrollView.ResetPosition();
	}
	public void OnCharacterClicked(GameObject characterButton)
	{
		// The model and highlight follow selectedCharacterIndex rather than the clicked button,
		// while the purchase candidate comes from the clicked button's data.
		SetCharacter();
		SetCategoryButtonState(gridItems[GameManager.Instance.selectedCharacterIndex]);
		BaseCharacter bc=characterButton.GetComponent<BaseCharacter>();
		if(bc.characterData.isLocked)
		{
			GameManager.Instance.characterToPurchase=bc;
		}
		else
		{
			GameManager.Instance.characterToPurchase=null;
		}
	}

	public void onPrevoiusButtonClicked()
	{
		// Stepping back from index 0 wraps to the last character, so with four characters 0
		// becomes 3.
		if(GameManager.Instance.selectedCharacterIndex<=0){
			GameManager.Instance.selectedCharacterIndex=GameManager.Instance.charactersList.Count-1;
		}else{
			GameManager.Instance.selectedCharacterIndex--;
			Debug.Log(GameManager.Instance.selectedCharacterIndex);
		}
		character.GetComponent<TweenRotation>().enabled=false;
		character.transform.rotation=Quaternion.AngleAxis(-180,Vector3.up);
		// Cancelling before invoking restarts the five-second delay, so the spin resumes five
		// seconds after the last click.
		CancelInvoke("rotateCharacterAgain");
		Invoke("rotateCharacterAgain",5);
		SetCharacter();
		SetCategoryButtonState(gridItems[GameManager.Instance.selectedCharacterIndex]);
		NuttySoundManager.Instance.PlaySound(ClipState.Kitchen_Bar_up);
		BaseCharacter bc=gridItems[GameManager.Instance.selectedCharacterIndex].GetComponent<BaseCharacter>();
		if(bc.characterData.isLocked)
		{
			GameManager.Instance.characterToPurchase=bc;
		}
		else
		{
			GameManager.Instance.characterToPurchase=null;
		}
	}

	public void onNextsButtonClicked()
	{
		// Stepping past the last index wraps to 0, so with four characters 3 becomes 0.
		if(GameManager.Instance.selectedCharacterIndex>=GameManager.Instance.charactersList.Count-1){
			GameManager.Instance.selectedCharacterIndex=0;
		}else{
			GameManager.Instance.selectedCharacterIndex++;
		}
		character.GetComponent<TweenRotation>().enabled=false;
		character.transform.rotation=Quaternion.AngleAxis(-180,Vector3.up);
		CancelInvoke("rotateCharacterAgain");
		Invoke("rotateCharacterAgain",5);
		SetCharacter();
		SetCategoryButtonState(gridItems[GameManager.Instance.selectedCharacterIndex]);
		NuttySoundManager.Instance.PlaySound(ClipState.Kitchen_Bar_up);
		BaseCharacter bc=gridItems[GameManager.Instance.selectedCharacterIndex].GetComponent<BaseCharacter>();
		if(bc.characterData.isLocked)
		{
			GameManager.Instance.characterToPurchase=bc;
		}
		else
		{
			GameManager.Instance.characterToPurchase=null;
		}
	}
	void rotateCharacterAgain(){
		character.GetComponent<TweenRotation>().enabled=true;
		// ResetToBeginning restarts the spin from its starting rotation instead of resuming
		// mid-turn.
		character.GetComponent<TweenRotation>().ResetToBeginning();
	}

	void SetCategoryButtonState(GameObject item)
	{
		// The watch-video button is enabled only while the first character is selected.
		if(GameManager.Instance.selectedCharacterIndex == 0)
		{
			watchVideoButton.isEnabled = true;
		}
		else
		{
			watchVideoButton.isEnabled = false;
		}
		for(int i=0;i<gridItems.Length;i++)
		{
			if(gridItems[i]!=item)
			{
				// Thumbnails load from Resources/CharactersThumbnails, using the locked image for
				// every other entry and the normal image plus the name label for the selected one.
				gridItems[i].GetComponent<UITexture>().mainTexture = 
					Resources.Load<Texture>("CharactersThumbnails/"+gridItems[i].GetComponent<BaseCharacter>().characterData.
					                                           gridLockedImageId);
			}
			else
			{
				gridItems[i].GetComponent<UITexture>().mainTexture = 
					Resources.Load<Texture>("CharactersThumbnails/"+gridItems[i].GetComponent<BaseCharacter>().characterData.
					                                           gridImageId);
				characterNameLabel.text=gridItems[i].GetComponent<BaseCharacter>().characterData.name;
			}
		}
	}
	void SetCharacter()
	{
		// charactersDefaultOutfit and deafultIdleAnimationController need an entry at every
		// character index.
		character.SendMessage("WearOutFit",(GameManager.Instance.charactersDefaultOutfit[GameManager.Instance.selectedCharacterIndex]));
		character.GetComponent<Animator>().runtimeAnimatorController=deafultIdleAnimationController[GameManager.Instance.selectedCharacterIndex];
	}
}
