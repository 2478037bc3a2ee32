// Stand-in for NGUI: UIRect, UIWidget, UIBasicSprite, UISprite, UILabel, UITexture, UIPanel (plain values, nothing is drawn).
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth = 0;
	public int width = 100;
	public int height = 100;

	// Kept in color.a, as NGUI does.
	public override float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, Math.Clamp(value, 0f, 1f)); }
	}

	public Vector2 localSize { get { return new Vector2(width, height); } }

	public virtual Texture mainTexture { get { return null; } set { } }

	// Placeholder art has no pixel sizes: the widget keeps the width/height its prefab gives.
	public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
	public Font trueTypeFont;
	public int fontSize = 16;
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = Math.Clamp(value, 0f, 1f); } }
}
