// Stand-in for NGUI's widgets and panels (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel): they keep their values; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int height = 100;

	// A widget's alpha is the alpha of its color.
	public override float alpha
	{
		get { return color.a; }
		set
		{
			Color c = color;
			c.a = value;
			color = c;
		}
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
	public FontStyle fontStyle;
	public Font trueTypeFont;
	public Color effectColor = Color.black;
	public bool applyGradient;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : UIRect
{
	public int depth;
	float panelAlpha = 1f;

	public override float alpha
	{
		get { return panelAlpha; }
		set { panelAlpha = value; }
	}
}
