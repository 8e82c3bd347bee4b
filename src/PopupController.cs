/*
 * Empty Unity behaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class PopupController : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
