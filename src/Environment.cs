/*
 * Holds track-wide environment settings as one static instance and drives the race weather. Awake
 * registers the instance, builds a name lookup for surface data and starts a coroutine that picks
 * the starting sky from TWK.StartingRainRate, then blends towards the mid and late weather at lap
 * fractions read from TWK. Each frame, Update turns the current and next zenith weather from
 * TrackWeather into a target rain rate and ramps rainRate towards it. From that rate it derives
 * surface moisture, puddle fill and the TWK rain figures. AddRoadNoise sums per-id volume and
 * pitch during a frame, and LateUpdate pushes those sums to sound handles and then zeroes them, so
 * sources must add noise every frame to stay audible.
 */
using Perks;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Environment : MonoBehaviour
{
    [SerializeReference] public RaceData debugRaceData;

    public float pitCurveSpeed = 40f;
    public float pitEntryDelay;
    public float lastLapPitEntryDelay;

    public Material puddleMaterial;

    public float wheelPingScale = 0.5f;
    public float secondaryPingScale = 0.1f;

    public string raceState = "None";

    public float unityTrackLength = 0;
    public float physicalTrackLength = 0;
    public float trackDistanceToUnityDistance = 0;

    public Dictionary<string, SurfaceData> surfaceTable = new Dictionary<string, SurfaceData>();

    public static int waterLayerMask;
    public static Environment inst;

    public const float invWorldScale = 0.6923077f;
    public float invTrackScale = 1f;

    public Dictionary<string, GameObject> cameras = new Dictionary<string, GameObject>();

    public int targetFrameRate = 60;

    private void Awake()
    {
        // inst is overwritten by whichever Environment wakes last; FuelTank reads
        // Environment.inst.trackLength through it.
        inst = this;

        // Resets the static rain figures to zero for this scene; Update raises them again as rain
        // builds.
        TWK.CurrentRainRate = 0.0f;
        TWK.MaxRainRate = 0.0f;

        waterLayerMask = LayerMask.GetMask("Water");

        // Populate the surface lookup table.
        foreach(SurfaceData data in surfaces)
        {
            // A later surface with the same name replaces an earlier one in the table. A zero
            // wetgrip is treated as unset and copied from grip, so such a surface grips the same
            // wet and dry.
            surfaceTable[data.name] = data;
            if (data.wetgrip == 0)
                data.wetgrip = data.grip;
        }

        // MonitorWeather sets the starting weather at once, then waits on lap progress for the two
        // later changes.
        StartCoroutine(MonitorWeather());
    }

    public int raceLength;
    public int trackLength;

    public float airDensity;

    public AnimationCurve massToTightness;

    public SurfaceData[] surfaces;

    public Vector3 trackMiddle;

    /// <summary>
    /// These three dictionaries share the same ids. Levels and pitches are per-frame sums that
    /// LateUpdate resets, while the handles persist once created.
    /// </summary>
    private Dictionary<string, float> roadNoiseLevels = new Dictionary<string, float>();
    private Dictionary<string, float> roadNoisePitches = new Dictionary<string, float>();
    private Dictionary<string, NoiseHandle> roadNoiseHandles = new Dictionary<string, NoiseHandle>();
    /// <summary>
    /// Every handle created in AddRoadNoise is also appended here.
    /// </summary>
    public List<NoiseHandle> debugNoiseHandles = new List<NoiseHandle>();

    public float rainRate = 0.0f;

    public float puddleFill = 0.0f;

    public float maxRainRate = 0.0f;

    [Header("Force Weather Settings (applied if transition laps are non-zero)")]
    public TrackWeather.Weather firstWeather;
    public int firstWeatherChange;
    public TrackWeather.Weather secondWeather;
    public int secondWeatherChange;
    public TrackWeather.Weather thirdWeather;

    [Header("Map-Specific Settings. DO NOT COMMIT TO PREFAB!")]
    public List<Vector3> occludedSections = new List<Vector3>();

    void Update()
    {
        // maxRainRate only ever rises, so it records the heaviest rain seen so far.
        maxRainRate = Mathf.Max(maxRainRate, rainRate);

        foreach (SurfaceData surf in surfaces)
        {
            // Moisture is the surface's rainEffect scaled by the current rate, e.g. rainEffect 0.5
            // at rainRate 0.8 gives 0.4.
            surf.moistureLevel = surf.rainEffect * rainRate;
        }

        // We're just timing puddles to match the rain. We could easily just use the raw rainRate value.
        puddleFill = Mathf.Clamp01(puddleFill + (rainRate - 0.4f) / (60.0f / Time.deltaTime));

        // The material is optional; without it puddleFill is still tracked but not shown.
        if (puddleMaterial)
        {
            puddleMaterial.SetFloat("_PuddleFill", puddleFill);
        }

        // Set the rain rate according to feed_currentZenith (where we are) and feed_nextZenith (where we're going).
        float nextRain = rainRate;
        // The outer switch is the current zenith and the inner one is the next zenith. Overcast
        // moving to HeavyCloud targets the midpoint of the two rates, e.g. 0.45 and 0.9 give
        // 0.675. Any pairing not listed leaves nextRain at rainRate, so the ramp below holds
        // steady.
        switch (TrackWeather.feed_currentZenith)
        {
            // From sunny skies, even a move towards heavy cloud only brings drizzle.
            case TrackWeather.Weather.Sunny:

                // Start with a transitioning to a desired weather state.
                switch (TrackWeather.feed_nextZenith)
                {
                    case TrackWeather.Weather.Sunny: nextRain = 0.0f; break;
                    case TrackWeather.Weather.Overcast: nextRain = 0.0f; break;
                    case TrackWeather.Weather.HeavyCloud: nextRain = drizzleRate; break;
                }

                break;

            case TrackWeather.Weather.Overcast:

                switch (TrackWeather.feed_nextZenith)
                {
                    case TrackWeather.Weather.Sunny: nextRain = 0.0f; break;
                    case TrackWeather.Weather.Overcast: nextRain = drizzleRate; break;
                    case TrackWeather.Weather.HeavyCloud: nextRain = ((drizzleRate + downpourRate) * 0.5f); break;
                }

                break;

            case TrackWeather.Weather.HeavyCloud:

                switch (TrackWeather.feed_nextZenith)
                {
                    case TrackWeather.Weather.Sunny: nextRain = 0.0f; break;
                    case TrackWeather.Weather.Overcast: nextRain = drizzleRate; break;
                    case TrackWeather.Weather.HeavyCloud: nextRain = downpourRate; break;
                }

                break;
        }

        // Ramp the rain up and down over, say, 30 seconds.
        if (nextRain > rainRate)
            rainRate = Mathf.Min(nextRain, rainRate + (1f / (30f / Time.deltaTime)));
        else if (nextRain < rainRate)
            rainRate = Mathf.Max(nextRain, rainRate - (1f / (30f / Time.deltaTime)));

        // The ramp above moves rainRate by Time.deltaTime / 30 per frame and stops at nextRain, so
        // a full swing from 0 to 1 takes 30 seconds without overshooting.
        TWK.CurrentRainRate = rainRate;
        // The TWK peak is kept across the race alongside the local maxRainRate.
        TWK.MaxRainRate = Mathf.Max(rainRate, TWK.MaxRainRate);

        // RaceWet is only ever set here, never cleared, so the race stays marked wet after any
        // rain heavier than drizzle.
        if (rainRate > drizzleRate)
            TWK.RaceWet = 1;
    }

    /// <summary>
    /// Volume is clamped to 0..1, then faded by distance to the listener: full at 20 units or
    /// closer, silent at 100 or beyond. For example, 60 units away halves it. Silent calls return
    /// before any handle is created. The first audible call for an id creates and starts a handle
    /// at volume zero, which LateUpdate then drives.
    /// </summary>
    public void AddRoadNoise(string id, float vol, float pitch, Vector3 position)
    {
        vol = Mathf.Clamp01(vol);
        vol *= Mathf.Clamp01(Mathf.InverseLerp(100, 20, Mathf.Sqrt(Hullabaloo.SquaredDistanceToListener(position))));

        if (vol == 0)
            return;

        if (!roadNoiseHandles.ContainsKey(id))
        {
            roadNoiseLevels[id] = 0;
            roadNoisePitches[id] = 0;
            roadNoiseHandles[id] = NoiseHandle.Obtain(gameObject, id, false).Volume(0).Play();
            debugNoiseHandles.Add(roadNoiseHandles[id]);
        }

        // Each call adds half its volume to the frame's level. Pitch moves towards the new pitch
        // by this call's volume over the running level, and Lerp clamps that factor to 1. So the
        // first two equal-volume calls in a frame each set the pitch outright, and a third moves
        // it two thirds of the way.
        roadNoiseLevels[id] += vol * 0.5f;
        roadNoisePitches[id] = Mathf.Lerp(roadNoisePitches[id], pitch, vol / roadNoiseLevels[id]);
    }

    private void LateUpdate()
    {
        // Runs after the Update calls that add noise. It applies the frame's summed level and
        // pitch, plus the clamped rain rate as the handle parameter, then zeroes both sums so a
        // source that stops calling AddRoadNoise falls silent next frame.
        foreach (var noise in roadNoiseHandles)
        {
            noise.Value.Volume(roadNoiseLevels[noise.Key]).Pitch(roadNoisePitches[noise.Key]).SetParameter(Mathf.Clamp01(rainRate));
            roadNoiseLevels[noise.Key] = 0;
            roadNoisePitches[noise.Key] = 0;
        }
    }

    /// <summary>
    /// Waits the given number of seconds, then queues the pit message.
    /// </summary>
    private IEnumerator DelayedPitMessage(float delay, string message, string image, string anim, Color barCol)
    {
        yield return new WaitForSeconds(delay);
        InRaceFeedback.QueuePitMessageMultiplayer(message, image, anim, barCol);
    }

    /// <summary>
    /// Yields one frame at a time until TWK.LapFraction reaches doneBy; if it is already there, it
    /// finishes at once.
    /// </summary>
    private IEnumerator WaitUntil(float doneBy)
    {
        while (TWK.LapFraction < doneBy)
        {
            yield return null;
        }
    }

    /// <summary>
    /// feed_blend rises from 0 towards 1 as the lap fraction moves from its value on entry to
    /// doneBy, e.g. entry 2.5, target 3.0 and now 2.75 give 0.5. Afterwards the next horizon and
    /// zenith go through PushWeather and the blend resets to 0. If entry is already past doneBy,
    /// the loop is skipped and the push happens immediately.
    /// </summary>
    private IEnumerator FeedBlend(float doneBy)
    {
        float nowLap = TWK.LapFraction;
        while (TWK.LapFraction < doneBy)
        {
            TrackWeather.feed_blend = (TWK.LapFraction - nowLap) / (doneBy - nowLap);
            yield return null;
        }

        TrackWeather.PushWeather(TrackWeather.feed_nextHorizon, TrackWeather.feed_nextZenith);
        TrackWeather.feed_blend = 0.0f;
    }

    /// <summary>
    /// Waits until duration laps before lapDoneBy, then runs two FeedBlend halves of half a
    /// duration each, pushing an intermediate and then a final sky chosen from nextWeather and the
    /// current zenith. With duration 1 and lapDoneBy 10, changes start at 9, the first half ends at
    /// 9.5 and the second at 10. rainChance is compared with an integer from 0 to 99, so 30 means a
    /// 30 percent chance of a wetter intermediate sky.
    /// </summary>
    public IEnumerator WeatherBlend(TrackWeather.Weather nextWeather, float lapDoneBy, float rainChance, float duration = 1.0f)
    {
        yield return WaitUntil(lapDoneBy - duration);

        switch (nextWeather)
        {
            case TrackWeather.Weather.Sunny:

                switch (TrackWeather.feed_currentZenith)
                {
                    case TrackWeather.Weather.Sunny:
                        // Staying sunny can still pass through an overcast horizon for the first
                        // half before clearing back.
                        if (Random.Range(0, 100) < rainChance)
                        {
                            TrackWeather.PushHorizon(TrackWeather.Weather.Overcast);
                        }
                        else
                        {
                            TrackWeather.PushHorizon(TrackWeather.Weather.Sunny);
                        }
                        yield return FeedBlend(lapDoneBy - (duration * 0.5f));
                        TrackWeather.PushHorizon(TrackWeather.Weather.Sunny);
                        yield return FeedBlend(lapDoneBy);
                        break;
                    case TrackWeather.Weather.Overcast:
                        TrackWeather.PushHorizon(TrackWeather.Weather.Sunny);
                        // The message delay is a whole number of seconds from 5 to 19, since the
                        // int overload of Random.Range excludes its upper bound. It runs as its
                        // own coroutine, so the blend is not held up.
                        StartCoroutine(DelayedPitMessage(UnityEngine.Random.Range(5, 20), "[PM_RAIN_CLEARING]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageWeather));
                        yield return FeedBlend(lapDoneBy - (duration * 0.5f));
                        TrackWeather.PushZenith(TrackWeather.Weather.Sunny);
                        yield return FeedBlend(lapDoneBy);
                        break;
                    case TrackWeather.Weather.HeavyCloud:
                        TrackWeather.PushWeather(TrackWeather.Weather.Overcast, TrackWeather.Weather.HeavyCloud);
                        StartCoroutine(DelayedPitMessage(UnityEngine.Random.Range(5, 20), "[PM_RAIN_CLEARING]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageWeather));
                        yield return FeedBlend(lapDoneBy - (duration * 0.5f));
                        TrackWeather.PushWeather(TrackWeather.Weather.Sunny, TrackWeather.Weather.Sunny);
                        yield return FeedBlend(lapDoneBy);
                        break;
                }

                break;

            case TrackWeather.Weather.Overcast:

                switch (TrackWeather.feed_currentZenith)
                {
                    case TrackWeather.Weather.Sunny:
                        if (Random.Range(0, 100) < rainChance)
                        {
                            TrackWeather.PushHorizon(TrackWeather.Weather.HeavyCloud);
                        }
                        else
                        {
                            TrackWeather.PushHorizon(TrackWeather.Weather.Overcast);
                        }
                        yield return FeedBlend(lapDoneBy - (duration * 0.5f));
                        StartCoroutine(DelayedPitMessage(UnityEngine.Random.Range(5, 20), "[PM_LIGHT_RAIN]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageWeather));
                        TrackWeather.PushWeather(TrackWeather.Weather.Overcast, TrackWeather.Weather.Overcast);
                        yield return FeedBlend(lapDoneBy);
                        break;
                    case TrackWeather.Weather.Overcast:
                        // Same sky as now: nothing new is pushed, and one FeedBlend runs straight
                        // to lapDoneBy.
                        yield return FeedBlend(lapDoneBy);
                        break;
                    case TrackWeather.Weather.HeavyCloud:
                        TrackWeather.PushHorizon(TrackWeather.Weather.Overcast);
                        yield return FeedBlend(lapDoneBy - (duration * 0.5f));
                        StartCoroutine(DelayedPitMessage(UnityEngine.Random.Range(5, 20), "[PM_RAIN_SLACKENING]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageWeather));
                        TrackWeather.PushZenith(TrackWeather.Weather.Overcast);
                        yield return FeedBlend(lapDoneBy);
                        break;
                }

                break;

            case TrackWeather.Weather.HeavyCloud:

                switch (TrackWeather.feed_currentZenith)
                {
                    // From sunny, a failed rain roll still gives overcast for the first half.
                    // Either way the second half ends in full heavy cloud, and the heavy rain
                    // message is queued in both cases.
                    case TrackWeather.Weather.Sunny:
                        if (Random.Range(0, 100) < rainChance)
                        {
                            TrackWeather.PushHorizon(TrackWeather.Weather.HeavyCloud);
                        }
                        else
                        {
                            TrackWeather.PushWeather(TrackWeather.Weather.Overcast, TrackWeather.Weather.Overcast);
                        }
                        StartCoroutine(DelayedPitMessage(UnityEngine.Random.Range(5, 20), "[PM_HEAVY_RAIN]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageWeather));
                        yield return FeedBlend(lapDoneBy - (duration * 0.5f));
                        TrackWeather.PushWeather(TrackWeather.Weather.HeavyCloud, TrackWeather.Weather.HeavyCloud);
                        yield return FeedBlend(lapDoneBy);
                        break;
                    case TrackWeather.Weather.Overcast:
                        TrackWeather.PushHorizon(TrackWeather.Weather.HeavyCloud);
                        StartCoroutine(DelayedPitMessage(UnityEngine.Random.Range(5, 20), "[PM_HEAVY_RAIN]", "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageWeather));
                        yield return FeedBlend(lapDoneBy - (duration * 0.5f));
                        TrackWeather.PushZenith(TrackWeather.Weather.HeavyCloud);
                        yield return FeedBlend(lapDoneBy);
                        break;
                    case TrackWeather.Weather.HeavyCloud:
                        // Same sky as now: nothing new is pushed before the blend finishes.
                        yield return FeedBlend(lapDoneBy);
                        break;
                }

                break;
        }
    }

    /// <summary>
    /// These set the rain targets used in Update. MonitorWeather rerolls them at the start and
    /// before each weather change: drizzle between 0.3 and 0.6, downpour between 0.8 and 1.0.
    /// </summary>
    private float drizzleRate;
    private float downpourRate;

    private IEnumerator MonitorWeather()
    {
        // The lap fraction is zeroed before any wait reads it.
        TWK.LapFraction = 0;

        rainRate = TWK.StartingRainRate;
        drizzleRate = UnityEngine.Random.Range(0.3f, 0.6f);
        downpourRate = UnityEngine.Random.Range(0.8f, 1.0f);

        // A starting rain below 0.2 gives sunny, 0.2 up to 0.7 gives overcast, and 0.7 or more
        // gives heavy cloud, e.g. 0.5 starts overcast. EarlyWeather records 0, 1 or 2 for that
        // choice.
        if (rainRate < 0.2f)
        {
            // Make sure the first two are the same, so the alpha blending in the advertisements works.
            TrackWeather.PushWeather(TrackWeather.Weather.Sunny, TrackWeather.Weather.Sunny);
            TrackWeather.PushWeather(TrackWeather.Weather.Sunny, TrackWeather.Weather.Sunny);
            TWK.EarlyWeather = 0;
        }
        else if (rainRate < 0.7f)
        {
            // Make sure the first two are the same, so the alpha blending in the advertisements works.
            TrackWeather.PushWeather(TrackWeather.Weather.Overcast, TrackWeather.Weather.Overcast);
            TrackWeather.PushWeather(TrackWeather.Weather.Overcast, TrackWeather.Weather.Overcast);
            TWK.EarlyWeather = 1;
        }
        else
        {
            // Make sure the first two are the same, so the alpha blending in the advertisements works.
            TrackWeather.PushWeather(TrackWeather.Weather.HeavyCloud, TrackWeather.Weather.HeavyCloud);
            TrackWeather.PushWeather(TrackWeather.Weather.HeavyCloud, TrackWeather.Weather.HeavyCloud);
            TWK.EarlyWeather = 2;
        }

        // Puddles start as full as the starting rain rate, so a wet start begins with standing
        // water.
        puddleFill = rainRate;

        Debug.Log("Weather changes: " + TWK.FirstWeatherChange + " and " + TWK.SecondWeatherChange);

        drizzleRate = UnityEngine.Random.Range(0.3f, 0.6f);
        downpourRate = UnityEngine.Random.Range(0.8f, 1.0f);

        // MidWeather and LateWeather are cast straight to the Weather enum, so their integers must
        // match its members. The second wait only starts once the first change has fully blended
        // in by FirstWeatherChange.
        TrackWeather.Weather nextWeather = (TrackWeather.Weather)TWK.MidWeather;
        yield return WeatherBlend(nextWeather, TWK.FirstWeatherChange, TWK.RainChanceMid);

        drizzleRate = UnityEngine.Random.Range(0.3f, 0.6f);
        downpourRate = UnityEngine.Random.Range(0.8f, 1.0f);

        nextWeather = (TrackWeather.Weather)TWK.LateWeather;
        yield return WeatherBlend(nextWeather, TWK.SecondWeatherChange, TWK.RainChanceLate);
    }

    public CorneringCurve[] handlingByTier;
}
