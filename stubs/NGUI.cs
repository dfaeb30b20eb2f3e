// Stand-in for the NGUI widgets that the scripts use: sprites, labels, 2D sprites and anchors.
// They hold their state only; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset;
}
