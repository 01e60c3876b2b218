using System;

/// <summary>
/// Easing curves on p in 0..1 (0 at the start, 1 at the end).
/// </summary>
public static class Easings
{
	#region [Sine]
	/// <summary>
	/// Slow at both ends.
	/// </summary>
	public static float SineEaseInOut(float p)
	{
		return 0.5f * (1f - (float)Math.Cos(p * Math.PI));
	}

	/// <summary>
	/// Fast at the start, slow at the end.
	/// </summary>
	public static float SineEaseOut(float p)
	{
		return (float)Math.Sin(p * Math.PI / 2.0);
	}
	#endregion

	#region [Cubic]
	/// <summary>
	/// p cubed: slow at the start.
	/// </summary>
	public static float CubicEaseIn(float p)
	{
		return p * p * p;
	}

	/// <summary>
	/// Fast at the start, slow at the end.
	/// </summary>
	public static float CubicEaseOut(float p)
	{
		float f = p - 1f;
		return f * f * f + 1f;
	}

	/// <summary>
	/// Slow at both ends.
	/// </summary>
	public static float CubicEaseInOut(float p)
	{
		if (p < 0.5f)
		{
			return 4f * p * p * p;
		}
		float f = 2f * p - 2f;
		return 0.5f * f * f * f + 1f;
	}
	#endregion

	/// <summary>
	/// There and back: p up to 1, then 2 - p, so 0..2 maps to 0..1..0.
	/// </summary>
	public static float Mirror(float p)
	{
		return p <= 1f ? p : 2f - p;
	}
}
