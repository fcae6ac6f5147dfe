/*
 * Runs a race in which the player starts from grid slot 5 among rivals and must finish in the top
 * three. AutoRace configures the race, places the player at the Rival6 locator, sets up rivals and
 * starts everyone from the pits. It then waits until no one is still pitting before the start
 * press and countdown. Update ends the event when the player finishes, storing the finishing
 * position that EventWon and EventLost turn into goal counters, news text and the FinishEvent
 * call. ConfigTraits, overriding the base, sets each team's traits and launch boosts from grid
 * position and race length.
 */
using UnityEngine;
using System.Collections;

public class RaceType_Mirror : RaceType_Base
{
    /// <summary>
    /// Set in Update from the player's race record once they finish; EventWon and EventLost read
    /// it, so they must run after that.
    /// </summary>
    int playerFinishPos;
    Transform raceTypeUI;
    void Awake()
    {
        raceTypeUI = GetUITransform("Mirror");
        StartCoroutine(AutoRace());
        TWK.ChallengeEventOver = 0;
    }
    
    public void Update()
    {
        if (TWK.QuitRace == 1)
        {
            this.QuitRace();
        }
        
        if (TWK.ChallengeEventOver == 1)
        {
            return;
        }

        // Ctrl+F1 ends with no goal; F2 to F4 mark the first, second or third place goal.
        if (DebugHelper.CtrlPress(KeyCode.F1))
        {
            ForceEventEnd("");
        }
        else if (DebugHelper.CtrlPress(KeyCode.F2))
        {
            ForceEventEnd(WorldEvent_Mirror.Goal.MIFirst.ToString());
        }
        else if (DebugHelper.CtrlPress(KeyCode.F3))
        {
            ForceEventEnd(WorldEvent_Mirror.Goal.MISecond.ToString());
        }
        else if (DebugHelper.CtrlPress(KeyCode.F4))
        {
            ForceEventEnd(WorldEvent_Mirror.Goal.MIThird.ToString());
        }
        else if(FinishedRace(RacingContextManager.inst.SinglePlayer.vehicle))
        {
            this.RecordRacePositions();
            this.ApplyInRaceRelationshipChanges();
            // Read after RecordRacePositions so it holds this race's finishing position.
            playerFinishPos = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.position;
            CheckBeatRival();
            
            // Positions 1 to 3 count as a podium and go to EventWon; any higher position is a
            // loss.
            if (playerFinishPos <= 3)
            {
                EventWon();
            }
            else
            {
                EventLost();
            }
        }
    }
    
    void CheckBeatRival()
    {
        // Indexes the cast by specBeatRival and counts a beat when that driver's team lastResult
        // is greater than the player team's; Update calls it after RecordRacePositions.
        if(CastList.inst.drivers[CONT.Goals.specBeatRival].teamData.lastResult > TWK.PlayerTeamData.lastResult)
        {
            CONT.Goals.IncBeatRival();
        }
    }
    
    private void ForceEventEnd(string goalId)
    {
        TWK.ResultTotalTime = MyExtensions.MinutesSecondsHundredths(RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time, -1.0f);
        // Debug ends use a fixed margin of 10000 instead of the race time used by EventWon and
        // EventLost.
        RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = 10000.0f;
        NoGoal();
        
        if(goalId.Length > 0)
        {
            this.EventGoal(goalId);
        }

        StartCoroutine(FinishEvent("EndRaceMirror", WonGO(raceTypeUI), LostGO(raceTypeUI), "[EVENT_RACE_OVER]", "DEBUG", 0));
    }
    
    private void EventLost()
    {
        TWK.ResultTotalTime = MyExtensions.MinutesSecondsHundredths(RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time, -1.0f);
        RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time;
		TWK.EventWon = 0;
		NoGoal();
		
		TWK.RaceEventNewsTitle = "[NEWS_REVERSE_REPEAT_TITLE]";
		TWK.RaceEventNewsBody = "[NEWS_REVERSE_REPEAT_BODY]";
		
		// Until the third-place goal is complete, the failed news text replaces the repeat text.
		if(!CONT.WorldEvent.GoalIsComplete(WorldEvent_Mirror.Goal.MIThird.ToString()))
		{
			TWK.RaceEventNewsTitle = "[NEWS_REVERSE_FAILED_TITLE]";
			TWK.RaceEventNewsBody = "[NEWS_REVERSE_FAILED_BODY]";
		}
		
		StartCoroutine(FinishEvent("EndRaceMirror", WonGO(raceTypeUI), LostGO(raceTypeUI), "[MRR_TITLE]", "[NO_PODIUM]", playerFinishPos));
    }
    
    private void EventWon()
    {
        TWK.ResultTotalTime = MyExtensions.MinutesSecondsHundredths(RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time, -1.0f);
        RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time;
		// Stays 0 unless a case below matches: 3 for first, 1 for second or third.
		TWK.EventWon = 0;
		NoGoal();
		string lastRaceEventStr = "[MRR_TITLE]";
		string resultString = "";
		
		TWK.RaceEventNewsTitle = "[NEWS_REVERSE_REPEAT_TITLE]";
		TWK.RaceEventNewsBody = "[NEWS_REVERSE_REPEAT_BODY]";
		
        // With no default case, a position outside 1 to 3 leaves resultString empty and only the
        // repeat news set.
        switch (playerFinishPos)
        {
            case 1:
				TWK.EventWon = 3;
				resultString = "[EVENT_END_VICTORY]";
                if (TWK.UsedBoost == 0)
                {
                    CONT.Goals.IncWinMirror_NB();
                    CONT.Goals.IncPodiumMirror_NB();
                }
								
				CONT.Goals.IncWinMirror();
                CONT.Goals.IncPodiumMirror();
                if (TWK.RaceWet > 0)
                {
                    CONT.Goals.IncWinWet();
                }
                if (CONT.Goals.worstImpact < TWK.CountsAsCrash)
                {
                    CONT.Goals.IncWinNoCrash();
                }
                // Exact counts: one or two stops each have their own goal, while zero or three or
                // more pit stops add neither.
                if (CONT.Goals.pitstopCount == 1)
                {
                    CONT.Goals.IncWin1Stop();
                }
                if (CONT.Goals.pitstopCount == 2)
                {
                    CONT.Goals.IncWin2Stop();
                }
                
                // A false result sets the first-place news; a true one blanks the news title and
                // body.
                if(!this.EventGoal(WorldEvent_Mirror.Goal.MIFirst.ToString()))
				{
					TWK.RaceEventNewsTitle = "[NEWS_REVERSE_1ST_TITLE]";
					TWK.RaceEventNewsBody = "[NEWS_REVERSE_1ST_BODY]";
				}
				else
				{
					TWK.RaceEventNewsTitle = "";
					TWK.RaceEventNewsBody = "";
				}

                break;
            case 2:
				TWK.EventWon = 1;
				resultString = "[EVENT_END_PODIUM]";
                if (TWK.UsedBoost == 0)
                {
                    CONT.Goals.IncPodiumMirror_NB();
                }
				
                CONT.Goals.IncPodiumMirror();
                
                // Unlike first place, a true result here keeps the repeat news.
                if(!this.EventGoal(WorldEvent_Mirror.Goal.MISecond.ToString()))
				{
					TWK.RaceEventNewsTitle = "[NEWS_REVERSE_2ND_TITLE]";
					TWK.RaceEventNewsBody = "[NEWS_REVERSE_2ND_BODY]";
				}

                break;
            case 3:
				TWK.EventWon = 1;
				resultString = "[EVENT_END_PODIUM]";
                if (TWK.UsedBoost == 0)
                {
                    CONT.Goals.IncPodiumMirror_NB();
                }
                CONT.Goals.IncPodiumMirror();
                
                if(!this.EventGoal(WorldEvent_Mirror.Goal.MIThird.ToString()))
				{
					TWK.RaceEventNewsTitle = "[NEWS_REVERSE_3RD_TITLE]";
					TWK.RaceEventNewsBody = "[NEWS_REVERSE_3RD_BODY]";
				}

                break;
        }
        
        StartCoroutine(FinishEvent("EndRaceMirror", WonGO(raceTypeUI), LostGO(raceTypeUI), lastRaceEventStr, resultString, playerFinishPos));
    }
    
	public static void RaceConfigure()
	{
		DefaultTWKSettings();
	}

    public IEnumerator AutoRace()
    {
		DefaultTWKSettings();
		// Held at 1 while cars start from the pits and cleared once SomeoneStillPitting returns
		// false.
		TWK.PreRacePit = 1;
        yield return DoPitWallNews();
		RacingContextManager.inst.ConfigureActiveRacingContexts();
		RacingContextManager.inst.SinglePlayer.ConfigureFromUpgradeSettings(CONT.Upgrades);
		// Random boosts and penalties in the range -0.1 to 0.1 are applied before the player is
		// set up.
		ApplyRandomBoostsAndPenalties(-0.1f, 0.1f);
		
        Vehicle vehicle = RaceType_Base.SetupPlayer(RacingContextManager.inst.SinglePlayer, -1, false);
        // The player spawns at the Rival6 locator, with both rigidbody and transform set so
        // physics starts from the same pose, and takes grid slot 5.
        GameObject locator = PlugNPlay.inst.rivals.FindInChildren("Rival6");
        vehicle.rigid.position = vehicle.transform.position = locator.transform.position;
        vehicle.rigid.rotation = vehicle.transform.rotation = locator.transform.rotation;
        RaceType_Base.vehiclesInGridOrder[5] = vehicle;
        int firstTeam = ((WorldEvent_Mirror)CONT.WorldEvent).firstTeam;
        // Rivals are set up from the world event's firstTeam to firstTeam plus 4, with 1 as the
        // third argument.
        SetupRivals(firstTeam, firstTeam + 4, 1);
        SetGridContexts();
        
		RacingContextManager.inst.PrepCamerasForRaceStart();

		PittingTrigger.inst.StartFromPitsWithStrategy(RacingContextManager.inst.SinglePlayer.vehicle);
		
		// Polls once per frame until SomeoneStillPitting returns false.
		while(SomeoneStillPitting())
		{
			yield return null;
		}

    	TWK.PreRacePit = 0;

		TWK.CameraState = "Intro";
        yield return WaitForPlayerPressToBeginRace();
        BeginCountdown(true);
        ReadySteady.Go("R_CanRev");
		EnableRewind();
        enabled = true;
    }

    public override void ConfigTraits(TeamTraits traits, int gridPos)
    {
        traits.Config_ByProgression(gridPos);
        // The race length factor is laps over 12, so a 6-lap race halves the boosts and a 12-lap
        // race uses them in full.
        float thisRaceLapsLength = (float) CONT.WorldEvent.Laps / 12f;
        // InverseLerp from 8 to 1 gives 1 at pole and 0 at 8th or lower, clamped to that range.
        // Example: gridPos 4 in a 6-lap race gives 4/7 times 0.5, about 0.29.
        float inverseLerp = Mathf.InverseLerp(8f, 1f, (float) gridPos);
        float launchboosts = inverseLerp * thisRaceLapsLength;
        traits.CalcLaunchBoosts(1f, launchboosts); //rubberband from pole to 8th
    }
}
