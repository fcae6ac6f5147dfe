/*
 * Scene bootstrapper for a race. Awake checks the scene for the pieces racing needs and stops at
 * the first fatal gap; otherwise it records the start/finish waypoint and spawns race data when
 * none exists. AutoRace makes sure a world event is current, picking one from WorldEventsLibrary
 * by race type and scene name when none is set. TrySetRaceType then activates the child object
 * named after that event's race type. The static inst is assigned before any check, so it exists
 * even when validation fails.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlugNPlay : MonoBehaviour
{
    public static PlugNPlay inst;
    public GameObject proximityAlert;
    public GameObject[] templateElements;
    public bool autoStartRace;
    public GameObject playerCarTemplate;
    public RacingContext racingContext;
    public GameObject raceDataPrefab;
    public GameObject rivals;
    public float defaultFuelLoad;
    public int overrideTier;
    public int overridePlayerCar;
    public float defaultSeasonProgress;
    public string ForceOverrideRaceType = "";

    /// <summary>
    /// Set in Awake to the waypoint flagged as the finish line; it stays null when none is flagged.
    /// </summary>
    [HideInInspector]
    public Waypoint startFinish;

    private void Awake()
    {
        inst = this;

        // Each Debug.LogError check up to the Track surface test returns at once, skipping all
        // later setup, including race data creation.
        if (FindObjectOfType<Rewired.InputManager>() == null)
        {
            Debug.LogError("Unable to find Rewired Input Manager in scene. Cars will not be drivable.");
            return;
        }

        var envs = FindObjectsOfType<Environment>();
        if (envs.Length == 0)
        {
            Debug.LogError("PNP: Environment component missing. Racing cannot occur without an Environment component in the scene.");
            return;
        }
        if (envs.Length > 1)
        {
            Debug.LogError("PNP: Multiple Environment components in scene.");
            return;
        }

        var env = envs[0];
        if (env.surfaces == null)
        {
            Debug.LogError("PNP: No surfaces defined in Environment.");
            return;
        }

        // A surface name must equal "Track" exactly; an empty surface list leaves this false and
        // fails the check.
        bool track = false;
        foreach (var surface in env.surfaces)
        {
            track = track || surface.name == "Track";
        }

        if (track == false)
        {
            Debug.LogError("PNP: No Track surface defined in Environment surface table.");
            return;
        }

        var countDown = FindObjectOfType<Countdown>();

        

        //find sfWaypoint
        var wps = FindObjectsOfType<Waypoint>();
        // A scene without waypoints passes silently; when several finish lines exist, the last one
        // found wins.
        if (wps.Length != 0)
        {
            foreach (var wp in wps)
            {
                if (wp.isFinishLine)
                {
                    startFinish = wp;
                }
            }

            if (startFinish == null)
            {
                Debug.LogError("PNP: Waypoints present but no start/finish line defined.");
            }
        }


        playerCarTemplate = GameObject.Find("PlayerCarTemplate");

        if (playerCarTemplate == null)
        {
            Debug.LogWarning("PNP: Cannot find 'PlayerCarTemplate' in scene (is it named correctly and enabled?) Unable to auto-configure car-pickers.");
        }

        rivals = GameObject.Find("Rivals");
        if (rivals == null)
        {
            Debug.LogWarning("PNP: Can't find 'Rivals' in scene (is the game object disabled?). Unable to auto-configure opposition cars.");
        }
        else
        {
            // The found root stays in the rivals field but is left inactive.
            rivals.SetActive(false);            
        }

        var automat = GameObject.Find("AutoRacingLine");
        if (automat == null)
        {
            Debug.LogWarning("PNP: Cannot find 'AutoRacingLine' in scene. The racing line may not be displayed.");
        }

        var pitbox = FindObjectOfType<PitBox>();
        if (pitbox != null)
        {
            Debug.LogWarning("PNP: Pitbox element present. This pitting system has been deprecated.");
        }

        // Race data is created from the prefab only when none is in the scene, so a scene run
        // without the frontend still has one.
        var raceData = FindObjectOfType<RaceData>();
        if (raceData == null)
        {
            Debug.Log("PNP: No race data found (most likely you are not racing via the UI frontend");

            GameObject.Instantiate(raceDataPrefab);
        }

        Debug.Log("PNP: Automated configurator completed successfully. Happy Racing!");
    }

    void Start()
    {


    }

    void Update()
    {
        
    }

    public void AutoRace()
    {
        // With no current world event, ForceOverrideRaceType is matched first against events whose
        // trackName equals the active scene's name, then against any event of that type. The first
        // hit is made current and the mouse is handed to the UI.
        if (CONT.WorldEvent == null)
        {
            Debug.LogWarning("NO WORLD EVENT! >>");
            if (ForceOverrideRaceType.Length == 0)
            {
                Debug.LogWarning($">> And No ForceOverrideRaceType set. Defaulting to NormalRace (GP)");
                // The default is written back to the field, so later calls keep using NormalRace.
                ForceOverrideRaceType = "NormalRace";
            }

            
            string track = SceneManager.GetActiveScene().name;
            Debug.LogWarning($">> Attempting to ForceOverrideRaceType race type[{ForceOverrideRaceType}] from track[{track}]");

            var allWorldEvents = WorldEventsLibrary.Inst.gameObject.GetComponentsInChildren<WorldEvent>();

            bool ok = false;
            for (int i=0; i<allWorldEvents.Length; i++)
            {
                var wEvt = allWorldEvents[i];
                if (wEvt.RaceType == ForceOverrideRaceType && wEvt.trackName == track)
                {                    
                    Debug.LogWarning($">> ...Found valid event for override [{wEvt.keyId}]");                    
                    wEvt.MakeCurrent(true);
                    ok = true;
                    UISettings.uiWantsMouse = true;
                    break;
                }
            }

            if (!ok)
            {
                for (int i = 0; i < allWorldEvents.Length; i++)
                {
                    var wEvt = allWorldEvents[i];
                    if (wEvt.RaceType == ForceOverrideRaceType)
                    {
                        Debug.LogWarning($">> ...Found fallback event for override [{wEvt.keyId}]");
                        wEvt.MakeCurrent(true);
                        ok = true;
                        UISettings.uiWantsMouse = true;
                        break;
                    }
                }
            }

            if (!ok)
            {
                Debug.LogWarning($">> ...Failed to find event with this track for override");
            }
        }

        // This returns quietly only when an event is current and its race type object was
        // activated; every other path ends in the error.
        if (CONT.WorldEvent != null && TrySetRaceType(CONT.WorldEvent.RaceType) == true) return;

        Debug.LogError($"Must set RaceType objects in RaceSceneHelper ");
    }


    public bool TrySetRaceType(string name)
    {
        Debug.LogWarning($"Attempting to set race type[{name}]");

        // An empty name returns false without searching. Otherwise transform.Find looks for a
        // child with that exact name, such as "NormalRace", and activates it.
        if (name.Length != 0)
        {
            GameObject raceType = null;

            var oTransform = transform.Find(name);
            if (oTransform != null)
            {
                raceType = oTransform.gameObject;
            }

            if (raceType == null)
            {
                Debug.LogWarning($"PNP: Could not find race race type[{name}]");
                return false;
                
            }
            else
            {
                Debug.LogWarning($"Starting race type [{name}]");
                raceType.SetActive(true);
                return true;
            }
        }
        return false;
    }
}
