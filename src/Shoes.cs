/*
 * Shoes item; its UI update uses a path prefix outside the Dresses tree.
 */
using UnityEngine;

public class Shoes : BaseItem
{
	public class ShoesData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Shoes/GridImages/");
	}
}
