/*
 * Builds one Bag child per entry of GameManager's bagsList at Start, wiring each to its data and
 * naming it by itemId, then lays out the grid and scrolls it back to the start.
 */
using UnityEngine;
using System.Collections;

public class BagsListHandler : ListItemHandler 
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.bagsList);
	}
	public override void UpdateItemList()
	{
		BaseItem[] items = transform.GetComponentsInChildren<Bag>(true);
		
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
			Bag baseItem = item.GetComponent<Bag>();
			baseItem.baseData=(BaseItem.BaseData)itemList[i];
			baseItem.name = baseItem.baseData.itemId;
			baseItem.ApplyUIChanges();
		}
		itemGrid.Reposition();
		// Requires the grid's parent to carry a UIScrollView.
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
