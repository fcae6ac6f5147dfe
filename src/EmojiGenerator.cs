/*
 * Makes this opponent vehicle react with emotes to its duel with the player's vehicle. After the
 * race starts, coroutines act as states: each polls JudgeRivalState every frame and, when the band
 * changes, starts the next state and ends itself. Crossing the overlapped band decides overtakes
 * either way, fires emotes, sets TWK.CheeringFactor and counts the player's overtakes toward
 * goals. A worse relationship toward the player's driver raises emote chances and changes their
 * colour. While time is paused, Update stops every coroutine and restarts the chain from
 * WaitForRace once time runs again.
 */
using System.Collections;
using UnityEngine;

public class EmojiGenerator : MonoBehaviour
{
    public RacingContext racingContext;
    /// <summary>
    /// Set after the first overtake this vehicle suffers, so goals count it only once per instance.
    /// </summary>
    bool awardedOvertake;
    /// <summary>
    /// Marks that a pause stopped the coroutines and the chain must restart.
    /// </summary>
    bool resumeCoroutines;
    public Vehicle vehicle;

    void Start()
    {
        StartCoroutine(WaitForRace());
    }

    void Update()
    {
        if (Time.timeScale == 0f)
        {
            StopAllCoroutines();
            resumeCoroutines = true;
            return;
        }
        if (resumeCoroutines)
        {
            StartCoroutine(WaitForRace());
            resumeCoroutines = false;
        }
    }

    /// <summary>
    /// Bands the player's lead over this vehicle along racePosition.y, so the names describe the
    /// player. For example, a lead of 5 is JustAhead, -2 is Overlapped, and exactly 2 is JustAhead,
    /// because each upper bound is exclusive.
    /// </summary>
    RivalState JudgeRivalState(Vehicle v)
    {
        var target = v.trackCounter.racePosition - vehicle.trackCounter.racePosition;

        if (target.y < -16f) return RivalState.FarBehind;
        if (target.y < -6f) return RivalState.Behind;
        if (target.y < -2f) return RivalState.JustBehind;
        if (target.y < 2f) return RivalState.Overlapped;
        if (target.y < 8f) return RivalState.JustAhead;
        if (target.y < 16f) return RivalState.Ahead;
        return RivalState.FarAhead;
    }

    bool Nemesis()
    {
        return vehicle.control.team.driver.GetCurrentRaceRelationship(racingContext.vehicle.control.team.driver) < -2f;
    }

    /// <summary>
    /// Only a negative relationship matters, and each point adds 8. For example, -1.5 gives
    /// (int)(-12), so chance 60 becomes 72.
    /// </summary>
    int ApplyRelationshipToChance(int c)
    {
        var rel = vehicle.control.team.driver.GetCurrentRaceRelationship(racingContext.vehicle.control.team.driver);

        if (rel < 0f)
            c -= (int)(rel * 8f);

        return c;
    }

    Color ColourFromRelationship()
    {
        var rel = vehicle.control.team.driver.GetCurrentRaceRelationship(racingContext.vehicle.control.team.driver);

        if (rel < -2f) return racingContext.feedback.emojiColourNemesis;
        if (rel < -1f) return racingContext.feedback.emojiColourHostile;
        if (rel < 0f) return racingContext.feedback.emojiColourAngry;
        return Color.white;
    }


    void Emote(InRaceFeedback.Emote em, int chance = 100)
    {
        // Rolls 0 to 99 and skips on rolls above the chance. Chance 60 shows on 61 rolls of 100,
        // and a chance of 99 or more always shows.
        if (Random.Range(0, 100) > ApplyRelationshipToChance(chance))
            return;

        racingContext.feedback.ShowEmote(em, vehicle.transform, new Vector3(0f, 2f, 0f), ColourFromRelationship());
    }

    void Emote(InRaceFeedback.Emote[] ems, int chance = 100)
    {
        if (Random.Range(0, 100) > ApplyRelationshipToChance(chance))
            return;

        racingContext.feedback.ShowEmote(ems[Random.Range(0, ems.Length)], vehicle.transform, new Vector3(0f, 2f, 0f), ColourFromRelationship());
    }

    IEnumerator WaitForRace()
    {
        yield return new WaitUntil(() => TWK.RaceState == "Racing");

        // An overlap at the start goes through RivalAhead, which hands straight to
        // TryingToOvertake.
        switch (JudgeRivalState(racingContext.vehicle))
        {
            case RivalState.FarAhead:
            case RivalState.Ahead:
            case RivalState.JustAhead:
            case RivalState.Overlapped: StartCoroutine(RivalAhead()); break;
            default: StartCoroutine(RivalBehind()); break;
        }
    }

    /// <summary>
    /// Player ahead of this vehicle; an overlap means this vehicle is closing to pass.
    /// </summary>
    IEnumerator RivalAhead()
    {
        while (true)
        {
            var state = JudgeRivalState(racingContext.vehicle);
            switch (state)
            {
                case RivalState.JustAhead:
                case RivalState.FarAhead:
                case RivalState.Ahead: break;

                case RivalState.Overlapped:
                    StartCoroutine(TryingToOvertake());
                    TWK.CheeringFactor = 1f;
                    yield break;

                case RivalState.JustBehind:
                case RivalState.FarBehind:
                case RivalState.Behind: StartCoroutine(RivalBehind()); yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Player behind this vehicle; an overlap means the player is attempting to pass.
    /// </summary>
    IEnumerator RivalBehind()
    {
        while (true)
        {
            var state = JudgeRivalState(racingContext.vehicle);
            switch (state)
            {
                case RivalState.Ahead:
                case RivalState.JustAhead:
                case RivalState.FarAhead: StartCoroutine(RivalAhead()); yield break;
                case RivalState.Overlapped:
                    StartCoroutine(BeingOvertaken());
                    TWK.CheeringFactor = 0.5f;
                    yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// This vehicle is alongside the player after coming from behind. The player pulling clear
    /// ahead is a failed attempt, and the player dropping to any behind band is a success.
    /// </summary>
    IEnumerator TryingToOvertake()
    {
        while (true)
        {
            var state = JudgeRivalState(racingContext.vehicle);
            switch (state)
            {
                case RivalState.JustAhead:
                case RivalState.FarAhead:
                case RivalState.Ahead:
                    EmoteOvertakeFailed();
                    StartCoroutine(RivalAhead());
                    yield break;

                case RivalState.Behind:
                case RivalState.FarBehind:
                case RivalState.JustBehind:
                    EmoteOvertakeSuccessful();
                    TWK.CheeringFactor = 1f;
                    StartCoroutine(RivalBehind());
                    yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// The player is alongside after coming from behind. The player reaching any ahead band has
    /// overtaken this vehicle, and Behind or FarBehind is a defence. JustBehind keeps the duel
    /// going with taunts every 8 to 16 seconds, the first after 4 to 7.
    /// </summary>
    IEnumerator BeingOvertaken()
    {
        bool rivalBoosted = racingContext.vehicle.slipstream.boosting;
        float tauntTime = Time.time + UnityEngine.Random.Range(4f, 7f);

        while (true)
        {
            // Latched, so a slipstream boost at any point during the duel counts the overtake as
            // boosted.
            rivalBoosted |= racingContext.vehicle.slipstream.boosting;
            var state = JudgeRivalState(racingContext.vehicle);
            switch (state)
            {
                case RivalState.FarAhead:
                case RivalState.Ahead:
                case RivalState.JustAhead:
                    if (!awardedOvertake)
                    {
                        awardedOvertake = true;
                        if (rivalBoosted)
                            CONT.Goals.IncOvertakeBoost();
                        else
                            CONT.Goals.IncOvertake();
                    }
                    var lap = racingContext.vehicle.raceRecord.lapCount;
                    // TWK.OvertakeLap is static, so the first generator to see a new lap clears
                    // the per-lap overtake count for all of them.
                    if (lap > TWK.OvertakeLap)
                    {
                        CONT.Goals.countOvertakeLap = 0;
                        TWK.OvertakeLap = lap;
                    }
                    // Each opponent adds to the per-lap count at most once a lap; for example,
                    // passing it twice on lap 2 counts once.
                    if (overtookOnLap < lap)
                    {
                        overtookOnLap = lap;
                        CONT.Goals.IncOvertakeLap();
                    }

                    EmoteOvertaken();
                    TWK.CheeringFactor = 3f;
                    StartCoroutine(RivalAhead());
                    yield break;

                case RivalState.Behind:
                case RivalState.FarBehind:
                    EmoteDefended();
                    TWK.CheeringFactor = 1f;
                    StartCoroutine(RivalBehind());
                    yield break;

                case RivalState.JustBehind:
                    if (Time.time > tauntTime)
                    {
                        EmoteTaunt();
                        tauntTime = Time.time + UnityEngine.Random.Range(8f, 16f);
                    }
                    break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Starts far below any lap, so the first overtake always counts.
    /// </summary>
    int overtookOnLap = -1000;

    void EmoteOvertakeFailed()
    {
        // jockeyCount rises on each duel outcome whether or not the emote roll succeeds; taunts do
        // not count.
        vehicle.raceRecord.jockeyCount++;

        if (Nemesis())
        {
            Emote(new[] { InRaceFeedback.Emote.DeadSad, InRaceFeedback.Emote.Strain, InRaceFeedback.Emote.Squint, InRaceFeedback.Emote.No }, 60);
            return;
        }

        Emote(new[] { InRaceFeedback.Emote.Hmph, InRaceFeedback.Emote.Sad, InRaceFeedback.Emote.Grief, InRaceFeedback.Emote.Well }, 60);
    }

    void EmoteOvertakeSuccessful()
    {
        // While this vehicle is tipped over, a success is shown with the failure emotes.
        if (Crashed())
        {
            EmoteOvertakeFailed();
            return;
        }

        vehicle.raceRecord.jockeyCount++;

        // When the player runs with fewer than three wheels on track, this draws a mocking set at
        // a higher chance.
        if (racingContext.vehicle.wheelsOnTrack < 3)
        {
            Emote(new[] {
                    InRaceFeedback.Emote.LOL,
                    InRaceFeedback.Emote.TongueSquint,
                    InRaceFeedback.Emote.CheekyGrin,
                    InRaceFeedback.Emote.GrinTongue
                }, 80);
            return;
        }

        Emote(new[] {
                InRaceFeedback.Emote.Smile,
                InRaceFeedback.Emote.Happy,
                InRaceFeedback.Emote.Wink,
                InRaceFeedback.Emote.SmugKiss,
                InRaceFeedback.Emote.WinkKiss,
                InRaceFeedback.Emote.SquintKiss
            }, 60);
    }

    void EmoteOvertaken()
    {
        vehicle.raceRecord.jockeyCount++;

        Emote(new[] {
                InRaceFeedback.Emote.UhOh,
                InRaceFeedback.Emote.Squint,
                InRaceFeedback.Emote.Sad,
                InRaceFeedback.Emote.DeadSad,
                InRaceFeedback.Emote.No,
                InRaceFeedback.Emote.Ooh,
                InRaceFeedback.Emote.Woah,
                InRaceFeedback.Emote.Dead,
                InRaceFeedback.Emote.Yikes,
                InRaceFeedback.Emote.Blank,
                InRaceFeedback.Emote.Exclamation
            }, 60);
    }

    void EmoteDefended()
    {
        if (Crashed())
        {
            EmoteOvertaken();
            return;
        }

        vehicle.raceRecord.jockeyCount++;

        Emote(new[] {
                InRaceFeedback.Emote.Smug,
                InRaceFeedback.Emote.TonguePull,
                InRaceFeedback.Emote.SmugLick,
                InRaceFeedback.Emote.LickLips,
                InRaceFeedback.Emote.SmugKiss,
                InRaceFeedback.Emote.WinkKiss,
                InRaceFeedback.Emote.SquintKiss
            }, 50);
    }

    void EmoteTaunt()
    {
        if (Crashed())
        {
            EmoteOvertaken();
            return;
        }

        Emote(new[] {
                InRaceFeedback.Emote.Smug,
                InRaceFeedback.Emote.TonguePull,
                InRaceFeedback.Emote.SmugLick,
                InRaceFeedback.Emote.LickLips,
            }, 30);
    }

    bool Crashed()
    {
        // An up.y below 0.5 means tilted more than 60 degrees from upright.
        if (vehicle.transform.up.y < 0.5f)
            return true;
        return false;
    }

    /// <summary>
    /// Ordered from the player far ahead to far behind this vehicle.
    /// </summary>
    enum RivalState
    {
        FarAhead,
        Ahead,
        JustAhead,
        Overlapped,
        JustBehind,
        Behind,
        FarBehind
    }
}
