/*
 * Shows per-driver personal bests for the current TWK.League, one event type at a time. Rows are
 * children of the first child of the object named after the league, and each is named "Slot_PB_"
 * plus a driver id. RefreshDisplay fills in or greys out each row from WorldEventsLibrary.
 */
using TMPro;
using UnityEngine;

public class PersonalBestScreen : MonoBehaviour
{
    enum EventType
    {
        NormalRace, 
        TimeTrial, 
        Checkpoint, 
        Elimination, 
        Mirror,
        HeadToHead,
        Count
    }
    
    public TMP_Text eventTypeDisplay; 

    GameObject table;

    EventType displayedEventType = (EventType)0; 

    public void CycleTab(int dir)
    {
        // Adding Count keeps backward steps non-negative: from NormalRace (0) with dir -1, (0 + 6
        // - 1) % 6 = 5 gives HeadToHead.
        displayedEventType = (EventType)(((int)displayedEventType + (int)EventType.Count + dir) % (int)EventType.Count); 
        RefreshDisplay(); 
    }

    private void OnEnable() {
        table = gameObject.FindInChildren(TWK.League);
        RefreshDisplay();
    }
    
    void RefreshDisplay() {
        eventTypeDisplay.text = MyExtensions.Loc("[PB_" + displayedEventType.ToString().ToUpper() + "_TITLE]"); 
        foreach (Transform row in table.transform.GetChild(0)) {
            string driverId = row.name.Replace("Slot_PB_", "");

            // The lookup key joins driver id, league and enum name with dots; an event missing
            // from the cache greys out the row.
            string worldEventId = driverId + "." + TWK.League + "." + displayedEventType.ToString();
            if (WorldEventsLibrary.Inst.worldEventsCache.TryGetValue(worldEventId, out WorldEvent worldEvent)) {
                string timeString = WorldEventsLibrary.Inst.GetProgress(worldEvent).personalBest.MinutesSecondsHundredths();
                row.gameObject.SetChildText("Text_PB_Value", timeString); 
                row.gameObject.FindInChildren("Img_Greyed").SetActive(false);
            } else {
                row.gameObject.SetChildText("Text_PB_Value", "");
                row.gameObject.FindInChildren("Img_Greyed").SetActive(true);
            }
        } 
    }
}
