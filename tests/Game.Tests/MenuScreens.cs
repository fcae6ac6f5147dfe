using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// What the menu scene holds for the screens around the career, added to the menu canvas that
/// SaveSlotsScene builds, as the scene would: mode select's hover hints, the multiplayer screen,
/// settings and its pages (the credits page's relays start and stop the credits roll), player
/// details and achievements, the store, the upgrade screen the race comes back to, promotion and
/// the hub's hidden tier buttons that reveal a league, the victory credits, the phone call, the
/// match-fixing dialog, the sponsor goals' templates, the trophy room, and the scene's feedback overlay.
/// </summary>
public static class MenuScreens
{
	public static void Build()
	{
		GameObject canvas = GameObject.Find("MenuCanvas");
		ModeSelect(canvas.transform.Find("Screen_Mode_Select").gameObject);
		foreach (string name in new[] { "Screen_Multiplayer", "Dialog_Settings_Terms", "Dialog_Settings_Privacy", "Dialog_Enable_Notifications",
			"Dialog_Settings_Controls", "Screen_Player_Details", "Screen_Achievements", "Screen_Store", "Screen_PreRace_Upgrades", "Screen_All_Tiers_Won" })
			Screen(canvas, name);
		GameObject settings = Screen(canvas, "Screen_Settings");
		settings.AddComponent<Screen_Settings>();
		settings.AddComponent<SettingsHandler>();
		GameObject roll = Child(Screen(canvas, "Screen_Credits"), "Credits_Roll");
		roll.SetActive(false);
		Relay("CreditsIn", () => roll.SetActive(true));
		Relay("CreditsOut", () => roll.SetActive(false));
		Screen(canvas, "Screen_Promotion").AddComponent<Animator>();
		HubScene.Text(Screen(canvas, "Dialog_PhoneCall"), "Text_Body");
		HubScene.Text(Screen(canvas, "Dialog_CaughtMatchFixing"), "Text_Body_HALF");
		Child(canvas, "Goals").AddComponent<Goals>();
		GameObject dummies = new GameObject("Buttons_Tier_Select_DUMMIES");
		Child(dummies, "Parent").SetActive(false);
		for (int t = 1; t <= 5; t++)
		{
			GameObject button = HubScene.Path(dummies, "Parent/Button_RaceTier " + t);
			button.SetActive(false);
			button.AddComponent<Animator>();
		}
		TrophyRoom();
		FeedbackOverlay();
	}

	/// <summary>
	/// The trophy room: a shelf of three trophies (finishing a season, the bux count, F5's set),
	/// and the shelf of winning cars, one a league from F5 to F1. Each place has its camera; the
	/// room's camera eases between the zoomed-out view and them.
	/// </summary>
	static void TrophyRoom()
	{
		GameObject g = new GameObject("Trophy_Room");
		g.SetActive(false);
		TrophyRoomDisplay room = g.AddComponent<TrophyRoomDisplay>();
		room.leftEnd = Child(g, "Left_End").transform;
		room.leftEnd.position = new Vector3(-10f, 0f, 0f);
		room.trophyCam = Child(g, "Trophy_Cam").AddComponent<Camera>();
		room.zoomedOutCam = Child(g, "Zoomed_Out_Cam").AddComponent<Camera>();
		room.zoomedOutCam.transform.position = new Vector3(0f, 1f, -20f);
		room.lockedMaterial = HubScene.Blank<Material>();
		room.inspectedMaterial = HubScene.Blank<Material>();
		room.newAwardMaterial = HubScene.Blank<Material>();
		room.title = HubScene.Text(g, "Text_Title");
		room.body = HubScene.Text(g, "Text_Body");
		room.progressBar = Child(g, "Progress");
		Child(room.progressBar, "Fill").AddComponent<UnityEngine.UI.Image>();
		room.flagImage = Child(g, "Flag").AddComponent<UnityEngine.UI.Image>();
		room.shelves = new List<TrophyRoomDisplay.Shelf>();
		foreach (string[] ids in new[] { new[] { "FinishSeason", "BuxCount", "RinseF5" }, new[] { "Car5", "Car4", "Car3", "Car2", "Car1" } })
		{
			TrophyRoomDisplay.Shelf shelf = new TrophyRoomDisplay.Shelf { locations = new List<TrophyRoomDisplay.Location>() };
			foreach (string id in ids)
			{
				GameObject target = Child(g, id);
				target.transform.position = new Vector3(shelf.locations.Count * 2f, room.shelves.Count * 2f, 0f);
				target.AddComponent<MeshRenderer>();
				Camera camera = Child(target, "Cam").AddComponent<Camera>();
				camera.transform.position = target.transform.position + new Vector3(0f, 0f, -3f);
				shelf.locations.Add(new TrophyRoomDisplay.Location { target = target, camera = camera, applyMaterials = true });
			}
			room.shelves.Add(shelf);
		}
	}

	/// <summary>
	/// The overlay that shows feedback over the scene: menus and race scenes each hold one.
	/// </summary>
	public static void FeedbackOverlay()
	{
		GameObject g = new GameObject("Feedback");
		g.SetActive(false);
		g.AddComponent<Feedback>().overlayCam = Child(g, "OverlayCam").AddComponent<Camera>();
		g.SetActive(true);
	}

	/// <summary>
	/// What the prefabs hold beyond the host's least data, for a change of league: the car colour
	/// table up to a new league's default colours (19 and 20), the cosmetic shells (each league's
	/// basic one is 3 apart), the teams' car templates whose chassis the upgrade tree knows, and
	/// F4's grand prix in Italy.
	/// </summary>
	public static void LeaguePrefabData()
	{
		while (CarColourTable.inst.liveryColours.Count < 21)
			CarColourTable.inst.liveryColours.Add(Color.grey);
		UpgradeTree.inst.cosmeticShells = new CosmeticShell[15];
		for (int i = 0; i < 15; i++)
			UpgradeTree.inst.cosmeticShells[i] = new CosmeticShell();
		WorldEvent_GP gp = HubScene.Path(WorldEventsLibrary.Inst.gameObject, "Italy/F4").AddComponent<WorldEvent_GP>();
		gp.trackName = "Italy_Circuit";
		gp.tier = 4;
		Mesh chassis = new Mesh();
		UpgradeTree.inst.chassisMeshToBodyshellIndex[chassis] = new Vector2Int(3, 0);
		GameObject prefabs = new GameObject("Car_Templates");
		prefabs.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(prefabs);
		foreach (RaceData race in UnityEngine.Object.FindObjectsOfType<RaceData>())
			foreach (TeamData team in race.teamsInRace)
			{
				team.carTemplate = Child(prefabs, "Car_" + team.teamName);
				Child(team.carTemplate, "Car_chasis").AddComponent<MeshFilter>().sharedMesh = chassis;
			}
	}

	static void ModeSelect(GameObject screen)
	{
		ScreenModeSelect s = screen.AddComponent<ScreenModeSelect>();
		s.careerHT = Child(screen, "Button_Career").AddComponent<HoverTrigger>();
		s.multiplayerHT = Child(screen, "Button_Multiplayer").AddComponent<HoverTrigger>();
		s.hintDef = Child(screen, "Hint_Default");
		s.hintCareer = Child(screen, "Hint_Career");
		s.hintMultiplayer = Child(screen, "Hint_Multiplayer");
	}

	static void Relay(string name, UnityAction action)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		ActionRelay relay = g.AddComponent<ActionRelay>();
		relay.action = new UnityEvent();
		relay.action.AddListener(action);
		g.SetActive(true);
	}

	/// <summary>
	/// A screen of the canvas, off until the menu stack shows it.
	/// </summary>
	public static GameObject Screen(GameObject canvas, string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.transform.SetParent(canvas.transform, false);
		return g;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		return g;
	}
}

/// <summary>
/// A saved career whose menu scene holds the screens around the career too.
/// </summary>
public abstract class MenuFixture : HubFixture
{
	protected override void BuildMenuScene()
	{
		base.BuildMenuScene();
		MenuScreens.Build();
	}
}
