// Stand-in for 2D Toolkit's sprite: it records the sprite that it shows.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName = string.Empty;

    public void SetSprite(string newSpriteName)
    {
        spriteName = newSpriteName;
    }
}
