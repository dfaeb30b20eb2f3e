using UnityEngine;

/// <summary>
/// NGUI widget helpers: the alpha alone, and showing or hiding the widget's object.
/// </summary>
public static class NGUIExtention
{
	public static void SetColor(this UIWidget widget, float alpha)
	{
		Color color	= widget.color;
		color.a		= alpha;
		widget.color	= color;
	}

	public static void SetActive(this UIWidget widget, bool active)
	{
		widget.gameObject.SetActive(active);
	}
}
