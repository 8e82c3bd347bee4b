/*
 * Shirt item; its UI update hands BaseItem the shirts grid-image path prefix.
 */
using UnityEngine;

public class Shirt : BaseItem
{
	public class ShirtData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Dresses/Shirts/GridImages/");
	}
}
