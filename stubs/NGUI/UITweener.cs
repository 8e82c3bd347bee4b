// Stand-in for NGUI (the Unity user-interface library): UITweener, the base of the tweens. A tween
// runs in Update while it is enabled, sets its value as it goes, and at its end disables itself and
// runs its onFinished callbacks once.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	/// <summary>The tween whose onFinished callbacks are running, else null.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public float duration = 1f;
	public float delay = 0f;
	/// <summary>True (NGUI's default): the tween runs on real time, so a paused game does not stop it.</summary>
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	protected float mFactor;
	protected bool mForward = true;
	protected bool mStarted;
	float mDelayLeft;
	List<EventDelegate> mTemp;

	float amountPerDelta
	{
		get { return (duration > 0f ? 1f / duration : 1000f) * (mForward ? 1f : -1f); }
	}

	/// <summary>Sets the tweened value at this point of the tween (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Makes the current value the tween's start (from).</summary>
	public abstract void SetStartToCurrentValue();

	void Start()
	{
		if (enabled && !mStarted) Update();
	}

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			delta = 0f;
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			return;
		}
		mFactor += duration > 0f ? amountPerDelta * delta : (mForward ? 1f : -1f);
		if (duration <= 0f || (delta > 0f && (mFactor >= 1f || mFactor <= 0f)))
		{
			mFactor = Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			Finish();
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	void Finish()
	{
		if (current == this) return;
		UITweener before = current;
		current = this;
		try
		{
			// Callbacks added while these run go to the new list; the old ones are added back after.
			mTemp = onFinished;
			onFinished = new List<EventDelegate>();
			EventDelegate.Execute(mTemp);
			for (int i = 0; i < mTemp.Count; i++) EventDelegate.Add(onFinished, mTemp[i]);
		}
		finally
		{
			mTemp = null;
			current = before;
		}
	}

	/// <summary>Sets the value at factor (0..1) through the tween's method.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: val = 1f - (float)Math.Sin(0.5 * Math.PI * (1f - val)); break;
			case Method.EaseOut: val = (float)Math.Sin(0.5 * Math.PI * val); break;
			case Method.EaseInOut: val = val - (float)(Math.Sin(val * 2.0 * Math.PI) / (2.0 * Math.PI)); break;
			case Method.BounceIn: val = BounceLogic(val); break;
			case Method.BounceOut: val = 1f - BounceLogic(1f - val); break;
		}
		OnUpdate(val, isFinished);
	}

	static float BounceLogic(float val)
	{
		if (val < 0.363636f) return 7.5685f * val * val;
		if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
		if (val < 0.90909f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
		val -= 0.9545454f;
		return 7.5625f * val * val + 0.984375f;
	}

	static float Clamp01(float v)
	{
		return v < 0f ? 0f : (v > 1f ? 1f : v);
	}

	/// <summary>Plays from where the tween is, towards to (forward) or from (reverse).</summary>
	public void Play(bool forward)
	{
		mForward = forward;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
		Update();
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	/// <summary>Goes back to the start of the current direction (from when forward, to when reversed)
	/// and sets that value.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor, false);
	}

	public void AddOnFinished(EventDelegate.Callback call)
	{
		EventDelegate.Add(onFinished, new EventDelegate(call));
	}

	public void AddOnFinished(EventDelegate del)
	{
		EventDelegate.Add(onFinished, del);
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		if (onFinished != null) onFinished.Remove(del);
		if (mTemp != null) mTemp.Remove(del);
	}

	/// <summary>Gets the tween of type T on go (adding one), set to play forward from the start over
	/// duration seconds, and enables it. Its onFinished callbacks are cleared.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mForward = true;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}
}
