using UnityEngine;

/// <summary>
/// Colours shared by the UI. Relationships run from -4 (red) through neutral (amber) to 3 (green),
/// the range happiness is clamped to.
/// </summary>
public static class ColoursAndGradients
{
	public static Color unhappy = new Color(0.85f, 0.2f, 0.2f);
	public static Color neutral = new Color(0.95f, 0.7f, 0.2f);
	public static Color happy = new Color(0.3f, 0.8f, 0.3f);

	public static Color RelationshipGradient(float happiness)
	{
		if (happiness < 0f)
			return Color.Lerp(neutral, unhappy, happiness / -4f);
		return Color.Lerp(neutral, happy, happiness / 3f);
	}
}
