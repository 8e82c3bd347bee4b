using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The typed commands: each does what a tap, a drag or a wired button of the real game would do,
// then one frame runs.
public static class Host
{
	const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

	const string Help =
		"Commands:\n" +
		"  click NAME                  tap the active object NAME\n" +
		"  call TARGET METHOD [ARG...] call a public method of a component type, plain game class or\n" +
		"                              active object (or read a value, or set a slider's value);\n" +
		"                              ARGs: numbers, true/false, enum names, object names, text\n" +
		"  drop NAME TARGET            let the dragged object NAME go over TARGET\n" +
		"  wait SECONDS                run the game for that long\n" +
		"  net on|off                  switch the network\n" +
		"  show                        the menus open, the balances and what the screen shows\n" +
		"  quit                        save and end";

	// Runs one command, then one frame. False once the game should end.
	public static bool Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return !Engine.QuitRequested;
		}
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string command = words[0].ToLowerInvariant();
		if (command == "quit" || command == "exit")
		{
			return false;
		}
		try
		{
			switch (command)
			{
			case "click":
				Click(line.Substring(words[0].Length).Trim());
				break;
			case "call":
				if (words.Length < 3)
				{
					Console.WriteLine("usage: call TARGET METHOD [ARG...]");
					break;
				}
				string[] args = new string[words.Length - 3];
				Array.Copy(words, 3, args, 0, args.Length);
				Call(words[1], words[2], args);
				break;
			case "drop":
				if (words.Length != 3)
				{
					Console.WriteLine("usage: drop NAME TARGET");
					break;
				}
				Drop(words[1], words[2]);
				break;
			case "wait":
				float seconds;
				if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					Console.WriteLine("usage: wait SECONDS");
					break;
				}
				Engine.Run(seconds);
				break;
			case "net":
				if (words.Length != 2 || (words[1] != "on" && words[1] != "off"))
				{
					Console.WriteLine("usage: net on|off");
					break;
				}
				Engine.InternetReachable = words[1] == "on";
				Console.WriteLine("Network " + (Engine.InternetReachable ? "reachable" : "not reachable"));
				break;
			case "show":
				Show();
				break;
			case "help":
				Console.WriteLine(Help);
				break;
			default:
				Console.WriteLine("Unknown command " + words[0] + " (help lists the commands)");
				break;
			}
		}
		catch (Exception e)
		{
			PrintException(e);
		}
		try
		{
			Engine.Frame();
		}
		catch (Exception e)
		{
			PrintException(e);
		}
		return !Engine.QuitRequested;
	}

	static void PrintException(Exception e)
	{
		while (e is TargetInvocationException && e.InnerException != null)
		{
			e = e.InnerException;
		}
		Console.WriteLine(e.GetType().Name + ": " + e.Message);
		if (e.StackTrace != null)
		{
			Console.WriteLine("  " + e.StackTrace.Split('\n')[0].Trim());
		}
	}

	static void Click(string name)
	{
		// A name can be shared (a wardrobe category button and its item list): the tap goes to the
		// one that takes taps.
		GameObject go = FindActive(name, g => HasOnClick(g));
		if (go == null)
		{
			Console.WriteLine("No active object " + name);
			return;
		}
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
		{
			Console.WriteLine(name + " is disabled");
			return;
		}
		go.SendMessage("OnClick");
	}

	// The trigger the physics engine sends when the dragged object is let go over the target,
	// then the release NGUI sends to the dragged object.
	static void Drop(string name, string targetName)
	{
		// The mini game names each tray after the cupcakes it takes: the dragged one is the one
		// that can be dragged, the target another one.
		GameObject go = FindActive(name, g => g.GetComponent<UIDragObject>() != null && g.GetComponent<UIDragObject>().enabled);
		GameObject target = FindActive(targetName, g => g != go);
		if (go == null || target == null)
		{
			Console.WriteLine("No active object " + (go == null ? name : targetName));
			return;
		}
		Collider collider = go.GetComponent<Collider>();
		if (collider == null)
		{
			Console.WriteLine(name + " has no collider");
			return;
		}
		target.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	// The first active object of that name that matches, else the first active one of that name.
	static GameObject FindActive(string name, Predicate<GameObject> prefer)
	{
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (go.name == name && go.activeInHierarchy && prefer(go))
			{
				return go;
			}
		}
		return Engine.FindActive(name);
	}

	static bool HasOnClick(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c.GetType().GetMethod("OnClick", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) != null)
			{
				return true;
			}
		}
		return false;
	}

	// The `call` command (and every wired button). TARGET is a game type name (the first active scene
	// component of that type; for a plain game class the GameManager field holding one; static members
	// on the type itself) or else the name of an active object, whose components are searched. An
	// IComparer type with METHOD Sort sorts the ARGs.
	public static void Call(string target, string method, string[] args)
	{
		if (args == null)
		{
			args = new string[0];
		}
		Type type = FindType(target);
		object instance = null;
		if (type != null && method == "Sort" && typeof(IComparer).IsAssignableFrom(type))
		{
			Sort(type, args);
			return;
		}
		if (type != null && typeof(Component).IsAssignableFrom(type))
		{
			instance = FindComponent(type);
			if (instance == null && !HasStatic(type, method))
			{
				// Not a live component: maybe an object's name.
				type = null;
			}
		}
		else if (type != null && !HasStatic(type, method))
		{
			instance = GameManagerField(type);
			if (instance == null && type.GetConstructor(Type.EmptyTypes) != null)
			{
				instance = Activator.CreateInstance(type);
			}
		}

		if (type != null)
		{
			if (!Invoke(type, instance, method, args))
			{
				Console.WriteLine(type.Name + " has no " + method + " taking " + Describe(args));
			}
			return;
		}

		GameObject go = Engine.FindActive(target);
		if (go == null)
		{
			Console.WriteLine("No active object or component " + target);
			return;
		}
		foreach (Component c in go.GetComponents<Component>())
		{
			if (Invoke(c.GetType(), c, method, args))
			{
				return;
			}
		}
		Console.WriteLine(target + " has no " + method + " taking " + Describe(args));
	}

	static string Describe(string[] args)
	{
		return args.Length == 0 ? "no arguments" : "(" + string.Join(", ", args) + ")";
	}

	static Type FindType(string name)
	{
		// The game's classes only: the stand-ins' are reached through the scene's objects.
		foreach (Type t in typeof(GameManager).Assembly.GetTypes())
		{
			if (t.Name == name || t.FullName == name || t.FullName.Replace('+', '.') == name ||
			    (t.DeclaringType != null && t.DeclaringType.Name + "." + t.Name == name))
			{
				return t;
			}
		}
		return null;
	}

	// The first component of that type on an active scene object.
	static Component FindComponent(Type type)
	{
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (!go.activeInHierarchy)
			{
				continue;
			}
			foreach (Component c in go.GetComponents<Component>())
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
		}
		return null;
	}

	// A plain game class is reached through the GameManager field that holds one (navigationManager...).
	static object GameManagerField(Type type)
	{
		if (GameManager.Instance == null)
		{
			return null;
		}
		foreach (FieldInfo f in typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == type)
			{
				return f.GetValue(GameManager.Instance);
			}
		}
		return null;
	}

	static bool HasStatic(Type type, string name)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			foreach (MemberInfo m in t.GetMember(name, Members))
			{
				MethodInfo mi = m as MethodInfo;
				PropertyInfo pi = m as PropertyInfo;
				FieldInfo fi = m as FieldInfo;
				if ((mi != null && mi.IsStatic) || (fi != null && fi.IsStatic) ||
				    (pi != null && pi.GetAccessors(true).Length > 0 && pi.GetAccessors(true)[0].IsStatic))
				{
					return true;
				}
			}
		}
		return false;
	}

	// Calls the public method whose parameters the ARGs convert to; else prints (no ARG) the public
	// field or property of that name, or sets it (one ARG) on a slider or progress bar only, as a
	// player moves one. False when there is none.
	static bool Invoke(Type type, object instance, string name, string[] args)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			foreach (MethodInfo mi in t.GetMethods(Members))
			{
				// Property accessors are not buttons: a value is set only as below.
				if (mi.Name != name || mi.IsSpecialName || mi.IsGenericMethodDefinition || (!mi.IsStatic && instance == null))
				{
					continue;
				}
				object[] values;
				if (!ConvertArgs(mi.GetParameters(), args, out values))
				{
					continue;
				}
				object result = mi.Invoke(mi.IsStatic ? null : instance, values);
				if (result is IEnumerator && instance is MonoBehaviour)
				{
					((MonoBehaviour)instance).StartCoroutine((IEnumerator)result);
				}
				else if (mi.ReturnType != typeof(void))
				{
					Console.WriteLine(Format(result));
				}
				return true;
			}
		}

		const BindingFlags publicMembers = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
		FieldInfo field = type.GetField(name, publicMembers);
		PropertyInfo property = type.GetProperty(name, publicMembers);
		Type valueType = field != null ? field.FieldType : (property != null ? property.PropertyType : null);
		bool isStatic = field != null ? field.IsStatic : (property != null && property.GetAccessors()[0].IsStatic);
		if (valueType == null || args.Length > 1 || (!isStatic && instance == null) || (args.Length == 1 && !(instance is UIProgressBar)))
		{
			return false;
		}
		object target = isStatic ? null : instance;
		if (args.Length == 0)
		{
			Console.WriteLine(Format(field != null ? field.GetValue(target) : property.GetValue(target, null)));
			return true;
		}
		object value;
		if (!ConvertArg(args[0], valueType, out value) || (property != null && !property.CanWrite))
		{
			return false;
		}
		if (field != null)
		{
			field.SetValue(target, value);
		}
		else
		{
			property.SetValue(target, value, null);
		}
		return true;
	}

	static bool ConvertArgs(ParameterInfo[] parameters, string[] args, out object[] values)
	{
		values = new object[parameters.Length];
		if (args.Length > parameters.Length)
		{
			return false;
		}
		for (int i = 0; i < parameters.Length; i++)
		{
			if (i >= args.Length)
			{
				if (!parameters[i].IsOptional)
				{
					return false;
				}
				values[i] = parameters[i].DefaultValue;
			}
			else if (!ConvertArg(args[i], parameters[i].ParameterType, out values[i]))
			{
				return false;
			}
		}
		return true;
	}

	static bool ConvertArg(string arg, Type type, out object value)
	{
		value = null;
		CultureInfo inv = CultureInfo.InvariantCulture;
		if (type == typeof(string))
		{
			value = arg;
			return true;
		}
		if (type.IsEnum)
		{
			try
			{
				value = Enum.Parse(type, arg, true);
				return Enum.IsDefined(type, value);
			}
			catch (ArgumentException)
			{
				return false;
			}
		}
		if (type == typeof(bool))
		{
			bool b;
			if (!bool.TryParse(arg, out b))
			{
				return false;
			}
			value = b;
			return true;
		}
		if (type == typeof(int) || type == typeof(long) || type == typeof(float) || type == typeof(double))
		{
			double d;
			if (!double.TryParse(arg, NumberStyles.Float, inv, out d))
			{
				return false;
			}
			if ((type == typeof(int) || type == typeof(long)) && d != Math.Floor(d))
			{
				return false;
			}
			value = Convert.ChangeType(d, type, inv);
			return true;
		}
		if (type == typeof(GameObject))
		{
			value = Engine.FindActive(arg);
			return value != null;
		}
		if (typeof(Component).IsAssignableFrom(type))
		{
			GameObject go = Engine.FindActive(arg);
			if (go == null)
			{
				return false;
			}
			foreach (Component c in go.GetComponents<Component>())
			{
				if (type.IsInstanceOfType(c))
				{
					value = c;
					return true;
				}
			}
			return false;
		}
		if (type == typeof(object))
		{
			int i;
			double d;
			bool b;
			if (int.TryParse(arg, NumberStyles.Integer, inv, out i))
			{
				value = i;
			}
			else if (double.TryParse(arg, NumberStyles.Float, inv, out d))
			{
				value = (float)d;
			}
			else if (bool.TryParse(arg, out b))
			{
				value = b;
			}
			else if (Engine.FindActive(arg) != null)
			{
				value = Engine.FindActive(arg);
			}
			else
			{
				value = arg;
			}
			return true;
		}
		return false;
	}

	static string Format(object value)
	{
		if (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null))
		{
			return "null";
		}
		if (value is AudioSource)
		{
			AudioSource source = (AudioSource)value;
			return "AudioSource on " + source.gameObject.name + ": " + (source.clip == null ? "no clip" : source.clip.name) +
				(source.isPlaying ? ", playing" : ", not playing") + ", volume " + Format(source.volume);
		}
		if (value is Component)
		{
			return value.GetType().Name + " on " + ((Component)value).gameObject.name;
		}
		if (value is UnityEngine.Object)
		{
			return ((UnityEngine.Object)value).name;
		}
		if (value is IFormattable)
		{
			return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
		}
		return value.ToString();
	}

	// Sorts the ARGs with the comparer and prints their order: scores in {"score": ARG} dictionaries
	// for the list sorters, blank objects named after the ARGs for SocialHub.LevelSorter.
	static void Sort(Type type, string[] args)
	{
		IComparer comparer = (IComparer)Activator.CreateInstance(type, true);
		bool objects = type == typeof(SocialHub.LevelSorter);
		ArrayList items = new ArrayList();
		foreach (string arg in args)
		{
			if (objects)
			{
				items.Add(new GameObject(arg));
			}
			else
			{
				Dictionary<string, object> entry = new Dictionary<string, object>();
				entry["score"] = arg;
				items.Add(entry);
			}
		}
		try
		{
			items.Sort(comparer);
		}
		finally
		{
			List<string> order = new List<string>();
			foreach (object item in items)
			{
				if (objects)
				{
					order.Add(((GameObject)item).name);
					UnityEngine.Object.DestroyImmediate((GameObject)item);
				}
				else
				{
					order.Add(((Dictionary<string, object>)item)["score"].ToString());
				}
			}
			Console.WriteLine(string.Join(" ", order));
		}
	}

	// The `show` command.
	static void Show()
	{
		GameManager gm = GameManager.Instance;
		List<BaseMenu> menus = new List<BaseMenu>();
		if (MenuManager.Instance != null)
		{
			foreach (Transform child in MenuManager.Instance.menuRoot.transform)
			{
				BaseMenu menu = child.GetComponent<BaseMenu>();
				if (menu != null && child.gameObject.activeSelf)
				{
					menus.Add(menu);
				}
			}
		}
		List<string> names = new List<string>();
		foreach (BaseMenu menu in menus)
		{
			names.Add(menu.state.ToString());
		}
		Console.WriteLine("Menus: " + (names.Count == 0 ? "none" : string.Join(" > ", names.ToArray())) +
			"   (state " + gm.currentState + (Time.timeScale != 1f ? ", time scale " + Format(Time.timeScale) : "") + ")");
		NuttyPlayer p = gm.player;
		Console.WriteLine("Player: " + p.coins + " coins, " + p.jewels + " gems, " + p.tickets + " tickets (+" +
			p.firstTimeTickets + " first-time), rank " + p.xp + " (" + p.GetTotalTrophies() + " trophies)");

		List<string> sounds = new List<string>();
		foreach (GameObject go in Engine.SceneObjects)
		{
			foreach (AudioSource source in go.GetComponents<AudioSource>())
			{
				if (source.isPlaying && source.clip != null)
				{
					sounds.Add(source.clip.name + " (volume " + Format(source.volume) + (source.loop ? ", loop)" : ")"));
				}
			}
		}
		Console.WriteLine("Sounds playing: " + (sounds.Count == 0 ? "none" : string.Join(", ", sounds.ToArray())) +
			(AudioListener.volume != 1f ? "   (listener volume " + Format(AudioListener.volume) + ")" : ""));

		List<GameObject> shown = ShownObjects(gm);
		if (shown.Count > 0)
		{
			List<string> shownNames = new List<string>();
			foreach (GameObject go in shown)
			{
				shownNames.Add(go.name);
			}
			Console.WriteLine("Also shown: " + string.Join(", ", shownNames.ToArray()));
		}

		if (HudController.Instance != null && HudController.Instance.gameObject.activeInHierarchy)
		{
			ShowTree("HUD", HudController.Instance.gameObject);
		}
		foreach (BaseMenu menu in menus)
		{
			ShowTree(menu.state.ToString(), menu.gameObject);
		}
		foreach (GameObject go in shown)
		{
			ShowTree(go.name, go, false);
		}
	}

	// Active objects outside the menus and the HUD: the GameManager's stages and book when active,
	// the social hub when in view, and new objects at the scene's root (a copied book...).
	static List<GameObject> ShownObjects(GameManager gm)
	{
		List<GameObject> candidates = new List<GameObject>();
		candidates.Add(gm.BooksCanvas);
		candidates.Add(gm.wardrobeStage);
		candidates.Add(gm.celebrationStage);
		candidates.Add(gm.premiumStage);
		// The social hub counts as shown while SocialHubPanel keeps it in view (else it is parked far off).
		if (gm.socialhub != null && gm.socialhub.transform.localPosition.x < 1000f)
		{
			candidates.Add(gm.socialhub.gameObject);
		}
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (go.transform.parent == null && !Scene.fixedObjects.Contains(go))
			{
				candidates.Add(go);
			}
		}
		List<GameObject> shown = new List<GameObject>();
		foreach (GameObject go in candidates)
		{
			if (go != null && go.activeInHierarchy && !shown.Contains(go))
			{
				shown.Add(go);
			}
		}
		return shown;
	}

	static void ShowTree(string title, GameObject root, bool always = true)
	{
		List<string> lines = new List<string>();
		List<string> buttons = new List<string>();
		Collect(root.transform, "", lines, buttons);
		if (!always && lines.Count == 0 && buttons.Count == 0)
		{
			return;
		}
		Console.WriteLine(title);
		foreach (string line in lines)
		{
			Console.WriteLine("  " + line);
		}
		if (buttons.Count > 0)
		{
			Console.WriteLine("  buttons: " + string.Join(", ", buttons.ToArray()));
		}
	}

	// The wardrobe's item lists slide in from out of view, so they are out of view while their slide
	// stands at its start.
	static bool SlidOut(Transform t)
	{
		TweenPosition slide = t.GetComponent<TweenPosition>();
		return t.name == "ItemListsPanel" && slide != null && slide.value.Equals(slide.from);
	}

	// The visible widgets of the active part of the tree, one line each with the object's path.
	static void Collect(Transform t, string path, List<string> lines, List<string> buttons)
	{
		if (!t.gameObject.activeSelf || SlidOut(t))
		{
			return;
		}
		string label = path.Length == 0 ? t.name : path;
		bool clickable = false;
		bool disabled = false;
		foreach (Component c in t.GetComponents<Component>())
		{
			Behaviour b = c as Behaviour;
			if (b != null && !b.enabled && (c is UIWidget))
			{
				continue;
			}
			if (c is UILabel && !string.IsNullOrEmpty(((UILabel)c).text))
			{
				lines.Add(label + ": \"" + ((UILabel)c).text + "\"");
			}
			else if (c is UISprite && !string.IsNullOrEmpty(((UISprite)c).spriteName))
			{
				UISprite s = (UISprite)c;
				lines.Add(label + ": sprite " + s.spriteName + (s.fillAmount < 1f ? " (filled " + Format(s.fillAmount) + ")" : ""));
			}
			else if (c is UITexture && ((UITexture)c).mainTexture != null)
			{
				lines.Add(label + ": texture " + ((UITexture)c).mainTexture.name);
			}
			else if (c is UIToggle)
			{
				lines.Add(label + ": toggle " + (((UIToggle)c).value ? "on" : "off"));
			}
			else if (c is UIProgressBar)
			{
				lines.Add(label + ": value " + Format(((UIProgressBar)c).value));
			}
			else if (c is Renderer)
			{
				string materials = Materials((Renderer)c);
				if (materials.Length > 0)
				{
					lines.Add(label + ": " + materials);
				}
			}
			if (c is UIButton && !((UIButton)c).isEnabled)
			{
				disabled = true;
			}
			if (c.GetType().GetMethod("OnClick", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) != null)
			{
				clickable = true;
			}
		}
		if (clickable)
		{
			buttons.Add(t.name + (disabled ? " (disabled)" : ""));
		}
		foreach (Transform child in t)
		{
			Collect(child, path.Length == 0 ? child.name : path + "/" + child.name, lines, buttons);
		}
	}

	// A renderer's textures (one material) or its materials (several), with any hue shift set.
	static string Materials(Renderer r)
	{
		Material[] materials = r.sharedMaterials;
		List<string> parts = new List<string>();
		foreach (Material m in materials)
		{
			if (m == null)
			{
				continue;
			}
			string part = materials.Length > 1 ? "material " + m.name : "";
			if (m.mainTexture != null)
			{
				part += (part.Length > 0 ? " " : "") + "texture " + m.mainTexture.name;
			}
			if (m.GetFloat("_HueShift") != 0f)
			{
				part += (part.Length > 0 ? " " : "") + "hue " + Format(m.GetFloat("_HueShift"));
			}
			if (part.Length > 0)
			{
				parts.Add(part);
			}
		}
		return string.Join(", ", parts.ToArray());
	}
}
