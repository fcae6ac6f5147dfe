using System;
using UnityEngine;

/// <summary>
/// The sampled Bezier from one waypoint to dest: Waypoint.ComputeCurve fills Granularity samples of
/// path, edges, segment length and curvature; the finish line fills curve again from the circuit.
/// </summary>
[Serializable]
public class Route
{
	public Waypoint dest;

	[NonSerialized] public Vector3[] path;
	[NonSerialized] public float[] dist;
	[NonSerialized] public float[] curve;
	[NonSerialized] public Vector3[] leftEdge;
	[NonSerialized] public Vector3[] rightEdge;
	[NonSerialized] public float fullDist;

	/// <summary>
	/// The owning waypoint's curve modifier, noted while the pit chain is walked.
	/// </summary>
	[NonSerialized] public float curveModifierCache = 1f;

	public Vector3[] GetLeftEdge
	{
		get { return leftEdge; }
	}

	public Vector3[] GetRightEdge
	{
		get { return rightEdge; }
	}
}
