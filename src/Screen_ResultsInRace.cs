/*
 * Shows the end-of-race standings table. Enter activates the canvas, replays the entrance
 * animation and fills ten rows from RaceOutcome's finishing records, using a different child
 * layout of the row prefab for AI drivers, the local player and multiplayer players. In
 * multiplayer it also adds placement points to the championship totals and starts a coroutine that
 * rotates the value column among points, time and fastest lap; ChangeResultTab can step that
 * column by hand. Other race types set TWK.ResultsType once, to elimination or time.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Screen_ResultsInRace : MonoBehaviour {
    public Transform table;
    public GameObject tableEntry;
    public GameObject blankEntry;

    public Sprite champSprite;

    public Canvas myCanvas;

    public Animator entranceAnim;

    /// <summary>
    /// Index of the multiplayer value column: 0 is points, 1 is time and 2 is fastest lap. Both the
    /// coroutine and ChangeResultTab write it.
    /// </summary>
    private int valueTab;
    private void Awake() {
    }

    public void Enter() {
        myCanvas.gameObject.SetActive(true);
        entranceAnim.Play("Entrance", -1, 0f);
        PopulateSlots();
    }

    private void PopulateSlots() {
        var progress = WorldEventsLibrary.Inst.GetProgress(CONT.WorldEvent.keyId);
        Debug.Log("Progress : " + progress.ToJSON());
        var raceData = TWK.RaceData;

        float timeSoFar = 0f;
        if (CONT.WorldEvent.RaceType == "Elimination") {
            gameObject.FindInChildren("Text_Value").SetActive(false);
            TWK.ResultsType = "Elim";
        } else if (CONT.WorldEvent.RaceType == "Multiplayer") {
            StartCoroutine(CycleMPResults());
        } else {
            TWK.ResultsHeader = Locale.Get("[TIME]");
            TWK.ResultsType = "Time";
        }

        // Runs before the row loop adds points, so a one-race championship starts each race from
        // zero totals.
        if (CONT.Multiplayer.championshipLength == 1) {
            CONT.Multiplayer.ResetChampionship();
        }

        bool isMultiplayer = CONT.WorldEvent.RaceType == "Multiplayer";

        // ALL OF THE 10 BUILT IN SLOTS ===
        for (int i = 0; i < 10; i++) {
            if (i < RaceOutcome.inst.records.Count) {
                GameObject entry = Instantiate(tableEntry, table);
                GameObject pos = null;

                var record = RaceOutcome.inst.records[i];
                // Displayed times always rise down the table, each row at least 0.01–0.05 above
                // the previous one. For example, records of 90.00 then 89.99 show as 90.00 and
                // about 90.03. A float.MaxValue time stays MaxValue after the addition, so that
                // row and every later row show DNF.
                timeSoFar = Mathf.Max(timeSoFar + Random.Range(0.01f, 0.05f), record.time);

                if (isMultiplayer) {
                    // pointsForPlacement is indexed by 1-based place, so the winner (i = 0) gets
                    // element 1.
                    CONT.Multiplayer.cumulativePoints[record.teamIndexInRaceData] += CONT.Multiplayer.raceData.pointsForPlacement[i + 1];

                    // Child 0 of the row prefab is the AI layout, child 1 the local player layout
                    // and child 2 the multiplayer player layout. entry is re-pointed to the active
                    // child, so later lookups search only inside it.
                    if (record.vehicle.racingContext) {
                        entry.transform.GetChild(0).gameObject.SetActive(false);
                        entry = entry.transform.GetChild(2).gameObject;
                        entry.SetActive(true);
                        entry.FindInChildren("Text_MP_Player_Number").GetComponent<TMP_Text>().SetText((record.vehicle.racingContext.playerIndex + 1).ToString(), true);
                    } else {
                        entry = entry.transform.GetChild(0).gameObject;
                        entry.SetActive(true);
                    }
                } else if (record.vehicle.racingContext) {
                    entry.transform.GetChild(0).gameObject.SetActive(false);
                    entry = entry.transform.GetChild(1).gameObject;
                    entry.SetActive(true);
                    // The top three places use the tabbed position badge, matching the pink tab
                    // enabled further down.
                    if (i < 3) {
                        pos = entry.FindInChildren("POS_WithTab");
                        entry.FindInChildren("POS_NoTab").SetActive(false);
                    } else {
                        pos = entry.FindInChildren("POS_NoTab");
                        entry.FindInChildren("POS_WithTab").SetActive(false);
                    }
                    pos.SetActive(true);
                } else {
                    entry.transform.GetChild(1).gameObject.SetActive(false);
                    entry = entry.transform.GetChild(0).gameObject;
                    entry.SetActive(true);
                }

                // Only the single-player player row sets pos; for every other row the position
                // texts are written into the row itself.
                if (!pos) {
                    pos = entry;
                }

                TeamData teamData = record.teamData;

                var pinkTab = entry.FindInChildren("Img_Pink_Tab");
                if (pinkTab) {
                    pinkTab.SetActive(i < 3);
                }

                pos.SetChildText("Text_PodiumSlot_PosA", (i + 1).ToString());
                pos.SetChildText("Text_PodiumSlot_PosB", (i + 1).Ordinal(true));
                if (isMultiplayer && record.vehicle.racingContext) {
                    entry.SetChildText("Text_DRIVER", record.vehicle.racingContext.tla);
                    if (record.vehicle.racingContext.tla == TWK.ChampTLA) {
                        entry.GetImage("Img_MP_Helmet").sprite = champSprite;
                    }
                } else {
                    entry.SetChildText("Text_DRIVER", teamData.driver["BoldName"].ToString());
                }

                entry.SetChildText("Text_TEAM", teamData.shortName);

                // When the team has a logo, the logo prefab is spawned into the slot and the short
                // team name text is hidden.
                if (teamData.logo != null) {
                    var spot = entry.transform.Find("Img_Slot_Bg/IMG_TEAM");
                    spot.gameObject.SetActive(true);
                    Instantiate(teamData.logo, spot);
                    entry.transform.Find("Img_Slot_Bg/Text_TEAM").gameObject.SetActive(false);
                }

                if (CONT.WorldEvent.RaceType == "Multiplayer") {
                    entry.SetChildText("Text_POINTS", TWK.RaceData.pointsForPlacement[i + 1].ToString());

                    var bestLap = record.vehicle.trackCounter.bestLapTime;
                    // A best lap of 100000 is replaced by the cumulative displayed time divided by
                    // the event's lap count.
                    if (bestLap == 100000)
                        bestLap = timeSoFar / CONT.WorldEvent.Laps;
                    entry.SetChildText("Text_LAP", bestLap.MinutesSecondsHundredths());
                } else if (CONT.WorldEvent.RaceType == "Elimination") {
                    if (i == 0) {
                        entry.SetChildText("Text_ELIM", "[ELIMINATION_WINNER]");
                    } else {
                        entry.SetChildText("Text_ELIM", "[ELIMINATED_RESULT]");
                    }
                }

                if (timeSoFar == float.MaxValue) {
                    entry.SetChildText("Text_TIME", "[DNF]".Loc());
                } else {
                    entry.SetChildText("Text_TIME", timeSoFar.MinutesSecondsHundredths());
                }
            } else {
                Instantiate(blankEntry, table);
            }
        }
    }

    /// <summary>
    /// Shows each tab for three seconds of frame time, then advances to the next one, looping for
    /// as long as the coroutine runs. If ChangeResultTab changes valueTab during the wait, the wait
    /// ends with cycleDir 0, so the newly picked tab is shown at once instead of being stepped
    /// past, and its own three seconds then begin.
    /// </summary>
    IEnumerator CycleMPResults() {
        valueTab = 0;
        int valueTabShown = 0;

        while (true) {
            switch (valueTab) {
                case 0:
                    TWK.ResultsType = "Points";
                    TWK.ResultsHeader = Locale.Get("[POINTS]");
                    break;
                case 1:
                    TWK.ResultsType = "Time";
                    TWK.ResultsHeader = Locale.Get("[TIME]");
                    break;
                case 2:
                    TWK.ResultsType = "Lap";
                    TWK.ResultsHeader = Locale.Get("[FASTESTLAP]");
                    break;
            }

            valueTabShown = valueTab;

            var delay = 3f;
            var cycleDir = 1;
            while (delay > 0f) {
                if (valueTab != valueTabShown) {
                    cycleDir = 0;
                    break;
                }

                delay -= Time.deltaTime;
                yield return null;
            }

            valueTab = (valueTab + cycleDir) % 3;
        }
    }

    /// <summary>
    /// Adding 3 before the modulo keeps the result non-negative for a step of -1: from tab 0 it
    /// gives (0 - 1 + 3) % 3 = 2.
    /// </summary>
    public void ChangeResultTab(int dir) {
        valueTab = ((valueTab + dir) + 3) % 3;
    }

    public void Leave() {
        myCanvas.gameObject.SetActive(false);
    }
}
