using UnityEngine;

/// <summary>
/// Cubic Bezier maths for the waypoint routes: p0 and p3 are the ends, p1 and p2 the handles.
/// </summary>
public static class Bezier
{
	/// <summary>
	/// Point at t (0..1, clamped) along the curve, from the Bernstein form
	/// (1-t)^3 p0 + 3(1-t)^2 t p1 + 3(1-t) t^2 p2 + t^3 p3.
	/// </summary>
	public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		t = Mathf.Clamp01(t);
		float u = 1f - t;
		return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
	}
}
