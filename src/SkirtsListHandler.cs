/*
 * Creates one Skirt child per skirtsList entry at Start, casts its data to SkirtData and names it
 * by itemId, then lays out the grid and resets the scroll view.
 */
using UnityEngine;
using System.Collections;

public class SkirtsListHandler : ListItemHandler 
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.skirtsList);
	}
	public override void UpdateItemList()
	{
		// Inactive Skirt children are included, so hidden entries refresh as well.
		BaseItem[] items = transform.GetComponentsInChildren<Skirt>(true);
		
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
			Skirt baseItem = item.GetComponent<Skirt>();
			baseItem.baseData=(Skirt.SkirtData)itemList[i];
			baseItem.name = baseItem.baseData.itemId;
			baseItem.ApplyUIChanges();
		}
		itemGrid.Reposition();
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
