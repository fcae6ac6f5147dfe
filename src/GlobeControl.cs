/*
 * Drives the location globe by recolouring every location from its world events and trophy
 * tallies, then choosing one location as selected. Selection goes through TWK.GlobeSelectedLoc.
 * When per-tier order arrays exist, that value indexes the array for TWK.LeagueNumber and wraps
 * around it. Otherwise it indexes locs, and locations marked unselectable are skipped. Each
 * selection clears isSelected across locs, marks the chosen location, sets TWK.LocationComplete
 * and passes the location to ScreenRaceEvents.Inst. The first refresh runs in Start, and later
 * re-enables refresh through OnEnable.
 */
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class GlobeControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently woken instance.
    /// </summary>
    static public GlobeControl Inst;

    public Color locationDisabled;
    public Color locationLocked;

    public Color noTrophies;
    public Color someTrophies;
    public Color allTrophies;

    public Animation planeAnim;
    public Transform plane;

    private Player player;

    /// <summary>
    /// SelectPreviousLocation and SelectNextLocation step through this array in its stored order,
    /// so reordering it changes the DPad sequence.
    /// </summary>
    [Tooltip("Organize these locations to change DPad Order.")]
    public GlobeLocation[] locs;

    [System.Serializable]
    public class GlobeLocationOrder
    {
        public GlobeLocation[] locs;
    }

    /// <summary>
    /// When non-empty, this replaces locs for choosing and stepping, indexed by TWK.LeagueNumber.
    /// It therefore needs an entry for every league number reached, and the canSelect flags are not
    /// consulted.
    /// </summary>
    public GlobeLocationOrder[] locationsByTier = new GlobeLocationOrder[0];

    /// <summary>
    /// OnEnable runs before Start on first activation, so this stays false until Start has done the
    /// first refresh; otherwise the globe would refresh twice.
    /// </summary>
    private bool safeToRefresh;

    private void Awake()
    {
        Inst = this;
    }

    private void OnEnable()
    {
        if (safeToRefresh)
        {
            RefreshAll(true);
        }
    }

    private void Start()
    {
        TWK.GlobeShowTag = 0;

        RefreshAll(true);

        safeToRefresh = true;
    }

    public void RefreshAll(bool instantAnim = false)
    {
        player = ReInput.players.GetPlayer(0);

        TWK.GlobeHighlighted = 0;

        // Every location is refreshed before any selection so that canSelect and allComplete are
        // current when they are read below.
        for (int n = 0; n < locs.Length; n++)
        {
            RefreshLocation(locs[n]);
        }

        // Do we have a special order based on current/target tier?
        if (locationsByTier.Length > 0)
        {
            GlobeLocationOrder tier = locationsByTier[TWK.LeagueNumber];
            // The modulo pulls a stored index from a longer list back into range, e.g. 5 with a
            // 3-entry tier becomes 2.
            TWK.GlobeSelectedLoc = TWK.GlobeSelectedLoc % tier.locs.Length;
            SelectLocation(tier.locs[TWK.GlobeSelectedLoc], instantAnim);
        }
        else if (locs.Length > 0)
        {
            // Set when the stored index is past the end of locs or names a location that cannot be
            // selected.
            bool needsNewSelection = false;

            // Select the nominated location if it exists and is allowed to be selected
            if (TWK.GlobeSelectedLoc < locs.Length)
            {
                if (!locs[TWK.GlobeSelectedLoc].canSelect)
                {
                    needsNewSelection = true;
                }
            }
            else
            {
                needsNewSelection = true;
            }

            if (needsNewSelection)
            {
                // If the nominated location does not exist or is invalid, select first selectable
                for (int n = 0; n < locs.Length; n++)
                {
                    // Takes the lowest selectable index; if none is selectable, nothing is
                    // selected and GlobeSelectedLoc keeps its old value.
                    if (locs[n].canSelect)
                    {
                        Debug.Log("Selecting starter [" + locs[n].gameObject.name + "]");
                        TWK.GlobeSelectedLoc = n;
                        SelectLocation(locs[TWK.GlobeSelectedLoc], instantAnim);
                        break;
                    }
                }
            }
            else
            {
                SelectLocation(locs[TWK.GlobeSelectedLoc], instantAnim);
            }
        }
    }
    
    
    public void SelectPreviousLocation()
    {
        // Use different Order Array?
        if (locationsByTier.Length > 0)
        {
            NudgeTierLocation(-1);
        }
        else
        { 
            Debug.Log("Prev Loc");
            // With i running from 1 to Length-1, every other index is tried once, moving backwards
            // and wrapping. Adding Length keeps the dividend non-negative, e.g. selected 0 of 5
            // with i=1 gives (0-1+5)%5 = 4. If none is selectable, the selection stays put.
            for (int i=1; i<locs.Length; i++)
            {
                int n = ((TWK.GlobeSelectedLoc - i) + locs.Length) % locs.Length;
                if (locs[n].canSelect)
                {
                    TWK.GlobeSelectedLoc = n;
                    SelectLocation(locs[n]);
                    break;
                }
            }
        }
    }

    public void SelectNextLocation()
    {
        // Use different Order Array?
        if (locationsByTier.Length > 0)
        {
            NudgeTierLocation(1);
        }
        else
        {
            Debug.Log("Next Loc");
            for (int i=1; i<locs.Length; i++)
            {
                // Same walk, moving forwards, e.g. selected 4 of 5 with i=1 gives (4+1+5)%5 = 0.
                int n = ((TWK.GlobeSelectedLoc + i) + locs.Length) % locs.Length;
                if (locs[n].canSelect)
                {
                    TWK.GlobeSelectedLoc = n;
                    SelectLocation(locs[n]);
                    break;
                }
            }
        }
    }

    public void NudgeTierLocation(int dir)
    {
        GlobeLocationOrder tier = locationsByTier[TWK.LeagueNumber];
        // Wraps in both directions, e.g. 3 entries, selected 0, dir -1 gives (0+3-1)%3 = 2. A dir
        // of -Length or more keeps the result non-negative.
        TWK.GlobeSelectedLoc = ((TWK.GlobeSelectedLoc + tier.locs.Length) + dir) % tier.locs.Length;
        SelectLocation(tier.locs[TWK.GlobeSelectedLoc]);
    }

    /// <summary>
    /// Clears the selection in ScreenRaceEvents as well as every isSelected flag in locs.
    /// </summary>
    private void UnselectLocation()
    {
        ScreenRaceEvents.Inst.UnselectLocation();
        
        for (int i=0; i<locs.Length; i++)
        {
            locs[i].isSelected = false;
        }
    }

    private void SelectLocation(GlobeLocation loc, bool instantAnim = false)
    {
        for (int i=0; i<locs.Length; i++)
        {
            locs[i].isSelected = false;
        }
        loc.isSelected = true;
        // Mirrors the flag that RefreshLocation set from the trophy counts, stored as 1 or 0.
        TWK.LocationComplete = loc.allComplete ? 1 : 0;
        ScreenRaceEvents.Inst.SelectLocation(loc, instantAnim);
    }

    private void RefreshLocation(GlobeLocation loc)
    {
        WorldEvent[] worldEvents = ScreenRaceEvents.GetLocationWorldEvents(loc.locName);

        // Work out if there's an event at this location that requires more progression
        bool hasGpUnlockableEvent = false;
        // A GP event on the current league tier whose minSeasonProgress is above the season
        // progress keeps the location at the locked colour instead of the no-trophies colour.
        foreach (WorldEvent w in worldEvents)
        {
            if (w.tier == TWK.LeagueNumber)
            {
                WorldEvent_GP gp = w as WorldEvent_GP;
                if (gp != null && gp.minSeasonProgress > CONT.Tier.seasonProgress)
                {
                    hasGpUnlockableEvent = true;
                }
            }
        }

        // canSelect only becomes false when the location has no world events.
        bool canSelect = true;
        Color tParent = locationLocked;

        if (worldEvents == null || worldEvents.Length == 0)
        {
            // No world event = disabled, out of game, grey colour
            tParent = locationDisabled;
            canSelect = false;
            loc.gameObject.SetActive(false);
        } 
        else
        {      
            // World event is active, get trophy counts
            loc.gameObject.SetActive(true);
            tParent = locationLocked;

            string path = ScreenRaceEvents.GetTweakPath(loc.locName);
            // Both counts come from Tweaks under the location's tweak path and default to 0 when
            // absent.
            int trophiesTotal = Tweaks.AsInt(path + "_TrophiesTotal", 0);
            int trophiesComplete = Tweaks.AsInt(path + "_TrophiesComplete", 0);

            // All unlocked?
            if (trophiesTotal == trophiesComplete && trophiesTotal > 0)
            {
                // Total must also be above zero, so a location with 0 of 0 trophies is not treated
                // as complete or crowned.
                tParent = allTrophies;
                loc.allComplete = true;
                loc.gameObject.FindInChildren("Img_Crown").SetActive(true);
            }
            else
            {
                // Colour precedence: some trophies earned, else none earned with no GP event
                // waiting on progress, else the locked colour set above.
                loc.allComplete = false;

                // At least one?
                if (trophiesComplete > 0)
                {
                    tParent = someTrophies;
                }
                else if (!hasGpUnlockableEvent)
                {
                    tParent = noTrophies;
                }

                loc.gameObject.FindInChildren("Img_Crown").SetActive(false);
            }
        }

        // The colour is applied even when the location was just hidden above.
        loc.gameObject.GetComponent<Renderer>().material.color = tParent;
        loc.canSelect = canSelect;
    }


    /// <summary>
    /// Formats a vector as "[x,y,z]".
    /// </summary>
    string Text(Vector3 v)
    {
        // This is just to display on inspector
        return "[" + v.x.ToString() + "," + v.y.ToString() + "," + v.z.ToString() + "]";
    }
}
