/*
 * Fills the hair grid at Start with entry 10 plus selectedCharacterIndex first and then entries 0
 * through 9, so index 1 yields entry 11 followed by 0 to 9.
 */
using UnityEngine;
using System.Collections;

public class HairsListHandler : ListItemHandler 
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.hairsList);
	}
	public override void UpdateItemList()
	{
		// Refreshes every Hairs child, inactive ones included, then re-lays out the grid.
		BaseItem[] items = transform.GetComponentsInChildren<Hairs>(true);
		
		foreach (BaseItem itemEntry in items) 
		{
			itemEntry.ApplyUIChanges();
		}
		itemGrid.Reposition();
	}
	public override void 
		GenerateItemList(ArrayList itemList)
	{
		GameObject item = NGUITools.AddChild(gameObject,itemPrefab);
		Hairs baseItem = item.GetComponent<Hairs>();
		// Throws if the list has fewer than 11 plus the index entries.
		baseItem.baseData=(Hairs.HairData)itemList[10+GameManager.Instance.selectedCharacterIndex];
		baseItem.name = baseItem.baseData.itemId;
		baseItem.ApplyUIChanges();

		for(int i=0;i<10;i++)
		{
			GameObject _item = NGUITools.AddChild(gameObject,itemPrefab);
			Hairs _baseItem = _item.GetComponent<Hairs>();
			_baseItem.baseData=(Hairs.HairData)itemList[i];
			_baseItem.name = _baseItem.baseData.itemId;
			_baseItem.ApplyUIChanges();
		}

		itemGrid.Reposition();
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
