/*
 * Skirt item; its UI update hands BaseItem the skirts grid-image path prefix.
 */
using UnityEngine;

public class Skirt : BaseItem
{
	public class SkirtData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Dresses/Skirts/GridImages/");
	}
}
