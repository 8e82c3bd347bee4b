/*
 * Passes the hair grid-image folder to the shared BaseItem.ApplyUIChanges.
 */
using UnityEngine;

public class Hairs : BaseItem
{
	public class HairData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Hairs/GridImages/");
	}
}
