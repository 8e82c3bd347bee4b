/*
 * Accessory items, whose grid images come from the Accessories folder.
 */
using UnityEngine;

public class Accessories : BaseItem
{
	public class AccessoriesData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Accessories/GridImages/");
	}
}
