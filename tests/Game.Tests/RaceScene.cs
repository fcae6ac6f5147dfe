using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a race scene holds, as the scene would: the circuit's waypoints with a pit lane, the
/// environment, the racing context manager with the player's context (its car, cameras, HUD and pit
/// minigame), the pit garages, the PlugNPlay with the checkpoint race type and its checkpoints, the
/// rivals' grid slots, and the prefabs the race spawns from (the AI car, its settings, tyre sets).
/// The circuit is a circle of eight waypoints, driven clockwise seen from above; the pit lane leaves
/// at the seventh waypoint, runs inside the circle past the start line, and rejoins at the third.
/// </summary>
public static class RaceScene
{
	public const float Radius = 120f;
	public static WorldEvent_Checkpoint Event;
	public static RaceType_Checkpoint RaceType;
	public static Collider Surface;

	static GameObject templates;

	public static RacingContext Context { get { return RacingContextManager.inst.SinglePlayer; } }
	public static Vehicle Player { get { return Context.vehicle; } }

	/// <summary>
	/// Builds the scene once the game has started: makes a two-lap checkpoint event current (with
	/// AI cars or not), lets setup set what the event's forecast and settings would before the scene
	/// wakes, and steps a frame so that the waypoints lay out the circuit.
	/// </summary>
	public static void Build(bool aiCars = false, Action setup = null)
	{
		CareerData.Load();
		EachFrame = null;
		templates = Inactive("Prefabs");
		// The events library's own multiplayer event, whose lap count sets the AI's pace.
		Child(WorldEventsLibrary.Inst.gameObject, "Multiplayer").AddComponent<WorldEvent_Multiplayer>();
		Event = Child(WorldEventsLibrary.Inst.gameObject, "CheckpointEvent", false).AddComponent<WorldEvent_Checkpoint>();
		Event.gameObject.SetActive(true);
		Event.trackName = "Tutorial_Circuit";
		Event.keyId = "Test.F5.Checkpoint";
		Event.tier = 5;
		Event.aiCars = aiCars ? 3 : 0;
		Event.weather = WorldEvent.WeatherChoice.Sun;
		Event.MakeCurrent(true);
		CONT.ActiveTrackData.fuelPerLapByTier[5] = 10f;
		TWK.FirstTimeHintQuickStart = 0;
		TWK.FirstTimeHintPits = 0;
		// No part is due to fail unless the crew has said so (the last race's results cleared it).
		TWK.ComponentFailChance = 0;
		TWK.ComponentToFail = "";
		if (setup != null)
			setup();

		Services();
		Prefabs();
		Contexts();
		Pits();
		// The environment wakes after the player's context: its weather may call on it at once.
		Track();
		PlugNPlayAndRivals();
		StandInEngine.Step();
	}

	// ---- driving, as the physics would ----

	/// <summary>
	/// Hands the race to its flow as the scene's load would (F_Racing turns the race type on),
	/// presses to begin when the grid waits, and steps until the player has driven out of the pits.
	/// </summary>
	public static void Start()
	{
		FlowPump.inst.current = new F_Racing();
		StandInEngine.Steps(5);
		// The stand-in's raycast hits nothing, so the race type left its rivals at the world's
		// origin: they go where the track's surface would have held them, at their grid distances.
		for (int i = 0; i < RaceType_Base.vehiclesInGridOrder.Length; i++)
		{
			Vehicle rival = RaceType_Base.vehiclesInGridOrder[i];
			if (rival != null && rival != Player)
				Place(rival, rival.trackCounter.racePosition.y = (i - 1) * 0.09f * Environment.inst.trackLength);
		}
		Press("UISelect");
		for (int i = 0; i < 600 && (TWK.RaceState != "Racing" || Player.control.selfDrive); i++)
			StandInEngine.Step();
	}

	public static Rewired.Player Input { get { return Rewired.ReInput.players.GetPlayer(0); } }

	/// <summary>
	/// Presses and releases a button of the first player, a frame each.
	/// </summary>
	public static void Press(string action)
	{
		Input.SetButtonForTest(action, true);
		StandInEngine.Step();
		Input.SetButtonForTest(action, false);
		StandInEngine.Step();
	}

	/// <summary>
	/// Moves each car along the circuit's centre line at its speed (units a second) for the given
	/// seconds, a frame at a time, as the physics would move it; the game's rules do the rest.
	/// </summary>
	public static void Drive(float seconds, params (Vehicle car, float speed)[] cars)
	{
		float[] at = Array.ConvertAll(cars, c => c.car.trackCounter.racePosition.y);
		for (float t = 0f; t < seconds; t += 1f / 60f)
		{
			for (int i = 0; i < cars.Length; i++)
				Place(cars[i].car, at[i] += cars[i].speed / 60f / Environment.inst.trackDistanceToUnityDistance, cars[i].speed);
			if (EachFrame != null)
				EachFrame();
			StandInEngine.Step();
		}
	}

	/// <summary>
	/// What the physics does besides moving the cars while they are driven (a trigger touched each
	/// step, say); cleared as the scene is built.
	/// </summary>
	public static Action EachFrame;

	/// <summary>
	/// Moves the car by its own velocity for the given seconds, a frame at a time, as the physics
	/// would (where the game sets the velocity itself, as in the pit lane).
	/// </summary>
	public static void Coast(float seconds, Vehicle car)
	{
		for (float t = 0f; t < seconds; t += 1f / 60f)
		{
			car.transform.position += car.rigid.velocity * (Time.timeScale / 60f);
			StandInEngine.Step();
		}
	}

	/// <summary>
	/// Puts the car on the centre line at a distance round the circuit (in grains), heading along it.
	/// </summary>
	public static void Place(Vehicle car, float distance, float speed = 0f)
	{
		Vector3 heading;
		car.transform.position = Waypoint.track.GetRespawnPosition(distance, out heading);
		car.transform.forward = heading;
		car.rigid.velocity = heading * speed;
	}

	// ---- the circuit ----

	static Vector3 OnCircle(float degrees, float radius)
	{
		float a = degrees * (Mathf.PI / 180f);
		return new Vector3(Mathf.Sin(a) * radius, 0f, Mathf.Cos(a) * radius);
	}

	static Waypoint Point(GameObject parent, string name, float degrees, float radius, float span)
	{
		GameObject g = Child(parent, name);
		g.AddComponent<MeshRenderer>();
		g.transform.position = OnCircle(degrees, radius);
		g.transform.forward = OnCircle(degrees + 90f, 1f);
		// A Bezier handle of 4/3 tan(span/4) r keeps the route on the circle.
		g.transform.localScale = new Vector3(1f, 1f, 2f * 4f / 3f * (float)Math.Tan(span * (Mathf.PI / 180f) / 4f) * radius);
		Waypoint w = g.AddComponent<Waypoint>();
		w.leftExtent = -10f;
		w.rightExtent = 10f;
		return w;
	}

	static void Track()
	{
		GameObject loop = new GameObject("Waypoints");
		Waypoint[] main = new Waypoint[8];
		for (int i = 0; i < 8; i++)
			main[i] = Point(loop, "W" + i, i * 45f, Radius, 45f);
		main[0].isFinishLine = true;
		GameObject lane = new GameObject("PitLane");
		Waypoint entry = Point(lane, "P0", 320f, Radius - 15f, 70f);
		Waypoint exit = Point(lane, "P1", 30f, Radius - 15f, 60f);
		entry.isPitLane = exit.isPitLane = true;
		main[6].pitlane = new Route { dest = entry };
		entry.next = new Route { dest = exit };
		exit.next = new Route { dest = main[2] };
		// Respawn points: the default one at the start line, another half way round.
		for (int i = 0; i < 2; i++)
		{
			GameObject point = new GameObject("Respawn" + i);
			point.transform.position = OnCircle(i * 180f, Radius);
			point.AddComponent<BoxCollider>();
			point.AddComponent<RespawnPoint>().isDefault = i == 0;
		}

		// The racing line drawn from the waypoints' circuit, and the player's view of it.
		TrackMap map = new GameObject("AutoRacingLine", typeof(RectTransform)).AddComponent<TrackMap>();
		map.trackWidth = 2f;
		map.mapSize = map.uvScale = 1f;
		RacingLine line = RacingContextManager.inst.SinglePlayer.racingLine.AddComponent<RacingLine>();
		line.racingContext = RacingContextManager.inst.SinglePlayer;
		line.mainMeshFilter = Child(line.gameObject, "Line").AddComponent<MeshFilter>();
		line.mainMeshFilter.gameObject.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial();
		line.meshRenderer = line.mainMeshFilter.GetComponent<MeshRenderer>();
		// The track's surface, whose tag names its surface data.
		Surface = new GameObject("TrackSurface").AddComponent<BoxCollider>();
		Surface.gameObject.tag = "Track";
		GameObject env = Inactive("Environment");
		Environment e = env.AddComponent<Environment>();
		e.surfaces = new[] { new SurfaceData { name = "Track", grip = 1f, wetgrip = 0.5f, rainEffect = 1f, onTrack = true, wearFactor = 1f, impactDamage = Flat(0f), abrasionDamage = Flat(0f) } };
		e.massToTightness = Flat(1f);
		e.airDensity = 1.2f;
		e.pitEntryDelay = 0f;
		e.lastLapPitEntryDelay = 0f;
		env.SetActive(true);
	}

	// ---- what the scene holds besides the track ----

	static void Services()
	{
		GameObject g = Inactive("RaceServices");
		g.AddComponent<PositionTracker>();
		g.AddComponent<ParticlePool>();
		Wire(g.AddComponent<HBMusic>());
		Wire(Child(g, "Feedback").AddComponent<Feedback>());
		Perks.PerkRegistry perks = Child(g, "PerkRegistry").AddComponent<Perks.PerkRegistry>();
		perks.allPerks = new Perks.Perk[0];
		perks.defaultCollisionDamageByTier = new[] { 1f, 1f, 1f, 1f, 1f, 1f };
		perks.defaultImpairmentReductionByTier = perks.defaultOffTrackHandlingByTier = new float[6];
		Wire(Child(g, "Rewind").AddComponent<Rewind>());
		PitWallNews news = Wire(Child(g, "PitWallNews").AddComponent<PitWallNews>());
		news.pitWallNewsWaterfall = Child(news.gameObject, "Waterfall").AddComponent<Droplet>();
		Child(news.gameObject, "NewsCam").AddComponent<Camera>();
		GameObject menus = Child(g, "RaceMenus");
		foreach (string hint in new[] { "QuickStartHint", "PittingHint", "AutoPittingHint" })
			Child(menus, hint, false);
		// The end-of-event message with the player's lap times.
		EventCompleteMessage message = Wire(Child(g, "EventComplete").AddComponent<EventCompleteMessage>());
		message.gameObject.tag = "EventCompleteMessage";
		Texts(message.gameObject, "Text_Title", "Text_Body", "Text_PosA", "Text_PosB");
		Child(message.gameObject, "POS");
		Child(message.gameObject, "TICK");
		GameObject laps = Child(message.gameObject, "Player_Lap_Times", false);
		for (int i = 1; i <= 6; i++)
		{
			GameObject slot = Child(laps, "Player_Lap_Time_Slot" + i);
			Child(slot, "Shown");
			Texts(slot, "Time", "Split");
		}
		// The finance screen that the race's end leads to.
		GameObject finance = Child(g, "RaceFinance");
		finance.tag = "RaceFinance";
		Wire(finance.AddComponent<Screen_Finance>());
		Texts(finance, "Text_PosA", "Text_PosB", "Text_Event_Title", "Text_Trophy_Goal", "Text_Trophy_Value");
		foreach (string mark in new[] { "POS", "TICK", "NO_AWARD" })
			Child(finance, mark);
		g.SetActive(true);
		// As the race menu does before each race: the career's perks (none slotted).
		perks.ApplyCareerPerks();
	}

	// ---- prefabs: the cars, their settings and the tyre sets ----

	static void Prefabs()
	{
		GameObject aiCar = Car(templates, "AICar", false);
		GameObject config = Child(templates, "CarConfig");
		Parts(config);
		UpgradeTree.inst.carSettings = new GameObject[6];
		for (int i = 0; i < 6; i++)
			Parts(UpgradeTree.inst.carSettings[i] = Child(templates, "CarSettings" + i));
		UpgradeTree.inst.bodyshells = new[] { new Bodyshell { rigs = new[] { new BodyshellRig { materials = new Material[0], chassisDecalData = new DecalData(), frontWingDecalData = new DecalData(), rearWingDecalData = new DecalData() } } } };
		RaceData raceData = TWK.RaceData;
		raceData.dryAITyres = raceData.dryHighFuelAITyres = TyreSet("F5_Soft_Wheels");
		raceData.wetAITyres = TyreSet("F5_Wet_Wheels");
		for (int i = 0; i < 9; i++)
		{
			raceData.teamsInRace[i].carTemplate = aiCar;
			raceData.teamsInRace[i].carConfig = config;
			raceData.teamsInRace[i].driver.appearanceCode = "M";
		}
	}

	/// <summary>
	/// The settings a car's parts are copied or upgraded from.
	/// </summary>
	static void Parts(GameObject g, bool wings = true)
	{
		Engine engine = g.AddComponent<Engine>();
		engine.torqueCurve = new AnimationCurve(new Keyframe(0f, 300f), new Keyframe(9000f, 300f));
		engine.torqueCurveScale = 1f;
		engine.changeUpRPM = 7000f;
		engine.changeDownRPM = 3000f;
		engine.idleRPM = 1000f;
		engine.spindownrate = 0.98f;
		engine.mass = 100f;
		engine.consumption = 0.01f;
		engine.estimatedTopSpeed = 200f;
		Gearbox gearbox = g.AddComponent<Gearbox>();
		gearbox.ratios = new[] { 0f, 3f, 2f, 1.5f, 1.2f, 1f };
		gearbox.autoChangeTime = 0.1f;
		gearbox.wheels = new WheelCollider[0];
		Brakes brakes = g.AddComponent<Brakes>();
		brakes.brakeTorque = 1000f;
		brakes.mass = 10f;
		brakes.specificHeatCapacity = 1f;
		brakes.cooling = 0.99f;
		g.AddComponent<Chassis>().mass = 500f;
		FuelTank tank = g.AddComponent<FuelTank>();
		tank.capacity = 100f;
		tank.contents = 50f;
		if (wings)
			foreach (bool front in new[] { true, false })
				Wing(g, front);
	}

	static Wing Wing(GameObject g, bool front)
	{
		Wing w = g.AddComponent<Wing>();
		w.isFront = front;
		w.efficacy = w.impactDamage = Flat(1f);
		return w;
	}

	static GameObject TyreSet(string name)
	{
		GameObject set = Child(templates, name);
		set.AddComponent<MeshRenderer>().sharedMaterials = new Material[3];
		Handling(set);
		foreach (string wheel in RepairChoice.wheelNames)
			Tyre(Child(set, wheel));
		return set;
	}

	static CorneringCurve Handling(GameObject g)
	{
		CorneringCurve c = g.AddComponent<CorneringCurve>();
		float[] grip = new float[100];
		for (int i = 0; i < grip.Length; i++)
			grip[i] = Mathf.Lerp(90f, 20f, i / 99f);
		c.corneringData = new[] { new HandlingProfile { gripCurve = grip } };
		return c;
	}

	static Tyre Tyre(GameObject g)
	{
		g.AddComponent<WheelCollider>();
		Tyre t = g.AddComponent<Tyre>();
		t.performanceCurve = t.moistureMod = t.extremum = t.powerCurve = Flat(1f);
		// Grip falls off as the tyre wears.
		t.stiffness = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(100f, 0.5f));
		t.wearFactor = 1f;
		t.blowOut = 110f;
		Child(Child(g, "Hub"), "Rim");
		Child(g, "VFX_DAMAGE_Brakes", false);
		return t;
	}

	/// <summary>
	/// A car as its prefab holds it: the body with its parts on the root, the chassis with its world
	/// colliders, the wings, the four wheels, the helmet, the name plate and the slipstream trigger.
	/// </summary>
	static GameObject Car(GameObject parent, string name, bool player)
	{
		GameObject car = Child(parent, name, !player);
		Vehicle v = car.AddComponent<Vehicle>();
		v.rigid = car.AddComponent<Rigidbody>();
		car.AddComponent<RecordRigid>().rigid = v.rigid;
		Parts(car, false);
		v.engine = car.GetComponent<Engine>();
		v.gearbox = car.GetComponent<Gearbox>();
		v.brakes = car.GetComponent<Brakes>();
		v.chassis = car.GetComponent<Chassis>();
		v.fuelTank = car.GetComponent<FuelTank>();
		v.slipstream = car.AddComponent<Slipstream>();
		v.slipstream.capacity = 100f;
		v.slipstream.consumptionRate = 1f;
		v.slipstream.boost = 1.2f;
		v.steering = car.AddComponent<Steering>();
		v.steering.mappingLowSpeed = v.steering.mappingHighSpeed = new AnimationCurve(new Keyframe(-1f, -1f), new Keyframe(1f, 1f));
		v.steering.highSpeed = 60f;
		v.traction = car.AddComponent<TractionControl>();
		v.trackCounter = car.AddComponent<TrackDistanceCounter>();
		if (player)
		{
			v.wearMonitor = car.AddComponent<WearMonitor>();
			v.wearMonitor.engineWearScale = v.wearMonitor.brakesWearScale = v.wearMonitor.gearboxWearScale = v.wearMonitor.suspensionWearScale = 1f;
			car.AddComponent<PlayerMechanicalFailure>();
			car.AddComponent<ResetCarMonitor>();
		}
		else
			car.AddComponent<MechanicalFailure>();
		Handling(car);
		Child(car, "VFX_Tail_Light");
		GameObject chassis = Child(car, "Car_chasis");
		chassis.AddComponent<MeshFilter>();
		chassis.AddComponent<MeshRenderer>();
		v.carCollider = chassis.AddComponent<BoxCollider>();
		Child(chassis, "WorldColliderL").AddComponent<BoxCollider>();
		Child(chassis, "WorldColliderR").AddComponent<BoxCollider>();
		v.frontWing = Wing(Child(car, "FrontWing"), true);
		v.rearWing = Wing(Child(car, "RearWing"), false);
		v.wheels = new Tyre[4];
		for (int i = 0; i < 4; i++)
			v.wheels[i] = Tyre(Child(car, RepairChoice.wheelNames[i]));
		v.gearbox.wheels = Array.ConvertAll(v.wheels, t => t.GetComponent<WheelCollider>());
		CarControl control = car.AddComponent<CarControl>();
		control.vehicle = v;
		control.playerId = player ? 0 : -1;
		// The AI's prefab drives itself, with the second driver.
		control.selfDrive = !player;
		control.aiVersion = 2;
		control.helmet = Child(car, "Helmet");
		control.axleInfos = new List<AxleInfo>
		{
			new AxleInfo { leftWheel = v.gearbox.wheels[3], rightWheel = v.gearbox.wheels[1], steering = true },
			new AxleInfo { leftWheel = v.gearbox.wheels[2], rightWheel = v.gearbox.wheels[0], motor = true },
		};
		control.maxSteeringAngle = 20f;
		v.control = control;
		v.driverInfo = NamePlate(car);
		GiveSlipstream give = Child(car, "Slipstream").AddComponent<GiveSlipstream>();
		give.vehicle = v;
		give.gameObject.AddComponent<BoxCollider>();
		return car;
	}

	static DriverInfo NamePlate(GameObject parent)
	{
		return Wire(Child(parent, "DriverInfo").AddComponent<DriverInfo>());
	}

	// ---- the racing contexts ----

	static void Contexts()
	{
		GameObject g = Inactive("RacingContextManager");
		RacingContextManager rcm = g.AddComponent<RacingContextManager>();
		rcm.racingContexts = new List<RacingContext>();
		rcm.outlineOverlays = new GameObject[4];
		rcm.viewportConfigs = new RacingContextManager.ViewportConfigs[5];
		for (int i = 0; i < 5; i++)
			rcm.viewportConfigs[i].viewports = new Rect[4];
		for (int i = 0; i < 4; i++)
		{
			rcm.outlineOverlays[i] = Child(g, "Outline" + i);
			RacingContext rc = Child(g, "RC" + (i + 1), false).AddComponent<RacingContext>();
			rc.playerIndex = i;
			rc.steeringSensitivity = new FloatTweak { value = 15f };
			rc.raceCamera = Child(rc.gameObject, "RaceCamera").AddComponent<FollowCam>();
			rc.raceCamera.gameObject.AddComponent<Hullabalistener>();
			Child(rc.raceCamera.gameObject, "Camera").AddComponent<Camera>();
			rc.raceCamera.configs = new[] { new CamConfig(), new CamConfig(), new CamConfig(), new CamConfig(), new CamConfig() };
			rc.raceCamera.overrideConfigs = new BespokeCamConfig[0];
			rc.raceCamera.chosenConfig = TWK._ChosenCamera;
			Wire(rc.raceCamera);
			rc.raceCamera.racingContext = rc;
			rcm.racingContexts.Add(rc);
		}
		RacingContext player = rcm.racingContexts[0];
		Wire(player);
		player.brightText = player.midText = player.darkText = new TMP_Text[0];
		player.colourisedMeshes = new MeshRenderer[0];
		player.hudCanvas.gameObject.AddComponent<Animator>();
		player.feedback = Wire(Child(player.gameObject, "Feedback").AddComponent<InRaceFeedback>());
		player.feedback.racingContext = player;
		player.feedback.barMaterial = NewMaterial();
		player.carBlip = Child(player.gameObject, "CarBlip").AddComponent<CarBlip>();
		player.carBlip.racingContext = player;
		foreach (string icon in new[] { "carIconTemplate", "thisPlayerCarIconTemplate", "playerCarIconTemplate", "targetCarIconTemplate" })
			typeof(CarBlip).GetField(icon).SetValue(player.carBlip, Child(templates, icon).AddComponent<Image>().gameObject);
		Wire(player.carBlip);
		// The HUD, under the HUD camera: the lap clock, the respawn button, the position readout
		// and the checkpoint panel.
		GameObject hud = Child(player.hudCamera.gameObject, "HUDCanvas");
		Wire(Child(hud, "RaceTimer").AddComponent<RaceTimer>()).racingContext = player;
		Wire(Child(hud, "Respawn").AddComponent<RespawnUI>()).racingContext = player;
		Child(hud, "POSITION");
		GameObject panel = Child(hud, "Checkpoint");
		Wire(Child(panel, "CHECKPOINT TIMER", false).AddComponent<CheckpointTimer>());
		Texts(Child(panel, "Checkpoints Completed", false), "CPT (TMP)", "SubCPT (TMP)");
		foreach (string shown in new[] { "CheckpointMissed", "Won", "Lost" })
			Child(panel, shown, false);
		// The rain that falls round the player's camera.
		RainMaker rain = Wire(Child(player.gameObject, "Rain").AddComponent<RainMaker>());
		rain.racingContext = player;
		rain.gameObject.AddComponent<MeshFilter>();
		rain.gameObject.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial();
		rain.splashCount = 2;
		rain.bounds = new Vector3(40f, 100f, 40f);
		rain.velocity = new Vector3(0f, 40f, 0f);
		rain.dropletCount = 10;
		// The player's car stands in the scene, ready for its context.
		player.vehicle = Car(null, "PlayerCar", true).GetComponent<Vehicle>();
		player.vehicle.racingContext = player;
		player.vehicle.transform.position = OnCircle(45f, Radius);
		player.vehicle.transform.forward = OnCircle(135f, 1f);
		g.SetActive(true);
	}

	// ---- the pits: the garages along the pit lane, and the player's pit minigame ----

	static void Pits()
	{
		GameObject g = Inactive("PittingTrigger");
		PittingTrigger trigger = g.AddComponent<PittingTrigger>();
		g.AddComponent<BoxCollider>();
		g.transform.position = OnCircle(320f, Radius - 15f);
		// The garage lines run along the lane at the start line; scaled down, they space ten garages three units apart.
		trigger.pitGarageLinesMesh = Child(g, "Pit_Garage_Lines").transform;
		trigger.pitGarageLinesMesh.position = new Vector3(0f, 0f, Radius - 15f);
		trigger.pitGarageLinesMesh.localScale = Vector3.one * 0.1f;
		trigger.resumePoint = Child(g, "ResumePoint").transform;
		trigger.resumePoint.position = OnCircle(30f, Radius - 15f);
		trigger.resumePoint.forward = OnCircle(120f, 1f);
		trigger.garages = new PitGarage[10];
		for (int i = 0; i < 10; i++)
			trigger.garages[i] = Child(g, "Garage" + i).AddComponent<PitGarage>();

		RacingContext rc = RacingContextManager.inst.SinglePlayer;
		PitMinigame pit = Wire(Child(rc.gameObject, "PitMinigame").AddComponent<PitMinigame>());
		pit.racingContext = rc;
		pit.garages = new PitGarage[0];
		Child(pit.gameObject, "UI_Stopwatch").AddComponent<Animation>();
		// The strategy panel offered before the race: a button a strategy, and each stint's forecast.
		foreach (string strategy in new[] { "1H", "1W", "1S", "2S", "2W" })
			Child(pit.strategyCanvas, strategy);
		foreach (GameObject forecast in new[] { pit.lap12Weather, pit.lap34Weather, pit.lap56Weather })
		{
			Child(forecast, "Img_Icon").AddComponent<Image>();
			Texts(forecast, "Text_Percentage");
		}
		rc.pitMinigame = pit;
		foreach (RepairChoice.Subcategory tyres in new[] { RepairChoice.Subcategory.Soft, RepairChoice.Subcategory.Wet })
			Repair(pit, RepairChoice.Category.Tyre, tyres, TWK.RaceData.dryAITyres);
		Repair(pit, RepairChoice.Category.Engine, RepairChoice.Subcategory.None, null);
		g.SetActive(true);
	}

	static RepairChoice Repair(PitMinigame pit, RepairChoice.Category category, RepairChoice.Subcategory tyres, GameObject fitted)
	{
		RepairChoice choice = Wire(Child(pit.gameObject, category + "" + tyres).AddComponent<RepairChoice>());
		choice.racingContext = pit.racingContext;
		choice.category = category;
		choice.subcategory = tyres;
		choice.duration = 2f;
		choice.available = true;
		choice.timerBackground = Child(choice.gameObject, "img_TimerBG");
		choice.timerImage = Child(choice.timerBackground, "Fill").AddComponent<Image>();
		choice.repairedItems = fitted != null ? new[] { tyres == RepairChoice.Subcategory.Wet ? TWK.RaceData.wetAITyres : fitted } : new GameObject[0];
		return choice;
	}

	// ---- PlugNPlay, its race type with the checkpoints, and the rivals' grid ----

	static void PlugNPlayAndRivals()
	{
		GameObject rivals = new GameObject("Rivals");
		for (int i = 1; i <= 9; i++)
			NamePlate(Child(rivals, "Rival" + i));
		new GameObject("InputManager").AddComponent<Rewired.InputManager>();

		GameObject pnp = Inactive("PlugNPlay");
		pnp.AddComponent<PlugNPlay>();
		GameObject type = Child(pnp, "Checkpoint", false);
		RaceType = type.AddComponent<RaceType_Checkpoint>();
		RaceType.startingTime = 60f;
		RaceType.locatorPlayer = Child(type, "LocatorPlayer");
		RaceType.locatorPlayer.transform.position = OnCircle(45f, Radius);
		RaceType.locatorPlayer.transform.forward = OnCircle(135f, 1f);
		RaceType.checkpointsRoot = Child(type, "Checkpoints", false);
		RaceType.checkpointRoute = Child(RaceType.checkpointsRoot, "Route", false);
		// Two checkpoints a lap: two thirds of the way round, and at the start line.
		for (int i = 0; i < 2; i++)
		{
			GameObject cp = Child(RaceType.checkpointRoute, "Checkpoint" + i);
			cp.transform.position = OnCircle(240f + i * 120f, Radius);
			Checkpoint trigger = Child(cp, "Checkpoint_Trigger").AddComponent<Checkpoint>();
			trigger.times = new List<int> { 10, 10, 10 };
			trigger.board0 = Child(cp, "Board0");
			trigger.board1 = Child(cp, "Board1");
			trigger.board0.AddComponent<Rigidbody>();
			trigger.board1.AddComponent<Rigidbody>();
		}
		pnp.SetActive(true);
	}

	// ---- helpers ----

	static AnimationCurve Flat(float value)
	{
		return new AnimationCurve(new Keyframe(0f, value), new Keyframe(1000f, value));
	}

	static Material NewMaterial()
	{
		return (Material)Activator.CreateInstance(typeof(Material), true);
	}

	static GameObject Inactive(string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent.transform, false);
		g.SetActive(active);
		return g;
	}

	static void Texts(GameObject parent, params string[] names)
	{
		foreach (string name in names)
			Child(parent, name).AddComponent<TextMeshProUGUI>();
	}

	/// <summary>
	/// Links each of the component's public fields that a scene links to a plain part (an object, a
	/// camera, a text, an image, an animator, a canvas ...) and that is still unset to a child of
	/// that name holding the part, as the scene's own objects would.
	/// </summary>
	static T Wire<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			object value = f.GetValue(c);
			if (value != null && !(value is UnityEngine.Object o && o == null))
				continue;
			Type t = f.FieldType == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : f.FieldType;
			if (t == typeof(GameObject) || t == typeof(Transform))
				f.SetValue(c, t == typeof(Transform) ? (object)Part(c, f.Name).transform : Part(c, f.Name));
			else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly != typeof(RaceScene).Assembly && t.Assembly != typeof(Vehicle).Assembly)
				f.SetValue(c, Part(c, f.Name).AddComponent(t));
			else if (t == typeof(Material))
				f.SetValue(c, NewMaterial());
		}
		return c;
	}

	static GameObject Part(Component owner, string name)
	{
		GameObject g = Child(owner.gameObject, name);
		g.AddComponent<RectTransform>();
		return g;
	}
}
