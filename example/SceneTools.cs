using System;
using System.Reflection;
using UnityEngine;

// Small helpers the scene code uses to lay out objects the way a Unity scene file would hold them.
public static class SceneTools
{
	// A new object under parent (a scene object, or a part of a prefab when parent lies in one).
	public static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		if (!active)
		{
			go.SetActive(false);
		}
		return go;
	}

	public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	// Gives each unset public GameObject, engine or NGUI component field of c a blank child object
	// named after the field, so the scene code only wires what the game reads back.
	public static T Fill<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) as UnityEngine.Object != null)
			{
				continue;
			}
			if (f.FieldType == typeof(GameObject))
			{
				f.SetValue(c, Obj(f.Name, c.gameObject));
			}
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract
			         && f.FieldType != typeof(Transform) && f.FieldType.Assembly == typeof(GameObject).Assembly)
			{
				f.SetValue(c, Obj(f.Name, c.gameObject).AddComponent(f.FieldType));
			}
		}
		return c;
	}
}
