/*
 * Pants item; its UI update hands BaseItem the pants grid-image path prefix.
 */
using UnityEngine;

public class Pants : BaseItem
{
	public class PantsData : BaseItem.BaseData
	{
	}

	public override void ApplyUIChanges()
	{
		ApplyUIChanges("Dresses/Pants/GridImages/");
	}
}
