/*
 * Times each lap and shows recent lap times or gaps to nearby cars. FixedUpdate adds physics time
 * to the current lap's total and formats it into a slot shifted by baseLap. Update shows a window
 * of slots that always ends on the current lap. One coroutine refreshes up to four gap rows every
 * half second, and another copies those rows onto a pit board whenever the lap count rises. Store
 * and Retrieve save two floats: lap index and its time.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class LapTime : MonoBehaviour, ISnapshot
{
    public RacingContext racingContext;

    /// <summary>
    /// Slots are indexed by lap plus baseLap, so the first baseLap entries stay blank padding for
    /// the display window.
    /// </summary>
    public string[] laptimes = new string[100];
    public string[] lapsubtimes = new string[100];
    public float[] refTimes = new float[100];

    int currentLap = -1;

    //Checkpoint laps might not want to show rival times
    bool enableSplits = true;

    public GameObject lapTimerParent, relativeTimerParent; //Hide all on this if we don't want them
    public GameObject pitBoard, carDisplay; //HUD elements
    public TMP_Text[] pitBoardNamesBack, pitBoardNames;
    public TMP_Text[] pitBoardTimersBack, pitBoardTimers;
    public TMP_Text[] lapTimers, subLapTimers;
    public TMP_Text[] relativeTimerNames, relativeTimers;

    int baseLap;

    /// <summary>
    /// Only the first lapTimers.Length text slots are cleared here, while all 100 lap totals are
    /// zeroed.
    /// </summary>
    public void Reset()
    {
        currentLap = -1;
        for (int i = 0; i < lapTimers.Length; i++)
        {
            laptimes[i] = "";
            lapsubtimes[i] = "";
        }

        for (int i = 0; i < laptimes.Length; i++)
        {
            refTimes[i] = 0;
        }

        // Offsets lap 0 to the last row of the window. With three timer rows, lap 0 is written to
        // slot 2, and Update then shows slots 0, 1, 2.
        baseLap = lapTimers.Length - 1;
    }

    string plusLap, minusLap, pole;
    string playerTLA;

    void Start()
    {
        Reset();
        plusLap = MyExtensions.Loc("[+LAP]");
        minusLap = MyExtensions.Loc("[-LAP]");
        pole = MyExtensions.Loc("[POLE_TLA]");

        for (int i = 0; i < 4; i++)
        {
            relativeTimers[i].text = "";
            relativeTimerNames[i].text = "";
        }

    }

    private void OnEnable()
    {
        // Runs again on every enable. The pit board is started only for normal and mirror races,
        // and checkpoint races turn the gap view off.
        StartCoroutine(UpdateRelativeTimers());
        if (CONT.WorldEvent.RaceType == "NormalRace" || CONT.WorldEvent.RaceType == "Mirror")
            StartCoroutine(UpdatePitBoard());

        if (CONT.WorldEvent.RaceType == "Checkpoint")
            enableSplits = false;
    }

    void Update()
    {
        if (racingContext.player.GetButtonDown("ToggleTimes") && enableSplits)
        {
            racingContext.showRelativeTimes.value = 1 - racingContext.showRelativeTimes.value;

        }

        bool rt = racingContext.showRelativeTimes.value > 0 && enableSplits;

        lapTimerParent.SetActive(!rt);
        relativeTimerParent.SetActive(rt);

        // Simplifies to max(currentLap, 0), so rows show slots from the current lap onward. With
        // three rows on lap 2, slots 2, 3 and 4 show laps 0, 1 and 2.
        int lap = baseLap + Mathf.Max(currentLap, 0) + 1 - lapTimers.Length;
        for (int i = 0; i < lapTimers.Length; i++)
        {
            lapTimers[i].text = laptimes[lap] + lapsubtimes[lap];
            subLapTimers[i].text = "";
            lap++;
        }
    }

    IEnumerator UpdatePitBoard()
    {
        int lastShownLap = 0;

        while (true)
        {
            // Waits frames until the lap count passes the last one shown.
            while (racingContext.vehicle.raceRecord.lapCount <= lastShownLap)
            {
                yield return null;
            }

            lastShownLap = racingContext.vehicle.raceRecord.lapCount;

            if (PositionTracker.inst)
            {
                int carCount = PositionTracker.inst.carsInRaceOrder.Length;

                carDisplay.SetActive(false);
                pitBoard.SetActive(true);

                for (int i = 0; i < 4; i++)
                {
                    pitBoardNamesBack[i].text = pitBoardNames[i].text = relativeTimerNames[i].text;
                    pitBoardTimersBack[i].text = pitBoardTimers[i].text = relativeTimers[i].text;
                }

                // The board holds the gap rows as they were at lap change for the tweak's
                // duration. Later lap changes during this wait are picked up on the next pass.
                yield return new WaitForSeconds(TWK.PitBoardDisplayDuration);

                carDisplay.SetActive(true);
                pitBoard.SetActive(false);
            }
        }

    }

    //Also used for whole-race standings
    IEnumerator UpdateRelativeTimers()
    {
        var interval = new WaitForSeconds(0.5f);

        while (true)
        {
            if (CONT.WorldEvent.RaceType == "Multiplayer")
            {
                playerTLA = racingContext.tla;
            }
            else if (racingContext.vehicle.control.team.driver != null)
            {
                playerTLA = racingContext.vehicle.control.team.driver.tla;
            }

            if (PositionTracker.inst)
            {
                Vehicle[] vehicles = PositionTracker.inst.carsInRaceOrder;

                // Index into the race-order array, so first place is 0.
                int own = racingContext.vehicle.racePosition - 1;

                // With one car, or before this car has made progress, the rows keep their old
                // text.
                if (vehicles.Length > 1 && vehicles[own].trackCounter.furthestPosition > 0)
                {
                    int row = 0;
                    // In fourth place, the rows are the leader (named by the pole string), third,
                    // the player and fifth. In second place, the leader shows under its own name
                    // as the car directly ahead.
                    if (own > 1)
                    {
                        ShowTLASplit(vehicles[0], row++);
                        relativeTimerNames[0].text = pole;
                    }
                    if (own > 0)
                    {
                        ShowTLASplit(vehicles[own - 1], row++);
                    }
                    relativeTimerNames[row].text = playerTLA;
                    relativeTimers[row++].text = "";
                    int target = own + 1;

                    while (target < vehicles.Length && row < 4)
                    {
                        ShowTLASplit(vehicles[target++], row++);
                    }

                    while (row < 4)
                    {
                        relativeTimerNames[row].text = "";
                        relativeTimers[row++].text = "";
                    }
                }

            }
            yield return interval;
        }

    }

    private void ShowTLASplit(Vehicle rival, int row)
    {
        // Uses the context's tla when the rival has one, otherwise its team driver's.
        if (rival.racingContext) 
            relativeTimerNames[row].text = rival.racingContext.tla;
        else
            relativeTimerNames[row].text = rival.control.team.driver.tla;

        relativeTimers[row].text = FormatRelativeTime(PositionTracker.inst.GetRelativeTrackTime(rival, racingContext.vehicle));
    }

    private string FormatRelativeTime(float amt)
    {
        // ±99999 are sentinels that return the localized lap strings instead of a time.
        if (amt == 99999)
            return minusLap;
        if (amt == -99999)
            return plusLap;

        bool positive = amt >= 0;
        amt = Mathf.Abs(amt);

        // Whole seconds and hundredths are truncated, not rounded: -3.456 becomes "-3.45".
        int s = (int)amt;

        amt -= s;

        amt *= 100;

        int ss = (int)amt;

        if (positive)
        {
            return "+" + s.ToString() + "." + ss.ToString("d2");
        }
        {
            return "-" + s.ToString() + "." + ss.ToString("d2");
        }
    }

    void FixedUpdate()
    {
        // Nothing is timed until the car has positive race progress.
        if (racingContext.vehicle.trackCounter.racePosition.y <= 0) return;

        // The lap index is the floor of progress divided by track length, and it never goes back
        // down.
        currentLap = Mathf.Max(currentLap, (int)(racingContext.vehicle.trackCounter.racePosition.y / Environment.inst.trackLength));
        // Formatted before the step is added, so the text lags one physics step. A total of 83.456
        // seconds gives 8345 hundredths and "1:23." plus "45".
        int t = (int)(refTimes[currentLap] * 100);
        laptimes[currentLap + baseLap] = (t / (100 * 60)).ToString() + ":" + ((t % (100 * 60)) / 100).ToString("d2") + ".";
        lapsubtimes[currentLap + baseLap] = (t % 100).ToString("d2");
        refTimes[currentLap] += Time.fixedDeltaTime;

        TWK.ActiveLapTimer = laptimes[currentLap + baseLap] + lapsubtimes[currentLap + baseLap];

    }

    public bool Include()
    {
        return true;
    }

    public void Store(float[] buffer, ref int offset)
    {
        // Always writes two floats, so the offset advances the same amount whatever the lap.
        buffer[offset++] = currentLap;

        if (currentLap >= 0)
        {
            buffer[offset++] = refTimes[currentLap];
        }
        else
        {
            buffer[offset++] = 0;
        }
    }

    public void Retrieve(float[] buffer, ref int offset)
    {
        currentLap = (int)buffer[offset++];
        

        if (currentLap >= 0)
        {
         
            refTimes[currentLap] = buffer[offset++];
        }
        else
        {
            // With no lap started, this clears lap 0 and skips the unused float to stay aligned
            // with Store.
            refTimes[0] = 0;
            laptimes[baseLap] = "";
            lapsubtimes[baseLap] = "";

            offset++;
        }
    }
}
