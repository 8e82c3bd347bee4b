// Stand-in for NGUI (the Unity user-interface library): the widgets the scripts set up — labels,
// sprites and textures. They keep their state in fields, so a copied widget keeps it too.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	/// <summary>The colour's alpha, which TweenAlpha drives.</summary>
	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;

	[SerializeField] protected float mFillAmount = 1f;

	/// <summary>How much of a filled sprite shows, kept between 0 and 1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	/// <summary>Sizes the sprite to its image; there are no images here, so it does nothing.</summary>
	public void MakePixelPerfect() { }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	/// <summary>Sizes the widget to its texture; there are no pixels here, so it does nothing.</summary>
	public void MakePixelPerfect() { }
}
