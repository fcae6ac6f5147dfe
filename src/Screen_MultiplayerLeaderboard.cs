/*
 * Shows a leaderboard of per-player track records for one globe location, in championship or
 * custom multiplayer form depending on champMode. Enabling the component copies the selected
 * location and resets the sort column, then Refresh clears the old rows, shows the matching flag
 * and hands off to the builder for the current mode. Each builder fetches records from
 * TLADatabase, sorts them by TWK.SortColumn, and instantiates up to ten rows from rowTemplate,
 * highlighting the sorted column and any logged-in player's tab. ChangeColumn cycles the sort
 * column, and ResetStats deletes the fetched records, saves and redraws.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Screen_MultiplayerLeaderboard : MonoBehaviour
{
    public void ChangeColumn(int dir)
    {
        // Championship rows have four sortable columns and custom rows five, matching the case
        // counts in the two builders' switches.
        int numColumns = champMode ? 4 : 5;
        // Adding numColumns keeps the left side non-negative for a step back, so the column wraps
        // instead of going negative: in championship mode with column 0 and dir -1, (0 - 1 + 4) %
        // 4 = 3, the last column.
        TWK.SortColumn = (TWK.SortColumn + dir + numColumns) % numColumns;
        this.Refresh();
    }

    void OnEnable()
    {
        // The location index is read from the options screen's static selection each time this
        // screen is enabled, so the board follows the last choice made there.
        this.selectedLocation = Screen_MultiplayerOptions.selectedLocation;
        TWK.SortColumn = 0;
        this.Refresh();
    }

    // Clear out the old display and populate it with the new values
    private void Refresh()
    {
        // Rows added by an earlier refresh are cleared from child index 2 onward before new rows
        // are instantiated, so old and new entries never mix.
        this.table.DestroyChildren(2, int.MaxValue);

        GlobeLocation location = locations[this.selectedLocation];

        Transform activeFlag = flags.FindInChildren(location.locName);
        // Every child of flags is compared against the one found by the location's name, so only
        // that flag stays visible.
        foreach (Transform flag in flags)
        {
            flag.gameObject.SetActive(flag == activeFlag);
        }

        Debug.Log("Trying to refresh location: " + location.locName);

        if (champMode)
            RefreshChampionship(location);
        else
            RefreshCustom(location);
    }

    private void RefreshChampionship(GlobeLocation location)
    {
        this.locationName.SetText(Locale.Get(CONT.Championship.champTitle));
        string trackCode = CONT.Championship.champID;
        // The whole fetched list is kept in currentLocationRecords, and ResetStats later removes
        // exactly these records.
        currentLocationRecords = TLADatabase.inst.GetRecordsForTrack(trackCode, CONT.Championship.tier);

        string highlightCell = "";
        string highlightBG = "";

        // Points, wins and score sort descending, while total time sorts ascending, so the best
        // value is on top in every column.
        switch (TWK.SortColumn)
        {
            case 0: //total points
                highlightCell = "Text_POINTS";
                highlightBG = "Img_BG_POINTS";
                currentLocationRecords.Sort((a, b) => b.totalPoints.CompareTo(a.totalPoints));
                break;
            case 1: // num wins
                highlightCell = "Text_RACES_WINS";
                highlightBG = "Img_BG_RACES_WINS";
                currentLocationRecords.Sort((a, b) => b.numWins.CompareTo(a.numWins));
                break;
            case 2: // best total time
                highlightCell = "Text_TOTAL_TIME";
                highlightBG = "Img_BG_TOTAL_TIME";
                currentLocationRecords.Sort((a, b) => a.bestTotalTime.CompareTo(b.bestTotalTime));
                break;
            case 3: // best score
                highlightCell = "Text_SCORE";
                highlightBG = "Img_BG_SCORE";
                currentLocationRecords.Sort((a, b) => b.bestScore.CompareTo(a.bestScore));
                break;
        }

        this.noDataText.SetActive(currentLocationRecords.Count == 0);

        // Positions start at 1.
        int index = 1;
        foreach (TLARecord.TrackRecord trackData in currentLocationRecords)
        {
            GameObject newEntry = GameObject.Instantiate(rowTemplate, table.transform);

            if (this.LoggedIn(trackData.tla))
                newEntry.GetImage("Img_MP_Tab").color = this.loggedInPlayerTabColour;

            newEntry.SetChildText("PosNum", index.ToString());
            // The post-increment here gives PosNum and PosOrdinal the same position, then moves
            // index on to the next row.
            newEntry.SetChildText("PosOrdinal", (index++).Ordinal());
            newEntry.SetChildText("Text_TLA", trackData.tla);

            newEntry.SetChildText("Text_POINTS", trackData.totalPoints.ToString());
            newEntry.SetChildText("Text_RACES_WINS", trackData.numWins.ToString());
            // A bestTotalTime of 100000 or more is shown as the localized N/A text instead of a
            // formatted time.
            if (trackData.bestTotalTime < 100000)
                newEntry.SetChildText("Text_TOTAL_TIME", trackData.bestTotalTime.MinutesSecondsHundredths());
            else
                newEntry.SetChildText("Text_TOTAL_TIME", "[N/A]".Loc());
            // A negative bestScore is likewise shown as N/A.
            if (trackData.bestScore < 0)
                newEntry.SetChildText("Text_SCORE", "[N/A]".Loc());
            else
                newEntry.SetChildText("Text_SCORE", trackData.bestScore.ToString());

            // The sorted column's background gets a translucent dark blue and its text is made
            // bold, keeping any existing font style.
            newEntry.GetImage(highlightBG).color = new Color(15 / 255f, 37 / 255f, 79 / 255f, 0.6f);
            TMP_Text timeText = newEntry.FindInChildren(highlightCell).GetComponent<TMP_Text>();
            timeText.fontStyle = timeText.fontStyle | FontStyles.Bold;

            // After the tenth row index has become 11, so the loop stops at ten rows: fifteen
            // records give rows 1 to 10.
            if (index == 11)
                break;
        }
    }

    private void RefreshCustom(GlobeLocation location)
    {
        this.locationName.SetText(Locale.Get(location.locationTitle));

        string trackCode = location.locationTrackPrefix;
        // Custom mode looks records up by the location's track prefix and the multiplayer tier,
        // unlike the fixed championship ID.
        currentLocationRecords = TLADatabase.inst.GetRecordsForTrack(trackCode, CONT.Multiplayer.tier);

        string highlightCell = "";
        string highlightBG = "";
        // Race counts sort descending, and the three lap times sort ascending so the fastest lap
        // is first.
        switch (TWK.SortColumn)
        {
            case 0: // races
                highlightCell = "Text_RACES";
                highlightBG = "Img_BG_RACES";
                currentLocationRecords.Sort((a, b) => b.numRaces.CompareTo(a.numRaces));
                break;
            case 1: // races won
                highlightCell = "Text_RACES_WINS";
                highlightBG = "Img_BG_RACES_WINS";
                currentLocationRecords.Sort((a, b) => b.numWins.CompareTo(a.numWins));
                break;
            case 2: // lap alternate
                highlightCell = "Text_LAP_ALT";
                highlightBG = "Img_BG_LAP_ALT";
                currentLocationRecords.Sort((a, b) => a.bestLapAlt.CompareTo(b.bestLapAlt));
                break;
            case 3: // lap full
                highlightCell = "Text_LAP_FULL";
                highlightBG = "Img_BG_LAP_FULL";
                currentLocationRecords.Sort((a, b) => a.bestLap.CompareTo(b.bestLap));
                break;
            case 4: // lap mirror
                highlightCell = "Text_LAP_MRR";
                highlightBG = "Img_BG_LAP_MRR";
                currentLocationRecords.Sort((a, b) => a.bestLapMirror.CompareTo(b.bestLapMirror));
                break;
        }

        this.noDataText.SetActive(currentLocationRecords.Count == 0);

        int index = 1;
        foreach (TLARecord.TrackRecord trackData in currentLocationRecords)
        {
            GameObject newEntry = GameObject.Instantiate(rowTemplate, table.transform);

            if (this.LoggedIn(trackData.tla))
                newEntry.GetImage("Img_MP_Tab").color = this.loggedInPlayerTabColour;

            newEntry.SetChildText("PosNum", index.ToString());
            newEntry.SetChildText("PosOrdinal", (index++).Ordinal());
            newEntry.SetChildText("Text_TLA", trackData.tla);

            newEntry.SetChildText("Text_RACES", trackData.numRaces.ToString());
            newEntry.SetChildText("Text_RACES_WINS", trackData.numWins.ToString());
            // Unlike championship mode, lap times here are always formatted, with no N/A case.
            newEntry.SetChildText("Text_LAP_ALT", trackData.bestLapAlt.MinutesSecondsHundredths());
            newEntry.SetChildText("Text_LAP_FULL", trackData.bestLap.MinutesSecondsHundredths());
            newEntry.SetChildText("Text_LAP_MRR", trackData.bestLapMirror.MinutesSecondsHundredths());

            newEntry.GetImage(highlightBG).color = new Color(15 / 255f, 37 / 255f, 79 / 255f, 0.6f);
            TMP_Text timeText = newEntry.FindInChildren(highlightCell).GetComponent<TMP_Text>();
            timeText.fontStyle = timeText.fontStyle | FontStyles.Bold;

            if (index == 11)
                break;
        }
    }

    /// <summary>
    /// driverTLA and playerTeamData are read as parallel arrays: a TLA counts as logged in only if
    /// it matches a slot whose team data is not null.
    /// </summary>
    private bool LoggedIn(string tla)
    {
        for (int i = 0; i < CONT.Multiplayer.driverTLA.Length; i++)
        {
            if (CONT.Multiplayer.driverTLA[i] == tla && CONT.Multiplayer.playerTeamData[i] != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// This holds every record fetched by the last refresh, not just the ten rows shown.
    /// </summary>
    public List<TLARecord.TrackRecord> currentLocationRecords = new List<TLARecord.TrackRecord>();

    public void ResetStats()
    {
        // Removal, save and redraw run in that order, so the rebuilt table reads the database
        // after the deletion.
        TLADatabase.inst.RemoveRecords(currentLocationRecords);
        TLADatabase.inst.Save();
        Refresh();
    }

    /// <summary>
    /// Chooses which builder Refresh calls and how many columns ChangeColumn cycles through.
    /// </summary>
    public bool champMode;

    public GameObject table;
    public GameObject rowTemplate;

    public GlobeLocation[] locations;
    public Transform flags;

    public TMP_Text locationName;

    public Color loggedInPlayerTabColour;
    public Color highlightedColumnColour;

    public GameObject noDataText;

    /// <summary>
    /// Index into locations.
    /// </summary>
    public int selectedLocation;
}
