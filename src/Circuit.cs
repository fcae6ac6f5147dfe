using System;
using UnityEngine;

/// <summary>
/// One lap of the track (or of the pit route) resampled into evenly spaced grains. Grain i runs
/// from points[i] to points[i + 1], wrapping at the end. Distances along the lap are in grains;
/// lateral offsets are in Unity units, positive to the right, with left extents stored negative.
/// </summary>
public class Circuit
{
	public Vector3[] points;
	public Vector3[] deltas;
	public Vector3[] perps;
	public float[] dists;
	public float[] curves;
	public float[] curveModifiers;
	public Vector3[] leftEdge;
	public Vector3[] rightEdge;
	public float[] leftExtents;
	public float[] rightExtents;

	/// <summary>
	/// Grains searched either side of the previous grain before GetTrackDist falls back to the
	/// whole lap.
	/// </summary>
	const int searchWindow = 32;

	public Circuit(int granule)
	{
		points = new Vector3[granule];
		deltas = new Vector3[granule];
		perps = new Vector3[granule];
		dists = new float[granule];
		curves = new float[granule];
		curveModifiers = new float[granule];
		leftEdge = new Vector3[granule];
		rightEdge = new Vector3[granule];
		leftExtents = new float[granule];
		rightExtents = new float[granule];
		// A modifier of 1 leaves the curvature as measured.
		for (int i = 0; i < granule; i++)
		{
			curveModifiers[i] = 1f;
		}
	}

	int Wrap(int i)
	{
		int n = points.Length;
		return ((i % n) + n) % n;
	}

	float WrapDist(float d)
	{
		float n = points.Length;
		d %= n;
		if (d < 0f)
		{
			d += n;
		}
		return d;
	}

	/// <summary>
	/// Returns x: signed lateral offset from the centre line, y: distance in grains, z: x as a
	/// fraction of the half-width on that side (-1 at the left edge, 1 at the right). y keeps
	/// counting past the lap, and is chosen as the value nearest previous.y, so a car just behind
	/// the line at the start reads slightly negative.
	/// </summary>
	public Vector3 GetTrackDist(Vector3 pos, Vector3 previous)
	{
		int n = points.Length;
		int hint = Wrap((int)Math.Floor(previous.y));
		int best = hint;
		float bestT = 0f;
		float bestSqr = float.MaxValue;
		int window = Mathf.Min(searchWindow, n / 2);
		for (int k = -window; k <= window; k++)
		{
			Nearest(Wrap(hint + k), pos, ref best, ref bestT, ref bestSqr);
		}
		// The nearest grain sitting on the edge of the window means the car lies beyond it, such
		// as after a respawn or on the first call, so the whole lap is searched.
		int offset = Wrap(best - hint);
		if (offset == window || offset == n - window)
		{
			bestSqr = float.MaxValue;
			for (int i = 0; i < n; i++)
			{
				Nearest(i, pos, ref best, ref bestT, ref bestSqr);
			}
		}

		int next = Wrap(best + 1);
		Vector3 centre = points[best] + deltas[best] * bestT;
		float x = Vector3.Dot(pos - centre, perps[best]);
		float left = Mathf.Lerp(leftExtents[best], leftExtents[next], bestT);
		float right = Mathf.Lerp(rightExtents[best], rightExtents[next], bestT);
		float z = x > 0f ? x / right : -x / left;

		// Picks the lap that keeps the distance closest to the previous one.
		float y = best + bestT;
		y += n * (float)Math.Round((previous.y - y) / n);
		return new Vector3(x, y, z);
	}

	void Nearest(int i, Vector3 pos, ref int best, ref float bestT, ref float bestSqr)
	{
		float lenSqr = dists[i] * dists[i];
		float t = lenSqr > 0f ? Mathf.Clamp01(Vector3.Dot(pos - points[i], deltas[i]) / lenSqr) : 0f;
		float sqr = (points[i] + deltas[i] * t - pos).sqrMagnitude;
		if (sqr < bestSqr)
		{
			bestSqr = sqr;
			best = i;
			bestT = t;
		}
	}

	/// <summary>
	/// Walks ahead Unity units on from trackDist (grains) and returns that point of the centre line,
	/// with the left and right extents there (left negative), the unit right vector and the width.
	/// </summary>
	public Vector3 GetPositionOnRoute(float trackDist, float ahead, out float left, out float right, out Vector3 unitRight, out float width)
	{
		int n = points.Length;
		trackDist = WrapDist(trackDist);
		int grain = (int)trackDist;
		if (grain >= n)
		{
			grain = 0;
		}
		float frac = trackDist - grain;
		// Converts ahead into grains, one grain length at a time.
		float remaining = ahead + frac * dists[grain];
		int steps = 0;
		while (remaining > dists[grain] && steps < n)
		{
			remaining -= dists[grain];
			grain = Wrap(grain + 1);
			steps++;
		}
		frac = dists[grain] > 0f ? Mathf.Clamp01(remaining / dists[grain]) : 0f;

		int next = Wrap(grain + 1);
		left = Mathf.Lerp(leftExtents[grain], leftExtents[next], frac);
		right = Mathf.Lerp(rightExtents[grain], rightExtents[next], frac);
		unitRight = perps[grain];
		width = right - left;
		return Vector3.Lerp(points[grain], points[next], frac);
	}

	/// <summary>
	/// Unit direction of travel at trackDist (grains, wrapped onto the lap).
	/// </summary>
	public Vector3 GetTrackDirection(float trackDist)
	{
		return deltas[(int)WrapDist(trackDist) % points.Length].normalized;
	}

	/// <summary>
	/// A point on the centre line at trackDist, half a unit up, facing along the track.
	/// </summary>
	public Vector3 GetRespawnPosition(float trackDist, out Vector3 direction)
	{
		trackDist = WrapDist(trackDist);
		int grain = (int)trackDist % points.Length;
		direction = GetTrackDirection(trackDist);
		return Vector3.Lerp(points[grain], points[Wrap(grain + 1)], trackDist - grain) + Vector3.up * 0.5f;
	}
}
