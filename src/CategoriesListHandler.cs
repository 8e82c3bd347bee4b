/*
 * Builds the closet's category buttons from GameManager's category list and slides a panel of item
 * grids in or out when a button is clicked. Start prepares the panel tween and sizes gridItems
 * before generating buttons, because GenerateCategoryList stores each button into gridItems by
 * index. OnItemClicked reads and writes GameManager.Instance.selectedCategory, which decides
 * whether a click opens a category or closes the open one. It then picks the matching item grid
 * from itemsGridItems by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CategoriesListHandler : MonoBehaviour
{
	public UIScrollView categoriesScrollView;
	public GameObject      categoryPrefab                 ;
	public UIGrid          categoriesGrid                ;
	public GameObject	   scrollviewsParent;
	public GameObject	   crossButton;
	public GameObject      bgGrid;
	public UIScrollView	   itemGridScrollView;
	public GameObject[]    gridItems;
	public GameObject[]    itemsGridItems;
	private TweenPosition scrollViewPosition;
	// Use this for initialization
	void Start ()
	{
		scrollViewPosition=scrollviewsParent.GetComponent<TweenPosition>();
		// The tween runs between the panel's current spot and 165 units to its right, so
		// PlayForward slides it right and PlayReverse brings it back.
		scrollViewPosition.SetStartToCurrentValue();
		scrollViewPosition.to=scrollviewsParent.transform.localPosition+Vector3.right*165;
		gridItems=new GameObject[GameManager.Instance.categoryList.Count];
		GenerateCategoryList(GameManager.Instance.categoryList,
		                     GameManager.Instance.selectedStageData.unlockedCategoryIds,
		                     GameManager.Instance.selectedStageData.mandatoryCategoryIds);
	}
	
	public virtual void UpdateCategoryList ()
	{
		BaseCategory[] items = transform.GetComponentsInChildren<BaseCategory>(true);
		
		foreach (BaseCategory itemEntry in items) 
		{
			itemEntry.ApplyUIChanges();
		}
		categoriesGrid.Reposition();
	}
	public virtual void GenerateCategoryList(ArrayList itemList, 
	                                         List<string> unlockedCategoryIds,
	                                         List<string> mandatoryCategoryIds)
	{
		for(int i=0;i<itemList.Count;i++)
		{
			GameObject categoryObject = NGUITools.AddChild(gameObject,categoryPrefab);
			BaseCategory category = categoryObject.GetComponent<BaseCategory>();
			//create a instance of each object of the inventory item and set its basedata
			category.categoryData = (BaseCategory.CategoryData)itemList[i];
			categoryObject.name  = category.categoryData.categoryName;
			//if the category is unlocked for the selected stage and the stage is not premium then set it to unlocked
			if(unlockedCategoryIds.Contains(category.categoryData.categoryId)&&
			   !GameManager.Instance.selectedStageData.stageId.Contains("Premium"))
			{
				category.categoryData.isLocked=false;
				category.UnlockCategory();
			}
			//if the category is mandatory then set its status in the object
			if(mandatoryCategoryIds.Contains(category.categoryData.categoryId))
			{
				category.isMandatory=true;
			}
			category.ApplyUIChanges();
			gridItems[i]=categoryObject;
		}
		itemGridScrollView.ResetPosition();
		categoriesGrid.Reposition();
		// The categories scroll view is reset 0.1 seconds later by name through Invoke, not within
		// this call.
		Invoke("CategoriesScrollViewResetPosition",0.1f);
	}
	void CategoriesScrollViewResetPosition()
	{
		categoriesScrollView.ResetPosition();
	}
	public void OnItemClicked(GameObject item)
	{
		UniversalAnalytics.LogEvent("Gameplay Closet",item.name+"Button",item.name+"Button Click",1);
		bgGrid.SetActive(true);
		// Clicking a category other than the selected one opens it. Clicking the selected one
		// again slides the panel back and clears the selection, so the next click on it reopens
		// it.
		if(GameManager.Instance.selectedCategory!=item.GetComponent<BaseCategory>().categoryData.categoryId)
		{
			scrollviewsParent.GetComponent<TweenPosition>().PlayForward();
			GameManager.Instance.selectedCategory=item.GetComponent<BaseCategory>().categoryData.categoryId;
			SetCategoryButtonState(item);
			SetScrollViewItems(item);
		}
		else if(GameManager.Instance.selectedCategory==item.GetComponent<BaseCategory>().categoryData.categoryId)
		{
			scrollviewsParent.GetComponent<TweenPosition>().PlayReverse();
			GameManager.Instance.selectedCategory=null;
		}
		itemGridScrollView.ResetPosition();
	}
	void SetCategoryButtonState(GameObject item)
	{
		for(int i=0;i<gridItems.Length;i++)
		{
			if(gridItems[i]!=item)
			{
				// Every other button gets its gridImageId sprite back, and the clicked button's
				// sprite is left unchanged.
				gridItems[i].GetComponent<UISprite>().spriteName = 
					gridItems[i].GetComponent<BaseCategory>().categoryData.gridImageId;
			}
		}
	}
	void SetScrollViewItems(GameObject item)
	{
		for(int i=0;i<itemsGridItems.Length;i++)
		{
			// An item grid is shown only when its GameObject name equals the category's
			// categoryName, and all the others are hidden.
			if(item.GetComponent<BaseCategory>().categoryData.categoryName==itemsGridItems[i].name)
			{
				itemsGridItems[i].SetActive(true);
				itemsGridItems[i].GetComponent<UIGrid>().Reposition();
			}
			else
			{
				itemsGridItems[i].SetActive(false);
			}
		}
		itemGridScrollView.ResetPosition();
	}
}
