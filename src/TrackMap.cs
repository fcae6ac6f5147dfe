/*
 * Builds the minimap's meshes from circuit waypoints: a ribbon for the main track, one for the pit
 * lane and, when conforming to the terrain, a partial main-track ribbon across the pit's grain
 * range. Start keeps the component disabled until the world event is ready. Update then creates
 * each mesh once its points exist, and it signals the racing line after the pit mesh. The
 * main-track call fixes the shared middle and invscale that place every vertex in map space, and
 * the pit meshes reuse them.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrackMap : MonoBehaviour
{
    public bool debugExtentView = false;

    public Mesh mapMesh;
    public Mesh pitMesh;
    public Mesh bypassPitMesh;

    public float trackWidth;
    public float mapSize;

    public bool colouriseCurves = false;

    public AnimationCurve redCurve;
    public AnimationCurve greenCurve;
    public AnimationCurve blueCurve;
    public AnimationCurve alphaCurve;

    public float uvScale;

    public bool hideOutsideRace = false;
    public bool conform = false;

    public Vector3 middle;
    public float invscale;

    void Start()
    {
        mapMesh = null;
        enabled = false;
        // Update stays off until "S_WorldEvent" arrives, because CheckMapSize reads
        // CONT.WorldEvent; multiplayer maps are then drawn 30 percent larger before any mesh is
        // built.
        ReadySteady.WaitForIt("S_WorldEvent", new ReadySteady.WhenReady(CheckMapSize));
    }
    void CheckMapSize()
    {
        if (CONT.WorldEvent.raceType == "Multiplayer")
            mapSize *= 1.3f;

        enabled = true;
    }

    void Update()
    {
        if (PositionTracker.inst == null)
            return;

        // Each mesh is built only while its field is null, so it is built once. The track check
        // comes first, so when both circuits are ready in the same frame the track defines middle
        // and invscale before the pit mesh uses them.
        if (mapMesh == null && Waypoint.track != null && Waypoint.track.points.Length != 0)
        {
            mapMesh = GenerateMesh(Waypoint.track, true, true, colouriseCurves);
        }

        if (pitMesh == null && Waypoint.pit != null && Waypoint.pit.points.Length != 0)
        {
            pitMesh = GenerateMesh(Waypoint.pit, true, false, colouriseCurves);
            // The bypass ribbon follows the main track only between the pit's start and end
            // grains.
            if (conform)
                bypassPitMesh = GenerateMesh(Waypoint.track, true, false, false, Waypoint.pitStartGrain, Waypoint.pitEndGrain);

            ReadySteady.Go("R_RacingLine");
        }
    }

    /// <summary>
    /// Returns a strip with a left and a right vertex per grain, plus one extra pair that repeats
    /// the first grain to close the loop. A negative startGrain means the whole circuit; otherwise
    /// the range may wrap, so 200 points with start 190 and end 10 give 20 grains.
    /// </summary>
    Mesh GenerateMesh(Circuit c, bool applyMarkOffset, bool defineMiddle, bool colourFromCurve, int startGrain = -1, int endGrain = -1)
    {
        Vector3[] track = c.points;
        Vector3[] deltas = c.deltas;
        float[] dists = c.dists;
        float[] curves = c.curves;

        if (startGrain < 0)
        {
            startGrain = 0;
            endGrain = track.Length;
        }
        int numGrains = endGrain - startGrain;
        if (numGrains < 0)
            numGrains += track.Length;

        // There are numGrains + 1 vertex pairs; with 16-bit indices the vertex count must stay at
        // or below 65536.
        Vector3[] vertices = new Vector3[numGrains * 2 + 2];
        Vector2[] uvs = new Vector2[numGrains * 2 + 2];

        Vector3 d = Vector3.zero;
        Vector3 smallest = new Vector3(100000, 100000, 100000);
        Vector3 largest = new Vector3(-100000, -100000, -100000);

        Ray ray = new Ray();
        int layer = LayerMask.GetMask(new string[1] { "Track" });
        ray.direction = Vector3.down;
        RaycastHit h;

        float w = 0;
        for (int x = 0; x <= numGrains; x++)
        {
            int grain = (x + startGrain) % track.Length;
            d.x = deltas[grain].z; // CROSS PRODUCT of direction and up vector
            d.z = -deltas[grain].x;
            d.Normalize();
            // d.y stays 0, so the offset is horizontal, perpendicular to the grain direction and
            // trackWidth long on each side.
            d *= trackWidth;

            Vector3 p = track[grain];
            if (conform)
            {
                // Conforming drops the grain onto the Track layer with a downward cast that starts
                // 4 units above it and reaches 8 units; a miss keeps the waypoint height. Without
                // conforming, heights are flattened to zero.
                ray.origin = p + Vector3.up * 4;
                if (Physics.Raycast(ray, out h, 8, layer))
                {
                    p = h.point;
                }
            }
            else
            {
                p.y = 0;
            }

            vertices[x + x] = p + d;
            vertices[x + x + 1] = p - d;

            if (debugExtentView)
            {
                vertices[x + x] = c.leftEdge[grain];
                vertices[x + x + 1] = c.rightEdge[grain];
            }

            // The texture length sums the main track's grain distances, even when c is the pit
            // circuit.
            w = w + Waypoint.track.dists[grain] / uvScale;
            smallest = Vector3.Min(smallest, p);
            largest = Vector3.Max(largest, p);
        }

        // u is scaled by tw / w, the whole-number part over the total; w = 12.6 gives a factor of
        // 12 / 12.6, about 0.95.
        int tw = (int)w;
        float x1 = 0;

        for (int x = 0; x <= numGrains; x++)
        {
            uvs[x + x] = new Vector2(x1 * tw / w, 0);
            uvs[x + x + 1] = new Vector2(x1 * tw / w, 1);
            x1 += dists[x % numGrains] * uvScale;
        }

        int k, l, i, j;
        k = 0;
        l = 1;
        i = 0;
        j = 1;

        float dist = 0;
        // Finds two far-apart grains, k and l, by alternating searches: first the grain farthest
        // from k, then the grain farthest from that one, repeating while a larger squared distance
        // turns up. Because dist only grows, the loop ends. Only indices 0 to numGrains - 1 are
        // searched.
        bool swapped = true;
        while (swapped)
        {
            swapped = false;

            i = k;
            j = (i + 1) % numGrains;
            while (j != i)
            {
                float sd = (track[j] - track[i]).sqrMagnitude;
                if (sd > dist)
                {
                    dist = sd;
                    l = j;
                    swapped = true;
                }
                j = (j + 1) % numGrains;
            }

            // swap k & l
            j = l;
            i = (j + 1) % numGrains;
            while (i != j)
            {
                float sd = (track[j] - track[i]).sqrMagnitude;
                if (sd > dist)
                {
                    dist = sd;
                    k = i;
                    swapped = true;
                }

                i = (i + 1) % numGrains;
            }
        }

        //farthest right and left points, and a vector between them - also the x / width basis vector
        Vector3 first = track[k];
        Vector3 last = track[l];
        Vector3 basis = first - last;
        // forwardBasis is basis turned 90 degrees in the horizontal plane, so projecting onto it
        // measures position across the line between the two far grains; front and back below are
        // the extreme projections measured from the first grain.
        Vector3 forwardBasis = new Vector3(-basis.z, 0, basis.x).normalized;

        //looks through grains and finds the one that is most along the x coordinate of the x / width basis
        float org = Vector3.Dot(first, forwardBasis);
        float front, back;
        front = back = 0;
        for (int x = 0; x < numGrains; x++)
        {
            float dot = Vector3.Dot(track[x], forwardBasis) - org;
            if (back > dot)
                back = dot;
            if (front < dot)
                front = dot;
        }

        //even if the vertices are not mid-grain, these are the forward / back bounds of the whole track
        // we use this to determine  the mark offset
        float roughLength = basis.magnitude - (front - back);

        // we want the pit garage to be in the bottom ten percent of the map
        float numbaS = ((front + back) * 0.5f) - roughLength * 0.3f;

        if (defineMiddle)
        {
            // Inside this block defineMiddle is already true, so applyMarkOffset alone chooses the
            // branch.
            if (applyMarkOffset & defineMiddle)
            {
                // The centre sits midway between the far grains, shifted along forwardBasis by
                // numbaS. The scale makes the far-grain distance one unit and is also published to
                // Environment.inst.
                middle = ((first + last) * 0.5f) + forwardBasis * numbaS;

                // Multiply each vertices by this amount to fit mark
                invscale = Environment.inst.invTrackScale = 1.0f / basis.magnitude;
            }
            else
            {
                // Without the offset, the centre is the middle of the bounding box and the larger
                // of its x and z spans becomes one unit.
                middle = (smallest + largest) * 0.5f;
                invscale = 1.0f / Mathf.Max(largest.x - smallest.x, largest.z - smallest.z);
            }
            

            // A positive mapSize scales the map and publishes the centre; zero or less leaves the
            // vertices in world units around the origin.
            if (mapSize > 0)
            {
                invscale *= mapSize;
                Environment.inst.trackMiddle = middle;
            }
            else
            {
                invscale = 1.0f;
                middle = Vector3.zero;
            }
        }

        // Only the defining track mesh rotates the RectTransform about z, by the signed angle from
        // world forward to basis.
        if (mapSize > 0 && defineMiddle)
            GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, Vector3.SignedAngle(Vector3.forward, basis, Vector3.up));
        // must be before we invert the Y (and Z in the 2d case) 

        for (int z = 0; z < numGrains * 2 + 2; z++)
        {
            // Vertices are centred and scaled, then remapped to (x, z, -y), so the world's ground
            // plane becomes the map's XY plane: with middle at zero and invscale 0.01, (10, 2, 5)
            // becomes (0.1, 0.05, -0.02).
            Vector3 v = ((vertices[z] - middle) * invscale);
            vertices[z].Set(v.x, v.z, -v.y);
        }

        // Two triangles per grain join the pair m, m + 1 to the next pair; entries past numGrains
        // * 6 stay zero.
        ushort[] triangles = new ushort[track.Length * 6];

        int r = 0;
        for (int z = 0; z < numGrains; z++)
        {
            int m = z + z;
            int a = m + 2;

            triangles[r++] = (ushort)m;
            triangles[r++] = (ushort)(m + 1);
            triangles[r++] = (ushort)a;

            triangles[r++] = (ushort)a;
            triangles[r++] = (ushort)(m + 1);
            triangles[r++] = (ushort)(a + 1);
        }

        Mesh m2 = new Mesh();
        m2.indexFormat = UnityEngine.Rendering.IndexFormat.UInt16;
        m2.SetVertices(vertices);
        m2.SetUVs(0, uvs);

        m2.SetIndices(triangles, MeshTopology.Triangles, 0);

        if (colourFromCurve)
        {
            Color32[] colours = new Color32[numGrains * 2 + 2];

            // Red, green and blue hold the cornering speed at each grain for the second
            // GetSpeedForCurve argument set to 0, 55 and 110; speeds above 255 saturate.
            int tier = CONT.WorldEvent.tier;

            CorneringCurve cc = Environment.inst.handlingByTier[tier];
            // The look-ahead allowances shrink as the tier rises: tier 1 gives 6 * 300 / 50 = 36
            // for red, and tier 7 gives zero.
            float ms = (7 - tier) * 300 / 50f;
            float msS = (7 - tier) * 300 / 77.5f;
            float msDS = (7 - tier) * 300 / 255f;

            for (int z = 0; z < numGrains; z++)
            {
                byte red = 255;
                byte g = 255;
                byte b = 255;

                float speed = cc.GetSpeedForCurve(Mathf.Abs(curves[z]), 0);
                float speedS = cc.GetSpeedForCurve(Mathf.Abs(curves[z]), 55);
                float speedDS = cc.GetSpeedForCurve(Mathf.Abs(curves[z]), 110);

                float dst = 0;

                // for now we'll just do it straight in front, since we don't have a corner sense prediction stat 
                for (int y = 1; y < 30; y++)
                {
                    // Each of the next 29 grains caps the speed at its own corner speed plus an
                    // allowance that grows with the distance to it, so a slow corner ahead lowers
                    // the value before the car reaches it.
                    int a = (z + y) % numGrains;
                    dst += dists[a];
                    float speed2 = cc.GetSpeedForCurve(Mathf.Abs(curves[a]), 0);
                    float speed2S = cc.GetSpeedForCurve(Mathf.Abs(curves[a]), 55);
                    float speed2DS = cc.GetSpeedForCurve(Mathf.Abs(curves[a]), 110);

                    speed2 += ms * dst / speed;
                    speed2S += msS * dst / speedS;
                    speed2DS += msDS * dst / speedDS;

                    speed = Mathf.Min(speed, speed2);
                    speedS = Mathf.Min(speedS, speed2S);
                    speedDS = Mathf.Min(speedDS, speed2DS);
                }

                red = (byte)Mathf.Min(red, speed);
                g = (byte)Mathf.Min(g, speedS);
                b = (byte)Mathf.Min(b, speedDS);

                colours[z+z] = colours[z + z+1] = new Color32(red, g, b, 255);
            }

            // The closing vertex pair copies the first pair's colour.
            colours[numGrains + numGrains] = colours[0];
            colours[numGrains + numGrains+1] = colours[1];

            m2.SetColors(colours);
        }
        else if (startGrain > 0)
        {
            //fade out cooldown grains

            Color32[] colours = new Color32[numGrains * 2 + 2];

            for (int z = 0; z <= numGrains; z++)
            {
                // Alpha ramps from 0 at each end up to 120 over ten grains; three grains from an
                // end it is 36.
                Color32 colour = new Color32(255, 255, 255, (byte)(Mathf.Min(new float[] { z, numGrains - z, 10 }) * 12f));

                colours[z + z] = colour;
                colours[z + z + 1] = colour;
            }

            m2.SetColors(colours);
        }

        // The oversized bounds stop frustum culling from hiding the mesh.
        m2.bounds = new Bounds(Vector3.zero, Vector3.one * 100000);

        return m2;
    }

    void SaveMinimap(Mesh m)
    {
    }
}
