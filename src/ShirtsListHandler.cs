/*
 * Builds the shirts grid at Start with one Shirt child per shirtsList entry, each named by itemId.
 * On UpdateItemList it refreshes every Shirt child, hidden ones included.
 */
using UnityEngine;
using System.Collections;

public class ShirtsListHandler : ListItemHandler 
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.shirtsList);
	}
	public override void UpdateItemList()
	{
		BaseItem[] items = transform.GetComponentsInChildren<Shirt>(true);
		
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
			Shirt baseItem = item.GetComponent<Shirt>();
			// Each entry must be a ShirtData, or the cast throws.
			baseItem.baseData=(Shirt.ShirtData)itemList[i];
			baseItem.name = baseItem.baseData.itemId;
			baseItem.ApplyUIChanges();
		}
		itemGrid.Reposition();
		// Resets the scroll view after layout so the list opens at its start.
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
