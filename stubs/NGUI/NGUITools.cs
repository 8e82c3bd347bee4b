// Stand-in for NGUI (the Unity user-interface library): NGUITools, its helpers for adding children,
// random numbers, colliders and broadcasting messages.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>Copies prefab into the scene as a child of parent, at the parent's origin, unrotated,
	/// at scale one. The copy keeps the "(Clone)" name.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = new Vector3(1f, 1f, 1f);
		}
		return go;
	}

	/// <summary>A random integer from min to max, both included (unlike Random.Range).</summary>
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	/// <summary>Gives go a BoxCollider unless it has a collider already.</summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		Collider col = go.GetComponent<Collider>();
		if (col != null) return col as BoxCollider;
		return go.AddComponent<BoxCollider>();
	}

	/// <summary>Sends funcName to every active object in the scene; objects without it are skipped.</summary>
	public static void Broadcast(string funcName)
	{
		List<GameObject> gos = new List<GameObject>();
		foreach (GameObject go in Engine.SceneObjects)
			if (go.activeInHierarchy) gos.Add(go);
		foreach (GameObject go in gos)
			if (go != null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}
