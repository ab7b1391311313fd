// Stand-in for NGUI's widgets: UIWidget (color, alpha), UILabel (text), UISprite and UISlicedSprite (spriteName, material).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public Material material;
}

public class UISlicedSprite : UISprite
{
}
