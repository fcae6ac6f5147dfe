using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// The race scene (RaceScene, RaceHudScene) made ready for a multiplayer race, as its scene would
/// hold it: the multiplayer event made current with the player's team and a second player's
/// (the team that the multiplayer grid gives the second slot), the second player's context wired
/// as the first's (its car, cameras, HUD canvas, feedback and pit minigame), each context's
/// multiplayer HUD with its end-race timer, the name tags a player's car hangs over the other's,
/// and the drivers' records the race's intro reads.
/// </summary>
public static class MultiplayerRaceScene
{
	public static RacingContext Two { get { return RacingContextManager.inst.PlayerTwo; } }

	public static RaceType_Multiplayer Build(int laps, float aiCars = 0f)
	{
		RaceType_Multiplayer mp = RaceHudScene.Build<WorldEvent_Multiplayer, RaceType_Multiplayer>("Multiplayer", laps, false, e =>
		{
			e.pitting = 0;
			e.aICars = aiCars;
			e.driverColours = new[] { Color.red, Color.yellow, Color.clear, Color.clear };
			for (int i = 0; i < 4; i++)
				e.driverTLA[i] = "P" + (i + 1) + "X";
		});
		WorldEvent_Multiplayer ev = CONT.Multiplayer;
		// The second slot drives the league team that the grid keeps for it, just below the first's,
		// its car in the upgrade tree's stock shell (which the tree knows by its chassis mesh).
		TeamData team = ev.playerTeamData[1] = TWK.RaceData.teamsInRace[8];
		Mesh shell = UpgradeTree.inst.bodyshells[0].rigs[0].mesh = new Mesh();
		UpgradeTree.inst.chassisMeshToBodyshellIndex[shell] = new Vector2Int(0, 0);
		team.carTemplate = RaceHudScene.Child(null, "Team8Car", false);
		RaceHudScene.Child(team.carTemplate, "Car_chasis").AddComponent<MeshFilter>().sharedMesh = shell;
		team.teamCol1 = Color.green;
		ev.playerCount = 2;
		new GameObject("TLADatabase").AddComponent<TLADatabase>().records = new TLADatabase.TLARecordList { data = new System.Collections.Generic.List<TLARecord>() };
		RacingContextManager rcm = RacingContextManager.inst;
		rcm.driverInfoTrackerPlayer = rcm.driverInfoTrackerMPAI = rcm.driverInfoTrackerAI;
		Context(Two);
		foreach (RacingContext rc in new[] { RaceScene.Context, Two })
			RaceHudScene.Child(rc.multiplayerHUD, "END RACE TIMER", false);
		return mp;
	}

	static void Context(RacingContext rc)
	{
		RaceHudScene.Wire(rc);
		rc.brightText = rc.midText = rc.darkText = new TMP_Text[0];
		rc.colourisedMeshes = new MeshRenderer[0];
		rc.hudCanvas.gameObject.AddComponent<Animator>();
		rc.feedback = RaceHudScene.Wire(RaceHudScene.Child(rc.gameObject, "Feedback").AddComponent<InRaceFeedback>());
		rc.feedback.racingContext = rc;
		rc.feedback.barMaterial = RaceScene.Context.feedback.barMaterial;
		rc.feedback.gameObject.AddComponent<RectTransform>();
		rc.feedback.canvas = rc.feedback.gameObject.AddComponent<Canvas>();
		rc.feedback.emoteTemplate.AddComponent<LocationTracker>();
		rc.feedback.emoteTemplate.AddComponent<TextMeshProUGUI>();
		// The minimap's blips, from the same icons as the first player's.
		CarBlip blip = rc.carBlip = RaceHudScene.Child(rc.gameObject, "CarBlip").AddComponent<CarBlip>();
		blip.racingContext = rc;
		foreach (string icon in new[] { "carIconTemplate", "thisPlayerCarIconTemplate", "playerCarIconTemplate", "targetCarIconTemplate" })
			typeof(CarBlip).GetField(icon).SetValue(blip, typeof(CarBlip).GetField(icon).GetValue(RaceScene.Context.carBlip));
		RaceHudScene.Wire(blip);
		GameObject hud = RaceHudScene.Child(rc.hudCamera.gameObject, "HUDCanvas");
		RaceHudScene.Wire(RaceHudScene.Child(hud, "RaceTimer").AddComponent<RaceTimer>()).racingContext = rc;
		RaceHudScene.Child(hud, "POSITION");
		// The second player's car, as the scene holds the first's, driven by its own controller.
		GameObject car = (GameObject)typeof(RaceScene).GetMethod("Car", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null, "PlayerCar" + (rc.playerIndex + 1), true });
		rc.vehicle = car.GetComponent<Vehicle>();
		rc.vehicle.racingContext = rc;
		rc.vehicle.control.playerId = rc.playerIndex;
		rc.vehicle.transform.position = RaceScene.Player.transform.position;
		rc.vehicle.transform.rotation = RaceScene.Player.transform.rotation;
		PitMinigame pit = RaceHudScene.Wire(RaceHudScene.Child(rc.gameObject, "PitMinigame").AddComponent<PitMinigame>());
		pit.racingContext = rc;
		pit.garages = new PitGarage[0];
		rc.pitMinigame = pit;
	}

	/// <summary>
	/// Starts the race from the grid: the flow turns the race type on, the intro's news is
	/// dismissed as its button would, and the steps run until the race is on.
	/// </summary>
	public static void Start()
	{
		FlowPump.inst.current = new F_Racing();
		StandInEngine.Steps(5);
		PitWallNews.inst.DismissNews();
		for (int i = 0; i < 600 && TWK.RaceState != "Racing"; i++)
			StandInEngine.Step();
	}
}
