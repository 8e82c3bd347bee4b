/*
 * Base component for menu screens, holding a game state and popup flag; by default Back pops the
 * MenuManager's current menu.
 */
using UnityEngine;

public class BaseMenu : MonoBehaviour
{
	//Game Manager State
	public GameManager.GameState state;
	
	public virtual void BackBtnPressed()
	{
		Singleton<MenuManager>.Instance.PopMenu();
	}
	
	public bool isPopup;
	
	public virtual void NextButtonPressed()
	{
		
	}
	
	public void MenuWillAppear()
	{
		
	}
	
	public void MenuDidAppear()
	{
		
	}
	
	public void MenuWillDisappear()
	{
		
	}
	
	public void MenuDidDisappear()
	{
		
	}
}
