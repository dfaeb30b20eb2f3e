using UnityEngine;

/// <summary>
/// SpriteRenderer helpers: the alpha alone, and showing or hiding the sprite's object.
/// </summary>
public static class MyExtention
{
	public static void SetColor(this SpriteRenderer sprite, float alpha)
	{
		Color color	= sprite.color;
		color.a		= alpha;
		sprite.color	= color;
	}

	public static void SetActive(this SpriteRenderer sprite, bool active)
	{
		sprite.gameObject.SetActive(active);
	}
}
