using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a track's scene holds for the race flows, as the scene would: the PlugNPlay with its race
/// types (off until one is chosen), the results and finance screens, the podiums with what their
/// sequence looks up, and the cars as the race leaves them once they have crossed the line.
/// </summary>
public static class RaceEndScene
{
	public static void Build(params string[] raceTypes)
	{
		GameObject pnp = new GameObject("PlugNPlay");
		pnp.SetActive(false);
		pnp.AddComponent<PlugNPlay>();
		foreach (string raceType in raceTypes)
			Child(pnp, raceType).SetActive(false);
		Results();
		Finance();
		Podiums();
	}

	/// <summary>
	/// The feedback overlay, which lives for the whole run.
	/// </summary>
	public static void BuildFeedback()
	{
		Feedback feedback = new GameObject("Feedback").AddComponent<Feedback>();
		feedback.overlayCam = feedback.gameObject.AddComponent<Camera>();
		UnityEngine.Object.DontDestroyOnLoad(feedback.gameObject);
	}

	public static GameObject RaceType(string name)
	{
		return UnityEngine.Object.FindObjectOfType<PlugNPlay>(true).transform.Find(name).gameObject;
	}

	/// <summary>
	/// The results table's row: the AI, single player and multiplayer faces.
	/// </summary>
	static void Results()
	{
		GameObject results = new GameObject("Results") { tag = "RaceResults" };
		Screen_ResultsInRace r = results.AddComponent<Screen_ResultsInRace>();
		r.entranceAnim = results.AddComponent<Animator>();
		r.myCanvas = Child(results, "Canvas").AddComponent<Canvas>();
		r.myCanvas.gameObject.SetActive(false);
		r.table = Child(results, "Table").transform;
		GameObject templates = Child(results, "Templates");
		templates.SetActive(false);
		r.tableEntry = Child(templates, "Row");
		foreach (string row in new[] { "AI", "Player", "MP" })
		{
			GameObject face = Child(r.tableEntry, row);
			face.SetActive(false);
			foreach (string text in new[] { "Text_DRIVER", "Text_TEAM", "Text_TIME", "Text_POINTS", "Text_LAP", "Text_MP_Player_Number" })
				Text(face, text);
			if (row != "Player")
				PositionTexts(face);
		}
		foreach (string pos in new[] { "POS_WithTab", "POS_NoTab" })
			PositionTexts(Child(r.tableEntry.transform.GetChild(1).gameObject, pos));
		r.blankEntry = Child(templates, "Blank");
	}

	static void PositionTexts(GameObject parent)
	{
		Text(parent, "Text_PodiumSlot_PosA");
		Text(parent, "Text_PodiumSlot_PosB");
	}

	static void Finance()
	{
		GameObject finance = new GameObject("Finance") { tag = "RaceFinance" };
		Screen_Finance f = finance.AddComponent<Screen_Finance>();
		f.myCanvas = Child(finance, "Canvas").AddComponent<Canvas>();
		f.myCanvas.gameObject.SetActive(false);
		f.entranceAnim = finance.AddComponent<Animator>();
		f.statusAnim = f.perkUnlockedAnim = f.entranceAnim;
		f.buxFly = f.trophyFly = Child(finance, "Bux").AddComponent<ItemFly>();
		f.buxLaunchPoint = f.sponsorBuxLaunchPoint = f.pbBuxLaunchPoint = f.trophyLaunchPoint = Child(finance, "Launch").AddComponent<RectTransform>();
		f.buxParticle = f.trophyParticle = finance.AddComponent<ParticleSystem>();
		f.trophyButton = Child(finance, "Button_Trophies").AddComponent<Button>();
		f.continueButton = Child(finance, "Button_Continue").AddComponent<Button>();
		f.allTrophiesText = Text(finance, "Text_All_Trophies");
		foreach (string text in new[] { "Text_PosA", "Text_PosB", "Text_Event_Title", "Text_Trophy_Goal", "Text_Trophy_Value" })
			Text(finance, text);
		foreach (string part in new[] { "POS", "TICK", "NO_AWARD", "Img_Trophy_BG" })
			Child(finance, part);
	}

	/// <summary>
	/// The podiums and what their sequence reaches: the position tracker (stopped, no car in its
	/// race order here), the screen transition, and the racing contexts of up to four players
	/// with their cameras, the first two in the race.
	/// </summary>
	static void Podiums()
	{
		PodiumGroup group = new GameObject("Podiums").AddComponent<PodiumGroup>();
		group.podium = Podium(group.gameObject, "Podium");
		group.podium_rival = Podium(group.gameObject, "Podium_Rival");
		PositionTracker tracker = new GameObject("PositionTracker").AddComponent<PositionTracker>();
		tracker.carsInRaceOrder = new Vehicle[0];
		tracker.enabled = false;
		new GameObject("Transition") { tag = "FSTransition" }.AddComponent<Animator>();

		GameObject manager = new GameObject("RacingContextManager");
		manager.SetActive(false);
		RacingContextManager m = manager.AddComponent<RacingContextManager>();
		m.racingContexts = new List<RacingContext>(new RacingContext[4]);
		m.outlineOverlays = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject player = Child(manager, "Player" + (i + 1));
			player.SetActive(false);
			RacingContext rc = m.racingContexts[i] = player.AddComponent<RacingContext>();
			rc.playerIndex = i;
			rc.raceCamera = player.AddComponent<FollowCam>();
			rc.mainCamera = rc.hudCamera = player.AddComponent<Camera>();
			rc.racingLine = Child(player, "RacingLine");
			m.outlineOverlays[i] = Child(manager, "Outline" + (i + 1));
			if (i < 2)
				m.activeRacingContexts.Add(rc);
		}
		manager.SetActive(true);
	}

	static PodiumSequence Podium(GameObject parent, string name)
	{
		GameObject podium = Child(parent, name);
		podium.SetActive(false);
		Child(podium, "Overlay").AddComponent<Canvas>();
		return podium.AddComponent<PodiumSequence>();
	}

	/// <summary>
	/// What the race type records as the cars cross the line, in order: each car parked with its
	/// record (three laps, the later the slower), the players' cars driven through their racing
	/// contexts.
	/// </summary>
	public static void CarsFinish(RaceData race, IList<TeamData> order, params TeamData[] players)
	{
		for (int i = 0; i < order.Count; i++)
		{
			TeamData team = order[i];
			GameObject car = new GameObject("Car_" + team.teamName);
			car.SetActive(false);
			Vehicle v = car.AddComponent<Vehicle>();
			v.trackCounter = car.AddComponent<TrackDistanceCounter>();
			v.trackCounter.bestLapTime = 30f + i;
			int player = Array.IndexOf(players, team);
			if (player >= 0)
			{
				v.racingContext = RacingContextManager.inst != null ? RacingContextManager.inst.racingContexts[player] : car.AddComponent<RacingContext>();
				v.racingContext.vehicle = v;
				v.racingContext.tla = CONT.Multiplayer.driverTLA[player];
			}
			v.raceRecord = team.raceRecord = new RaceOutcome.RaceRecord { team = team.teamName, teamData = team, vehicle = v, time = 90f + i, lapCount = 3 };
			v.raceRecord.teamIndexInRaceData = Array.IndexOf(race.teamsInRace, team);
			for (int lap = 0; lap < 3; lap++)
				v.raceRecord.SetLapTime(lap, 30f + i);
			RaceOutcome.inst.VehicleFinished(v);
		}
	}

	static TMP_Text Text(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<TextMeshProUGUI>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		return g;
	}
}
