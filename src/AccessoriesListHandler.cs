/*
 * Fills the accessories grid from GameManager's accessoriesList at Start, one prefab instance per
 * entry, and can later refresh every Accessories child and re-lay out the grid.
 */
using UnityEngine;
using System.Collections;

public class AccessoriesListHandler : ListItemHandler 
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.accessoriesList);
	}
	public override void UpdateItemList()
	{
		// Passing true includes inactive children, so hidden entries are refreshed too.
		BaseItem[] items = transform.GetComponentsInChildren<Accessories>(true);
		
		foreach (BaseItem itemEntry in items) 
		{
			itemEntry.ApplyUIChanges();
		}
		itemGrid.Reposition();
	}
	public override void 
		GenerateItemList(ArrayList itemList)
	{
		for(int i=0;i<itemList.Count;i++)
		{
			GameObject item = NGUITools.AddChild(gameObject,itemPrefab);
			Accessories baseItem = item.GetComponent<Accessories>();
			baseItem.baseData=(BaseItem.BaseData)itemList[i];
			baseItem.name = baseItem.baseData.itemId;
			baseItem.ApplyUIChanges();
		}
		itemGrid.Reposition();
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
