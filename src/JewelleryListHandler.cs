/*
 * Builds the jewellery grid at Start from jewelleryList, one prefab child per entry in list order,
 * each cast to JewelleryData and named by its itemId.
 */
using UnityEngine;
using System.Collections;

public class JewelleryListHandler : ListItemHandler 
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.jewelleryList);
	}
	public override void UpdateItemList()
	{
		BaseItem[] items = transform.GetComponentsInChildren<Jewellery>(true);
		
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
			Jewellery baseItem = item.GetComponent<Jewellery>();
			baseItem.baseData=(Jewellery.JewelleryData)itemList[i];
			baseItem.name = baseItem.baseData.itemId;
			baseItem.ApplyUIChanges();
		}
		itemGrid.Reposition();
		// Runs once after the loop so the layout and scroll reset see all children, and the grid's
		// parent must hold a UIScrollView.
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
