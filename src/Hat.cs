/*
 * Passes the accessories grid-image folder to the shared BaseItem.ApplyUIChanges.
 */
using UnityEngine;

public class Hat : BaseItem
{
	public class HatData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Accessories/GridImages/");
	}
}
