/*
 * Holds a category tile's texture, label and description; both handlers are empty.
 */
using UnityEngine;

public class CategoryListItem : MonoBehaviour
{
	public UITexture categoryTexture;
	public UILabel   descriptionLabel;
	public string	 description;
	// Use this for initialization
	void Start ()	 
	{			
		
	}
	void OnClick()
	{
	}
}
