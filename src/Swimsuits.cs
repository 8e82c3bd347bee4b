/*
 * Swimsuit item; its UI update hands BaseItem the swimsuits grid-image path prefix.
 */
using UnityEngine;

public class Swimsuits : BaseItem
{
	public class SwimsuitData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Dresses/SwimSuits/GridImages/");
	}
}
