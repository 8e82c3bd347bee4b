// Stand-in for NGUI (the Unity user-interface library): scroll view, grid, button, toggle, progress
// bar and slider, the UI camera and the drag component.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	/// <summary>Scrolls back to the start; nothing is clipped or dragged here, so it does nothing.</summary>
	public void ResetPosition() { }
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	/// <summary>Lays the active children out in a row, one cell apart, in their order.</summary>
	public void Reposition()
	{
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(x * cellWidth, 0f, t.localPosition.z);
			x++;
		}
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange callbacks are running, else null.</summary>
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	/// <summary>Between 0 and 1; a change runs onChange with current set to this bar.</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (mValue == v) return;
			mValue = v;
			UIProgressBar before = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = before; }
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UICamera : MonoBehaviour
{
	static Camera mCurrentCamera;

	/// <summary>The camera that draws the UI: a UICamera's Camera in the scene, else a "UI Camera" made
	/// on first use (and again after the scene is emptied). Never null.</summary>
	public static Camera currentCamera
	{
		get
		{
			if (mCurrentCamera == null)
			{
				UICamera ui = FindObjectOfType<UICamera>();
				Camera cam = ui != null ? ui.GetComponent<Camera>() : null;
				mCurrentCamera = cam != null ? cam : new GameObject("UI Camera").AddComponent<Camera>();
			}
			return mCurrentCamera;
		}
		set { mCurrentCamera = value; }
	}
}

/// <summary>Lets the user drag its object; the host does the dragging, so only enabled matters.</summary>
public class UIDragObject : MonoBehaviour
{
}
