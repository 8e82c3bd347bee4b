/*
 * Creates a Hat child for each entry of hatsList at Start, sets its data and itemId name, then
 * repositions the grid and resets its parent scroll view.
 */
using UnityEngine;
using System.Collections;

public class HatsListHandler : ListItemHandler
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.hatsList);
	}
	public override void UpdateItemList()
	{
		// Refreshes every Hat child, including inactive ones, before re-laying out the grid.
		BaseItem[] items = transform.GetComponentsInChildren<Hat>(true);
		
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
			Hat baseItem = item.GetComponent<Hat>();
			baseItem.baseData=(Hat.HatData)itemList[i];
			baseItem.name = baseItem.baseData.itemId;
			baseItem.ApplyUIChanges();
		}
		itemGrid.Reposition();
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
}
