// Stand-in for NGUI's UIWidget, UILabel, UISprite and UI2DSprite (NGUI not available here): they keep what they show, draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}
