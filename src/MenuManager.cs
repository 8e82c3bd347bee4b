using UnityEngine;
using System.Collections.Generic;

// Keeps the navigation stack of menus. Every menu is a BaseMenu prefab; it is created under
// menuRoot when shown and destroyed when hidden, so its script sets itself up afresh each time.
// A popup opens over what is shown; a full-screen menu hides everything below it.
public class MenuManager : Singleton<MenuManager>
{
	public BaseMenu[] menuPrefabs;
	public GameObject menuRoot;

	// One stack entry: the state, whether it is a popup, and its live menu (null while replaced).
	class MenuEntry
	{
		public GameManager.GameState state;
		public bool isPopup;
		public BaseMenu menu;
	}

	List<MenuEntry> navigationStack = new List<MenuEntry>();

	void Start()
	{
		PushMenu(GameManager.Instance.initialState);
	}

	public GameManager.GameState NavigationStackPeek()
	{
		if (navigationStack.Count == 0)
		{
			return GameManager.GameState.Default;
		}
		return navigationStack[navigationStack.Count - 1].state;
	}

	public void PushMenu(GameManager.GameState state)
	{
		PushMenu(state, NavigationStackPeek());
	}

	void PushMenu(GameManager.GameState state, GameManager.GameState oldState)
	{
		BaseMenu prefab = FindPrefab(state);
		if (prefab == null)
		{
			Debug.LogWarning("No menu for state " + state);
			return;
		}

		// A full-screen menu is shown alone: the menus below keep their entries but lose their
		// instances until it is popped.
		if (!prefab.isPopup)
		{
			foreach (MenuEntry shown in navigationStack)
			{
				DestroyMenu(shown);
			}
		}

		MenuEntry entry = new MenuEntry();
		entry.state = state;
		entry.isPopup = prefab.isPopup;
		navigationStack.Add(entry);

		SetStates(oldState, state);
		entry.menu = CreateMenu(prefab);
		GameManager.Instance.ChangeGameStateTo(state);
	}

	public void PopMenu()
	{
		if (navigationStack.Count == 0)
		{
			return;
		}
		GameManager.GameState oldState = NavigationStackPeek();
		RemoveTopMenu();
		ShowTopMenus(oldState);
	}

	public void PopMenuToState(GameManager.GameState state)
	{
		GameManager.GameState oldState = NavigationStackPeek();
		if (oldState == state)
		{
			return;
		}

		if (!navigationStack.Exists(entry => entry.state == state))
		{
			// Not in the stack at all: start afresh with that state.
			while (navigationStack.Count > 0)
			{
				RemoveTopMenu();
			}
			PushMenu(state, oldState);
			return;
		}

		// Everything above the state goes at once, so no menu in between is shown on the way.
		while (NavigationStackPeek() != state)
		{
			RemoveTopMenu();
		}
		ShowTopMenus(oldState);
	}

	void RemoveTopMenu()
	{
		MenuEntry top = navigationStack[navigationStack.Count - 1];
		DestroyMenu(top);
		navigationStack.RemoveAt(navigationStack.Count - 1);
	}

	// Makes sure the top menu and the popups down to the last full-screen menu are shown again,
	// creating in stack order those that were replaced.
	void ShowTopMenus(GameManager.GameState oldState)
	{
		GameManager.GameState newState = NavigationStackPeek();
		SetStates(oldState, newState);

		int first = navigationStack.Count - 1;
		while (first > 0 && navigationStack[first].isPopup)
		{
			first--;
		}
		for (int i = Mathf.Max(first, 0); i < navigationStack.Count; i++)
		{
			if (navigationStack[i].menu == null)
			{
				navigationStack[i].menu = CreateMenu(FindPrefab(navigationStack[i].state));
			}
		}

		GameManager.Instance.ChangeGameStateTo(newState);
	}

	void SetStates(GameManager.GameState oldState, GameManager.GameState newState)
	{
		GameManager.Instance.previousState = oldState;
		GameManager.Instance.currentState = newState;
	}

	BaseMenu FindPrefab(GameManager.GameState state)
	{
		foreach (BaseMenu prefab in menuPrefabs)
		{
			if (prefab != null && prefab.state == state)
			{
				return prefab;
			}
		}
		return null;
	}

	BaseMenu CreateMenu(BaseMenu prefab)
	{
		GameObject menuObject = NGUITools.AddChild(menuRoot, prefab.gameObject);
		menuObject.SetActive(true);
		return menuObject.GetComponent<BaseMenu>();
	}

	void DestroyMenu(MenuEntry entry)
	{
		if (entry.menu != null)
		{
			Destroy(entry.menu.gameObject);
		}
		entry.menu = null;
	}
}
