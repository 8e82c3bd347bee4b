/*
 * Button component whose click hands off to HudController's store-button handler.
 */
using UnityEngine;

public class ShopButtonScript : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	public virtual void OnClick()
	{
		HudController.Instance.OnStoreButtonClicked();
	}
}
