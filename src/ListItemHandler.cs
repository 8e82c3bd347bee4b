/*
 * Serves as the base for the closet's item lists, holding the prefab and grid that subclasses use.
 * Its virtual methods refresh or build children generically over BaseItem.
 */
using UnityEngine;
using System.Collections;

public class ListItemHandler : MonoBehaviour 
{
	public GameObject itemPrefab;
	public UIGrid itemGrid;
	public enum ItemCategory{
		Gowns,
		Shirts,
		Pants,
		Skirts,
		SwimSuits,
		Shoes,
		Hairs,
		Hats,
		Bags,
		Accessories,
		Jewellery,
	}
	public ItemCategory itemCategory;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public virtual void UpdateItemList ()
	{
		BaseItem[] items = transform.GetComponentsInChildren<BaseItem>(true);

		foreach (BaseItem itemEntry in items) 
		{
			itemEntry.ApplyUIChanges();
		}
		itemGrid.Reposition();
	}
	public virtual void GenerateItemList(ArrayList itemList)
	{
		for(int i=0;i<itemList.Count;i++)
		{
			GameObject item = NGUITools.AddChild(gameObject,itemPrefab);
			BaseItem baseItem = item.GetComponent<BaseItem>();
			BaseItem.BaseData itemData= (BaseItem.BaseData)itemList[i];
			// Unlike the subclasses, which assign the list entry directly, this passes the prefab
			// component's existing baseData to the entry's Clone and names the object from that
			// baseData.
			itemData.Clone(baseItem.baseData);
			item.name=baseItem.baseData.itemId;
			baseItem.ApplyUIChanges();
		}
		itemGrid.Reposition();
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
