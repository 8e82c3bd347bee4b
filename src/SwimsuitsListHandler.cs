/*
 * Fills the swimsuit grid at Start, one Swimsuits child per swimsuitsList entry in list order.
 * UpdateItemList later reapplies UI state to all of them, hidden ones included.
 */
using UnityEngine;
using System.Collections;

public class SwimsuitsListHandler : ListItemHandler 
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.swimsuitsList);
	}
	public override void UpdateItemList()
	{
		BaseItem[] items = transform.GetComponentsInChildren<Swimsuits>(true);
		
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
			Swimsuits baseItem = item.GetComponent<Swimsuits>();
			baseItem.baseData=(Swimsuits.SwimsuitData)itemList[i];
			baseItem.name = baseItem.baseData.itemId;
			baseItem.ApplyUIChanges();
		}
		// Layout runs once after the loop, and the grid's parent must carry a UIScrollView for the
		// reset.
		itemGrid.Reposition();
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
