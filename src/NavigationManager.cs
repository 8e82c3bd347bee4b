/*
 * Loads a scene by name and records the old and new GameManager states before telling GameManager
 * about the change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NavigationManager {

	public Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack> ();

	public NavigationManager(){

	}

	public void SwitchSceneAndState (string sceneName, GameManager.GameState g){
		Application.LoadLevel (sceneName);
		// The current state is copied to previousState before being overwritten.
		GameManager.Instance.previousState = GameManager.Instance.currentState;
		GameManager.Instance.currentState = g;
		GameManager.Instance.ChangeGameStateTo(g);	

	}


}
