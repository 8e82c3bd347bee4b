// Stand-in for NGUI (the Unity user-interface library): EventDelegate, a callback that a scene can
// hold as a target behaviour and a method name, so a copied object calls its own copy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;

	Callback mCallback;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		mCallback = call;
		target = call.Target as MonoBehaviour;
		methodName = call.Method.Name;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	/// <summary>Calls the method (a parameterless one, any visibility) on the target, or the plain
	/// callback it was made from. A destroyed target is skipped. Returns whether something was called.</summary>
	public bool Execute()
	{
		if (!ReferenceEquals(target, null))
		{
			if (target == null) return false;
			if (mCallback == null || !ReferenceEquals(mCallback.Target, target) || mCallback.Method.Name != methodName)
				mCallback = Find(target, methodName);
		}
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	static Callback Find(MonoBehaviour target, string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
				BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (mi != null && mi.ReturnType == typeof(void))
				return (Callback)Delegate.CreateDelegate(typeof(Callback), target, mi);
		}
		Debug.Log("EventDelegate: " + target.GetType().Name + " has no method " + name + "()");
		return null;
	}

	/// <summary>Runs every delegate of the list once; a delegate may add to or remove from the list
	/// while it runs. An exception is logged and the rest still run, as in NGUI.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try { del.Execute(); }
				catch (Exception ex) { Debug.Log(ex.ToString()); }
				if (i >= list.Count) break;
				if (list[i] != del) continue;
			}
			++i;
		}
	}

	/// <summary>Adds the delegate unless an equal one is in the list already.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		if (list != null && del != null && !list.Contains(del)) list.Add(del);
	}

	/// <summary>Equal when both call the same method on the same target (or are the same plain callback).</summary>
	public override bool Equals(object obj)
	{
		EventDelegate del = obj as EventDelegate;
		if (ReferenceEquals(del, null)) return false;
		if (ReferenceEquals(del, this)) return true;
		if (!ReferenceEquals(target, null) || !ReferenceEquals(del.target, null))
			return ReferenceEquals(target, del.target) && methodName == del.methodName;
		return mCallback != null && mCallback.Equals(del.mCallback);
	}

	public override int GetHashCode()
	{
		return methodName == null ? 0 : methodName.GetHashCode();
	}
}
