/*
 * Runs a local multiplayer setup screen in which each player slot holds a team from a racing tier,
 * a ready flag and a handicap, all stored in CONT.Multiplayer. OnEnable reloads the database,
 * clears the slots, and seats player 1 on the remembered team or on the first free team in tier
 * index 4. The Handle methods let a slot step through teams or tiers; other players cannot change
 * anything once they are ready. Each change rebuilds the car preview, and player 1's choice is
 * saved in TWK. Update eases the PlayerCount animation toward the highest filled slot.
 */
using Rewired;
using UnityEngine;
using TMPro;

public class ScreenMultiplayer : MonoBehaviour
{
    public static ScreenMultiplayer Inst;

    /// <summary>
    /// One appearance per slot. Awake creates them and registers them with Context as "MPSlot1" to
    /// "MPSlot4", and RefreshCarAppearance then edits those same objects.
    /// </summary>
    public SlotCarAppearance[] carAppearances = new SlotCarAppearance[4];

    public TMP_Text playerLabel0;
    public TMP_Text playerLabel1;
    public TMP_Text playerLabel2;
    public TMP_Text playerLabel3;

    public Animator playerViewAnim;

    public GameObject[] carPreviewObjects;
    public Transform[] helmetPreviewObjects;

    /// <summary>
    /// Holds the last value of TWK.P1KeyboardInput that Update saw. It starts at 0.
    /// </summary>
    int joysticksStartAt;

    void Awake()
    {
        Inst = this;
        for (int i = 0; i < 4; ++i) {
            carAppearances[i] = new SlotCarAppearance();
            Context.Box("MPSlot" + (i+1), carAppearances[i]);
        }
    }

    void OnEnable()
    {
        TLADatabase.inst.Load();

        ClearAllPlayers();

        // -1 means no team is remembered yet. Player 1 then takes the first free team in tier
        // index 4, the highest index PickNewTierAndTeam allows.
        if (TWK.LastMultiplayerP1Team == -1) {
            AddPlayerDriver(0, PickFirstFreeTeamInTier(4));
        }
        else {
            AddPlayerDriver(0, RaceDataLibrary.inst.tiers[TWK.LastMultiplayerP1Tier].teamsInRace[TWK.LastMultiplayerP1Team]);
        }
        // Player 1 counts as ready from the start; DriverReady for slot 0 opens the options screen
        // instead of setting this flag.
        CONT.Multiplayer.driverReady[0] = 1;

        playerViewAnim.SetFloat("PlayerCount", 0);
    }

    void OnDisable()
    {
    }

    void Update()
    {
        // When P1KeyboardInput changes, every slot except player 1's is emptied and its preview
        // hidden. playerCount is set to 0 here without a recount.
        if (TWK.P1KeyboardInput != joysticksStartAt) {
            joysticksStartAt = TWK.P1KeyboardInput;
            for (int i = 1; i < CONT.Multiplayer.playerTeamData.Length; ++i) {
                CONT.Multiplayer.playerTeamData[i] = null;
                carPreviewObjects[i].SetActive(false);
            }
            CONT.Multiplayer.playerCount = 0;
        }

        // newPlayerCount is the highest filled slot number, not a count. With slots 0 and 2 filled
        // it is 3, even though slot 1 is empty.
        float newPlayerCount = 0;
        for (int i = 0; i < CONT.Multiplayer.playerTeamData.Length; ++i)
        {
            if (CONT.Multiplayer.playerTeamData[i] != null) 
            {
                newPlayerCount = i + 1;
            }
        }

        // Each frame closes 5% of the gap toward newPlayerCount/4, for example from 0 toward 0.75
        // with three slots, so the easing speed depends on frame rate.
        playerViewAnim.SetFloat("PlayerCount", Mathf.Lerp(playerViewAnim.GetFloat("PlayerCount"), newPlayerCount/4, 0.05f));
    }

    public void DriverReady(int playerNumber)
    {
        // When player 1 readies up, the screen moves on to the options screen.
        if (playerNumber == 0) {
            FlowPump.Message("GoToMenu_Screen_Multiplayer_Options");
            return;
        }

        CONT.Multiplayer.driverReady[playerNumber] = 1;
    }

    public void DriverUnready(int playerNumber)
    {
        // When player 1 backs out, the garage flags are cleared and the menu is popped.
        if (playerNumber == 0) {
            TWK.GarageActive = 0;
            TWK.GarageCars = 0;
            FlowPump.Message("MenuPop");
            return;
        }
        CONT.Multiplayer.driverReady[playerNumber] = 0;
    }

    public void AddPlayerDriver(int playerNumber)
    {
        // Slot 0 is seated only by OnEnable, so this overload ignores it.
        if (playerNumber == 0) return;

        CONT.Multiplayer.driverReady[playerNumber] = 0;

        // A joining player starts unready in the first free team of tier index 4, or gets null if
        // all nine are taken.
        AddPlayerDriver(playerNumber, PickFirstFreeTeamInTier(4));
    }

    public void RemovePlayerDriver(int playerNumber)
    {
        CONT.Multiplayer.playerTeamData[playerNumber] = null;
        CONT.Multiplayer.driverReady[playerNumber] = 0;
        carPreviewObjects[playerNumber].SetActive(false);
        // The recount makes playerCount reflect the emptied slot.
        CountDrivers();
    }

    public void ClearAllPlayers()
    {
        for (int i = 0; i < CONT.Multiplayer.playerTeamData.Length; ++i) {
            CONT.Multiplayer.playerTeamData[i] = null;
            carPreviewObjects[i].SetActive(false);
        }
        CONT.Multiplayer.playerCount = 0;
    }

    public static int CountDrivers()
    {
        // playerCount is rebuilt from scratch by counting the non-null slots, so gaps don't
        // matter: slots 0 and 2 give 2.
        CONT.Multiplayer.playerCount = 0;
        for (int i = 0; i < CONT.Multiplayer.playerTeamData.Length; ++i) {
            if (CONT.Multiplayer.playerTeamData[i] != null) {
                ++CONT.Multiplayer.playerCount;
            }
        }
        return CONT.Multiplayer.playerCount;
    }

    void RememberDefaultTeamAndTier(int pIndex)
    {
        // Only player 1's pick is saved in TWK, where OnEnable reads it back.
        if (pIndex == 0) {
            TWK.LastMultiplayerP1Team = CONT.Multiplayer.playerTeamData[0].teamIndex;
            TWK.LastMultiplayerP1Tier = CONT.Multiplayer.playerTeamData[0].tierIndex;
        }
    }

    /// <summary>
    /// The team is stored first because the remembered team and tier, the tier text and the preview
    /// all read playerTeamData[pIndex].
    /// </summary>
    public void AddPlayerDriver(int pIndex, TeamData td)
    {
        CONT.Multiplayer.playerTeamData[pIndex] = td;
        RememberDefaultTeamAndTier(pIndex);
        UpdateTierText(pIndex);
        RefreshCarAppearance(pIndex);
        CountDrivers();
    }

    void RefreshCarAppearance(int pIndex)
    {
        TeamData td = CONT.Multiplayer.playerTeamData[pIndex];
        RacingDriver rd = td.driver;
        // The driver is registered under "MP" plus the 1-based slot, so slot 0 becomes "MP1".
        Context.Box("MP" + (pIndex+1), rd);

        var car = td.carTemplate;
        // The body shell (x) and pattern (y) are looked up by the shared mesh on the "Car_chasis"
        // child of the team's car template.
        var bsmc = UpgradeTree.inst.chassisMeshToBodyshellIndex[MyExtensions.FindInChildren(car, "Car_chasis").GetComponent<MeshFilter>().sharedMesh];

        carAppearances[pIndex].bodyShell = bsmc.x;
        carAppearances[pIndex].bodyShellPattern = bsmc.y;
        carAppearances[pIndex].liveryA = td.teamCol1;
        carAppearances[pIndex].liveryB = td.teamCol2;
        carAppearances[pIndex].sponsorA = 999;

        carPreviewObjects[pIndex].SetActive(true);
    }

    public void HandleNextDriver(int pIndex)
    {
        // Player 1 can set their own driver etc but the others can only change if they are not yet "ready"
        if (pIndex > 0 && CONT.Multiplayer.driverReady[pIndex] == 1) {
            return;
        }
        // Moves to the next unclaimed team in the same tier. The slot's own team counts as
        // claimed, so it stays only when every other team is taken.
        CONT.Multiplayer.playerTeamData[pIndex] = PickNextTeamInTier(CONT.Multiplayer.playerTeamData[pIndex], true);
        RememberDefaultTeamAndTier(pIndex);
        RefreshCarAppearance(pIndex);
    }

    public void HandlePreviousDriver(int pIndex)
    {
        // Player 1 can set their own driver etc but the others can only change if they are not yet "ready"
        if (pIndex > 0 && CONT.Multiplayer.driverReady[pIndex] == 1) {
            return;
        }
        CONT.Multiplayer.playerTeamData[pIndex] = PickNextTeamInTier(CONT.Multiplayer.playerTeamData[pIndex], false);
        RememberDefaultTeamAndTier(pIndex);
        RefreshCarAppearance(pIndex);
    }

    public void HandleNextTierUp(int pIndex)
    {
        // Player 1 can set their own driver etc but the others can only change if they are not yet "ready"
        if (pIndex > 0 && CONT.Multiplayer.driverReady[pIndex] == 1) {
            return;
        }
        // The slot changes only if the tier limit allows a move; a new tier seats it in that
        // tier's first free team.
        CONT.Multiplayer.playerTeamData[pIndex] = PickNewTierAndTeam(CONT.Multiplayer.playerTeamData[pIndex], true);
        RememberDefaultTeamAndTier(pIndex);
        RefreshCarAppearance(pIndex);
        UpdateTierText(pIndex);
    }

    void UpdateTierText(int pIndex)
    {
        int tierIndex = CONT.Multiplayer.playerTeamData[pIndex].tierIndex;
        // tierIndex is zero based, so tier 0 shows the "[TROPHIES_T1]" text.
        CONT.Multiplayer.driverEra[pIndex] = Locale.Get("[TROPHIES_T" + (tierIndex+1) + "]");
    }

    public void HandleNextTierDown(int pIndex)
    {
        // Player 1 can set their own driver etc but the others can only change if they are not yet "ready"
        if (pIndex > 0 && CONT.Multiplayer.driverReady[pIndex] == 1) {
            return;
        }
        CONT.Multiplayer.playerTeamData[pIndex] = PickNewTierAndTeam(CONT.Multiplayer.playerTeamData[pIndex], false);
        RememberDefaultTeamAndTier(pIndex);
        RefreshCarAppearance(pIndex);
        UpdateTierText(pIndex);
    }

    public void HandleHandicapDown(int pIndex)
    {
        // Player 1 can set their own driver etc but the others can only change if they are not yet "ready"
        if (pIndex > 0 && CONT.Multiplayer.driverReady[pIndex] == 1) {
            return;
        }
        // The handicap stays within 0 to 5: down from 0 stays at 0.
        CONT.Multiplayer.driverHCap[pIndex] = Mathf.Clamp(CONT.Multiplayer.driverHCap[pIndex]-1, 0, 5);
    }

    public void HandleHandicapUp(int pIndex)
    {
        // Player 1 can set their own driver etc but the others can only change if they are not yet "ready"
        if (pIndex > 0 && CONT.Multiplayer.driverReady[pIndex] == 1) {
            return;
        }
        // Up from 5 stays at 5.
        CONT.Multiplayer.driverHCap[pIndex] = Mathf.Clamp(CONT.Multiplayer.driverHCap[pIndex] + 1, 0, 5);
    }

    /// <summary>
    /// Treats each tier as nine teams, indices 0 to 8, and wraps around: forward from 8 tries 0,
    /// backward from 0 tries 8. The ninth step lands back on td's own index, which TeamPicked
    /// reports as taken, so td is returned.
    /// </summary>
    public TeamData PickNextTeamInTier(TeamData td, bool forward)
    {
        var rd = RaceDataLibrary.inst.tiers[td.tierIndex];
        var teamIndex = td.teamIndex;
        for (int i = 0; i < 9; ++i) {
            if (forward) {
                ++teamIndex; if (teamIndex >= 9) teamIndex = 0;
            }
            else {
                --teamIndex; if (teamIndex < 0) teamIndex = 8;
            }
            if (TeamPicked(rd.teamsInRace[teamIndex]) == false) {
                return rd.teamsInRace[teamIndex];
            }
        }
        return td; // All full so no change!
    }

    /// <summary>
    /// Up lowers tierIndex, but never below EarlyAccessManager.topLeagueReady-1; down raises it,
    /// but never above 4. With topLeagueReady 2, up from tier 1 stays at 1 and returns td
    /// unchanged, while up from tier 3 returns tier 2's first free team.
    /// </summary>
    public TeamData PickNewTierAndTeam(TeamData td, bool up)
    {
        var newTierIndex = td.tierIndex;
        var tierIndex = newTierIndex;
        if (up) {
            --tierIndex;
            if (tierIndex < EarlyAccessManager.topLeagueReady-1) {
                tierIndex = EarlyAccessManager.topLeagueReady-1;
            }
            newTierIndex = tierIndex;
        }
        else {
            ++tierIndex;
            if (tierIndex > 4) tierIndex = 4;
            newTierIndex = tierIndex;
        }

        if (td.tierIndex != newTierIndex) {
            // This returns null if every team in the new tier is claimed.
            return PickFirstFreeTeamInTier(newTierIndex);
        }
        else {
            return td;
        }
    }

    /// <summary>
    /// Returns the first of teams 0 to 8 that no slot holds, or null when all nine are taken.
    /// </summary>
    public TeamData PickFirstFreeTeamInTier(int tier)
    {
        var rd = RaceDataLibrary.inst.tiers[tier];
        for (int i = 0; i < 9; ++i) {
            if (TeamPicked(rd.teamsInRace[i]) == false) {
                return rd.teamsInRace[i];
            }
        }
        return null;
    }

    public bool TeamPicked(TeamData td)
    {
        for (int i = 0; i < CONT.Multiplayer.playerTeamData.Length; ++i) {
            // Compares references, so a slot holding the same TeamData object counts as picked,
            // including the caller's own slot.
            if (CONT.Multiplayer.playerTeamData[i] == td) return true;
        }
        return false;
    }
}
