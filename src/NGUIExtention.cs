using UnityEngine;

/// <summary>
/// NGUI widget helpers: the alpha alone, and showing or hiding the widget's object.
/// </summary>
public static class NGUIExtention
{
	public static void SetColor(this UISprite sprite, float alpha)
	{
		Color color	= sprite.color;
		color.a		= alpha;
		sprite.color	= color;
	}

	public static void SetColor(this UILabel label, float alpha)
	{
		Color color	= label.color;
		color.a		= alpha;
		label.color	= color;
	}

	public static void SetActive(this UISprite sprite, bool active)
	{
		sprite.gameObject.SetActive(active);
	}

	public static void SetActive(this UILabel label, bool active)
	{
		label.gameObject.SetActive(active);
	}
}
