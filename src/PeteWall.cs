/*
 * Queues pit-wall radio messages for the player's vehicle during a race. Update calls
 * NewLapComment once per lap increase and, outside multiplayer, warns when the race leader starts
 * a pit approach. NewLapComment reports the final lap or a best lap, then the gap to the car
 * ahead; in multiplayer it messages both human players.
 */
using UnityEngine;

public class PeteWall : MonoBehaviour
{
    public RacingContext racingContext;

    /// <summary>
    /// Starts below any lap count, so the first racing frame also triggers a lap comment.
    /// </summary>
    int knownPlayerLap = -1;
    /// <summary>
    /// A leader-pitting message needs a lap above this plus one: starting at -2 allows lap 0, and
    /// after one at lap 3 the next can come at lap 5 or later.
    /// </summary>
    int shownLeaderPittingMessage = -2;

    void Start()
    {
    }

    void Update()
    {
        if (TWK.RaceState != "Racing")
        {
            return;
        }

        if (racingContext.vehicle.raceRecord.lapCount > knownPlayerLap)
        {
            knownPlayerLap = racingContext.vehicle.raceRecord.lapCount;
            NewLapComment();

        }

        if (PositionTracker.inst == null)
        {
            return;
        }

        if (CONT.WorldEvent.raceType != "Multiplayer")
        {
            if (racingContext.vehicle.racePosition > 1 && PositionTracker.inst.carsInRaceOrder.Length > 0)
            {
                Vehicle leader = PositionTracker.inst.carsInRaceOrder[0];
                if (leader != null)
                {
                    if (leader.control.pitStage == CarControl.PitStage.Approach)
                    {
                        if (leader.raceRecord.lapCount > shownLeaderPittingMessage + 1)
                        {
                            shownLeaderPittingMessage = leader.raceRecord.lapCount;

                            Context.Box("Rival", leader.control.team.driver);
                            racingContext.feedback.QueuePitMessage("[LEADER_PITTING]", "Pete", "PM_Appear", racingContext.feedback.PitMessageInfo, leader, 0, false, false);
                        }
                    }
                }
            }
        }
    }

    void NewLapComment()
    {
        Vehicle v = racingContext.vehicle;
        // The final-lap message fires when lapCount reaches Laps - 1; neither message fires at lap
        // 0 or 1.
        if (v.raceRecord.lapCount > 1 && v.raceRecord.lapCount == CONT.WorldEvent.Laps - 1)
        {
            racingContext.feedback.QueuePitMessage("[PM_FINAL_LAP]", "Pete", "PM_Appear", racingContext.feedback.PitMessageInfo, null, 0, false, false);
        }
        else if (v.raceRecord.lapCount > 1 && v.trackCounter.lastLapTime == v.trackCounter.bestLapTime)
        {
            racingContext.feedback.QueuePitMessage("[BEST_LAP_YET]", "Pete", "PM_Appear", racingContext.feedback.PitMessageInfo, null, 0, false, false);
        }

        if (CONT.WorldEvent.RaceType == "Checkpoint")
        {
            return;
        }

        if (racingContext.vehicle.control.pitStage != CarControl.PitStage.None)
        {
            return;
        }

        if (v.racePosition > 1 && v.raceRecord.lapCount > 0)
        {
            int whichpos = v.racePosition - 1;
            // racePosition is one-based, so position 3 gives index 1 in carsInRaceOrder and a
            // whichpos of 2, shown as "P2".
            int index = (int)v.racePosition - 2;
            bool multiplayer = false;

            if (CONT.WorldEvent.RaceType == "Multiplayer")
            {
                multiplayer = true;
                // In multiplayer the search walks back to the nearest car ahead that has a
                // racingContext, skipping cars without one.
                while (index >= 0 && PositionTracker.inst.carsInRaceOrder[index].racingContext == null)
                {
                    index--;
                }
            }

            if (index >=0 && index < PositionTracker.inst.carsInRaceOrder.Length)
            {
                Vehicle ahead = PositionTracker.inst.carsInRaceOrder[index];
                if (ahead != null && !ahead.control.pitting)
                {
                    // This runs as the player starts a lap, so the value is how long ago the car
                    // ahead began its current lap; gaps of 0.5 s or less are not reported.
                    float lapCompletionDifference = v.raceRecord.time - ahead.trackCounter.lapBeganTime;
                    Debug.Log(ahead.control.team.driver.lastName + " ahead by " + lapCompletionDifference);
                    if (lapCompletionDifference > 0.5f)
                    {
                        if (multiplayer)
                        {
                            // Each player's message is queued right after the other player's
                            // racingContext is boxed as "MPlayer", and both carry the same
                            // two-decimal gap.
                            Context.Box("MPlayer", ahead.racingContext);
                            string timediff = (lapCompletionDifference).ToString("F2");
                            racingContext.feedback.QueuePitMessage("[MP_PLAYER_AHEAD_BY]{" + timediff + "}", "Pete", "PM_Appear", racingContext.feedback.PitMessageInfo, ahead, 0, false, false);

                            Context.Box("MPlayer", racingContext);
                            ahead.racingContext.feedback.QueuePitMessage("[MP_PLAYER_BEHIND_BY]{"+ timediff + "}", "Pete", "PM_Appear", racingContext.feedback.PitMessageInfo, ahead, 0, false, false);
                        }
                        else
                        {
                            Context.Box("Rival", ahead.control.team.driver);
                            racingContext.feedback.QueuePitMessage("[RIVAL_AHEAD_BY]{P" + whichpos + "}{" + (lapCompletionDifference).ToString("F2") + "}", "Pete", "PM_Appear", racingContext.feedback.PitMessageInfo, ahead, 0, false, false);
                        }
                    }
                }
            }
        }
    }
}
