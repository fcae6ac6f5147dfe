/*
 * Builds the league results panel for one event from its saved last-race record. It makes one row
 * per team in finishing order, with a driver portrait camera, team colours and the tyre stints of
 * the pit strategy. Rows are stacked downward by hand. Each row's details button boxes the team
 * and its mapped driver into Context, then messages FlowPump to show driver details.
 * ClearHistoricalResults wipes the saved records of every grand prix in the current league tier
 * and saves the career data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Screen_ResultsView : MonoBehaviour {

    public GameObject panel;
    public GameObject raceResultTemplate;

    public GameObject oneStopStrat;
    public GameObject twoStopStrat;
    public GameObject threeStopStrat;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public static void ClearHistoricalResults() {
        Debug.Log("ClearHistoricalResults");

        var league = WorldEventsLibrary.Inst.gpEventsPerTier[TWK.League];

        for (int index = 0; index < league.Count; index++) {
            var gpEventID = league[index];
            var progress = WorldEventsLibrary.Inst.GetProgress(gpEventID);
            progress.lastRaceRecord.Clear();
        }
        // Saved once, after every record in the tier has been cleared.
        WorldEventsLibrary.Inst.SaveCareerData();
    }
    public void PopulateResultsPanel(string worldEventId) {
        Debug.Log("Populating results from event " + worldEventId);

        // Stint colours are keyed by the compound letter in the saved tyre strategy string. A
        // letter other than S, M, H or W makes the dictionary lookup below throw.
        Dictionary<char, Color> tyreColours = new Dictionary<char, Color>();
        Color col;
        ColorUtility.TryParseHtmlString("#FF0000FF", out col);
        tyreColours['S'] = col;

        ColorUtility.TryParseHtmlString("#FFBF00FF", out col);
        tyreColours['M'] = col;

        ColorUtility.TryParseHtmlString("#929292FF", out col);
        tyreColours['H'] = col;

        ColorUtility.TryParseHtmlString("#3C6BB6FF", out col);
        tyreColours['W'] = col;

        RaceData raceData = TWK.RaceData;

        // Destroy takes effect at the end of the frame, so the old rows are still children while
        // the new ones are added.
        foreach (Transform child in panel.transform)
            Destroy(child.gameObject);

        var progress = WorldEventsLibrary.Inst.GetProgress(worldEventId);
        Debug.Log("Progress : " + progress.ToJSON());
        // With no saved record the panel is left empty and the player colours are not refreshed.
        if (progress.lastRaceRecord.Count == 0)
            return;

        // Refreshes the player team's colours from the profile livery choices, so the player's row
        // matches the current car colours.
        TWK.PlayerTeamData.teamCol1 = CarColourTable.inst.liveryColours[TWK.ProfileCarColIndexA];
        TWK.PlayerTeamData.teamCol2 = TWK.PlayerTeamData.teamCol3 = CarColourTable.inst.liveryColours[TWK.ProfileCarColIndexB];

        ResultEntries_New(tyreColours, progress);
    }

    void ResultEntries_New(Dictionary<char, Color> tyreColours, WEProgress worldEventProgress) {
        RaceData raceData = TWK.RaceData;
        var units = Locale.Get("[points]");

        Vector3 entryPos = Vector3.zero;

        // Position comes from the record index, so a team not found in teamsInRace leaves a gap in
        // the numbering instead of moving later rows up.
        for (int index = 0; index < worldEventProgress.lastRaceRecord.Count; index++) {
            var name = worldEventProgress.lastRaceRecord[index].team;
            TeamData td = raceData.teamsInRace.Find(name);
            if (td != null) {
                GameObject go = Instantiate(raceResultTemplate, panel.transform);
                Locale.LocaliseObject(go);
                go.name = td.teamName;
                go.transform.localPosition = entryPos;
                go.SetChildText("UID_DriverName", td.driver["FullName"].ToString());
                go.SetChildText("UID_Position", (index + 1).ToString() + (index + 1).Ordinal(false));
                foreach (var image in go.GetComponentsInChildren<UnityEngine.UI.Image>("UID_TeamColour_1"))
                    image.color = td.teamCol1;
                go.GetImage("UID_TeamColour_2").color = td.teamCol2;
                go.GetImage("UID_TeamColour_3").color = td.teamCol3;
                // The last digit of the driver id chooses the portrait. A 9 highlights the row and
                // uses Driver_Camera; any other digit n uses League_Driver{n}_Camera. The same
                // digit also names the Context slot the driver is boxed into.
                var color = td.driverId % 10;
                UICamera portraitSpot = go.GetComponentInChildren<UICamera>();
                if (color != 9) {
                    go.FindInChildren("UID_Highlight").SetActive(false);
                    portraitSpot.SetSourceCamera("League_Driver" + color + "_Camera");
                } else {
                    go.FindInChildren("UID_Highlight").SetActive(true);
                    portraitSpot.SetSourceCamera("Driver_Camera");
                }
                portraitSpot.clipRegion = panel.transform.parent as RectTransform;
                Context.Box("LeagueDriver" + color.ToString(), td.driver);
                var tyreStint = worldEventProgress.lastRaceRecord[index].lastTyreStrat;
                // Compound letters sit at even indices and single-character lap values at odd
                // indices. So "S3H" (length 3) picks Pit_Strat_1 and "S3M5H" (length 5) picks
                // Pit_Strat_2, while a one-letter string gives 0, clamped up to 1.
                var stintUI = go.FindInChildren("Pit_Strat_" + Mathf.Clamp((tyreStint.Length - 1) / 2, 1, 3));
                stintUI.SetActive(CONT.WorldEvent.RaceType != "Elimination");
                stintUI.SetChildText("Text_Tyre_0", tyreStint[0].ToString());
                stintUI.GetImage("Img_Tyre_0_Col").color = tyreColours[tyreStint[0]];
                if (tyreStint.Length > 1) {
                    stintUI.SetChildText("Text_Tyre_1", tyreStint[2].ToString());
                    stintUI.SetChildText("Text_Laps_Tyre_1", tyreStint[1].ToString());
                    stintUI.GetImage("Img_Tyre_1_Col").color = tyreColours[tyreStint[2]];
                }
                if (tyreStint.Length > 3) {
                    stintUI.SetChildText("Text_Tyre_2", tyreStint[4].ToString());
                    stintUI.SetChildText("Text_Laps_Tyre_2", tyreStint[3].ToString());
                    stintUI.GetImage("Img_Tyre_2_Col").color = tyreColours[tyreStint[4]];
                }
                if (tyreStint.Length > 5) {
                    stintUI.SetChildText("Text_Tyre_3", tyreStint[6].ToString());
                    stintUI.SetChildText("Text_Laps_Tyre_3", tyreStint[5].ToString());
                    stintUI.GetImage("Img_Tyre_3_Col").color = tyreColours[tyreStint[6]];
                }
                // td is declared inside the loop, so each button's listener captures its own team.
                go.transform.FindInChildren("Button_Details").GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() => ShowDetails(td));
                // Each row is placed its own height plus 20 below the previous one. With rows 100
                // high, the second row sits at y = -120.
                entryPos.y -= ((RectTransform)go.transform).rect.height + 20f;
            }
        }
    }

    /// <summary>
    /// Boxes the team and its mapped driver, which is stored both as DetailsDriver and as Rival,
    /// before sending the message that shows the driver details.
    /// </summary>
    public void ShowDetails(TeamData td) {
        Context.Box("DetailsTeam", td);
        RacingDriver driver = CastList.GetMappedDriver(td.driverId);
        Context.Box("DetailsDriver", driver);
        Context.Box("Rival", driver);
        FlowPump.Message("ShowDriverDetails");
    }
}
