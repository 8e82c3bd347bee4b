using UnityEngine;

// Put on every draggable cupcake of the mini game. A cupcake let go anywhere but on its tray
// goes back to where it started; a tray that takes a cupcake disables this component.
public class ToolController : MonoBehaviour
{
	public Vector3 startPos;

	void OnPress(bool isPressed)
	{
		// NGUI sends OnPress to disabled components too, so a collected cupcake is left alone here.
		if (!isPressed && enabled)
		{
			transform.localPosition = startPos;
		}
	}
}
