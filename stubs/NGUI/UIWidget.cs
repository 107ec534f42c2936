// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIFilledSprite, UIPanel): they hold what the game sets; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// The placeholder sprite is one unit square.
	public void MakePixelPerfect()
	{
		transform.localScale = new Vector3(1f, 1f, 1f);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
}
