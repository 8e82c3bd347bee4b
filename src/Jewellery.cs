/*
 * Passes the accessories grid-image folder to the shared BaseItem.ApplyUIChanges.
 */
using UnityEngine;

public class Jewellery : BaseItem
{
	public class JewelleryData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Accessories/GridImages/");
	}
}
