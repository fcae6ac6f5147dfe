using UnityEngine;
using UnityEngine.UI;
using static HubScene;

/// <summary>
/// What a race scene holds once its race is over, as the scene would: the environment, the
/// feedback overlay, the finished cars (their parts as the race leaves them: the cars are kept
/// off, since the physics stand-in drives nothing) and their results, the racing contexts (the
/// player's holding its car), and the screens that follow the race: results, season
/// leaderboard, finance with its coin and trophy flights, the trophy table, the perk offer, the
/// interview and the championship podium. The events library holds its multiplayer event, as its
/// prefab does.
/// </summary>
public static class PostRaceScene
{
	public static Screen_Finance Finance;
	public static Screen_ResultsInRace Results;
	public static Vehicle PlayerCar;

	/// <summary>
	/// The current league's ten teams finish in their order in the race data, the player's team
	/// moved to playerPosition.
	/// </summary>
	public static void Build(int playerPosition)
	{
		if (CONT.Multiplayer == null)
			Path(WorldEventsLibrary.Inst.gameObject, "Multiplayer").AddComponent<WorldEvent_Multiplayer>();
		GameObject env = Off("Environment");
		env.AddComponent<Environment>().surfaces = new SurfaceData[0];
		env.SetActive(true);
		MenuScreens.FeedbackOverlay();
		Contexts();
		Records(playerPosition);
		ResultsScreen();
		Leaderboard();
		FinanceScreen();
		TrophiesMenu();
		PerkOffer();
		Interview();
		Podium();
	}

	static void Contexts()
	{
		GameObject g = Off("RacingContextManager");
		RacingContextManager manager = g.AddComponent<RacingContextManager>();
		manager.racingContexts = new System.Collections.Generic.List<RacingContext>();
		manager.outlineOverlays = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject c = Off("RacingContext" + i);
			manager.outlineOverlays[i] = Path(g, "Outline" + i);
			RacingContext context = c.AddComponent<RacingContext>();
			context.playerIndex = i;
			context.raceCamera = c.AddComponent<FollowCam>();
			context.mainCamera = c.AddComponent<Camera>();
			context.hudCamera = Path(c, "HUD_Camera").AddComponent<Camera>();
			context.racingLine = Path(c, "Racing_Line");
			context.feedback = c.AddComponent<InRaceFeedback>();
			context.feedback.racingContext = context;
			manager.racingContexts.Add(context);
		}
		// The race made the player's context the one active.
		manager.activeRacingContexts.Add(manager.racingContexts[0]);
		g.SetActive(true);
	}

	static void Records(int playerPosition)
	{
		RaceOutcome.inst.Reset();
		System.Collections.Generic.List<TeamData> order = new System.Collections.Generic.List<TeamData>(TWK.RaceData.teamsInRace);
		order.Remove(TWK.PlayerTeamData);
		order.Insert(playerPosition - 1, TWK.PlayerTeamData);
		foreach (TeamData team in order)
		{
			Vehicle car = Car(team);
			RaceOutcome.RaceRecord record = car.raceRecord = team.raceRecord = new RaceOutcome.RaceRecord { team = team.teamName, teamData = team, vehicle = car, time = 300f + RaceOutcome.inst.records.Count };
			RaceOutcome.inst.VehicleFinished(car);
		}
		PlayerCar = TWK.PlayerTeamData.raceRecord.vehicle;
		PlayerCar.racingContext = RacingContextManager.inst.SinglePlayer;
		PlayerCar.racingContext.vehicle = PlayerCar;
	}

	static Vehicle Car(TeamData team)
	{
		GameObject g = Off("Car_" + team.teamName);
		Vehicle car = g.AddComponent<Vehicle>();
		car.rigid = g.AddComponent<Rigidbody>();
		car.engine = g.AddComponent<Engine>();
		car.chassis = g.AddComponent<Chassis>();
		car.brakes = g.AddComponent<Brakes>();
		car.gearbox = g.AddComponent<Gearbox>();
		car.control = g.AddComponent<CarControl>();
		car.control.team = team;
		car.control.helmet = Path(g, "Helmet");
		car.wheels = new Tyre[4];
		for (int i = 0; i < 4; i++)
		{
			car.wheels[i] = Path(g, "Wheel" + i).AddComponent<Tyre>();
			car.wheels[i].wheel = car.wheels[i].gameObject.AddComponent<WheelCollider>();
		}
		return car;
	}

	static void ResultsScreen()
	{
		GameObject g = new GameObject("RaceResults") { tag = "RaceResults" };
		Results = g.AddComponent<Screen_ResultsInRace>();
		Results.entranceAnim = g.AddComponent<Animator>();
		Results.myCanvas = Path(g, "Canvas").AddComponent<Canvas>();
		Results.myCanvas.gameObject.SetActive(false);
		Results.table = Path(g, "Canvas/Table").transform;
		GameObject templates = Path(g, "Templates");
		templates.SetActive(false);
		GameObject entry = Results.tableEntry = Path(templates, "Entry");
		GameObject ai = Path(entry, "AI");
		GameObject player = Path(entry, "Player");
		Path(entry, "MP").SetActive(false);
		foreach (string text in new[] { "Text_DRIVER", "Text_TEAM", "Text_TIME" })
		{
			Text(ai, text);
			Text(player, text);
		}
		foreach (GameObject pos in new[] { ai, Path(player, "POS_WithTab"), Path(player, "POS_NoTab") })
		{
			Text(pos, "Text_PodiumSlot_PosA");
			Text(pos, "Text_PodiumSlot_PosB");
		}
		Path(ai, "Img_Pink_Tab");
		Results.blankEntry = Path(templates, "Blank");
	}

	static void Leaderboard()
	{
		GameObject g = Off("SeasonLeaderboard");
		g.tag = "SeasonLeaderboard";
		Screen_SeasonLeaderboard board = g.AddComponent<Screen_SeasonLeaderboard>();
		board.enabled = false;
		board.canvas = Path(g, "Canvas").AddComponent<Canvas>();
		board.canvas.gameObject.SetActive(false);
		Path(g, "Canvas/Table/Content");
		g.SetActive(true);
	}

	static void FinanceScreen()
	{
		GameObject g = new GameObject("RaceFinance") { tag = "RaceFinance" };
		Screen_Finance f = Finance = g.AddComponent<Screen_Finance>();
		f.myCanvas = g.AddComponent<Canvas>();
		f.entranceAnim = g.AddComponent<Animator>();
		f.statusAnim = Path(g, "Status").AddComponent<Animator>();
		f.perkUnlockedAnim = Path(g, "Perk_Unlocked").AddComponent<Animator>();
		f.NoSponsorAnim = Path(g, "No_Sponsor").AddComponent<Animator>();
		f.allTrophiesText = Text(g, "Text_All_Trophies");
		f.trophyButton = Path(g, "Button_Trophies").AddComponent<Button>();
		f.continueButton = Path(g, "Button_Continue").AddComponent<Button>();
		f.personalBest = Path(g, "Personal_Best");
		// Coins and trophies fly from their launch points to the bux and trophy counters.
		GameObject items = Path(g, "Items");
		items.SetActive(false);
		f.buxFly = Path(g, "Bux_Counter").AddComponent<ItemFly>();
		f.buxFly.item = Path(items, "Coin");
		f.buxParticle = f.buxFly.gameObject.AddComponent<ParticleSystem>();
		f.trophyFly = Path(g, "Trophy_Counter").AddComponent<ItemFly>();
		f.trophyFly.item = Path(items, "Trophy");
		f.trophyParticle = f.trophyFly.gameObject.AddComponent<ParticleSystem>();
		f.buxLaunchPoint = Point(g, "Bux_Launch");
		f.sponsorBuxLaunchPoint = Point(g, "Sponsor_Launch");
		f.pbBuxLaunchPoint = Point(g, "PB_Launch");
		f.trophyLaunchPoint = Point(g, "Trophy_Launch");
		foreach (string text in new[] { "Text_PosA", "Text_PosB", "Text_Event_Title", "Text_Trophy_Goal", "Text_Trophy_Value" })
			Text(g, text);
		foreach (string part in new[] { "POS", "TICK", "NO_AWARD", "Img_Trophy_BG" })
			Path(g, part);
	}

	static RectTransform Point(GameObject parent, string name)
	{
		RectTransform t = Path(parent, name).AddComponent<RectTransform>();
		t.position = new Vector3(0f, -100f, 0f);
		return t;
	}

	/// <summary>
	/// The trophy table: each league's grid of location slots, the event's five reward rows and
	/// the total.
	/// </summary>
	static void TrophiesMenu()
	{
		GameObject g = Off("TrophiesMenu");
		Path(g, "Canvas").AddComponent<Canvas>().gameObject.SetActive(false);
		g.AddComponent<Animator>();
		Path(g, "F5/Slot_Trophies_Italy/Standard_Slot");
		Path(g, "F5/Slot_Trophies_Italy/Active_Slot").SetActive(false);
		Text(g, "Text_Trophy_Total_Value");
		for (int i = 0; i < 5; i++)
		{
			GameObject row = Path(g, "Rewards/Row" + i);
			row.AddComponent<Animator>();
			row.AddComponent<RewardsRow>();
			Text(row, "Text_Bux_Reward");
			Text(row, "Text_Objective_Desc");
			Path(row, "Img_Trophy_1");
			for (int n = 1; n <= 5 - i; n++)
			{
				Path(row, "Trophies/Img_Trophy_" + n).AddComponent<Image>();
				Path(row, "Trophies/Img_Trophy_BG_" + n).AddComponent<Image>();
			}
		}
		g.SetActive(true);
	}

	/// <summary>
	/// The perk offered for a set of trophies: two perks, each titled and described, hidden.
	/// </summary>
	static void PerkOffer()
	{
		GameObject g = new GameObject("AllTrophiesDilemma") { tag = "AllTrophiesDilemma" };
		Screen_AllTrophiesDilemma offer = g.AddComponent<Screen_AllTrophiesDilemma>();
		offer.myCanvas = Path(g, "Canvas").AddComponent<Canvas>();
		offer.accessories = Path(g, "Accessories");
		foreach (string text in new[] { "Text_Perk1_Title", "Text_Perk2_Title", "Text_Perk1_Desc", "Text_Perk2_Desc" })
			Text(offer.myCanvas.gameObject, text);
		offer.myCanvas.gameObject.SetActive(false);
		offer.accessories.SetActive(false);
	}

	/// <summary>
	/// The interview, whose waterfall of news has nothing to check.
	/// </summary>
	static void Interview()
	{
		GameObject g = Off("Interview");
		Interview interview = g.AddComponent<Interview>();
		interview.interviewWaterfall = Path(g, "Waterfall").AddComponent<Droplet>();
		interview.cameraObject = Path(g, "Camera");
		interview.cameraObject.AddComponent<Camera>();
		interview.cameraObject.SetActive(false);
		interview.interviewTitle = Text(g, "Text_Title");
		interview.interviewText = Text(g, "Text_Body");
		foreach (string option in new[] { "Option1", "Option2" })
		{
			Text(g, option).gameObject.AddComponent<Button>();
		}
		interview.opt1Text = g.transform.Find("Option1").gameObject;
		interview.opt2Text = g.transform.Find("Option2").gameObject;
		g.SetActive(true);
	}

	static void Podium()
	{
		GameObject g = Off("Screen_ChampionshipPodium");
		Screen_ChampionshipPodium podium = g.AddComponent<Screen_ChampionshipPodium>();
		podium.introAnim = g.AddComponent<Animator>();
		podium.carLocator = Path(g, "Car_Locator").transform;
		podium.carLocator.position = new Vector3(0f, 2f, 40f);
		podium.blankTLAMaterial = Blank<Material>();
		Text(g, "Text_Season_Complete");
		Text(g, "Text_Winner_Name");
	}

	static GameObject Off(string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}
}
