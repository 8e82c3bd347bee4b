/*
 * Passes the gown grid-image folder to the shared BaseItem.ApplyUIChanges.
 */
using UnityEngine;

public class Gown : BaseItem
{
	public class GownData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Dresses/Gowns/GridImages/");
	}
}
