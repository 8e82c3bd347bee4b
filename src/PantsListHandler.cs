/*
 * Generates one Pants child per pantsList entry at Start and refreshes all Pants children on
 * UpdateItemList, re-laying out the grid after either.
 */
using UnityEngine;
using System.Collections;

public class PantsListHandler : ListItemHandler 
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.pantsList);
	}
	public override void UpdateItemList()
	{
		BaseItem[] items = transform.GetComponentsInChildren<Pants>(true);
		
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
			Pants baseItem = item.GetComponent<Pants>();
			// The cast requires every pantsList entry to be a PantsData.
			baseItem.baseData=(Pants.PantsData)itemList[i];
			baseItem.name = baseItem.baseData.itemId;
			baseItem.ApplyUIChanges();
		}
		itemGrid.Reposition();
		// Scrolls back to the start once all children exist.
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
