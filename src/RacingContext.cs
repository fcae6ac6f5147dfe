/*
 * Holds one player's racing state: cameras, HUD elements, car stats, wear, and pit and HUD flags.
 * Awake registers it under its UID and binds the Rewired player; the manager then sets team data,
 * and a Configure method fills in stats, bodyshell and colours. Each frame the wear fields are
 * pushed onto the vehicle's parts, and snapshots save and restore them together with the parts'
 * flags. String keys expose selected values, and unknown keys go to the base context.
 */
using System.Collections.Generic;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RacingContext : BaseMonoContext, ISnapshot
{
	/// <summary>
	/// Numbers from one, so playerIndex 0 gives "RC1"; Awake boxes the context under this key.
	/// </summary>
	public override string UID()
	{
		return "RC" + (this.playerIndex + 1);
	}

	private static RacingContextManager RCM
	{
		get
		{
			return RacingContextManager.inst;
		}
	}

	/// <summary>
	/// Keeps the back references on the vehicle and the race camera pointing at this context
	/// whenever inspector values change.
	/// </summary>
	private void OnValidate()
	{
		if (this.vehicle)
		{
			this.vehicle.racingContext = this;
		}
		if (this.raceCamera)
		{
			this.raceCamera.racingContext = this;
		}
	}

	/// <summary>
	/// Hands the view to the pit camera; the main camera and feedback HUD stay off until
	/// PreRaceToRace or PitsToRace turns them back on.
	/// </summary>
	public void SwitchToPits()
	{
		this.pitCamera.gameObject.SetActive(true);
		this.mainCamera.enabled = false;
		this.feedback.Hide();
		this.activeCam = this.pitCamera;
	}

	/// <summary>
	/// Restores activeCam and hides the pit camera, but outside Multiplayer races the main camera
	/// stays disabled until PreRaceToRace runs, as RacingContextManager.PrepCamerasForRaceStart
	/// does.
	/// </summary>
	public void PitsToPreRace()
	{
		this.activeCam = this.mainCamera;
		this.pitCamera.gameObject.SetActive(false);
		if (CONT.WorldEvent.raceType == "Multiplayer")
		{
			this.PreRaceToRace();
		}
	}

	public void PreRaceToRace()
	{
		this.feedback.Show();
		this.mainCamera.enabled = true;
		this.raceCamera.enabled = true;
		this.raceCamera.CameraSwapTidy();
	}

	public void PitsToRace()
	{
		this.activeCam = this.mainCamera;
		this.pitCamera.gameObject.SetActive(false);
		this.feedback.Show();
		this.mainCamera.enabled = true;
		this.raceCamera.enabled = true;
		this.raceCamera.CameraSwapTidy();
	}

	public CarControl Control
	{
		get
		{
			if (!this.vehicle)
			{
				return null;
			}
			return this.vehicle.control;
		}
	}

	public float SteeringSensitivity
	{
		get
		{
			// The factor is about one fifteenth, so a tweak value of 15 gives 1.0 and 7.5 gives
			// 0.5.
			return this.steeringSensitivity.value * 0.06666666f;
		}
	}

	private void Awake()
	{
		Context.Box(this.UID(), this);
		this.player = ReInput.players.GetPlayer(this.playerIndex);
		this.activeCam = this.mainCamera;
	}

	private void Update()
	{
		// Any nonzero SteerDirect input latches direct steering on; nothing here turns it off
		// again.
		if (this.player.GetAxis("SteerDirect") != 0f)
		{
			this.vehicle.steering.directSteer = true;
		}
		if (this.vehicle && this.vehicle.enabled)
		{
			// Copied every frame while the vehicle is enabled, so damage set on the parts directly
			// is overwritten by these wear fields.
			this.vehicle.engine.damage = this.engineWear;
			this.vehicle.chassis.damage = this.suspensionWear;
			this.vehicle.gearbox.damage = this.gearboxWear;
			this.vehicle.brakes.damage = this.brakesWear;
		}
	}

	public void ConfigureFromUpgradeSettings(CarUpgradeSettings settings)
	{
		this.speed = settings.speed;
		this.acceleration = settings.acceleration;
		this.braking = settings.braking;
		this.tyreWear = settings.tyreWear;
		this.tyreGrip = settings.tyreGrip;
		this.efficiency = settings.efficiency;
		this.aerodynamics = settings.aerodynamics;
		this.gearChange = settings.gearChange;
		// Neutral handicap: no extra grip or downforce and a wear value of 1.
		this.gripHCAP = 0f;
		this.downforceHCAP = 0f;
		this.wearHCAP = 1f;
	}

	public void ConfigureFromSingleSettingAndHandicap(int tier, int hcap)
	{
		// Lower tiers give higher settings before the handicap: tier 1 gives 13, tier 2 gives 10
		// and tier 4 gives 4. Then hcap is added and the sum is clamped to 1..15.
		int setting = 16 - tier * 3;
		setting = Mathf.Clamp(setting + hcap, 1, 15);
		this.speed = setting;
		this.acceleration = setting;
		this.braking = setting;
		this.tyreWear = setting;
		this.tyreGrip = setting;
		this.efficiency = setting;
		this.aerodynamics = setting;
		this.gearChange = setting;
		// Bonuses are applied after the clamp, so a stat can reach 16. For tier 2 and hcap 1 the
		// clamp gives 11, then acceleration, efficiency, tyre grip and speed become 12. Tier 1,
		// and tiers 5 and above, get no bonus.
		if (tier > 1)
		{
			if (tier < 5)
			{
				this.acceleration++;
				this.efficiency++;
			}
			if (tier < 4)
			{
				this.tyreGrip++;
			}
			if (tier < 3)
			{
				this.speed++;
			}
		}
		// Each handicap step adds 0.1 grip and 0.05 downforce and lowers wearHCAP by 0.05: hcap 2
		// gives 0.2, 0.1 and 0.9.
		this.gripHCAP = 0.1f * hcap;
		this.downforceHCAP = 0.05f * hcap;
		this.wearHCAP = 1f - hcap * 0.05f;
	}

	public void ConfigureBodyshell()
	{
		// A driverId of 49 takes bodyshell and colours from the career tier; every other team is
		// set up from its AI team data.
		if (this.teamData.driverId == 49)
		{
			this.ConfigureFromCareerTier(CONT.Tier);
			return;
		}
		this.ConfigureFromAITeam();
	}

	public void ConfigureFromAITeam()
	{
		// Maps the mesh on the template's "Car_chasis" child to a bodyshell (x) and a pattern (y);
		// the dictionary indexer throws if the mesh is not in the map.
		Vector2Int bodyshell = UpgradeTree.inst.chassisMeshToBodyshellIndex[MyExtensions.FindInChildren(this.teamData.carTemplate, "Car_chasis").GetComponent<MeshFilter>().sharedMesh];
		this.installedBodyShell = bodyshell.x;
		this.installedBodyShellPattern = bodyshell.y;
		this.carColAColor = this.teamData.teamCol1;
		this.carColBColor = this.teamData.teamCol2;
	}

	public void ConfigureFromCareerTier(TierContext tc)
	{
		this.installedBodyShell = tc.installedBodyShell;
		this.installedBodyShellPattern = tc.installedBodyShellPattern;
		// carColA and carColB are indices into the shared livery colour table.
		this.carColAColor = CarColourTable.inst.liveryColours[tc.carColA];
		this.carColBColor = CarColourTable.inst.liveryColours[tc.carColB];
	}

	/// <summary>
	/// One plus the number of other active contexts strictly ahead on racePosition.y, so tied cars
	/// share a place: own progress 5 against 7, 5 and 3 gives 2.
	/// </summary>
	public int Placement()
	{
		int placement = 1;
		float ownProgress = this.vehicle.trackCounter.racePosition.y;
		foreach (RacingContext racingContext in RacingContextManager.inst.activeRacingContexts)
		{
			if (!(racingContext == this) && racingContext.vehicle.trackCounter.racePosition.y > ownProgress)
			{
				placement++;
			}
		}
		return placement;
	}

	bool ISnapshot.Include()
	{
		return true;
	}

	/// <summary>
	/// Writes four wear floats, then the worn and broken flags of chassis, engine, gearbox and
	/// brakes. Retrieve must read them in exactly this order, since both advance the shared offset.
	/// </summary>
	void ISnapshot.Store(float[] buffer, ref int offset)
	{
		buffer[offset++] = this.brakesWear;
		buffer[offset++] = this.engineWear;
		buffer[offset++] = this.gearboxWear;
		buffer[offset++] = this.suspensionWear;
		MyExtensions.Push(buffer, ref offset, this.vehicle.chassis.worn);
		MyExtensions.Push(buffer, ref offset, this.vehicle.chassis.broken);
		MyExtensions.Push(buffer, ref offset, this.vehicle.engine.worn);
		MyExtensions.Push(buffer, ref offset, this.vehicle.engine.broken);
		MyExtensions.Push(buffer, ref offset, this.vehicle.gearbox.worn);
		MyExtensions.Push(buffer, ref offset, this.vehicle.gearbox.broken);
		MyExtensions.Push(buffer, ref offset, this.vehicle.brakes.worn);
		MyExtensions.Push(buffer, ref offset, this.vehicle.brakes.broken);
	}

	/// <summary>
	/// Mirrors Store; changing the order in either method shifts every later read.
	/// </summary>
	void ISnapshot.Retrieve(float[] buffer, ref int offset)
	{
		this.brakesWear = buffer[offset++];
		this.engineWear = buffer[offset++];
		this.gearboxWear = buffer[offset++];
		this.suspensionWear = buffer[offset++];
		this.vehicle.chassis.worn = MyExtensions.PullBool(buffer, ref offset);
		this.vehicle.chassis.broken = MyExtensions.PullBool(buffer, ref offset);
		this.vehicle.engine.worn = MyExtensions.PullBool(buffer, ref offset);
		this.vehicle.engine.broken = MyExtensions.PullBool(buffer, ref offset);
		this.vehicle.gearbox.worn = MyExtensions.PullBool(buffer, ref offset);
		this.vehicle.gearbox.broken = MyExtensions.PullBool(buffer, ref offset);
		this.vehicle.brakes.worn = MyExtensions.PullBool(buffer, ref offset);
		this.vehicle.brakes.broken = MyExtensions.PullBool(buffer, ref offset);
	}

	public override object Contextualise(string key)
	{
		// Keys map to the HUD flags and the derived properties; any other key is answered by the
		// base context.
		switch (key)
		{
		case "ShowReset":
			return this.showReset;
		case "ShowWrongWay":
			return this.showWrongWay;
		case "ShowCarDisabled":
			return this.showCarDisabled;
		case "PitLightState":
			return this.pitLightState;
		case "PitHudActive":
			return this.pitHudActive;
		case "PitHintSelect":
			return this.pitHintSelect;
		case "PitHintAddFuel":
			return this.pitHintAddFuel;
		case "PitHintStick":
			return this.pitHintStick;
		case "RepairsActive":
			return this.repairsActive;
		case "CanRepair":
			return this.canRepair;
		case "TeamLogo":
			return this.TeamLogo;
		case "FuelFraction":
			return this.FuelFraction;
		case "FullName":
			return this.FullName;
		case "BoldName":
			return this.BoldName;
		case "TeamShortName":
			return this.TeamShortName;
		case "HelmetCol":
			return this.HelmetCol;
		case "Points":
			return this.Points;
		default:
			return base.Contextualise(key);
		}
	}

	public override void ContextSet(string key, object value)
	{
		// Only the ten int flags can be set, each converted with MyExtensions.ToInt; read-only
		// keys such as FuelFraction fall through to the base context.
		switch (key)
		{
		case "ShowReset":
			this.showReset = MyExtensions.ToInt(value);
			return;
		case "ShowWrongWay":
			this.showWrongWay = MyExtensions.ToInt(value);
			return;
		case "ShowCarDisabled":
			this.showCarDisabled = MyExtensions.ToInt(value);
			return;
		case "PitLightState":
			this.pitLightState = MyExtensions.ToInt(value);
			return;
		case "PitHudActive":
			this.pitHudActive = MyExtensions.ToInt(value);
			return;
		case "PitHintSelect":
			this.pitHintSelect = MyExtensions.ToInt(value);
			return;
		case "PitHintAddFuel":
			this.pitHintAddFuel = MyExtensions.ToInt(value);
			return;
		case "PitHintStick":
			this.pitHintStick = MyExtensions.ToInt(value);
			return;
		case "RepairsActive":
			this.repairsActive = MyExtensions.ToInt(value);
			return;
		case "CanRepair":
			this.canRepair = MyExtensions.ToInt(value);
			return;
		default:
			base.ContextSet(key, value);
			return;
		}
	}

	public int playerIndex;

	public int speed;

	public int acceleration;

	public int braking;

	public int tyreWear;

	public int tyreGrip;

	public int efficiency;

	public int aerodynamics;

	public int gearChange;

	/// <summary>
	/// Handicap values written by the Configure methods; their neutral values are 0, 0 and 1.
	/// </summary>
	public float downforceHCAP;

	public float gripHCAP;

	public float wearHCAP;

	public int installedBodyShell;

	public int installedBodyShellPattern;
	
	public Color carColAColor;

	public Color carColBColor;

	public IntTweak showRelativeTimes;

	[Header("HUD Colours")]
	public Color hudColourBright;

	public Color hudColourMid;

	public Color hudColourDark;

	public TMP_Text[] brightText;

	public TMP_Text[] midText;

	public TMP_Text[] darkText;
	
	public MeshRenderer[] colourisedMeshes;
	
	[Header("Common Components")]
	public Player player;

	public TeamData teamData;

	public Vehicle vehicle;

	public PitMinigame pitMinigame;

	public FollowCam raceCamera;

	public Camera mainCamera;

	public Camera pitCamera;

	public Camera transitionCamera;

	public Camera hudCamera;

	public InRaceFeedback feedback;

	public CarBlip carBlip;

	public Animator hudAnim;

	public Dictionary<RepairChoice.Category, RepairChoice> activeRepairs = new Dictionary<RepairChoice.Category, RepairChoice>();

	public bool shouldPit;

	public string tla;

	public GameObject autoDriveWarn;

	public GameObject racingLine;

	public TMP_Text exitCountdownText;

	[Header("Wear and tear")]
	public float engineWear;

	public float suspensionWear;

	public float brakesWear;

	public float gearboxWear;

	public int slipstreamType;

	[HideInInspector]
	public Camera activeCam;

	public GameObject multiplayerHUD;

	public Canvas hudCanvas;

	public RespawnPoint respawnPoint;

	public FloatTweak steeringSensitivity;

	/// <summary>
	/// HUD and pit flags are held as ints so that ContextSet can store them through ToInt and
	/// Contextualise can return them by key.
	/// </summary>
	public int showReset;

	public int showWrongWay;

	public int showCarDisabled;

	public int pitLightState;

	public int pitHudActive;

	public int pitHintSelect;

	public int pitHintAddFuel;

	public int pitHintStick;

	public int repairsActive;

	public int canRepair;

	public int ShowReset
	{
		get
		{
			return this.showReset;
		}
		set
		{
			this.showReset = value;
		}
	}

	public int ShowWrongWay
	{
		get
		{
			return this.showWrongWay;
		}
		set
		{
			this.showWrongWay = value;
		}
	}

	public int ShowCarDisabled
	{
		get
		{
			return this.showCarDisabled;
		}
		set
		{
			this.showCarDisabled = value;
		}
	}

	public int PitLightState
	{
		get
		{
			return this.pitLightState;
		}
		set
		{
			this.pitLightState = value;
		}
	}

	public int PitHudActive
	{
		get
		{
			return this.pitHudActive;
		}
		set
		{
			this.pitHudActive = value;
		}
	}

	public int PitHintSelect
	{
		get
		{
			return this.pitHintSelect;
		}
		set
		{
			this.pitHintSelect = value;
		}
	}

	public int PitHintAddFuel
	{
		get
		{
			return this.pitHintAddFuel;
		}
		set
		{
			this.pitHintAddFuel = value;
		}
	}

	public int PitHintStick
	{
		get
		{
			return this.pitHintStick;
		}
		set
		{
			this.pitHintStick = value;
		}
	}

	public int RepairsActive
	{
		get
		{
			return this.repairsActive;
		}
		set
		{
			this.repairsActive = value;
		}
	}

	public int CanRepair
	{
		get
		{
			return this.canRepair;
		}
		set
		{
			this.canRepair = value;
		}
	}

	public GameObject TeamLogo
	{
		get
		{
			return this.vehicle.control.team.logo;
		}
	}

	public float FuelFraction
	{
		get
		{
			// The share of the tank that is filled: 30 units in a 60 unit tank gives 0.5.
			return this.vehicle.fuelTank.contents / this.vehicle.fuelTank.capacity;
		}
	}

	public string FullName
	{
		get
		{
			return this.tla;
		}
	}

	public string BoldName
	{
		get
		{
			return this.tla;
		}
	}

	public string TeamShortName
	{
		get
		{
			return this.vehicle.control.team.shortName;
		}
	}

	public Color HelmetCol
	{
		get
		{
			return this.hudColourBright;
		}
	}

	/// <summary>
	/// IndexOf gives -1 when the player's team is not in teamsInRace, and the array read then
	/// throws.
	/// </summary>
	public int Points
	{
		get
		{
			// Read at the grid place that this player's team holds.
			return CONT.Multiplayer.cumulativePoints[System.Array.IndexOf(CONT.Multiplayer.raceData.teamsInRace, CONT.Multiplayer.playerTeamData[this.playerIndex])];
		}
	}
}
