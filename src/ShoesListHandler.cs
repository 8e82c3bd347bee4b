/*
 * Fills the shoes grid at Start with entry 9 plus selectedCharacterIndex first, then entries 0 up
 * to Count minus 5.
 */
using UnityEngine;
using System.Collections;

public class ShoesListHandler : ListItemHandler 
{
	// Use this for initialization
	void Start () 
	{
		GenerateItemList(GameManager.Instance.shoesList);
	}
	public override void UpdateItemList()
	{
		BaseItem[] items = transform.GetComponentsInChildren<Shoes>(true);
		
		foreach (BaseItem itemEntry in items) 
		{
			itemEntry.ApplyUIChanges();
		}
		itemGrid.Reposition();
	}
	public override void 
		GenerateItemList(ArrayList itemList)
	{
		GameObject item = NGUITools.AddChild(gameObject,itemPrefab);
		Shoes baseItem = item.GetComponent<Shoes>();
		baseItem.baseData=(Shoes.ShoesData)itemList[9+GameManager.Instance.selectedCharacterIndex];
		baseItem.name = baseItem.baseData.itemId;
		baseItem.ApplyUIChanges();

		// With 13 entries and character index 1, entry 10 comes first and the loop adds entries 0
		// to 8, so of the last four entries only the one picked by character index is shown.
		for(int i=0;i<itemList.Count-4;i++)
		{
			GameObject _item = NGUITools.AddChild(gameObject,itemPrefab);
			Shoes _baseItem = _item.GetComponent<Shoes>();
			_baseItem.baseData=(Shoes.ShoesData)itemList[i];
			_baseItem.name = _baseItem.baseData.itemId;
			_baseItem.ApplyUIChanges();
		}
		itemGrid.Reposition();
		itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
}
