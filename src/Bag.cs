/*
 * Bag items, which also take their grid images from the Accessories folder.
 */
using UnityEngine;

public class Bag : BaseItem
{
	public class BagData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Accessories/GridImages/");
	}
}
