/*
 * Shows the championship table as one row per team. PopulateChampionshipPanel rebuilds the rows,
 * ordered by points, with arrows comparing each team's place with its previous championship place.
 * It names each row after its team. ReorderChampionshipPanel later finds the rows by those names
 * and starts a staggered ShuffleEntry animation per row. That animation slides each row to its new
 * slot and counts points and earnings up from the old values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Screen_LeagueView : MonoBehaviour
{
    public GameObject panel;
    public GameObject championshipPlaceTemplate;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PopulateChampionshipPanel()
    {
        List<TeamData> unsorted = new List<TeamData>(TWK.RaceData.teamsInRace);
        // Stamps each team's place by previous points, from 1 upwards, so the arrows below can
        // compare it with the current place.
        unsorted.Sort(TeamData.ByPreviousChampionshipPoints);
        int order = 0;
        foreach (TeamData td in unsorted)
            td.prevChampOrder = ++order;
        List<TeamData> tempList = new List<TeamData>(TWK.RaceData.teamsInRace);
        tempList.Sort(TeamData.ByChampionshipPoints);
        foreach (Transform child in panel.transform)
        {
            // Any earlier rows are removed before the new ones are built.
            GameObject.Destroy(child.gameObject);
        }
        int veryTempPosition = 1;
        Vector3 position = Vector3.zero;
        string points = "[points]".Loc();
        TWK.PlayerTeamData.teamCol1 = CarColourTable.inst.liveryColours[TWK.ProfileCarColIndexA];
        TWK.PlayerTeamData.teamCol2 = TWK.PlayerTeamData.teamCol3 = CarColourTable.inst.liveryColours[TWK.ProfileCarColIndexB];
        // Each row's name is its team name, which ReorderChampionshipPanel uses to find it again.
        foreach (TeamData td in tempList)
        {
            GameObject go = Instantiate(championshipPlaceTemplate, panel.transform);
            go.LocaliseObject();
            go.name = td.teamName;
            if (td.teamName == TWK.TeamName) go.FindInChildren("Button_Details").SetActive(false);
            go.transform.localPosition = position;
            go.SetChildText("UID_DriverName", td.driver["FullName"].ToString());
            go.SetChildText("UID_Points", td.championshipPoints.ToString() + " " + points);
            go.SetChildText("UID_Position", veryTempPosition.ToString() + veryTempPosition.Ordinal());
            go.SetChildText("UID_Earnings", td.winnings.Delimit());
            go.SetChildText("UID_Change", td.prevChampOrder.ToString());
            // A larger previous place means the team moved up. For example, 5th before and 3rd now
            // shows the up arrow.
            go.FindInChildren("UID_Tri_Pos").SetActive(td.prevChampOrder > veryTempPosition);
            go.FindInChildren("UID_Tri_Neg").SetActive(td.prevChampOrder < veryTempPosition);
            go.FindInChildren("UID_Tri_Neu").SetActive(td.prevChampOrder == veryTempPosition);
            foreach (Image img in go.GetComponentsInChildren<Image>("UID_TeamColour_1"))
                img.color = td.teamCol1;
            go.GetImage("UID_TeamColour_2").color = td.teamCol2;
            go.GetImage("UID_TeamColour_3").color = td.teamCol3;
            Button btn = go.transform.FindInChildren("Button_Details").GetComponentInChildren<Button>();
            // The foreach variable is fresh on each pass, so each button opens the details of its
            // own team.
            btn.onClick.AddListener(() => { ShowDetails(td); });
            veryTempPosition++;
            // Rows are spaced by their own height plus 20 units down the panel.
            position.y -= (go.transform as RectTransform).rect.height + 20;
            int driverNumber = td.driverId % 10;
            UICamera uiCamera = go.GetComponentInChildren<UICamera>();
            // A driverId ending in 9 highlights the row and uses Driver_Camera. Other last digits
            // pick the numbered league camera.
            if (driverNumber != 9)
            {
                uiCamera.SetSourceCamera("League_Driver" + driverNumber + "_Camera");
                go.FindInChildren("UID_Highlight").SetActive(false);
            }
            else
            {
                go.FindInChildren("UID_Highlight").SetActive(true);
                uiCamera.SetSourceCamera("Driver_Camera");
            }
            uiCamera.clipRegion = panel.transform.parent as RectTransform;
            Context.Box("LeagueDriver" + driverNumber, td.driver);
        }
    }

    public void ReorderChampionshipPanel()
    {
        List<TeamData> tempList = new List<TeamData>(TWK.RaceData.teamsInRace);
        tempList.Sort(TeamData.ByChampionshipPoints);
        GameObject panel = MyExtensions.FindEvenInactive("UID_ChampPanel");

        int veryTempPosition = 1;
        Vector3 position = Vector3.zero;
        float delay = 1f;
        foreach (TeamData td in tempList)
        {
            GameObject go = panel.transform.FindInChildren(td.teamName).gameObject;
            // Rows moving down are sent to the end of the sibling list, and rows moving up to the
            // start, which changes their draw order.
            if (go.transform.localPosition.y < position.y) go.transform.SetAsLastSibling();
            if (go.transform.localPosition.y > position.y) go.transform.SetSiblingIndex(0);
            StartCoroutine(ShuffleEntry(td, go, veryTempPosition, position, delay, 1f));
            // Each row starts 0.05 seconds after the one above it, beginning at one second.
            delay += 0.05f;
            veryTempPosition++;
            position.y -= (go.transform as RectTransform).rect.height + 20;
        }
    }

    System.Collections.IEnumerator ShuffleEntry(TeamData td, GameObject entry, int leaderboardPos, Vector3 destPos, float delay, float duration)
    {
        yield return new WaitForSeconds(delay);
        Vector3 startPos = entry.transform.localPosition;
        int oldPoints = td.oldPoints;
        int oldWinnings = td.oldWinnings;
        float sideMove = 0f;
        if (startPos.y < destPos.y) sideMove = 80f;
        if (startPos.y > destPos.y) sideMove = -80f;
        string points = Locale.Get("[points]", false);
        float timer = 0f;
        while (timer < duration)
        {
            float t = MyExtensions.Ease(timer / duration, 0f, -1f);
            // The sideways offset t(1 - t) × sideMove is zero at both ends and peaks at t = 0.5,
            // where 0.25 × 80 gives 20 units. Rows moving up swing right and rows moving down
            // swing left.
            entry.transform.localPosition = new Vector3(t * (1f - t) * sideMove, Mathf.Lerp(startPos.y, destPos.y, t), 0f);
            entry.SetChildText("UID_Points", ((int)Mathf.Lerp(oldPoints, td.championshipPoints, t)).ToString() + " " + points);
            // Adding 0.9 before truncating lets the shown earnings reach the final value, because
            // earnings are not rewritten after the loop.
            entry.SetChildText("UID_Earnings", ((int)Mathf.Lerp(oldWinnings, td.winnings + 0.9f, t)).Delimit());
            timer += Time.deltaTime;
            yield return null;
        }
        // Snaps the position and points to their exact final values once the loop ends.
        entry.transform.localPosition = destPos;
        entry.SetChildText("UID_Points", td.championshipPoints.ToString() + " " + points);
        entry.SetChildText("UID_Position", leaderboardPos.ToString() + leaderboardPos.Ordinal(false));
    }


    public void ShowDetails(TeamData td)
    {
        Context.Box("DetailsTeam", td);
        // The driver mapped from the team's driverId is published both as the details driver and
        // as the rival before the details flow message is sent.
        RacingDriver rd = CastList.GetMappedDriver(td.driverId);
        Context.Box("DetailsDriver", rd);
        Context.Box("Rival", rd);
        FlowPump.Message("ShowDriverDetails");
    }
}
