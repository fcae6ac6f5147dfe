/*
 * Drives a trophy-room view: each shelf holds trophy locations, and a trophy camera eases every
 * frame toward either a zoomed-out camera or the camera of the selected location. Awake measures
 * each location's horizontal position and order along its shelf. OnEnable resets to the zoomed-out
 * view and refreshes materials, spotlights, particles and the winning-car displays from
 * TrophyCabinet and CONT data. ToggleZoom and the Nav methods move the selection through
 * SetTargetLocation, which updates the title, body, flag and progress bar and marks the trophy as
 * inspected.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TrophyRoomDisplay : MonoBehaviour
{
    /// <summary>
    /// Per-trophy slot; across and index are filled in by Awake, progress by SetupTrophyMaterials.
    /// </summary>
    [System.Serializable]
    public class Location
    {
        /// <summary>
        /// Horizontal offset in leftEnd's local space, used to match the nearest trophy when
        /// changing shelves.
        /// </summary>
        public float across;
        public GameObject target;
        public ParticleSystem pfx;
        public GameObject spotlight;
        public Camera camera;
        public int index;
        public float progress;
        public Sprite flag;
        /// <summary>
        /// When false, the trophy keeps its own materials and is never recoloured by locked,
        /// inspected or new-award states.
        /// </summary>
        public bool applyMaterials = true;
    }

    [System.Serializable]
    public class Shelf
    {
        public List<Location> locations;
        public string name;
    }

    public List<Shelf> shelves;
    public Transform leftEnd;
    public Vector2 lookAt;
    public TMP_Text title;
    public TMP_Text body;
    public GameObject progressBar;
    public Image flagImage;

    public Material lockedMaterial;
    public Material inspectedMaterial;
    public Material newAwardMaterial;

    public Camera trophyCam;
    public Camera zoomedOutCam;
    Camera targetCam;
    /// <summary>
    /// Fraction fed into the camera lerps; it is set to 0 on each navigation and drifts back toward
    /// 0.5 in Update, so the camera eases in gently after every move.
    /// </summary>
    float lerpRate;

    Location targetLocation;

    private void Awake()
    {
        targetLocation = null;

        targetCam = zoomedOutCam;
        lerpRate = 1f;

        // Indices restart at 0 on each shelf, so index is a position within its own shelf, used
        // for left/right wrapping.
        foreach (Shelf shelf in shelves)
        {
            int idx = 0;
            foreach (Location l in shelf.locations)
            {
                l.across = leftEnd.InverseTransformPoint(l.target.transform.position).x;
                // Particle emission is switched off here and only switched on again for awarded
                // trophies in SetupTrophyMaterials.
                l.pfx = l.target.GetComponentInChildren<ParticleSystem>();
                if (l.pfx)
                {
                    ParticleSystem.EmissionModule em = l.pfx.emission;
                    em.enabled = false;
                }
                l.index = idx++;
            }
        }
    }


    /// <summary>
    /// Matches by GameObject name; if no name matches, it falls back to the first location of the
    /// first shelf with shelf set to 0.
    /// </summary>
    Location FindLocation(string id, out int shelf)
    {
        for(int si=0; si < shelves.Count; si++)
        {
            foreach (Location l in shelves[si].locations)
            {
                if (l.target.name == id)
                {
                    shelf = si;
                    return l;
                }
            }
        }
        shelf = 0;
        return shelves[0].locations[0];
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The sine is clamped at 0, so new awards pulse: with a period of about 2.1 s, the glow
        // rises to grey and back for about 1.05 s, then stays black for the rest of the cycle.
        newAwardMaterial.SetColor("_EmissionColor", Color.Lerp(Color.black, Color.grey, Mathf.Max(0, Mathf.Sin(Time.time * 3))));

        float lt = lerpRate.FR_LerpScaled();
        trophyCam.transform.position = Vector3.Lerp(trophyCam.transform.position, targetCam.transform.position, lt);
        trophyCam.transform.rotation = Quaternion.Lerp(trophyCam.transform.rotation, targetCam.transform.rotation, lt);
        trophyCam.fieldOfView = MyExtensions.Lerp(lt, trophyCam.fieldOfView, targetCam.fieldOfView);
        // Brings lerpRate back toward 0.5 after a navigation resets it to 0, so camera catch-up
        // speeds up over the following frames.
        lerpRate = Mathf.Lerp(lerpRate, 0.5f, 0.05f.FR_LerpScaled());
    }

    Location GetLocationAt(Vector2 at)
    {
        int y = Mathf.Clamp((int)at.y, 0, shelves.Count);
        // Picks the location on shelf y whose across value is nearest at.x, keeping the same
        // horizontal spot when moving between shelves.
        return shelves[y].locations.Closest(l => Mathf.Abs(l.across - at.x));
    }

    private void OnEnable()
    {
        TWK.TrophyRoomZoom = 0;


        targetCam = zoomedOutCam;
        lerpRate = 1f;

        TrophyCabinet.UpdateProgress();
        SetupTrophyMaterials();
        SetupWinningCars();
    }

    void SetupWinningCars()
    {
        // Uses the first five locations of the last shelf; location 0 shows tier 5 and location 4
        // shows tier 1, so that shelf needs at least five locations.
        Shelf s = shelves[shelves.Count - 1];

        for (int i = 0; i < 5; i++)
        {
            Location l = s.locations[i];

            // Find data for this winning car
            TierContext tc = CONT.OtherTier(5 - i);

            // A negative body shell means the tier has no winning car, so the slot is hidden.
            if (tc.winningBodyShell < 0)
            {
                l.target.SetActive(false);
                continue;
            }
            
            SlotCarAppearance appearance = new SlotCarAppearance()
            {
                bodyShell = tc.winningBodyShell,
                bodyShellPattern = tc.winningBodyShellPattern,
                liveryA = CarColourTable.inst.liveryColours[tc.winningCarColA],
                liveryB = CarColourTable.inst.liveryColours[tc.winningCarColB],
                sponsorA = tc.winningSponsorA,
                sponsorB = tc.winningSponsorB,
                sponsorC = tc.winningSponsorC,
                sponsorD = tc.winningSponsorD,
                sponsorE = tc.winningSponsorE,
            };

            // The boxed appearance is stored under a key such as "WinningCar3" for that tier.
            Context.Box("WinningCar" + (5-i), appearance);
            l.target.SetActive(true);
        }
    }

    void SetupTrophyMaterials()
    {
        foreach (Shelf s in shelves)
        {
            foreach (Location l in s.locations)
            {
                string id = l.target.name;
                // Locations whose name TrophyCabinet does not know are left untouched.
                if (TrophyCabinet.Exists(id))
                {
                    Material m = null;
                    if (TrophyCabinet.Awarded(id))
                    {
                        l.progress = 1f;
                        if (l.spotlight)
                            l.spotlight.SetActive(true);
                        if (l.pfx)
                        {
                            ParticleSystem.EmissionModule em = l.pfx.emission;
                            em.enabled = true;
                        }
                        
                        // Awarded trophies use the pulsing new-award material until they have been
                        // inspected once.
                        if (TrophyCabinet.Inspected(id))
                        {
                            m = inspectedMaterial;
                        }
                        else
                        {
                            m = newAwardMaterial;
                        }
                    }
                    else
                    {
                        l.progress = TrophyCabinet.Progress(id);
                        if (l.spotlight)
                            l.spotlight.SetActive(false);
                        m = lockedMaterial;
                    }

                    if (l.applyMaterials)
                    {
                        MeshRenderer [] mr = l.target.GetComponentsInChildren<MeshRenderer>();
                        foreach (MeshRenderer r in mr)
                            r.sharedMaterial = m;
                    }
                }
            }
        }

    }

    public void ToggleZoom()
    {
        // On the first zoom with nothing selected, the view jumps to the last awarded trophy.
        if (targetLocation == null)
        {
            int shelf;
            var l = FindLocation(TWK.LastTrophyAwarded, out shelf);
            lookAt.x = l.across;
            lookAt.y = shelf;

            SetTargetLocation(l);
        }

        // Flips between 0 and 1 on each call.
        TWK.TrophyRoomZoom = 1-TWK.TrophyRoomZoom;
        lerpRate = 0f;
        if (TWK.TrophyRoomZoom == 0)
        {
            targetCam = zoomedOutCam;
        }
        else
        {
            targetCam = targetLocation.camera;
        }
    }

    public void NavLeftRight(int dir)
    {
        // From the zoomed-out view, left selects the first location and right the last location of
        // shelf 1; dir is cleared so that the selection is not also stepped.
        if (TWK.TrophyRoomZoom == 0)
        {
            lookAt.y = 1f;
            if (dir < 0)
                targetLocation = shelves[1].locations[0];
            else
                targetLocation = shelves[1].locations[shelves[1].locations.Count - 1];
            dir = 0;
            TWK.TrophyRoomZoom = 1;
        }

        Shelf s = shelves[(int)lookAt.y];
        int i = targetLocation.index + dir;
        // Wraps both ways; with 6 locations, stepping right from index 5 gives 6, which becomes 0.
        if (i < 0) i = s.locations.Count - 1;
        if (i >= s.locations.Count) i = 0;
        SetTargetLocation(s.locations[i]);

        lookAt.x = targetLocation.across;
        lerpRate = 0f;
        targetCam = targetLocation.camera;
    }
    public void NavUpDown(int dir)
    {
        // Entering from the zoomed-out view, up starts on the top shelf and down on shelf 0.
        if (TWK.TrophyRoomZoom == 0)
        {
            if (dir > 0)
                lookAt.y = shelves.Count - 1;
            else
                lookAt.y = 0f;
            dir = 0;
            TWK.TrophyRoomZoom = 1;
        }

        int shelf = (int)lookAt.y + dir;
        // Moving past either end leaves the selection unchanged.
        if (shelf < 0 || shelf >= shelves.Count)
            return;

        lookAt.y = shelf;
        SetTargetLocation(GetLocationAt(lookAt));
        lerpRate = 0f;
        targetCam = targetLocation.camera;
    }

    void SetTargetLocation(Location l)
    {
        TWK.HOFLocation = ("[HOF_SHELF" + ((int)lookAt.y) + "]").Loc();
        TWK.HOFShelf = (int)lookAt.y;
        // Restores the outgoing trophy to inspected or locked, which also ends its new-award
        // pulse.
        if (targetLocation != null && targetLocation.applyMaterials)
        {
            MeshRenderer[] mr = targetLocation.target.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer r in mr)
                r.sharedMaterial = TrophyCabinet.Awarded(targetLocation.target.name) ? inspectedMaterial : lockedMaterial;
        }

        targetLocation = l;
        // Marks the trophy as inspected before its text is shown, so a later SetupTrophyMaterials
        // gives it the inspected material.
        TrophyCabinet.Inspect(targetLocation.target.name);
        TrophyCabinet.TrophyData t = TrophyCabinet.Find(l.target.name);
        if (t != null)
        {
            title.text = t.title.Loc();
            body.text = t.description.Loc();

            if (l.flag)
            {
                flagImage.sprite = l.flag;
                flagImage.enabled = true;
            }
            else
            {
                flagImage.enabled = false;
            }

            // A negative progress means the trophy has no progress bar.
            if (t.progress < 0)
            {
                progressBar.SetActive(false);
            }
            else
            {
                progressBar.SetActive(true);
                float blct = TrophyCabinet.Awarded(t.id) ? 1 : t.progress;
                progressBar.GetImage("Fill").fillAmount = blct;

                // Awarded trophies show 100; otherwise, for example, progress 0.37 becomes 37.
                TWK.AchievementPercentage = (int)(blct*100);
            }
        }
    }

}
