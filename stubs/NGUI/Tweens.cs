// Stand-in for NGUI (the Unity user-interface library): the tweens — position, scale, alpha,
// rotation, camera field of view and sprite fill.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public override void SetStartToCurrentValue() { from = value; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return Begin(go, duration, pos, false);
	}

	/// <summary>Moves go from where it is to pos over duration seconds.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.worldSpace = worldSpace;
		comp.from = comp.value;
		comp.to = pos;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public override void SetStartToCurrentValue() { from = value; }
}

/// <summary>Fades the widget on its object (else the first in its children); with none, it only
/// keeps the value.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mAlpha = 1f;

	UIWidget widget
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w : GetComponentInChildren<UIWidget>();
		}
	}

	public float value
	{
		get { UIWidget w = widget; return w != null ? w.alpha : mAlpha; }
		set { UIWidget w = widget; if (w != null) w.alpha = value; mAlpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

	public override void SetStartToCurrentValue() { from = value; }
}

/// <summary>Turns the object's local rotation between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localEulerAngles; }
		set { transform.localEulerAngles = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public override void SetStartToCurrentValue() { from = value; }
}

/// <summary>Changes the field of view of the Camera on its object.</summary>
public class TweenFOV : UITweener
{
	public float from = 45f;
	public float to = 45f;

	float mFov = 45f;

	public float value
	{
		get { Camera cam = GetComponent<Camera>(); return cam != null ? cam.fieldOfView : mFov; }
		set { Camera cam = GetComponent<Camera>(); if (cam != null) cam.fieldOfView = value; mFov = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

	public override void SetStartToCurrentValue() { from = value; }
}

/// <summary>Fills the UISprite on its object (its fillAmount).</summary>
public class TweenFill : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mFill = 1f;

	public float value
	{
		get { UISprite s = GetComponent<UISprite>(); return s != null ? s.fillAmount : mFill; }
		set { UISprite s = GetComponent<UISprite>(); if (s != null) s.fillAmount = value; mFill = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

	public override void SetStartToCurrentValue() { from = value; }

	/// <summary>Fills go's sprite from its current fill to fill over duration seconds.</summary>
	public static TweenFill Begin(GameObject go, float duration, float fill)
	{
		TweenFill comp = Begin<TweenFill>(go, duration);
		comp.from = comp.value;
		comp.to = fill;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
