/*
 * Builds a racing line from waypoint objects that are siblings under one parent and answers
 * position and curvature queries on it. In Start, each waypoint samples a cubic Bezier Route of 64
 * points to its next sibling, and to its pit-lane target if it has one. In the first Update, the
 * finish-line waypoint walks the loop and resamples all routes at even spacing into the static
 * Circuit track and pit. It then computes deltas, curvature and Environment lengths, and copies
 * curvature back into each route. Finally it overwrites the pit circuit between the pit-entry and
 * pit-exit grains with the resampled pit-lane path. Every waypoint then deactivates itself, so the
 * build runs once. The static and instance query methods read these shared arrays.
 */
using System.Collections.Generic;
using UnityEngine;

public class Waypoint : MonoBehaviour
{
	/// <summary>
	/// Number of samples per Route. The literal 64.0f divisors in this class use the same value.
	/// </summary>
	public const int Granularity = 64;
	public Route next = new Route();
	public Route pitlane;
	public bool isPitLane;
	public bool isFinishLine;

	/// <summary>
	/// Handle lengths as percentages, with x used at the incoming end and y at the outgoing end. A
	/// value of 100 gives half the waypoint's z scale, since 0.005 * 100 = 0.5.
	/// </summary>
	public Vector2 leftExtentInOutPerc = new Vector2(100.0f, 100.0f);
	/// <summary>
	/// Signed offset along transform.right where this waypoint's left edge curve starts.
	/// rightExtent does the same for the right edge.
	/// </summary>
	public float leftExtent;
	public Vector2 rightExtentInOutPerc = new Vector2(100.0f, 100.0f);
	public float rightExtent;

	public float curveModifier = 1;

	/// <summary>
	/// Index of the track grain where this waypoint's route starts, set by the finish-line build.
	/// </summary>
	public int normalisedStartGrain;

	/// <summary>
	/// Both circuits are built with the same grain count and share all data except the pit section.
	/// </summary>
	public static Circuit track;
	public static Circuit pit;

	/// <summary>
	/// Grain indices that bound the pit section: pit entry, the start and end of the pit-lane
	/// stretch, and pit exit.
	/// </summary>
	public static int pitStartGrain;
	public static int slowStartGrain;
	public static int slowEndGrain;
	public static int pitEndGrain;

	public static Waypoint startFinish;

	/// <summary>
	/// A missing next route defaults to the next sibling and wraps to the first child. With 5
	/// children, the last one (index 4) links to index (4+1)%5 = 0.
	/// </summary>
	void Start()
	{
		//next waypoint is next in parent
		int nextWaypoint = (transform.GetSiblingIndex() + 1) % transform.parent.childCount;
		if (next == null || next.dest == null)
		{
			next = new Route();
			next.dest = transform.parent.GetChild(nextWaypoint).GetComponent<Waypoint>();
		}

		ComputeCurve(next);
		if (pitlane != null && pitlane.dest != null)
		{
			ComputeCurve(pitlane);
		}


		GetComponent<MeshRenderer>().enabled = false;
    }

    int trackMask;
    RaycastHit trackRCH;
    /// <summary>
    /// Each delta runs from one point to the next, and the last point wraps to the first, so the
    /// loop closes. The method returns the total loop length in world units.
    /// </summary>
    public float ComputeDistsAndDeltas(Circuit c)
    {
        int granule = c.points.Length;
        Vector3[] points = c.points;
        Vector3[] deltas = c.deltas;
        Vector3[] perps = c.perps;
        float[] dists = c.dists;
        float total = 0.0f;
        for (int i = 0; i < granule; i++)
        {
            Vector3 startpoint = points[i];
            Vector3 endpoint = points[(i + 1) % granule];
            deltas[i] = endpoint - startpoint;
            // Crossing world up with the travel direction gives a horizontal unit vector to the
            // right of travel. A zero-length delta gives a zero vector.
            perps[i] = Vector3.Cross(Vector3.up, deltas[i]).normalized;
            dists[i] = deltas[i].magnitude;
            total += dists[i];
        }
        return total;
    }

    /// <summary>
    /// Curvature at grain i compares the segment three grains behind with the one three grains
    /// ahead. It divides half the signed angle between them by the six segment lengths from i-3 to
    /// i+2. For example, a 90 degree turn over 6 grains of 4 units gives 0.5*90/24 = 1.875 degrees
    /// per unit. The result is scaled by the curve modifier at the ahead grain.
    /// </summary>
    public void ComputeCurves(Circuit c)
    {
        Vector3[] deltas = c.deltas;
        float[] dists = c.dists;
        float[] curves = c.curves;
        float[] curveModifiers = c.curveModifiers;
        int granule = deltas.Length;
        for (int i = 0; i < granule; i++)
        {
            const int iterations = 3;
            int behind;
            int ahead = behind = i;
            float length = 0.0f;
            // After three steps, ahead is i+3 and behind is i-3, both wrapped around the loop.
            for (int j = 0; j < iterations; j++)
            {
                length += dists[ahead];
                ahead = (ahead + 1) % granule;
                behind = (behind + granule - 1) % granule;
                length += dists[behind];
            }
            // Vector3.SignedAngle about world up gives left and right turns opposite signs.
            float angle = curveModifiers[ahead] * 0.5f * Vector3.SignedAngle(deltas[behind].normalized, deltas[ahead].normalized, Vector3.up);
            float curve = angle / length;
            curves[i] = curve;
        }
    }


    /// <summary>
    /// Only the finish-line waypoint builds the circuits. It relies on every route having been
    /// sampled in Start.
    /// </summary>
    void Update()
	{
		if (isFinishLine)
		{
			startFinish = this;
			Waypoint current = this;
			int i = Granularity;
			float fullDist = next.fullDist;
			while (current.next.dest != this)
			{
				current = current.next.dest;
				i += Granularity;
				fullDist += current.next.fullDist;
			}
			// Each grain covers about 4 world units. For example, a loop 2000 units long gives 500
			// grains.
			int granule = (int)(fullDist / 4.0f);
			track = new Circuit(granule);
			pit = new Circuit(granule);

            List<Waypoint> waypoints = new();
			current = this;
			waypoints.Add(current);

			current.normalisedStartGrain = 0;
			float lastTotal = 0;
            float currentTotal = current.next.dist[0];
			int index = 0;
			Vector3 previousForward = current.next.path[0], currentForward = current.next.path[1];
			Vector3 previousLeftExtend = current.next.GetLeftEdge[0], currentLeftExtend = current.next.GetLeftEdge[1];
			Vector3 previousRightExtend = current.next.GetRightEdge[0], currentRightExtend = current.next.GetRightEdge[1];

			//Slightly nasty that leftExtend and rightExtend are not computed in the same place, but all the other track details are, but there you go
			track.points[0] = pit.points[0] = previousForward;
			track.leftEdge[0] = pit.leftEdge[0] = previousLeftExtend;
			track.rightEdge[0] = pit.rightEdge[0] = previousRightExtend;
            // Left extents are negative and right extents positive. Each has a magnitude of at
            // least 0.1, so a lane width never collapses to zero.
            track.leftExtents[0] = pit.leftExtents[0] = -Mathf.Max(0.1f, (track.leftEdge[0] - track.points[0]).magnitude);
            track.rightExtents[0] = pit.rightExtents[0] = Mathf.Max(0.1f, (track.rightEdge[0] - track.points[0]).magnitude);

			// Grain i2 sits at fraction i2/granule of the loop length. The inner walk advances
			// through route samples until the running distance passes that target. It moves to the
			// next waypoint's route after 64 samples and records the grain where that route
			// starts.
			for (int i2 = 1; i2 < granule; i2++)
			{
				float targetTotal = fullDist * i2 / granule;

				//Go to the correct route
				while (targetTotal > currentTotal)
				{
					index += 1;
					if (index >= Granularity)
					{
						index = 0;
						current = current.next.dest;
						waypoints.Add(current);
						current.normalisedStartGrain = i2;
					}
					previousForward = currentForward;
					previousLeftExtend = currentLeftExtend;
					previousRightExtend = currentRightExtend;

					currentForward = current.next.path[index];
					currentLeftExtend = current.next.GetLeftEdge[index];
					currentRightExtend = current.next.GetRightEdge[index];
					lastTotal = currentTotal;
					currentTotal += current.next.dist[index];
				}


				//Interpolate
				float wantedInRoute = (targetTotal - lastTotal) / (currentTotal - lastTotal);
				// The point is interpolated between the last two route samples by how far the
				// target lies between their running distances.
				track.points[i2] = pit.points[i2] = Vector3.Lerp(previousForward, currentForward, wantedInRoute);
				track.leftEdge[i2] = pit.leftEdge[i2] = Vector3.Lerp(previousLeftExtend, currentLeftExtend, wantedInRoute);
				track.rightEdge[i2] = pit.rightEdge[i2] = Vector3.Lerp(previousRightExtend, currentRightExtend, wantedInRoute);
                track.leftExtents[i2] = pit.leftExtents[i2] = -Mathf.Max(0.1f, (track.leftEdge[i2] - track.points[i2]).magnitude);
                track.rightExtents[i2] = pit.rightExtents[i2] = Mathf.Max(0.1f, (track.rightEdge[i2] - track.points[i2]).magnitude);
				pit.curveModifiers[i2] = 1;
				// The modifier blends from this waypoint's value to the next waypoint's value by
				// progress through the route (index/64).
				track.curveModifiers[i2] = Mathf.Lerp(current.curveModifier, current.next.dest.curveModifier, index / 64.0f);
			}

            // trackLength is counted in grains and unityTrackLength in world units, so their ratio
            // converts grain distance to world distance.
            Environment.inst.trackLength = granule;
            Environment.inst.unityTrackLength = ComputeDistsAndDeltas(track);
            Environment.inst.trackDistanceToUnityDistance = Environment.inst.unityTrackLength / Environment.inst.trackLength;
            Environment.inst.physicalTrackLength = Environment.inst.unityTrackLength * 0.6923077f;

            ComputeCurves(track);

			//record segments for curves in the routes
			current = this;
			// Each route's curve array is replaced with the track-grain curvatures covering that
			// route. Grains are consumed until their summed length reaches the route's running end
			// distance, so the array length follows the route length rather than Granularity.
			List<float> curves2 = new();
			float currDist = 0.0f;
			float dist = 0.0f;
			int prevIndex = 0;
			do
			{
				curves2.Clear();
				dist += current.next.fullDist;
				while (currDist < dist)
				{
					curves2.Add(track.curves[prevIndex]);
					currDist += track.dists[prevIndex];
					prevIndex = (prevIndex + 1) % granule;
				}

				current.next.curve = curves2.ToArray();
				current = current.next.dest;
			}
			while (current != this);

			Waypoint loop2 = this;
			int index2 = 0;
			// Finds the first waypoint after the finish line that has a pit lane. If none exists,
			// the walk returns to this waypoint and the check below skips the pit build.
			while (loop2.pitlane == null || loop2.pitlane.dest == null)
			{
				loop2 = loop2.next.dest;
				index2 += 1;
				if (loop2 == this)
				{
					break;
				}
			}

			// Pit entry is the grain where the branching waypoint's main route starts.
			pitStartGrain = loop2.normalisedStartGrain;
			if (loop2.pitlane != null && loop2.pitlane.dest != null)
			{
                loop2.pitlane.curveModifierCache = loop2.curveModifier;

				List<Route> pathRoutes = new();

				pathRoutes.Add(loop2.pitlane);
				Waypoint current2 = loop2.pitlane.dest;
				int ind = 1;
				slowEndGrain = 0;
				float pitDist = loop2.pitlane.fullDist;
				int slowStartRoute = -1;
				int slowEndRoute = -1;
				// Follows the pit-lane chain until it reaches a waypoint on the main loop. Along
				// the way it collects routes, caches curve modifiers and sums the pit length. It
				// records the route index where isPitLane waypoints begin and where they end.
				// pitEndGrain becomes the start grain of the rejoining waypoint.
				while (!waypoints.Contains(current2))
				{
					if (slowStartRoute < 0)
					{
						if (current2.isPitLane)
						{
							slowStartRoute = pathRoutes.Count;
						}
					}
					else if (slowEndRoute < 0)
					{
						if (!current2.isPitLane)
						{
							slowEndRoute = pathRoutes.Count;
						}
					}

					pathRoutes.Add(current2.next);
					current2.next.curveModifierCache = current2.curveModifier;
					pitDist += current2.next.fullDist;
					ind += 1;
					current2 = current2.next.dest;
					pitEndGrain = current2.normalisedStartGrain;
				}
				// The rejoining waypoint's route is added as well, so sampling near the exit can
				// read past it.
				pathRoutes.Add(current2.next);
				current2.next.curveModifierCache = current2.curveModifier;

				//What about pitEndGrain being smaller than pitStartGrain?
				int pitDelta = pitEndGrain - pitStartGrain;
				// This handles a pit section that wraps past grain 0. With 500 grains, start 480
				// and end 20 give -460 + 500 = 40 grains.
				if (pitDelta < 0)
				{
					pitDelta += granule;
				}


				int waypointIndex = 0;
				index = 0;
				lastTotal = 0.0f;
                currentTotal = pathRoutes[waypointIndex].dist[0];

				int outGrain = pitStartGrain;
                pit.points[outGrain] = previousForward = pathRoutes[waypointIndex].path[0];
                currentForward = pathRoutes[waypointIndex].path[1];
                pit.leftEdge[outGrain] = previousLeftExtend = pathRoutes[waypointIndex].leftEdge[0];
                currentLeftExtend = pathRoutes[waypointIndex].leftEdge[1];
                pit.rightEdge[outGrain] = previousRightExtend = pathRoutes[waypointIndex].rightEdge[0];
                currentRightExtend = pathRoutes[waypointIndex].rightEdge[1];

				// The pit path length is spread evenly over pitDelta grains, so the pit path
				// exactly fills the span between entry and exit. Pit grains can therefore be
				// longer or shorter than track grains.
				float increment = pitDist / pitDelta;
				float targetTotal = increment;
				outGrain += 1;
				int waypointGrain = 1;
				slowStartGrain = -1;
				slowEndGrain = -1;
				// The loop writes the grains after entry, wrapping at granule, and stops at
				// pitEndGrain. That grain keeps the track data already copied in.
				while (outGrain != pitEndGrain)
				{
					//Go to the correct route
					while (targetTotal > currentTotal)
					{
						lastTotal = currentTotal;
						previousForward = currentForward;
						previousLeftExtend = currentLeftExtend;
						previousRightExtend = currentRightExtend;

						waypointGrain += 1;
						// Moving into a new route marks the current grain as slow start once
						// slowStartRoute is reached, and later as slow end once slowEndRoute is
						// reached.
						if (waypointGrain >= Granularity)
						{
							waypointGrain = 0;
							waypointIndex += 1;
							if (slowStartGrain< 0)
							{
								if (waypointIndex >= slowStartRoute)
								{
									slowStartGrain = outGrain;
								}
							}else if (slowEndGrain < 0)
							{
                                if (waypointIndex >= slowEndRoute)
                                {
                                    slowEndGrain = outGrain;
                                }
							}
						}
						currentTotal += pathRoutes[waypointIndex].dist[waypointGrain];
						currentForward = pathRoutes[waypointIndex].path[waypointGrain];
						currentLeftExtend = pathRoutes[waypointIndex].leftEdge[waypointGrain];
						currentRightExtend = pathRoutes[waypointIndex].rightEdge[waypointGrain];
					}

					float route = waypointGrain / 64.0f;
					float wantedInRoute = (targetTotal - lastTotal) / (currentTotal - lastTotal);
					targetTotal += increment;

					pit.points[outGrain] = Vector3.Lerp(previousForward, currentForward, wantedInRoute);
					pit.leftEdge[outGrain] = Vector3.Lerp(previousLeftExtend, currentLeftExtend, wantedInRoute);
					pit.rightEdge[outGrain] = Vector3.Lerp(previousRightExtend, currentRightExtend, wantedInRoute);
                    pit.leftExtents[outGrain] = -Mathf.Max(0.1f, (pit.leftEdge[outGrain] - pit.points[outGrain]).magnitude);
                    pit.rightExtents[outGrain] = Mathf.Max(0.1f, (pit.rightEdge[outGrain] - pit.points[outGrain]).magnitude);
					// The modifier blends from the route's cached modifier toward the modifier of
					// the waypoint after its destination, by progress through the route.
					pit.curveModifiers[outGrain] = Mathf.Lerp(pathRoutes[waypointIndex].curveModifierCache, pathRoutes[waypointIndex].dest.next.dest.curveModifier, route);
					outGrain += 1;
					if (outGrain >= granule)
					{
						outGrain = 0;
					}
				}

                // If the pit lane never ended before the rejoin, the slow zone ends at the grain
                // where the loop stopped, which is pitEndGrain.
                if (slowEndGrain < 0)
                {
                    slowEndGrain = outGrain;
                }

                Debug.Log("Track Grain Count: " + granule);
                Debug.Log("Pit Start Grain: " + pitStartGrain);
                Debug.Log("Slow Start Grain: " + slowStartGrain);
                Debug.Log("Slow End Grain: "+ slowEndGrain);
                Debug.Log("Pit End Grain: " + pitEndGrain);

                ComputeDistsAndDeltas(pit);
                ComputeCurves(pit);
            }
		}

		// Each waypoint deactivates after its first Update, so the build and its logging happen
		// once.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// trackDist is measured in grains and wrapped into [0, count). Its fractional part is the
	/// position inside a grain, while ahead is in world units. For example, with 500 grains, -3.25
	/// becomes 496.75: grain 496 at fraction 0.75.
	/// </summary>
	public static Vector3 GetPositionOnRoute(float trackDist, float ahead)
	{
		float granularityAsFloat = track.points.Length;
		int granularityAsInt = track.points.Length;

		while (trackDist < 0)
		{
			trackDist += granularityAsFloat;
		}

		while (trackDist >= granularityAsFloat)
		{
			trackDist -= granularityAsFloat;
		}

		int waypointGrain = (int)trackDist;
		int nextWaypointGrain = waypointGrain + 1;

		if (nextWaypointGrain >= granularityAsInt)
		{
			nextWaypointGrain = 0;
		}

		float percGrain = trackDist - waypointGrain;

		// This is the world distance left in the current grain. With dists[496] = 4 and fraction
		// 0.75 it is 1.0, so an ahead of 0.5 lands at fraction 0.875.
		float distIntoGrain = (1.0f - percGrain) * track.dists[waypointGrain];

		if (ahead < distIntoGrain)
		{
			percGrain += ahead / track.dists[waypointGrain];
			return Vector3.Lerp(track.points[waypointGrain], track.points[nextWaypointGrain], percGrain);
		}

		ahead -= distIntoGrain;
        while (true)
		{
			waypointGrain += 1;
			if (waypointGrain >= granularityAsInt)
			{
				waypointGrain = 0;
			}


			if (ahead <= track.dists[waypointGrain])
			{
				nextWaypointGrain = waypointGrain + 1;
				if (nextWaypointGrain >= granularityAsInt)
				{
					nextWaypointGrain = 0;
				}

				return Vector3.Lerp(track.points[waypointGrain], track.points[nextWaypointGrain], ahead / track.dists[waypointGrain]);
			}

			ahead -= track.dists[waypointGrain];
		}
	}

    /// <summary>
    /// The returned x and z are a world position. The y component is overwritten with 1 when the
    /// search crossed into a following route, and w holds the curvature there.
    /// </summary>
    public Vector4 GetAtDistFrom(Vector3 pos, Vector3 dir, float d, bool goNext = true, bool wantpit = false)
	{
		Route r;
		if (wantpit && pitlane != null && pitlane.dest != null)
		{
			r = pitlane;
		}else
		{
			r = next;
		}

		// Scans backward for the last sample that is not ahead of pos along dir. If no sample
		// qualifies, gid ends at 0.
		int gid = Granularity;
		while (gid>0)
		{
			gid -= 1;
			if (Vector3.Dot(r.path[gid] -  pos, dir) <= 0.0f)
			{
				break;
			}
		}

		// If even the final sample is behind pos, the search repeats once on the destination's
		// route. goNext is false there, so it cannot recurse further.
		if (gid==Granularity-1 && goNext)
		{
			Vector4 tmp = r.dest.GetAtDistFrom(pos, dir, d, false, wantpit);
			tmp.y = 1.0f;
			return tmp;
		}

		float distSoFar = Vector3.Dot(r.path[gid] - pos, dir);
		float dg = 0.0f;
		int looped = 0;

		Vector3 prevPos;

		float gDist;
		do
		{
			prevPos = r.path[gid];
			gDist = r.dist[gid];
			distSoFar += gDist;
			gid += 1;
			if (gid == Granularity)
			{
				looped = 1;
				gid = 0;
				if (wantpit && r.dest.pitlane != null && r.dest.pitlane.dest != null)
				{
					r = r.dest.pitlane;
				}else
				{
					r = r.dest.next;
				}
			}
        } while (distSoFar < d);

		Vector3 finalPos = r.path[gid];
		// The overshoot past d, as a fraction of the last segment, gives how far to move back from
		// finalPos. For example, 10.5 reached, d of 10 and a segment of 2 give 0.25.
		dg = (distSoFar - d) / gDist;

        // Converting from Vector3 leaves w at zero until it is set below.
        Vector4 v4 = Vector3.Lerp(finalPos, prevPos, dg);
		v4.w = r.curve[gid];
		v4.y = looped;
		return v4;
	}

	/// <summary>
	/// Uses the same starting search as GetAtDistFrom, with mind as the threshold. It may follow up
	/// to fwd destination routes. It then walks forward until distance d and returns the sampled
	/// curvature with the largest absolute value, sign kept.
	/// </summary>
	public float GetMaxCurve(Vector3 pos, Vector3 dir, float mind, float d, int fwd = 3, bool wantpit = false)
	{
		Route r;
		if (wantpit && pitlane != null && pitlane.dest != null)
		{
			r = pitlane;
		}
		else
		{
			r = next;
		}

		int gid = Granularity;
		while (gid > 0)
		{
			gid -= 1;
			if (Vector3.Dot(r.path[gid] - pos, dir) <= mind)
			{
				break;
			}
		}

		if (gid == Granularity - 1 && fwd>0)
		{
			return r.dest.GetMaxCurve(pos, dir, mind, d, fwd - 1, wantpit);
		}

		float distSoFar = Vector3.Dot(r.path[gid] - pos, dir);

        // If the start is already at or beyond d, the curvature at the starting sample is
        // returned.
        float currentMax = r.curve[gid];

        while (distSoFar < d)
		{
			if (Mathf.Abs(r.curve[gid])>Mathf.Abs(currentMax))
			{
				currentMax = r.curve[gid];
			}
			distSoFar += r.dist[gid];
			gid += 1;
			if (gid == Granularity)
			{
				gid = 0;
				if (wantpit && r.dest.pitlane != null && r.dest.pitlane.dest != null)
				{
					r = r.dest.pitlane;
				}
				else
				{
					r = r.dest.next;
				}
			}
		}

        return currentMax;
	}


	/// <summary>
	/// Handles point along each waypoint's forward axis, half its z scale long. The edge curves
	/// start at the left and right extents and use the percentage handle lengths.
	/// </summary>
	public void ComputeCurve(Route to)
	{
        trackMask = LayerMask.GetMask("Track");

        Vector3 start = transform.position;
		Vector3 startUpper = transform.position + transform.forward * (transform.localScale.z * 0.5f);
		Vector3 end = to.dest.transform.position;
		Vector3 endLower = end - to.dest.transform.forward * (to.dest.transform.localScale.z * 0.5f);

        Vector3 startLeft = transform.position + transform.right * leftExtent;
        Vector3 startLeftExt = startLeft + transform.forward * (transform.localScale.z * 0.005f * leftExtentInOutPerc.y);
        Vector3 endLeft = to.dest.transform.position + to.dest.transform.right * to.dest.leftExtent;
        Vector3 endLeftExt = endLeft - to.dest.transform.forward * (to.dest.transform.localScale.z * 0.005f * to.dest.leftExtentInOutPerc.x);

        Vector3 startRight = transform.position + transform.right * rightExtent;
        Vector3 startRightExt = startRight + transform.forward * (transform.localScale.z * 0.005f * rightExtentInOutPerc.y);
        Vector3 endRight = to.dest.transform.position + to.dest.transform.right * to.dest.rightExtent;
        Vector3 endRightExt = endRight - to.dest.transform.forward * (to.dest.transform.localScale.z * 0.005f * to.dest.rightExtentInOutPerc.x);

        to.path = new Vector3[Granularity];
		to.dist = new float[Granularity];
		to.curve = new float[Granularity];
		to.leftEdge = new Vector3[Granularity];
		to.rightEdge = new Vector3[Granularity];
		to.fullDist = 0.0f;


		Vector3 prevPos = start;

        //Compute vital statistics about the on-track and edging segments.
        for (int i = 0; i < Granularity; i++)
		{
			// t runs from 0 to 63/64, so the destination point itself is not stored. dist[63]
			// still measures up to it, so fullDist spans the whole curve.
			to.path[i] = Bezier.GetPoint(start, startUpper, endLower, end, i / 64.0f);
			Vector3 ppos = Bezier.GetPoint(start, startUpper, endLower, end, (i + 1) / 64.0f);

			to.dist[i] = (to.path[i] - ppos).magnitude;
			to.fullDist += to.dist[i];

			// curve[0] stays 0 because there is no earlier sample to measure a turn against.
			if (i > 0)
			{
				to.curve[i] = Vector3.SignedAngle(to.path[i] - prevPos, ppos - to.path[i], Vector3.up);
				to.curve[i] = 0.5f * to.curve[i] / (ppos - to.path[i]).magnitude;
			}

			prevPos = to.path[i];

			to.leftEdge[i] = Bezier.GetPoint(startLeft, startLeftExt, endLeftExt, endLeft, i / 64.0f);
			to.rightEdge[i] = Bezier.GetPoint(startRight, startRightExt, endRightExt, endRight, i / 64.0f);
        }
    }

    /// <summary>
    /// Steps outward in 3-unit increments from a point raised 3 units until the track is missed.
    /// Five bisection steps then narrow the edge to within 3/32 of a unit. The returned point keeps
    /// the 3-unit raise.
    /// </summary>
    Vector3 FindTrackEdge(Vector3 pos, Vector3 perp)
    {
        float i = 3;
        pos += Vector3.up * 3;
        while (IsTrack(pos + (perp * i)))
        {
            i += 3;
        }

        // If the first step is already off the track, the bisection searches between 0 and 3.
        float left = i - 3;
        float right = i;

        float mid = 0;
        for (int j = 0; j < 5; j++)
        {
            mid = (left + right) / 2.0f;
            if (IsTrack(pos + (perp * mid)))
            {
                left = mid;
            }
            else
            {
                right = mid;
            }
        }

        return pos + perp * mid;
    }

    /// <summary>
    /// A hit counts only if a 10-unit downward ray hits the Track layer and the collider also
    /// carries the Track tag. trackMask is set in ComputeCurve.
    /// </summary>
    bool IsTrack(Vector3 pos)
    {
        if (!Physics.Raycast(pos, Vector3.down, out trackRCH, 10.0f, trackMask))
        {
            return false;
        }
        return trackRCH.collider.CompareTag("Track");
    }
}
