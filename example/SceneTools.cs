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

	// ---- menu prefabs: an asset root with its BaseMenu, buttons wired as NGUI buttons are ----

	public static T Menu<T>(GameManager.GameState state, bool isPopup) where T : BaseMenu
	{
		T menu = Engine.CreatePrefab(state.ToString()).AddComponent<T>();
		menu.state = state;
		menu.isPopup = isPopup;
		return menu;
	}

	public static GameObject Button(string name, GameObject parent, string target, string method, params string[] args)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		ExampleButton button = go.AddComponent<ExampleButton>();
		button.target = target;
		button.method = method;
		button.args = args;
		return go;
	}

	// A button whose onClick calls a script of its own prefab, so each copy calls its own copy.
	public static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<PrefabButton>().onClick.Add(new EventDelegate(target, method));
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName, bool active = true)
	{
		UISprite sprite = Add<UISprite>(name, parent, active);
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static TweenScale PopupTween(GameObject go)
	{
		TweenScale tween = go.AddComponent<TweenScale>();
		tween.from = new Vector3(0.5f, 0.5f, 1f);
		tween.duration = 0.5f;
		tween.enabled = false;
		return tween;
	}

	public static T Tween<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}
}
