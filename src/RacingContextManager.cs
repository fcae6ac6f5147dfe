/*
 * Owns the four per-player racing contexts as a scene singleton and drives them as a group.
 * ConfigureActiveRacingContexts picks the slots that take part from the world event's player team
 * data; colour picking, camera setup, tracker spawning and pausing then work only on
 * activeRacingContexts, so it must run first. Viewports come from viewportConfigs indexed by
 * playerCount.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RacingContextManager : MonoBehaviour
{
	public static RacingContextManager inst;

	public Sprite champSprite;

	public GameObject driverInfoTrackerAI;

	public GameObject driverInfoTrackerMPAI;

	public GameObject driverInfoTrackerPlayer;

	/// <summary>
	/// Indexed by the active player count minus one, so at least one context must be active when an
	/// overlay is toggled.
	/// </summary>
	public GameObject[] outlineOverlays;

	public List<RacingContext> activeRacingContexts = new List<RacingContext>();

	/// <summary>
	/// Expected to hold four contexts, since slots 0 to 3 are indexed directly.
	/// </summary>
	public List<RacingContext> racingContexts;

	public int playerCount = 1;

	public Color aiBrightColour;

	public Color aiDarkColour;

	/// <summary>
	/// Each entry lists one viewport rectangle per active player, in list order.
	/// </summary>
	public RacingContextManager.ViewportConfigs[] viewportConfigs;

	public RacingContext SinglePlayer
	{
		get
		{
			return this.racingContexts[0];
		}
	}

	public RacingContext PlayerTwo
	{
		get
		{
			return this.racingContexts[1];
		}
	}

	public RacingContext PlayerThree
	{
		get
		{
			return this.racingContexts[2];
		}
	}

	public RacingContext PlayerFour
	{
		get
		{
			return this.racingContexts[3];
		}
	}

	public void ConfigureActiveRacingContexts()
    {
		this.racingContexts[0].steeringSensitivity = TWK._P1SteeringSensitivity;
		this.racingContexts[1].steeringSensitivity = TWK._P2SteeringSensitivity;
		this.racingContexts[2].steeringSensitivity = TWK._P3SteeringSensitivity;
		this.racingContexts[3].steeringSensitivity = TWK._P4SteeringSensitivity;
		// The active list is rebuilt from scratch; slots without player team data stay out of it
		// and are not activated here.
		this.activeRacingContexts.Clear();
		for (int i = 0; i < this.racingContexts.Count; i++)
		{
			// Every slot's overlay is hidden, so outlineOverlays needs at least as many entries as
			// racingContexts.
			this.outlineOverlays[i].SetActive(false);
			if (CONT.WorldEvent.playerTeamData[i] != null)
			{
				this.activeRacingContexts.Add(this.racingContexts[i]);
				this.racingContexts[i].teamData = CONT.WorldEvent.playerTeamData[i];
				this.racingContexts[i].ConfigureBodyshell();
			}
		}
		foreach (RacingContext racingContext in this.activeRacingContexts)
		{
			racingContext.gameObject.SetActive(true);
		}
	}

	public void PickUIColours()
	{
		// Mid and dark are derived from the bright colour only when there is more than one player;
		// a single player keeps the inspector values.
		if (this.activeRacingContexts.Count > 1)
		{
			for (int i = 0; i < this.activeRacingContexts.Count; i++)
			{
				this.activeRacingContexts[i].hudColourMid = this.MakeMidColour(this.activeRacingContexts[i].hudColourBright);
				this.activeRacingContexts[i].hudColourDark = this.MakeDarkColour(this.activeRacingContexts[i].hudColourBright);
			}
		}
		for (int j = 0; j < this.activeRacingContexts.Count; j++)
		{
			if (TWK.ColouriseHUD == 1)
			{
				foreach (TMP_Text text in this.activeRacingContexts[j].brightText)
				{
					text.color = this.activeRacingContexts[j].hudColourBright;
				}
				foreach (TMP_Text text2 in this.activeRacingContexts[j].midText)
				{
					text2.color = this.activeRacingContexts[j].hudColourMid;
				}
				foreach (TMP_Text text3 in this.activeRacingContexts[j].darkText)
				{
					text3.color = this.activeRacingContexts[j].hudColourDark;
				}
			}
			// Meshes take the mid colour even when ColouriseHUD is off.
			foreach (MeshRenderer meshRenderer in this.activeRacingContexts[j].colourisedMeshes)
			{
                meshRenderer.material.color = this.activeRacingContexts[j].hudColourMid;
			}
		}
	}

	/// <summary>
	/// Lowers hue by 0.02 and saturation and value by 0.1: h 0.5, s 0.8, v 1 becomes 0.48, 0.7,
	/// 0.9.
	/// </summary>
	private Color MakeMidColour(Color c)
    {
        Color.RGBToHSV(c, out var h1, out var s1, out var v1);
		return Color.HSVToRGB(h1 - 0.02f, s1 - 0.1f, v1 - 0.1f);
    }

	/// <summary>
	/// A larger shift than MakeMidColour: hue -0.04, saturation -0.1, value -0.15.
	/// </summary>
	private Color MakeDarkColour(Color c)
	{
		Color.RGBToHSV(c, out var h1, out var s1, out var v1);
		return Color.HSVToRGB(h1 - 0.04f, s1 - 0.1f, v1 - 0.15f);
	}

	/// <summary>
	/// Returns the first candidate that passes IsDistinctHudColour against the first considerCount
	/// active players, or magenta when none does.
	/// </summary>
	private Color GetDistinctHudColour(int considerCount, Color[] candidateColours)
	{
		foreach (Color color in candidateColours)
		{
			if (this.IsDistinctHudColour(considerCount, color))
			{
				return color;
			}
		}
		return Color.magenta;
	}

	private bool IsDistinctHudColour(int considerCount, Color c)
	{
		for (int i = 0; i < considerCount; i++)
		{
			Color hudColourBright = this.activeRacingContexts[i].hudColourBright;
			// Colours count as too close when their summed RGB differences are under 0.4: (1, 0,
			// 0) against (0.8, 0.1, 0) sums to 0.3 and is rejected.
			if (Mathf.Abs(hudColourBright.r - c.r) + Mathf.Abs(hudColourBright.g - c.g) + Mathf.Abs(hudColourBright.b - c.b) < 0.4f)
			{
				return false;
			}
		}
		return true;
	}

	public void PrepCamerasForRaceStart()
    {
        // Camera tweaks go to all four slots whether or not they are active.
        this.SinglePlayer.raceCamera.predictiveCamera = TWK._PredictiveCamera;
        this.PlayerTwo.raceCamera.predictiveCamera = TWK._PredictiveCameraMP2;
        this.PlayerThree.raceCamera.predictiveCamera = TWK._PredictiveCameraMP3;
        this.PlayerFour.raceCamera.predictiveCamera = TWK._PredictiveCameraMP4;

        this.SinglePlayer.raceCamera.chosenConfig = TWK._ChosenCamera;
		this.PlayerTwo.raceCamera.chosenConfig = TWK._ChosenCameraMP2;
		this.PlayerThree.raceCamera.chosenConfig = TWK._ChosenCameraMP3;
		this.PlayerFour.raceCamera.chosenConfig = TWK._ChosenCameraMP4;

		this.SinglePlayer.raceCamera.PutListenerOnCar(true);
		int k = 0;
		foreach (RacingContext racingContext in this.activeRacingContexts)
		{
			racingContext.PreRaceToRace();
			// Starts each race camera 1000 units behind its car along the car's forward axis.
			racingContext.raceCamera.transform.position = racingContext.vehicle.transform.position - racingContext.vehicle.transform.forward * 1000f;
			Camera mainCamera = racingContext.mainCamera;
			Camera hudCamera = racingContext.hudCamera;
			Camera pitCamera = racingContext.pitCamera;
			Rect rect;
			Rect rect2;
			Rect rect3;
			// The chained assignments give all five of this player's cameras the same rectangle,
			// chosen by playerCount and by k, the position in the active list.
			racingContext.transitionCamera.rect = (rect = (racingContext.feedback.overlayCam.rect = this.viewportConfigs[this.playerCount].viewports[k]));
			pitCamera.rect = (rect2 = rect);
			hudCamera.rect = (rect3 = rect2);
			mainCamera.rect = rect3;
			k++;
		}
	}

	public void EnableRaceCameras()
	{
		foreach (RacingContext racingContext in this.activeRacingContexts)
		{
			racingContext.mainCamera.enabled = true;
			if (racingContext.pitCamera)
			{
				racingContext.pitCamera.gameObject.SetActive(false);
			}
		}
		this.outlineOverlays[this.activeRacingContexts.Count - 1].SetActive(true);
	}

	public void EnableSeparators()
	{
		this.outlineOverlays[this.activeRacingContexts.Count - 1].SetActive(true);
	}

	public void DisableRaceCameras()
	{
		foreach (RacingContext racingContext in this.activeRacingContexts)
		{
			racingContext.mainCamera.enabled = false;
			if (racingContext.pitCamera)
			{
				racingContext.pitCamera.gameObject.SetActive(false);
			}
			racingContext.hudCamera.enabled = false;
			racingContext.racingLine.SetActive(false);
		}
		// Also turns off the HUD cameras and racing lines, which EnableRaceCameras does not turn
		// back on.
		this.outlineOverlays[this.activeRacingContexts.Count - 1].SetActive(false);
	}

	public void DisableHUDCameras()
	{
		foreach (RacingContext racingContext in this.activeRacingContexts)
		{
			racingContext.hudCamera.enabled = false;
		}
	}

	/// <summary>
	/// Builds, for vehicle v, one tracker in each other active player's view and skips the context
	/// that drives v. A lone player whose own car is v gets an empty list.
	/// </summary>
	public List<DriverInfoTracker> SpawnDriverInfos(Vehicle v)
	{
		List<DriverInfoTracker> list = new List<DriverInfoTracker>();
		for (int i = 0; i < this.activeRacingContexts.Count; i++)
		{
			if (!(this.activeRacingContexts[i].vehicle == v))
			{
				RacingContext c = this.activeRacingContexts[i];
				GameObject gameObject;
				// Cars with a racing context get the player prefab; other cars get the multiplayer
				// AI prefab with more than one player and the plain AI prefab otherwise.
				if (v.racingContext)
				{
					gameObject = UnityEngine.Object.Instantiate<GameObject>(this.driverInfoTrackerPlayer);
				}
				else if (this.activeRacingContexts.Count > 1)
				{
					gameObject = UnityEngine.Object.Instantiate<GameObject>(this.driverInfoTrackerMPAI);
				}
				else
				{
					gameObject = UnityEngine.Object.Instantiate<GameObject>(this.driverInfoTrackerAI);
				}
				DriverInfoTracker component = gameObject.GetComponent<DriverInfoTracker>();
				component.owner = v;
				component.racingContext = c;
				list.Add(component);
				// Puts the tracker on layer 24 + i, one layer per active slot.
				gameObject.SetLayerRecursively(24 + i);
				// Parented beside the viewer's feedback HUD with unit scale and zero offset, so it
				// sits in that player's canvas.
				gameObject.transform.SetParent(component.racingContext.feedback.transform.parent);
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = Vector3.zero;
				EmojiGenerator component2 = gameObject.GetComponent<EmojiGenerator>();
				component2.racingContext = c;
				component2.vehicle = v;
				// Projects v's position from the viewer's main camera onto the overlay camera
				// inside the feedback canvas, with pointAt enabled.
				LocationTracker componentInChildren = gameObject.GetComponentInChildren<LocationTracker>();
				componentInChildren.target = v.transform;
				componentInChildren.window = c.feedback.canvas.transform as RectTransform;
				componentInChildren.trackFrom = c.mainCamera;
				componentInChildren.trackTo = c.feedback.overlayCam;
				componentInChildren.pointAt = true;
				ProximityAlert componentInChildren2 = gameObject.GetComponentInChildren<ProximityAlert>();
				componentInChildren2.racingContext = c;
				componentInChildren2.transform.SetParent(component.racingContext.feedback.transform);
				componentInChildren2.transform.localScale = Vector3.one;
				componentInChildren2.transform.localPosition = Vector3.zero;
				componentInChildren2.trackedVehicle = v;
				if (v.racingContext)
				{
					// Cars with a racing context show their owner's HUD colours and tla, plus
					// champSprite when the tla matches TWK.ChampTLA.
					componentInChildren2.brightColour = v.racingContext.hudColourBright;
					componentInChildren2.darkColour = v.racingContext.hudColourDark;
					componentInChildren2.playerHelmet.enabled = true;
					componentInChildren2.tla.enabled = true;
					componentInChildren2.tla.text = v.racingContext.tla;
					if (v.racingContext.tla == TWK.ChampTLA)
					{
						componentInChildren2.playerHelmet.sprite = this.champSprite;
					}
				}
				else
				{
					// Other cars hide the helmet and tla; they get the shared AI colours only with
					// more than one player, and otherwise keep the prefab's colours.
					if (this.activeRacingContexts.Count > 1)
					{
						componentInChildren2.brightColour = this.aiBrightColour;
						componentInChildren2.darkColour = this.aiDarkColour;
					}
					componentInChildren2.playerHelmet.enabled = false;
					componentInChildren2.tla.enabled = false;
				}
			}
		}
		return list;
	}

	public void Pause()
	{
		foreach (RacingContext racingContext in this.activeRacingContexts)
		{
			racingContext.hudAnim.SetTrigger("Paused");
		}
	}

	public void Unpause()
	{
		foreach (RacingContext racingContext in this.activeRacingContexts)
		{
			racingContext.hudAnim.SetTrigger("Unpaused");
		}
	}

	private void Awake()
	{
		RacingContextManager.inst = this;
	
		this.racingContexts[0].showRelativeTimes = TWK._P1ShowRelativeTimes;
		this.racingContexts[1].showRelativeTimes = TWK._P2ShowRelativeTimes;
		this.racingContexts[2].showRelativeTimes = TWK._P3ShowRelativeTimes;
		this.racingContexts[3].showRelativeTimes = TWK._P4ShowRelativeTimes;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	[Serializable]
	public struct ViewportConfigs
	{
		public Rect[] viewports;
	}
}
