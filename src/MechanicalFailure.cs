/*
 * Decides at race start whether a car will suffer a mechanical failure. If it will, a coroutine
 * waits until the car passes a random distance and is not pitting, then queues a pit message and
 * breaks the part. ChoosePotentialFailures fills a static shortlist of up to four teams, which
 * Start gives extra failure chances, so it must run before the cars start. TWK.ForceFailure and
 * forceTeamFailure force a failure for one team. All instances share mostNewsworthy, which a
 * failure overwrites only when the stored severity is below its threshold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One failure for the race news: the driver, the localisation keys for the headline and text, and
/// a severity rank where 0 means nothing is recorded.
/// </summary>
public class BreakdownRecord
{
    public RacingDriver driver;
    public string title, news;
    public int severity;
}

public class MechanicalFailure : MonoBehaviour
{

    /// <summary>
    /// The Vehicle on the same GameObject. It is set in Start and read by every failure coroutine.
    /// </summary>
    private Vehicle vehicle;


    /// <summary>
    /// Collects a text summary of each scheduled failure and its lap count; Start resets it.
    /// </summary>
    public string debugView;

    /// <summary>
    /// Shared by every car. Engine failures record 3; suspension, brakes and gearbox record 2; a
    /// blowout records 1.
    /// </summary>
    static public BreakdownRecord mostNewsworthy = new BreakdownRecord();

    static public TeamData forceTeamFailure = null;
    static public List<TeamData> potentialFailures = new List<TeamData>();
    /// <summary>
    /// Copies every team except the last entry of teamsInRace, shuffles them with the frame count
    /// as seed, and keeps at most four. With 10 teams, 9 candidates are shuffled and trimmed to 4.
    /// With 3 teams, both candidates stay.
    /// </summary>
    static public void ChoosePotentialFailures()
    {
        potentialFailures.Clear();
        for (int i = 0; i < TWK.RaceData.teamsInRace.Length-1; ++i)
            potentialFailures.Add(TWK.RaceData.teamsInRace[i]);
        potentialFailures.Shuffle(Time.frameCount, 100);
        if (potentialFailures.Count > 4)
            potentialFailures.RemoveRange(4, potentialFailures.Count - 4);
    }
    void Start()
    {
        debugView = "";

        vehicle = GetComponent<Vehicle>();

        // Each car's Start zeroes the shared severity. A failure only writes the record after its
        // wait, so the reset comes before any write.
        mostNewsworthy.severity = 0;

        // No failures are scheduled while producing progression times or outside normal races.
        if (TWK.ProduceProgressionTimes == 1)
            return;


        if (CONT.WorldEvent.RaceType != "NormalRace")
            return;

        // A team that matches TWK.ForceFailure gets one of five failure types, chosen uniformly,
        // with a random wheel for a blowout. It then skips every other check.
        if (TWK.ForceFailure == vehicle.control.team.teamIndex)
        {
            switch (UnityEngine.Random.Range(0, 5))
            {
                case 0: StartCoroutine(BlowOut(vehicle.wheels[UnityEngine.Random.Range(0, 4)])); break;
                case 1: StartCoroutine(EngineFailure()); break;
                case 2: StartCoroutine(BrakeFailure()); break;
                case 3: StartCoroutine(SuspensionFailure()); break;
                case 4: StartCoroutine(GearboxFailure()); break;
            }
            return;
        }

        // A shortlisted team first has a 4% blowout chance, which does not end the checks. Then,
        // for each temporary boost below -0.1, it has a 1-in-4 chance of the matching failure, and
        // the first one that fires returns. For example, with topSpeed -0.2 and braking -0.3, the
        // engine fails 25% of the time, and otherwise the brakes fail 25% of the time.
        if (potentialFailures.Contains(vehicle.control.team))
        {
            if (UnityEngine.Random.Range(0, 100) < 4)
                StartCoroutine(BlowOut(vehicle.wheels[UnityEngine.Random.Range(0, 4)]));

            if (vehicle.control.team.traits.tempBoosts.topSpeed < -0.1f && UnityEngine.Random.Range(0, 4) == 0)
            {
                StartCoroutine(EngineFailure());
                return;
            }
            if (vehicle.control.team.traits.tempBoosts.braking < -0.1f && UnityEngine.Random.Range(0, 4) == 0)
            {
                StartCoroutine(BrakeFailure());
                return;
            }
            if (vehicle.control.team.traits.tempBoosts.cornering < -0.1f && UnityEngine.Random.Range(0, 4) == 0)
            {
                StartCoroutine(SuspensionFailure());
                return;
            }
            if (vehicle.control.team.traits.tempBoosts.acceleration < -0.1f && UnityEngine.Random.Range(0, 4) == 0)
            {
                StartCoroutine(GearboxFailure());
                return;
            }
        }

        // Any car that reaches this point, shortlisted or not, has a 5% chance of one of four
        // failures. The chance is certain if its team is forceTeamFailure. A shortlisted car that
        // already got a blowout can still get a second failure here.
        if (UnityEngine.Random.Range(0, 100) < 5 || vehicle.control.team == forceTeamFailure)
        {
            switch (UnityEngine.Random.Range(0, 4))
            {
                case 0: StartCoroutine(EngineFailure()); break;
                case 1: StartCoroutine(BrakeFailure()); break;
                case 2: StartCoroutine(SuspensionFailure()); break;
                case 3: StartCoroutine(GearboxFailure()); break;
            }
        }
    }

    public IEnumerator EngineFailure()
    {
        // The failure distance in laps is the sum of two uniform draws, giving 1.5 to 5.4 laps
        // here. For example, 2.0 + 1.0 gives 3 laps, which is then scaled by trackLength to
        // compare with racePosition.y.
        float failurePoint = Random.Range(1.25f, 2.7f) + Random.Range(0.25f, 2.7f);

        debugView += "Engine failure after " + failurePoint.ToString() +" laps.";

        failurePoint *= Environment.inst.trackLength;

        yield return new WaitUntil(() => vehicle.trackCounter.racePosition.y > failurePoint);

        // Delays the message and the breakage until the car leaves the pits.
        yield return new WaitUntil(() => (vehicle.control.pitting == false));

        InRaceFeedback.QueuePitMessageSinglePlayer("[RIVAL_ENGINE_FAIL]{" + vehicle.control.team.driver["FullName"] + "}{" + vehicle.racePosition.PlayerOrder() + "}", "Pete", "PM_Appear",
            RacingContextManager.inst.SinglePlayer.feedback.PitMessageRivalProblem, vehicle);


        // Sets the engine to full damage and marks it broken.
        vehicle.engine.damage = 100;
        vehicle.engine.broken = true;

        if(mostNewsworthy.severity < 3)
        {
            mostNewsworthy.severity = 3;
            mostNewsworthy.driver = vehicle.control.team.driver;
            mostNewsworthy.news = "[RACE_NEWS_ENGINE_FAIL]";
            mostNewsworthy.title = "[RACE_NEWS_ENGINE_FAIL_TITLE]";
        }
    }
    public IEnumerator SuspensionFailure()
    {
        // Between 1.5 and 5.4 laps, like the engine, but with a different spread.
        float failurePoint = Random.Range(1.25f, 3.7f) + Random.Range(0.25f, 1.7f);
        debugView += "Suspension failure after " + failurePoint.ToString() + " laps.";

        failurePoint *= Environment.inst.trackLength;

        yield return new WaitUntil(() => vehicle.trackCounter.racePosition.y > failurePoint);

        yield return new WaitUntil(() => (vehicle.control.pitting == false));

        InRaceFeedback.QueuePitMessageSinglePlayer("[RIVAL_SUSPENSION_FAIL]{" + vehicle.control.team.driver["FullName"] + "}{" + vehicle.racePosition.PlayerOrder() + "}", "Pete", "PM_Appear",
        RacingContextManager.inst.SinglePlayer.feedback.PitMessageRivalProblem, vehicle);


        // Besides breaking the chassis, this buckles one random wheel, passing 3 to BuckleWheel.
        vehicle.chassis.broken = true;
        vehicle.chassis.damage = 100;
        WearMonitor.BuckleWheel(vehicle, UnityEngine.Random.Range(0,4),3);

        if (mostNewsworthy.severity < 2)
        {
            mostNewsworthy.severity = 2;
            mostNewsworthy.driver = vehicle.control.team.driver;
            mostNewsworthy.news = "[RACE_NEWS_SUSPENSION_FAIL]";
            mostNewsworthy.title = "[RACE_NEWS_SUSPENSION_FAIL_TITLE]";
        }
    }
    public IEnumerator BrakeFailure()
    {
        // Between 2.5 and 5.4 laps, the latest earliest point of any failure.
        float failurePoint = Random.Range(2.25f, 3.7f) + Random.Range(0.25f, 1.7f);
        debugView += "Brake failure after " + failurePoint.ToString() + " laps.";

        failurePoint *= Environment.inst.trackLength;

        yield return new WaitUntil(() => vehicle.trackCounter.racePosition.y > failurePoint);

        yield return new WaitUntil(() => (vehicle.control.pitting == false));

        InRaceFeedback.QueuePitMessageSinglePlayer("[RIVAL_BRAKES_FAIL]{" + vehicle.control.team.driver["FullName"] + "}{" + vehicle.racePosition.PlayerOrder() + "}", "Pete", "PM_Appear",
        RacingContextManager.inst.SinglePlayer.feedback.PitMessageRivalProblem, vehicle);

        vehicle.brakes.broken = true;
            vehicle.brakes.damage = 100;

        if (mostNewsworthy.severity < 2)
        {
            mostNewsworthy.severity = 2;
            mostNewsworthy.driver = vehicle.control.team.driver;
            mostNewsworthy.news = "[RACE_NEWS_BRAKES_FAIL]";
            mostNewsworthy.title = "[RACE_NEWS_BRAKES_FAIL_TITLE]";
        }
    }
    public IEnumerator GearboxFailure()
    {
        // Between 0.5 and 5.4 laps.
        float failurePoint = Random.Range(0.25f, 3.7f) + Random.Range(0.25f, 1.7f);
        debugView += "Gearbox failure after " + failurePoint.ToString() + " laps.";

        failurePoint *= Environment.inst.trackLength;

        yield return new WaitUntil(() => vehicle.trackCounter.racePosition.y > failurePoint);

        yield return new WaitUntil(() => (vehicle.control.pitting == false));

        InRaceFeedback.QueuePitMessageSinglePlayer("[RIVAL_GEARBOX_FAIL]{" + vehicle.control.team.driver["FullName"] + "}{" + vehicle.racePosition.PlayerOrder() + "}", "Pete", "PM_Appear",
        RacingContextManager.inst.SinglePlayer.feedback.PitMessageRivalProblem, vehicle);

        // Breaks the gearbox and gives it full damage once the car is past the distance and out of
        // the pits.
        vehicle.gearbox.broken = true;
            vehicle.gearbox.damage = 100;

        if (mostNewsworthy.severity < 1)
        {
            mostNewsworthy.severity = 2;
            mostNewsworthy.driver = vehicle.control.team.driver;
            mostNewsworthy.news = "[RACE_NEWS_GEARBOX_FAIL]";
            mostNewsworthy.title = "[RACE_NEWS_GEARBOX_FAIL_TITLE]";
        }
    }
    public IEnumerator BlowOut(Tyre t)
    {
        // Between 0.5 and 5.4 laps, the same range as the gearbox.
        float failurePoint = Random.Range(0.25f, 3.7f) + Random.Range(0.25f, 1.7f);
        debugView += "Blowout after " + failurePoint.ToString() + " laps. ";

        failurePoint *= Environment.inst.trackLength;

        yield return new WaitUntil(() => vehicle.trackCounter.racePosition.y > failurePoint);

        yield return new WaitUntil(() => (vehicle.control.pitting == false));

        InRaceFeedback.QueuePitMessageSinglePlayer("[RIVAL_BLOWOUT]{" + vehicle.control.team.driver["FullName"] + "}{" + vehicle.racePosition.PlayerOrder() + "}", "Pete", "PM_Appear",
            RacingContextManager.inst.SinglePlayer.feedback.PitMessageRivalProblem, vehicle);

        // Sets the chosen tyre's wear to 130 instead of flagging a component as broken.
        t.wear = 130;

        // Lowest rank, so it is recorded only when nothing has been recorded yet.
        if (mostNewsworthy.severity < 1)
        {
            mostNewsworthy.severity = 1;
            mostNewsworthy.driver = vehicle.control.team.driver;
            mostNewsworthy.news = "[RACE_NEWS_BLOWOUT]";
            mostNewsworthy.title = "[RACE_NEWS_BLOWOUT_TITLE]";
        }
    }
}
