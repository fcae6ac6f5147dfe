/*
 * Runs a single-player time trial against a target clock. Awake caches the HUD elements and starts
 * AutoRace, which configures the player, writes the two target times and the prize amounts, may
 * spawn a rival AI car, and hands over control after a rolling-start countdown. AutoRace enables
 * the component only at its end; from then on Update watches for the finish and the debug
 * shortcuts and turns the timer red near each deadline. GetPricePos maps the shared TWK.EventTime
 * onto prize band 1, 2 or 3, and that same mapping drives the goal text, the urgent timer and the
 * results in EventEndRace. Store and Retrieve save EventTime into snapshot buffers and restore it
 * from them.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using Rewired.Integration.UnityUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implements ISnapshot so the event clock is part of each snapshot taken while this object is
/// active.
/// </summary>
public class RaceType_TimeTrial : RaceType_Base, ISnapshot
{
    /// <summary>
    /// Start location passed to ForcePlayerStartPos in AutoRace.
    /// </summary>
    public GameObject locatorPlayer;
    /// <summary>
    /// Public, but Awake always replaces it with the HUD's POSITION element, and AutoRace then
    /// hides it.
    /// </summary>
    public GameObject positionUI;
    public GameObject lapTimerUI;
    /// <summary>
    /// When set, SpawnNemesis moves the rival here and orders it to leave the pits, and StartRace
    /// repeats that order one second into the start.
    /// </summary>
    public Transform nemesisSpawnPoint;
    /// <summary>
    /// Consulted only when the tier offers no nemesis: the team at index 6 of the race data is then
    /// spawned instead of skipping the spawn.
    /// </summary>
    public bool forceMawson = false;
    public float startingTime = 90f; // For beat ghost
    /// <summary>
    /// Band 2 ends at startingTime - secondPriceSecs, so the default -5 puts that deadline at 90 -
    /// (-5) = 95 seconds; AutoRace recomputes the value when override times exist.
    /// </summary>
    public float secondPriceSecs = -5f; //for the 2nd price we substract the value of time to the original 90 sec 
    /// <summary>
    /// Seconds before a band's deadline at which Update switches the timer to urgent.
    /// </summary>
    public float redTimerLimitSec = 3f; // time before red timer

    private Transform raceTypeUI;
    private TimeTrialTimer eventTimer;
    private GameObject msgGeneral;
    private TMPro.TMP_Text msgGeneralText;
    private TMPro.TMP_Text msgGoal1;
    private TMPro.TMP_Text msgGoal2;
    private TMPro.TMP_Text msgGoal3;


/// <summary>
/// Assigned in Awake and holds the most recently awoken instance.
/// </summary>
public static RaceType_TimeTrial inst;
    /// <summary>
    /// The component stays disabled until AutoRace finishes setup, so Update cannot act on a
    /// half-configured race. Each Find here expects its named child to exist, and a missing one
    /// throws before AutoRace starts. ResultTargetTime is formatted from startingTime before
    /// AutoRace reaches its override step.
    /// </summary>
    void Awake()
    {
        enabled = false;
        raceTypeUI = GetUITransform("TimeTrial");
        positionUI = GetUITransform("POSITION").gameObject;
        lapTimerUI = GetUITransform("TIME/TIME_DisableHelper").gameObject;
        eventTimer = raceTypeUI.Find("TIMETRIAL TIMER").GetComponent<TimeTrialTimer>();
        msgGeneral = raceTypeUI.Find("General").gameObject;
        msgGeneralText = raceTypeUI.Find("General/TEXTMsg (TMP)").gameObject.GetComponent<TMPro.TMP_Text>();
        msgGoal1 = raceTypeUI.Find("Targets/TEXT_TT_Goal_1 (TMP)").gameObject.GetComponent<TMPro.TMP_Text>();
        msgGoal2 = raceTypeUI.Find("Targets/TEXT_TT_Goal_2 (TMP)").gameObject.GetComponent<TMPro.TMP_Text>();
        msgGoal3 = raceTypeUI.Find("Targets/TEXT_TT_Goal_3 (TMP)").gameObject.GetComponent<TMPro.TMP_Text>();

        StartCoroutine(AutoRace());
        RaceType_TimeTrial.inst = this;
        TWK.ChallengeEventOver = 0;
        TWK.ResultTargetTime = startingTime.MinutesSecondsHundredths();
    }
    public void Update()
    {
        // Quit is checked before the event-over guard, so leaving stays possible after the event
        // has ended.
        if (TWK.QuitRace == 1)
        {
            this.QuitRace();
        }
        // While ChallengeEventOver is 1, the debug shortcuts, the finish check and the timer
        // colouring are all skipped; Awake resets the flag to 0.
        if (TWK.ChallengeEventOver == 1) return;

        // Ctrl plus keypad ends the event at once: 0 passes no goal, and 1 to 3 pass the matching
        // goal id to ForceEventEnd.
        if (DebugHelper.CtrlPress(KeyCode.Keypad0))
        {
            ForceEventEnd("");
            return;
        }
        if (DebugHelper.CtrlPress(KeyCode.Keypad1))
        {
            ForceEventEnd(WorldEvent_TimeTrial.Goal.TTUpperWindowNoRewind.ToString());
            return;
        }
        if (DebugHelper.CtrlPress(KeyCode.Keypad2))
        {
            ForceEventEnd(WorldEvent_TimeTrial.Goal.TTUpperWindowRewind.ToString());
            return;
        }
        if (DebugHelper.CtrlPress(KeyCode.Keypad3))
        {
            ForceEventEnd(WorldEvent_TimeTrial.Goal.TTLowerWindow.ToString());
            return;
        }
        Vehicle p = RacingContextManager.inst.SinglePlayer.vehicle;

        this.UpdateGoalMessages();

        if (FinishedRace(p))
        {
            EventEndRace();
            return;
        }

        // With 90, -5 and 3: band 1 turns urgent at 90 - 3 = 87 s, band 2 at 90 - (-5) - 3 = 92 s,
        // and band 3 has no later deadline, so it never turns urgent.
        bool showUrgent = false;
        switch (this.GetPricePos())
        {
            case 1:
                showUrgent = TWK.EventTime >= startingTime - redTimerLimitSec ;
                break;
            case 2:
                showUrgent = TWK.EventTime >= startingTime-secondPriceSecs-redTimerLimitSec ;
                break; 
            case 3:
                showUrgent = false;
                break;
        }
        if (eventTimer != null)
        {
            eventTimer.showUrgent = showUrgent;
        }
    }

    /// <summary>
    /// Debug end. It records the running race time instead of the completed lap time and sets
    /// relevantMargin to float.MaxValue. An empty goalId skips EventGoal, leaving only what NoGoal
    /// set. The results use the explanation text "DEBUG" and a money bonus of 0.
    /// </summary>
    void ForceEventEnd(string goalId)
    {
        TWK.ResultTotalTime = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.time.MinutesSecondsHundredths();
        RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = float.MaxValue;
        GetPricePos();
        Feedback.inst.Hide();
        NoGoal();
        if (goalId.Length > 0) { EventGoal(goalId); }

        eventTimer.StopUrgentSound();

        StartCoroutine(FinishEvent("EndRaceTimeTrial", WonGO(raceTypeUI), LostGO(raceTypeUI), "[EVENT_RACE_OVER]", "DEBUG", 0));
    }

    /// <summary>
    /// Scores a finished run by prize band. Band 1 sets EventWon to 2, or to 3 without rewinds, and
    /// feeds the career goal counters. Band 2 leaves EventWon at 0 and passes the lower-window
    /// goal. Band 3 only reports running out of time. The news starts as the repeat text and is
    /// replaced depending on what EventGoal or GoalIsComplete return. The money bonus is -1 in
    /// bands 1 and 2 and 0 in band 3.
    /// </summary>
    void EventEndRace()
    {
        TWK.ResultTotalTime = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.totalLapsTime.MinutesSecondsHundredths();
        RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.totalLapsTime;
        TWK.EventWon = 0;
        Debug.Log("RaceType_TimeTrial: Race DONE!");
        int balance = GetPricePos();

        Feedback.inst.Hide();
        string titleText = "[TT_TITLE]";
        string extraExplanationText = "";
        int moneyBonus = 0;
        TWK.RaceEventNewsTitle = "[NEWS_TT_REPEAT_TITLE]";
        TWK.RaceEventNewsBody =  "[NEWS_TT_REPEAT_BODY]";
        NoGoal();
        switch (balance)
        {
            case 1:
                TWK.EventWon = 2;
                moneyBonus = -1;
                // The no-boost variant counts only when UsedBoost is still 0 at the finish.
                if (TWK.UsedBoost == 0)
                {
                    CONT.Goals.IncBeatTimeTrial_NB();
                }
                CONT.Goals.IncBeatTimeTrial();
                // Winning margin check: with specBeatTTBy at 10 and startingTime at 90, a finish
                // under 80 s counts.
                if (TWK.EventTime < startingTime - CONT.Goals.specBeatTTBy)
                {
                    CONT.Goals.IncBeatTTBy();
                }
                if (TWK.RaceWet > 0)
                {
                    CONT.Goals.IncWinWet();
                }
                // A no-crash win counts when the worst recorded impact stayed below the crash
                // threshold.
                if (CONT.Goals.worstImpact < TWK.CountsAsCrash)
                {
                    CONT.Goals.IncWinNoCrash();
                }

                // Without rewinds the higher goal id is used, and if EventGoal returns true here
                // both news fields are emptied rather than set.
                if (! Rewind.HasUsedRewinds())
                {
                    TWK.EventWon = 3;
                    if (!EventGoal(WorldEvent_TimeTrial.Goal.TTUpperWindowNoRewind.ToString())){
                        TWK.RaceEventNewsTitle = "[NEWS_TT_NOREWINDS_TITLE]";
                        TWK.RaceEventNewsBody = "[NEWS_TT_NOREWINDS_BODY]";
                    }
                    else
                    {
                        TWK.RaceEventNewsTitle = "" ;
                        TWK.RaceEventNewsBody = "" ;
                    }
                    extraExplanationText = "[TT_COMPLETE_NORW]";
                } else { 
                    if (!EventGoal(WorldEvent_TimeTrial.Goal.TTUpperWindowRewind.ToString()))
                    {
                        TWK.RaceEventNewsTitle = "[NEWS_TT_EXPERTTIME_TITLE]";
                        TWK.RaceEventNewsBody = "[NEWS_TT_EXPERTTIME_BODY]";
                    }
                    extraExplanationText = "[TT_COMPLETE]";
                }
                break;
            case 2:
                moneyBonus = -1;
                extraExplanationText = "[TT_COMPLETE]";
                if (!EventGoal(WorldEvent_TimeTrial.Goal.TTLowerWindow.ToString()))
                {
                    TWK.RaceEventNewsTitle = "[NEWS_TT_AMATEURTIME_TITLE]";
                    TWK.RaceEventNewsBody = "[NEWS_TT_AMATEURTIME_BODY]";
                }
                break;
            case 3:
                // Band 3 passes no goal; the failure news is set only while the lower-window goal
                // is not yet complete.
                if (!CONT.WorldEvent.GoalIsComplete(WorldEvent_TimeTrial.Goal.TTLowerWindow.ToString()))
                {
                        TWK.RaceEventNewsTitle = "[NEWS_TT_FAILED_TITLE]";
                        TWK.RaceEventNewsBody = "[NEWS_TT_FAILED_BODY]";
                }
                moneyBonus = 0;
                extraExplanationText = "[TT_OUT_OF_TIME]";
                break;
        }
        // The urgent sound is stopped before the results coroutine starts, just as in
        // ForceEventEnd.
        eventTimer.StopUrgentSound();
        StartCoroutine(FinishEvent("EndRaceTimeTrial", WonGO(raceTypeUI), LostGO(raceTypeUI), titleText, extraExplanationText, moneyBonus));
    }
    /// <summary>
    /// Steps the visible goal text from goal 1 to goal 2 to goal 3 as GetPricePos moves through the
    /// bands, polling once per frame. Each WaitUntil tests for an exact band, so goal 3 appears
    /// only after band 2 has been seen. If any of the three texts was not found, it warns and shows
    /// nothing.
    /// </summary>
    IEnumerator UpdateGoalMessages()
    {
        if (msgGoal1 == null || msgGoal2 == null || msgGoal3 == null)
        {
            Debug.LogWarning("TimeTrial object needs msgGoal TMP linked!");
            yield break;
        }

        msgGoal1.gameObject.SetActive(true);
        msgGoal2.gameObject.SetActive(false);
        msgGoal3.gameObject.SetActive(false);

        yield return new WaitUntil(() => GetPricePos() == 2);
        msgGoal1.gameObject.SetActive(false);
        msgGoal2.gameObject.SetActive(true);
        msgGoal3.gameObject.SetActive(false);

        yield return new WaitUntil(() => GetPricePos() == 3);
        msgGoal1.gameObject.SetActive(false);
        msgGoal2.gameObject.SetActive(false);
        msgGoal3.gameObject.SetActive(true);
    }
    /// <summary>
    /// Runs alongside StartRace. It waits for AutoDriveCountdown to set RaceState to Racing and
    /// hides the rolling-start warning. It then waits until the player's track position y is no
    /// longer negative before enabling and resetting Rewind, showing the event timer and the goal
    /// panel, and announcing any nemesis by the driver's last name.
    /// </summary>
    IEnumerator CrossStartLine(Vehicle nemesis)
    {
        Vehicle v = RacingContextManager.inst.SinglePlayer.vehicle;

        yield return new WaitUntil(() => TWK.RaceState == "Racing");
        RacingContextManager.inst.SinglePlayer.autoDriveWarn.SetActive(false);
        yield return new WaitUntil(() => v.trackCounter.racePosition.y >= 0);

        Rewind.inst.enabled = true;
        Rewind.inst.Reset();
        eventTimer.gameObject.SetActive(true);
        if (msgGoal1 != null)
        {
            msgGoal1.transform.parent.gameObject.SetActive(true);
        }

        if (nemesis)
        {
            RacingContextManager.inst.SinglePlayer.feedback.QueuePitMessage("[PITMESSAGE_INTRUDER]".WithParams(nemesis.control.team.driver.lastName), "Pete", "PM_Appear", RacingContextManager.inst.SinglePlayer.feedback.PitMessageFuel, null, 0f);
        }
    }
    /// <summary>
    /// After a two-second wait, the text is rebuilt each frame from the remaining time: (int)(t +
    /// 1) gives 3 for t = 2.4 and 1 for t = 0.3. When the count reaches zero, RaceState becomes
    /// Racing, which releases the WaitUntil calls in StartRace and CrossStartLine.
    /// </summary>
    IEnumerator AutoDriveCountdown()
    {
        PreactivateHUD();

        RacingContext rc = RacingContextManager.inst.SinglePlayer;
        rc.exitCountdownText.gameObject.SetActive(true);
        float exitCountdown = 3f;
        yield return new WaitForSeconds(2f);
        while (exitCountdown > 0)
        {
            rc.exitCountdownText.SetText(((int)(exitCountdown + 1f)).ToString());
            exitCountdown -= Time.deltaTime;
            yield return null;
        }

        rc.exitCountdownText.gameObject.SetActive(false);
        ReadySteady.Go("R_CanDrive");
        TWK.RaceState = "Racing";
        TWK.CheeringFactor = 20f;
        HBMusic.inst.Segue("MusicGame");
        ActivateHuds();
        yield break;
    }
    /// <summary>
    /// Drives the player's car by AI through the rolling start: aiVersion 3 for the first second,
    /// then 2 until RaceState becomes Racing, then control returns to the player with aiVersion 1.
    /// After that first second the nemesis is ordered out of the pits, but only when both it and a
    /// spawn point exist.
    /// </summary>
    IEnumerator StartRace(Vehicle nemesis)
    {
        StartCoroutine(AutoDriveCountdown());
        Vehicle v = RacingContextManager.inst.SinglePlayer.vehicle;

        Debug.Log("StartRace.AI Control (FAST) [" + TWK.RaceState + "] ts[" + Time.timeScale + "]");
        v.control.selfDrive = true;
        v.control.aiVersion = 3;

        yield return new WaitForSeconds(1f);

        if (nemesisSpawnPoint && nemesis)
        {
            nemesis.control.pitStage = CarControl.PitStage.Leave;
        }

        Debug.Log("StartRace.AI Control (STEER) [" + TWK.RaceState + "] ts[" + Time.timeScale + "]");
        v.control.aiVersion = 2;

        yield return new WaitUntil(() => TWK.RaceState == "Racing");

        Debug.Log("StartRace.Player Control [" + TWK.RaceState + " ts[" + Time.timeScale + "]]");
        v.control.aiVersion = 1;
        v.control.selfDrive = false;

        yield break;
    }

    /// <summary>
    /// Later checks override earlier ones. With startingTime 90 and secondPriceSecs -5, 88 s gives
    /// 1, 92 s gives 2 (over 90) and 96 s gives 3 (over 95). Exactly 90 s is still band 1 because
    /// both tests are strict.
    /// </summary>
    int GetPricePos() {
        int balance = 1;
        if (TWK.EventTime > startingTime)
        {
            balance = 2;
        }
        if (TWK.EventTime > startingTime - secondPriceSecs)
        {
            balance = 3;
        }
        return balance;
    }

    /// <summary>
    /// Static TWK setup that also starts the event clock at zero.
    /// </summary>
    public static void RaceConfigure()
    {
        DefaultTWKSettings();
        TWK.FuelConsumptionEnabled = 0; // to prevent mid race Pit when not enough fuel
        TWK.PittingEnabled = 0; // to prevent mid race Pit when not enough fuel
        TWK.AllowPreRacingDrive = 1; // Allow Pre Racing Drive
        TWK.EventTime = 0;
    }
    /// <summary>
    /// Hides the position and lap-time HUD, makes the event timer count up, and applies any
    /// override times before the target strings and prize amounts are written to TWK.
    /// </summary>
    public IEnumerator AutoRace()
    {
        DefaultTWKSettings();
        yield return DoPitWallNews();

        RacingContextManager.inst.ConfigureActiveRacingContexts();
        RacingContextManager.inst.SinglePlayer.ConfigureFromUpgradeSettings(CONT.Upgrades);
        if (positionUI != null)
        {
            positionUI.SetActive(false);
        }

        if (lapTimerUI != null)
        {
            lapTimerUI.SetActive(false);
        }

        if (eventTimer != null)
        {
            eventTimer.countUp = true;
        }
        
        // An override replaces both deadlines. Because secondPriceSecs = fast - slow, startingTime
        // - secondPriceSecs equals the slow time: fast 80 and slow 100 give -20, so band 2 ends at
        // 100 s.
        if (CONT.WorldEvent_TimeTrial.overrideFastTime > 0)
        {
            startingTime=CONT.WorldEvent_TimeTrial.overrideFastTime;
            secondPriceSecs=CONT.WorldEvent_TimeTrial.overrideFastTime - CONT.WorldEvent_TimeTrial.overrideSlowTime;
        }
        TWK.TTReward1 = 1000;
        TWK.TTReward2 = 500;
        TWK.TTReward3 = 250;
        // Targets are shown as minutes and seconds with a fixed ".00" suffix.
        TWK.TTTime1 = EventTimer.AsStringMinSec(startingTime) + ".00";
        TWK.TTTime2 = EventTimer.AsStringMinSec(startingTime - secondPriceSecs) + ".00";

        Vehicle p = SetupPlayer(RacingContextManager.inst.SinglePlayer);
        ForcePlayerStartPos(p, locatorPlayer);
        p.fuelTank.contents = 50f;

        Vehicle nemesis = SpawnNemesis(p);
        TWK.CameraState = "Intro";
        yield return WaitForPlayerPressToBeginRace();

        RacingContextManager.inst.SinglePlayer.autoDriveWarn.SetChildText("Text_LEAVING PITS", "[ROLLING_START]".Loc());
        RacingContextManager.inst.SinglePlayer.autoDriveWarn.SetActive(true);

        BeginCountdown(false);
        ReadySteady.Go("R_CanDrive");
        // run them out of the pits a bit before the start line is crossed
        if (nemesis)
        {
            nemesis.rigid.velocity = nemesis.transform.forward * 20f;
        }
        StartCoroutine(StartRace(nemesis));

        // Once StartRace is running, the nemesis speed along its facing is raised to at least 20,
        // and a faster existing speed is kept.
        if (nemesis)
        {
            nemesis.rigid.velocity = nemesis.transform.forward * Mathf.Max(nemesis.rigid.velocity.magnitude, 20f);
        }

        StartCoroutine(CrossStartLine(nemesis));
        StartCoroutine(this.UpdateGoalMessages());


        // Update runs only from this point on.
        enabled = true;
        yield break;
    }

    
    /// <summary>
    /// Spawns at most one rival AI car, and only for tier 4 events while DoneGatecrashPrank is 0.
    /// When the tier supplies a nemesis, Random.Range(0, 100) yields 0 to 99, and values above 70
    /// (29 of 100) skip the spawn. The flag is set before spawning, so calls return null while it
    /// stays 1. The rival is set to block the player and gets a new race record that it shares with
    /// its team data.
    /// </summary>
    Vehicle SpawnNemesis(Vehicle vPlayer)
    {
        if (CONT.WorldEvent.tier != 4 || TWK.DoneGatecrashPrank == 1)
        {
            return null;
        }

        TeamData nemesisData = CastList.GetRandomNemesisFromTier();

        if (nemesisData == null)
        {
            if (this.forceMawson)
            {
                nemesisData = TWK.RaceData.teamsInRace[6];
            } else {
                return null;
            }
        }
        else
        {
            if (Random.Range(0, 100) > 70)
            {
                return null;
            }
        }


        TWK.DoneGatecrashPrank = 1;
        GameObject goRivals = FindObjectOfType<PlugNPlay>().rivals;
        // Spawned at the Rival9 slot, then moved to nemesisSpawnPoint below when one is set.
        Vehicle nemesis = nemesisData.SpawnAI(goRivals.transform.Find("Rival9"), 1, Waypoint.startFinish);
        nemesis.control.team.traits.Config_ByProgression(1);
        nemesis.control.team.traits.CalcLaunchBoosts(1f, 0.5f);
        nemesis.ReadyForTrack();
        nemesis.driverInfo.gameObject.SetActive(false);
        nemesis.control.blockTarget = vPlayer;

        //add a race record to the nemesis
        nemesis.raceRecord = nemesisData.raceRecord = new RaceOutcome.RaceRecord()
        {
            lapCount = -1,
            lastTyreStrat = "",
            team = nemesisData.teamName,
            teamData = nemesisData,
            time = 0f,
            vehicle = nemesis,
            position = -1,
            teamIndexInRaceData = nemesisData.teamIndex,
            finishedRace = false,
        };


        if (nemesisSpawnPoint)
        {
            nemesis.transform.position = nemesis.rigid.position = nemesisSpawnPoint.position;
            nemesis.transform.rotation = nemesis.rigid.rotation = nemesisSpawnPoint.rotation;
            nemesis.control.pitStage = CarControl.PitStage.Leave;
        }

        return nemesis;
    }

    /// <summary>
    /// Whether the snapshot includes this object follows its own active flag.
    /// </summary>
    public bool Include()
    {
        return this.gameObject.activeSelf;
    }
    /// <summary>
    /// Writes exactly one float; Retrieve must read that same slot in the same order and advance
    /// offset by one.
    /// </summary>
    public void Store(float[] buffer, ref int offset)
    {
        buffer[offset++] = TWK.EventTime;
    }
    public void Retrieve(float[] buffer, ref int offset)
    {
        TWK.EventTime = buffer[offset++];
    }
}
