/*
 * Fills the end-of-season podium when the screen is enabled. OnEnable picks a setup by mode:
 * career, multiplayer with AI teams, or a human-only multiplayer championship. Each setup binds
 * the top finishers into the Champ and place-slot context keys and sets driver happiness from 1
 * for first down to -2 for fourth. Each also assigns TLA materials and sets the winner trophy.
 * ShowWinnersCar then parks the winner's race car, frozen, at carLocator.
 */
using System.Collections.Generic;
using UnityEngine;

public class Screen_ChampionshipPodium : MonoBehaviour
{
    public Animator introAnim;
    public Transform carLocator;
    public Material blankTLAMaterial;
    public Material[] tlaMaterials;
    /// <summary>
    /// slotNames and isPlayerNames are indexed by finishing place 0 to 3, so at most four slots
    /// exist.
    /// </summary>
    readonly static string[] slotNames = { "FirstPlaceDriver", "SecondPlaceDriver", "ThirdPlaceDriver", "FourthPlaceDriver" };
    readonly static string[] isPlayerNames = { "FirstPlaceIsPlayer", "SecondPlaceIsPlayer", "ThirdPlaceIsPlayer", "FourthPlaceIsPlayer" };
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        if (CONT.WorldEvent.raceType == "Multiplayer")
        {
            // A human-only podium is used only with more than one player and no championship;
            // otherwise AI teams fill the ranking.
            if (CONT.Multiplayer.playerCount > 1 && CONT.Championship == null)
                SetupMultiplayer();
            else SetupWithAI();
        }
        else SetupCareer();
    }

    void SetupCareer()
    {
        gameObject.SetChildText("Text_Season_Complete", "[PODIUM_SEASON_COMPLETE]".Loc());
        int places = 1;
        List<TeamData> champOrder = new List<TeamData>(TWK.RaceData.teamsInRace);
        // Compares b to a, so the highest points come first. The loop below reads four entries, so
        // at least four teams must be in the race.
        champOrder.Sort((a, b) => b.championshipPoints.CompareTo(a.championshipPoints));
        if (champOrder[0] == TWK.PlayerTeamData && TWK.LeagueNumber == 1)
        {
            TrophyCabinet.Award("WinF1");
            TWK.WonF1 = 1;
        }
        for (int i = 0; i < 4; i++)
        {
            SetPlayerContext(champOrder[i], i);
            Context.Box("Champ" + places.ToString(), champOrder[i].driver);
            // Happiness runs 1, 0, -1, -2 from first to fourth place.
            champOrder[i].driver.happiness = 1 - i;
            champOrder[i].driver.tlaMaterial = blankTLAMaterial;
            places++;
        }
        gameObject.SetChildText("Text_Winner_Name", "[PODIUM_SEASON_WINNER]".Loc());
        TWK.WinnerTrophy = "1";
        ShowWinnersCar(champOrder[0].driver);
        introAnim.SetInteger("MP_NumberOfPodiums", 4);
    }

    void SetupWithAI()
    {
        gameObject.SetChildText("Text_Season_Complete", "[PODIUM_CHAMPIONSHIP_COMPLETE]".Loc());
        int places = 1;
        List<TeamData> champOrder = CONT.Multiplayer.TeamsSortedByPoints();
        for (int i = 0; i < 4; i++)
        {
            SetPlayerContext(champOrder[i], i);
            Context.Box("Champ" + places.ToString(), champOrder[i].driver);
            champOrder[i].driver.happiness = 1 - i;
            champOrder[i].driver.tlaMaterial = blankTLAMaterial;
            places++;
        }
        gameObject.SetChildText("Text_Winner_Name", "[PODIUM_CHAMPIONSHIP_WINNER]".WithParams(champOrder[0].driver["BoldName"]).Loc());
        // Player teams get a material from tlaMaterials by player index, overwriting the blank one
        // set above. If the champion is a player team, the winner text uses that player's tla
        // instead of the driver's bold name.
        for (int i = 0; i < CONT.Multiplayer.playerTeamData.Length; i++)
        {
            if (CONT.Multiplayer.playerTeamData[i] != null)
            {
                CONT.Multiplayer.playerTeamData[i].driver.tlaMaterial = tlaMaterials[i];
                if (ReferenceEquals(champOrder[0], CONT.Multiplayer.playerTeamData[i])) gameObject.SetChildText("Text_Winner_Name", "[PODIUM_CHAMPIONSHIP_WINNER]".WithParams(CONT.Multiplayer.racingContexts[i].tla).Loc());
            }
        }
        if (CONT.Championship) TWK.WinnerTrophy = CONT.Championship.trophyMesh.name;
        else TWK.WinnerTrophy = "1";
        ShowWinnersCar(champOrder[0].driver);
        introAnim.SetInteger("MP_NumberOfPodiums", 4);
    }

    /// <summary>
    /// Fills podium slot i with the player's racing context when td is a player team, and with the
    /// AI driver otherwise. The isPlayer tweak stores the player index plus one, so 0 means AI.
    /// </summary>
    void SetPlayerContext(TeamData td, int i)
    {
        for (int j = 0; j < CONT.Multiplayer.playerTeamData.Length; j++)
        {
            if (ReferenceEquals(CONT.Multiplayer.playerTeamData[j], td))
            {
                Debug.Log("Setting slot " + i.ToString() + " to racing context " + j.ToString());
                Context.Box(slotNames[i], CONT.Multiplayer.racingContexts[j]);
                Tweaks.SetInt(isPlayerNames[i], j + 1);
                return;
            }
        }
        Debug.Log("Setting slot " + i.ToString() + " to AI driver " + td.driver.fullNameHidden);
        Context.Box(slotNames[i], td.driver);
        Tweaks.SetInt(isPlayerNames[i], 0);
    }

    void SetupMultiplayer()
    {
        gameObject.SetChildText("Text_Season_Complete", "[PODIUM_CHAMPIONSHIP_COMPLETE]".Loc());
        int places = 1;
        // Each entry packs the player index in the high 16 bits and the points in the low 16 bits.
        // For example, player 2 with 37 points is 131109: shifting right by 16 gives 2, and
        // masking with 0xFFFF gives 37.
        List<int> champOrder = CONT.Multiplayer.PlayersSortedByPoints();
        // slotNames has four entries, so this loop relies on there being at most four players.
        for (int i = 0; i < champOrder.Count; i++)
        {
            int j = champOrder[i] >> 16;
            Context.Box(slotNames[i], CONT.Multiplayer.racingContexts[j]);
            if (i == 0) gameObject.SetChildText("Text_Winner_Name", "[PODIUM_CHAMPIONSHIP_WINNER]".WithParams(CONT.Multiplayer.racingContexts[j].tla).Loc());
            Context.Box("Champ" + places.ToString(), CONT.Multiplayer.playerTeamData[j].driver);
            CONT.Multiplayer.playerTeamData[j].driver.happiness = 1 - i;
            places++;
        }
        for (int i = 0; i < CONT.Multiplayer.playerTeamData.Length; i++)
        {
            if (CONT.Multiplayer.playerTeamData[i] != null)
                CONT.Multiplayer.playerTeamData[i].driver.tlaMaterial = tlaMaterials[i];
        }
        ShowWinnersCar(CONT.Multiplayer.playerTeamData[champOrder[0] >> 16].driver);
        int po = champOrder[0] & 0xFFFF;
        int tro = 1;
        // tro is one plus the number of cumulativePoints entries above the winner's points. For
        // example, a winner with 37 and entries {20, 50, 80} gives 3.
        for (int i = 0; i < CONT.Multiplayer.cumulativePoints.Length; i++)
            if (CONT.Multiplayer.cumulativePoints[i] > po) tro++;
        if (CONT.Championship) TWK.WinnerTrophy = CONT.Championship.trophyMesh.name;
        else TWK.WinnerTrophy = tro.ToString();
        // places ends at the player count plus one, so the animator gets the number of podiums
        // actually filled. Unused Champ slots get the invisible driver.
        introAnim.SetInteger("MP_NumberOfPodiums", places - 1);
        for (int i = places; i <= 4; i++)
            Context.Box("Champ" + i.ToString(), CastList.inst.invisibleDriver);
    }

    /// <summary>
    /// Finds the race record whose car belongs to this driver, compared by reference, and changes
    /// only that first match. If nothing matches, nothing happens.
    /// </summary>
    void ShowWinnersCar(RacingDriver driver)
    {
        foreach (RaceOutcome.RaceRecord rr in RaceOutcome.inst.records)
        {
            if (ReferenceEquals(rr.vehicle.control.team.driver, driver))
            {
                // Particle systems and tray sparks are removed so no race effects play on the
                // parked car.
                foreach (var ps in rr.vehicle.GetComponentsInChildren<ParticleSystem>())
                    Destroy(ps);
                Destroy(rr.vehicle.GetComponentInChildren<TraySparks>());
                rr.vehicle.ValetCar();
                // Both the transform and the rigidbody are set so the physics body does not return
                // the car to its old place on the next step.
                rr.vehicle.transform.position = rr.vehicle.rigid.position = carLocator.position;
                rr.vehicle.transform.rotation = rr.vehicle.rigid.rotation = carLocator.rotation;
                // Kinematic with zero velocities holds the car still. Control, engine and vehicle
                // scripts are disabled so nothing drives it.
                rr.vehicle.rigid.isKinematic = true;
                rr.vehicle.rigid.velocity = Vector3.zero;
                rr.vehicle.rigid.angularVelocity = Vector3.zero;
                rr.vehicle.control.enabled = false;
                rr.vehicle.engine.enabled = false;
                rr.vehicle.enabled = false;
                var driverAnim = rr.vehicle.gameObject.FindInChildren("Driver_Anim");
                if (driverAnim) driverAnim.SetActive(false);
                if (rr.vehicle.racingContext) rr.vehicle.racingContext.raceCamera.enabled = false;
                rr.vehicle.control.helmet.SetActive(false);
                if (rr.vehicle.control.helmet.transform.childCount > 0) rr.vehicle.control.helmet.transform.GetChild(0).gameObject.SetActive(false);
                foreach (Tyre tyre in rr.vehicle.wheels)
                {
                    // Maximum brake torque and straight wheels keep the wheels locked; the skid
                    // effect is turned off.
                    tyre.wheel.brakeTorque = float.MaxValue;
                    tyre.wheel.steerAngle = 0;
                    WheelSkid wheelSkid = tyre.GetComponentInChildren<WheelSkid>();
                    if (wheelSkid) wheelSkid.enabled = false;
                }
                break;
            }
        }
    }
}
