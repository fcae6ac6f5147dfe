using System;
using UnityEngine;
using Xunit;

// Job: the race's views. The track map draws the circuit and its pit lane to the map's scale,
// trackside marks nudge a car's progress, objects follow the car, cameras take the view in turn.
public class RaceViewTests : GameFixture
{
	[Fact]
	public void TheMapFitsTheCircuitAndNudgesAndFollowersTrackTheCar()
	{
		StartGame();
		RaceScene.Build();
		TrackMap map = UnityEngine.Object.FindObjectOfType<TrackMap>();
		Transform follower = new GameObject("Follower").AddComponent<TrackTransform>().transform;
		follower.GetComponent<TrackTransform>().target = RaceScene.Player.transform;
		RaceScene.Start();
		Vehicle player = RaceScene.Player;

		// The map is a ribbon of two vertices a grain (and a pair closing the loop), scaled so that
		// the circuit's longest span (its diameter) is the map's size, and turned along it.
		int grains = Waypoint.track.points.Length;
		Assert.Equal(grains * 2 + 2, map.mapMesh.vertices.Length);
		Assert.InRange(1f / map.invscale, 2f * RaceScene.Radius - 2f, 2f * RaceScene.Radius + 1f);
		Assert.Equal(map.invscale, Environment.inst.invTrackScale);
		foreach (Vector3 v in map.mapMesh.vertices)
			Assert.InRange(v.magnitude, 0f, 1.2f);
		Assert.Equal(map.mapMesh.vertices[0], map.mapMesh.vertices[grains * 2]);
		// The pit lane's ribbon is built too, and the racing line is told it may draw.
		Assert.NotNull(map.pitMesh);
		Assert.True(ReadySteady.Check("R_RacingLine"));

		// A follower stands where the car is after the frame's moves.
		RaceScene.Drive(0.5f, (player, 60f));
		Assert.Equal(player.transform.position, follower.position);
		Assert.Equal(player.transform.rotation, follower.rotation);

		// A nudge mark moves the car's progress up to its mark, never back, and on later laps too.
		NudgeTrackPosition nudge = new GameObject("Nudge").AddComponent<NudgeTrackPosition>();
		nudge.nudgeTo = 100f;
		TrackDistanceCounter counter = player.trackCounter;
		// The mark is moved on by whole laps to within 512 grains of the car: a circuit of a
		// thousand grains shows it on the next lap.
		Environment.inst.trackLength = 1000;
		foreach ((float at, float after) in new[] { (50f, 100f), (150f, 150f), (1020f, 1100f) })
		{
			counter.racePosition.y = at;
			nudge.SendMessage("OnTriggerEnter", player.carCollider);
			Assert.Equal(after, counter.racePosition.y);
		}
		// What is not a car is let by.
		nudge.SendMessage("OnTriggerEnter", RaceScene.Surface);
	}
}

// The cameras: trackside cameras take the race camera's view (a spectator's or a dash or shoulder
// spell), held tilt leans the race camera, the intro animation clears the press-to-continue once,
// the camera state picks a camera, a pinned viewport shifts its camera to its region, and the
// debug spectator follows a rival.
public class RaceCameraTests : GameFixture
{
	[Fact]
	public void TracksideCamerasTakeTheViewAndTheRaceCamerasFollowIt()
	{
		StartGame();
		RaceScene.Build(aiCars: true);
		FollowCam raceCam = RaceScene.Context.raceCamera;
		SpectatorCam grid = RaceViewScene.Spectator("GridCam", new Vector3(0f, 10f, 100f), 100f, active: true);
		SpectatorCam calm = RaceViewScene.Spectator("CalmCam", new Vector3(100f, 5f, 0f), 100f);
		SpectatorCam busy = RaceViewScene.Spectator("BusyCam", new Vector3(-100f, 5f, 0f), -1f);
		RaceScene.Start();
		Vehicle player = RaceScene.Player;

		// An active camera is every player's view once driving is allowed, without a spell.
		Assert.Equal(new Vector3(0f, 10f, 100f), raceCam.spectatorCamPos);
		Assert.Same(grid.fov, raceCam.spectatorCamFoV);
		Assert.Equal(0, raceCam.dashCam + raceCam.shoulderCam);

		// Passing a camera as a marked car: the race camera spectates from it, aiming at the car
		// and pushed forward along the ground by the camera's forward, its field of view by distance.
		ReadySteady.Go("R_ActivateFollowCam");
		calm.SendMessage("OnTriggerEnter", RaceScene.Player.carCollider);
		Assert.False(raceCam.spectate);
		player.gameObject.AddComponent<Spectacle>().racingContext = RaceScene.Context;
		calm.SendMessage("OnTriggerEnter", RaceScene.Player.carCollider);
		StandInEngine.Step();
		Assert.True(raceCam.spectate);
		Vector3 flat = raceCam.transform.position - new Vector3(100f, 5f, 0f);
		Assert.Equal(5f, new Vector2(flat.x, flat.z).magnitude, 3);
		Assert.Equal(5f, raceCam.transform.position.y, 3);
		Camera view = raceCam.GetComponentInChildren<Camera>();
		Assert.Equal(calm.fov.Evaluate((player.transform.position - raceCam.transform.position).magnitude), view.fieldOfView, 3);
		Assert.False(RaceScene.Context.racingLine.activeSelf);

		// A camera of low priority starts a dash or shoulder spell of two or three passes; each pass
		// counts it down, and the view rides on the car meanwhile.
		raceCam.dashCamOffset = raceCam.shoulderCamOffset = new Vector3(0f, 1f, 0.5f);
		raceCam.dashCamForward = raceCam.shoulderCamForward = Vector3.forward;
		raceCam.dashCamFoV = 70f;
		raceCam.shoulderCamFoV = 80f;
		busy.SendMessage("OnTriggerEnter", RaceScene.Player.carCollider);
		int spell = raceCam.dashCam + raceCam.shoulderCam;
		Assert.InRange(spell, 2, 3);
		StandInEngine.Step();
		Assert.Equal(player.transform.TransformPoint(new Vector3(0f, 1f, 0.5f)), raceCam.transform.position);
		Assert.Equal(raceCam.dashCam > 0 ? 70f : 80f, view.fieldOfView);
		busy.SendMessage("OnTriggerEnter", RaceScene.Player.carCollider);
		Assert.Equal(spell - 1, raceCam.dashCam + raceCam.shoulderCam);
	}

	[Fact]
	public void HeldTiltLeansTheRaceCameraToASteadyAngle()
	{
		StartGame();
		RaceScene.Build();
		// The chosen camera looks up to 20 degrees into the tilt.
		FollowCam raceCam = RaceScene.Context.raceCamera;
		raceCam.configs[raceCam.chosenConfig.value].tiltLookAhead = new AnimationCurve(new Keyframe(-1f, -20f), new Keyframe(1f, 20f));
		RaceScene.Start();
		TWK.TiltLookAhead = 1f;
		// Full tilt held: the view rolls 60 degrees (at the lowest sensitivity), looks ahead, and
		// stays so.
		Transform view = raceCam.GetComponentInChildren<Camera>().transform;
		Vector3 leanedUp = Quaternion.Euler(0f, 20f, -60f) * Vector3.up;
		RaceScene.Input.SetAxisForTest("TiltDirect", 1f);
		for (int block = 0; block < 2; block++)
		{
			StandInEngine.Steps(120);
			Assert.InRange((view.localRotation * Vector3.up - leanedUp).magnitude, 0f, 0.001f);
		}
	}

	[Fact]
	public void IntroSelectorPinnedViewportAndDebugSpectatorTakeTheirViews()
	{
		StartGame();
		RaceScene.Build(aiCars: true);
		// The intro animation: its race type's bool is set; after its first loop the press to
		// continue is cleared, once; one that does not trigger continue leaves it.
		TWK.PressToContinue = 1;
		IntroAnimDirector intro = RaceViewScene.Intro(true);
		IntroAnimDirector still = RaceViewScene.Intro(false);
		StandInEngine.Steps(30);
		Assert.True(intro.GetComponent<Animator>().GetBool(CONT.WorldEvent.RaceType));
		Assert.Equal(1, TWK.PressToContinue);
		StandInEngine.Steps(40);
		Assert.Equal(0, TWK.PressToContinue);
		Assert.False(intro.enabled || still.enabled);

		// A camera shown for the camera states it matches, hidden for any other.
		CameraSelector selector = new GameObject("Selector").AddComponent<CameraSelector>();
		selector.matches = new[] { "Podium", "Grid" };
		selector.camera = new GameObject("SelectedCam").AddComponent<Camera>();
		selector.cameraObject = new GameObject("SelectedRig");
		foreach ((string state, bool shown) in new[] { ("Grid", true), ("Gri", false), ("Podium", true), ("", false) })
		{
			TWK.CameraState = state;
			StandInEngine.Step();
			Assert.Equal(shown, selector.camera.enabled);
			Assert.Equal(shown, selector.cameraObject.activeSelf);
		}

		// A viewport pinned to the right half of a canvas seen straight on: its camera's
		// projection is shifted half a view to the side, and follows the camera's field of view.
		Camera pinned = RaceViewScene.Pin(new Vector2(50f, 100f), new Vector3(25f, 0f, 0f));
		StandInEngine.Step();
		Assert.Equal(-0.5f, pinned.projectionMatrix[0, 2], 4);
		Assert.Equal(0f, pinned.projectionMatrix[1, 2], 4);
		pinned.fieldOfView = 30f;
		StandInEngine.Step();
		Assert.Equal(1f / (float)Math.Tan(15.0 * Math.PI / 180.0), pinned.projectionMatrix[1, 1], 3);
		Assert.Equal(-0.5f, pinned.projectionMatrix[0, 2], 4);

		// Far scenery is culled from the main camera.
		Camera main = new GameObject("MainCam").AddComponent<Camera>();
		main.tag = "MainCamera";
		GameObject far = new GameObject("FarStand");
		Renderer stand = far.AddComponent<MeshRenderer>();
		far.transform.position = new Vector3(500f, 0f, 0f);
		far.AddComponent<DistanceCull>();
		StandInEngine.Step();
		Assert.False(stand.enabled);

		// The debug spectator: a number key hands the player's car to the AI, shows the scenery,
		// marks the car at that place and follows it, and hides the race UI; the next key moves
		// the mark.
		RaceScene.Start();
		GameObject ui = RaceHudScene.Child(RaceScene.Context.gameObject, "Racing_UI_REV3");
		new GameObject("SpectateHack").AddComponent<SpectateHack>();
		Vehicle second = PositionTracker.inst.carsInRaceOrder[2];
		RaceViewScene.Key(KeyCode.Alpha2);
		Assert.True(RaceScene.Player.control.selfDrive);
		Assert.Equal(2, RaceScene.Player.control.aiVersion);
		Assert.True(stand.enabled);
		Assert.NotNull(second.GetComponent<Spectacle>());
		Assert.Same(second, RaceScene.Context.raceCamera.spectatorCamTarget);
		Assert.False(ui.activeSelf);
		StandInEngine.Step();
		Assert.True(stand.enabled);
		Vehicle third = PositionTracker.inst.carsInRaceOrder[3];
		RaceViewScene.Key(KeyCode.Alpha3);
		Assert.Null(second.GetComponent<Spectacle>());
		Assert.NotNull(third.GetComponent<Spectacle>());
		Assert.Same(third, RaceScene.Context.raceCamera.spectatorCamTarget);
	}
}

// The race scene's start: the initialiser spawns the racing contexts (renamed, handed the race
// camera, the player's car on the scene's mark) and the race menus; the car spawner publishes its
// event, upgrades and tier.
public class RaceSceneStartTests : GameFixture
{
	[Fact]
	public void TheInitialiserSpawnsTheContextsOnItsMarkAndTheSpawnerPublishesItsSettings()
	{
		StartGame();
		GameObject raceCam = RaceHudScene.Child(null, "RaceCam", false);
		RaceSceneInitialiser init = RaceViewScene.Initialiser(new Vector3(5f, 0f, 7f), Quaternion.Euler(0f, 90f, 0f));
		GameObject contexts = GameObject.Find("RacingContexts");
		Assert.Equal(raceCam, contexts.GetComponent<CameraSelector>().cameraObject);
		Transform car = contexts.FindInChildren("SinglePlayerRacingContext").FindInChildren("PlayerCarTemplate").transform;
		Assert.Equal(new Vector3(5f, 0f, 7f), car.position);
		Assert.Equal(Quaternion.Euler(0f, 90f, 0f), car.rotation);
		Assert.NotNull(GameObject.Find("RaceMenus"));
		// Grabbing the configuration from the scene: the mark takes the car's place and the camera.
		car.position = new Vector3(-3f, 1f, 2f);
		init.cameraObject = null;
		init.GrabConfigFromScene();
		Assert.Equal(new Vector3(-3f, 1f, 2f), init.transform.GetChild(0).position);
		Assert.Equal(raceCam, init.cameraObject);

		GameObject g = RaceHudScene.Child(null, "AllCarSpawner", false);
		AllCarSpawner spawner = g.AddComponent<AllCarSpawner>();
		spawner.worldEvent = RaceHudScene.Child(g, "Event").AddComponent<WorldEvent_Checkpoint>();
		spawner.settings = RaceHudScene.Child(g, "Upgrades").AddComponent<CarUpgradeSettings>();
		spawner.tier = RaceHudScene.Child(g, "Tier").AddComponent<TierContext>();
		g.SetActive(true);
		StandInEngine.Step();
		Assert.Same(spawner.worldEvent, CONT.WorldEvent);
		Assert.Same(spawner.settings, CONT.Upgrades);
		Assert.Same(spawner.tier, CONT.Tier);
	}
}

// The racing line trainer: a tier's car takes the configuration's parts and the tyre set (its
// sweep of arcs at seven fuel loads is not checked here yet).
public class CorneringTrainerTests : GameFixture
{
	[Fact]
	public void TheTrainerSetsUpItsCarFromTheConfigurationAndTyres()
	{
		StartGame();
		RaceScene.Build();
		Vehicle car = RaceScene.Player;
		// The trainer's scene holds the car awake, with its team.
		car.control.team = TWK.RaceData.teamsInRace[0];
		car.raceRecord = new RaceOutcome.RaceRecord();
		car.gameObject.SetActive(true);
		GameObject tyres = TWK.RaceData.dryAITyres;
		CorneringTrainer trainer = RaceViewScene.Trainer(car, TWK.RaceData.teamsInRace[0].carConfig, tyres.transform);
		StandInEngine.Step();
		// The car takes the configuration's parts and the tier's tyres, the wings a tenth more
		// downforce, no fuel burnt.
		Assert.Equal(20f, Time.timeScale);
		Assert.Equal(0f, car.engine.consumption);
		Assert.Equal("F5_Soft_Wheels", car.wheels[0].tyreTypeName);
		Assert.Same(tyres.GetComponent<CorneringCurve>(), trainer.profile);
	}
}
