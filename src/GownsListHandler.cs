/*
 * Fills the gowns grid at Start, putting the entry at index 10 plus the selected character index
 * first and then entries 0 through 9. For character index 2 that gives entry 12, then 0 to 9.
 * Other entries past 9 are not shown, and the list needs at least 11 plus the index entries.
 */
using UnityEngine;
using System.Collections;

public class GownsListHandler : ListItemHandler 
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.gownsList);
	}
	public override void UpdateItemList()
	{
		BaseItem[] items = transform.GetComponentsInChildren<Gown>(true);
		
		foreach (BaseItem itemEntry in items) 
		{
			itemEntry.ApplyUIChanges();
		}
		itemGrid.Reposition();
	}
	public override void GenerateItemList(ArrayList itemList)
	{
		GameObject item = NGUITools.AddChild(gameObject,itemPrefab);
		Gown baseItem = item.GetComponent<Gown>();
		baseItem.baseData=(Gown.GownData)itemList[10+GameManager.Instance.selectedCharacterIndex];
		baseItem.name = baseItem.baseData.itemId;
		baseItem.ApplyUIChanges();

		for(int i=0;i<10;i++)
		{
			GameObject _item = NGUITools.AddChild(gameObject,itemPrefab);
			Gown _baseItem = _item.GetComponent<Gown>();
			_baseItem.baseData=(Gown.GownData)itemList[i];
			_baseItem.name = _baseItem.baseData.itemId;
			_baseItem.ApplyUIChanges();
		}
		itemGrid.Reposition();
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
