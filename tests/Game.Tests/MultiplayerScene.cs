using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// What the multiplayer part of the game holds, as the scenes would: the multiplayer event, the
/// race data by tier and the drivers' records for the whole run, each team's car, and on the menu
/// canvas the players screen (a card a player, its feeds reading that player through a Subtext
/// token), the options screen (two globe locations, Italy and the random pick, with their videos,
/// flags and minimaps; the standings; the continue button) and the leaderboard.
/// </summary>
public static class MultiplayerScene
{
	/// <summary>
	/// What lives for the whole run beside the host's spawns: the multiplayer event with its own
	/// race data (which the results screen reads for every race; the career saves do not keep it), the leagues' race data by tier
	/// (F1 first) and the drivers' records.
	/// </summary>
	public static void BuildPersistent()
	{
		GameObject mp = new GameObject("Multiplayer");
		mp.SetActive(false);
		WorldEvent_Multiplayer e = mp.AddComponent<WorldEvent_Multiplayer>();
		e.raceData = mp.AddComponent<RaceData>();
		e.raceData.addToAll = false;
		e.raceData.pointsForPlacement = new[] { 0, 25, 18, 15, 12, 10, 8, 6, 4, 2, 1 };
		e.playerColourOptions = new[] { Color.red, Color.white, Color.black, Color.yellow };
		e.trackName = "Italy_Circuit";
		e.tier = 5;
		for (int i = 0; i < 4; i++)
			e.driverTLA[i] = "P" + (i + 1) + "X";
		RaceDataLibrary library = mp.AddComponent<RaceDataLibrary>();
		library.tiers = new RaceData[5];
		for (int t = 0; t < 5; t++)
			library.tiers[t] = GameObject.Find("RaceDataF" + (t + 1)).GetComponent<RaceData>();
		TLADatabase records = mp.AddComponent<TLADatabase>();
		records.records = new TLADatabase.TLARecordList { data = new List<TLARecord>() };
		Object.DontDestroyOnLoad(mp);
		mp.SetActive(true);
	}

	/// <summary>
	/// Every team's car, dressed in the stock shell of the upgrade tree, with its driver and body
	/// (the menus strip them), in the team's colours, and its driver's face; and F5's reserve team, the eleventh, which a
	/// multiplayer grid takes when the players hold league teams (it never takes the tenth, the
	/// career player's).
	/// </summary>
	public static void GiveTeamsCars(UpgradeTree tree)
	{
		RaceData f5 = RaceDataLibrary.inst.tiers[4];
		TeamData reserve = new TeamData { teamName = "TeamReserve", shortName = "RES", traits = new TeamTraits(), strategies = new RaceStrategy[0], tierIndex = 4, teamIndex = 10 };
		reserve.driver = new RacingDriver { firstName = "Reserve", lastName = "Driver", teamData = reserve };
		f5.teamsInRace = f5.teamsInRace.Concat(new[] { reserve }).ToArray();
		// A prefab: kept under an inactive holder, so only its copies come alive.
		GameObject prefabs = new GameObject("CarPrefabs");
		prefabs.SetActive(false);
		Object.DontDestroyOnLoad(prefabs);
		GameObject car = Child(prefabs, "CarTemplate");
		Child(car, "Car_chasis").AddComponent<MeshFilter>().sharedMesh = tree.bodyshells[0].rigs[0].mesh;
		Child(car, "Driver");
		car.AddComponent<Rigidbody>();
		Color[] colours = { Color.red, Color.white, Color.black, Color.yellow };
		foreach (RaceData race in RaceDataLibrary.inst.tiers)
			for (int i = 0; i < race.teamsInRace.Length; i++)
			{
				race.teamsInRace[i].carTemplate = car;
				race.teamsInRace[i].driver.appearanceCode = "M,Skin,1";
				race.teamsInRace[i].teamCol1 = race.teamsInRace[i].teamCol2 = colours[i % 4];
			}
	}

	public static void Build()
	{
		GameObject canvas = GameObject.Find("MenuCanvas");
		PlayersScreen(canvas);
		GlobeLocation[] locations = Locations(canvas);
		OptionsScreen(canvas, locations);
		LeaderboardScreen(canvas, locations);
	}

	static void PlayersScreen(GameObject canvas)
	{
		GameObject screen = Child(canvas, "Screen_Multiplayer");
		screen.SetActive(false);
		ScreenMultiplayer players = screen.AddComponent<ScreenMultiplayer>();
		players.playerViewAnim = screen.AddComponent<Animator>();
		players.carPreviewObjects = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject card = Child(screen, "Player_" + (i + 1));
			card.AddComponent<Subtext>().entries = new List<SubtextEntry> { new SubtextEntry { key = "#", value = (i + 1).ToString() } };
			MPlayerSlot slot = card.AddComponent<MPlayerSlot>();
			slot.playerIndex = i;
			slot.screenMultiplayer = players;
			slot.joinDialog = Child(card, "Join");
			slot.optionsBox = Child(card, "Options");
			slot.initialsDialog = Child(card, "Initials");
			slot.readyButtons = Child(card, "Ready");
			slot.initials = new TMP_Text[] { Text(slot.initialsDialog, "Initial_1"), Text(slot.initialsDialog, "Initial_2"), Text(slot.initialsDialog, "Initial_3") };
			slot.splitControllerImage = Child(card, "Img_Split_Controller");
			slot.controllerImage = Child(card, "Img_Controller");
			slot.controllerNumber = Text(card, "Text_Controller");
			// The player's car, without its driver and body; the player's era, TLA, driver,
			// livery and mood.
			ObjectFeed car = UpgradeScene.AddFeed<ObjectFeed>(players.carPreviewObjects[i] = Child(card, "Car_Preview"), "MP#.CarTemplate", Feed.UpdatePolicy.Continuous);
			car.objectFilter = new List<string> { "Driver" };
			car.componentFilter = new List<string> { "Rigidbody" };
			TextFeed(slot.optionsBox, "Text_Era", "Multiplayer.Driver#Era");
			TextFeed(slot.optionsBox, "Text_TLA", "Multiplayer.Driver#TLA");
			UpgradeScene.AddFeed<AppearanceFeed>(Child(slot.optionsBox, "Driver_Head"), "MP#.Appearance", Feed.UpdatePolicy.Continuous);
			Child(slot.optionsBox, "Img_Livery").AddComponent<Image>();
			UpgradeScene.AddFeed<ColourFeed>(slot.optionsBox.transform.Find("Img_Livery").gameObject, "MPSlot#.LiveryA", Feed.UpdatePolicy.Continuous).image = slot.optionsBox.transform.Find("Img_Livery").GetComponent<Image>();
			GameObject mood = Child(slot.optionsBox, "Relationship");
			RelationshipFeed relationship = UpgradeScene.AddFeed<RelationshipFeed>(mood, "MP#.Happiness", Feed.UpdatePolicy.Continuous);
			relationship.background = mood.AddComponent<Image>();
			relationship.text = Text(mood, "Text_Emotion");
			relationship.animator = mood.AddComponent<Animator>();
			relationship.happyEmote = Child(mood, "Happy");
			relationship.neutralEmote = Child(mood, "Neutral");
			relationship.sadEmote = Child(mood, "Sad");
		}
	}

	static GlobeLocation[] Locations(GameObject canvas)
	{
		GameObject globe = Child(canvas, "MP_Globe");
		GameObject flags = Child(globe, "Flags");
		flags.SetActive(false);
		GlobeLocation[] locations = new GlobeLocation[2];
		string[] names = { "Italy", "RDM" };
		for (int i = 0; i < 2; i++)
		{
			GlobeLocation loc = locations[i] = Child(globe, "Marker_" + names[i]).AddComponent<GlobeLocation>();
			loc.locName = names[i];
			loc.locAnimIndex = i;
			loc.locationTitle = "[LOC_" + names[i].ToUpper() + "]";
			loc.locationTrackPrefix = i == 0 ? "Italy_Circuit" : "RDM";
			loc.flag = Child(flags, "Flag_" + names[i]);
			loc.gameObject.AddComponent<Animator>();
		}
		return locations;
	}

	static void OptionsScreen(GameObject canvas, GlobeLocation[] locations)
	{
		GameObject screen = Child(canvas, "Screen_Multiplayer_Options");
		screen.SetActive(false);
		Screen_MultiplayerOptions options = screen.AddComponent<Screen_MultiplayerOptions>();
		options.locations = locations;
		options.globeEntryAnim = screen.AddComponent<Animator>();
		options.globeLocationAnim = Child(screen, "Globe").AddComponent<Animator>();
		options.champButton = Child(screen, "Button_Champ").AddComponent<Animator>();
		options.customButton = Child(screen, "Button_Custom").AddComponent<Animator>();
		options.champTitle = Text(screen, "Text_Champ_Title");
		options.locationName = Text(screen, "Text_Location");
		options.raceCounter = Text(screen, "Text_Race_Counter");
		options.flagParent = Child(screen, "Flag");
		options.videoTV = Child(screen, "Video_TV");
		options.videoList = Child(screen, "Videos");
		foreach (GlobeLocation loc in locations)
			Child(options.videoList, loc.locName).AddComponent<VideoPlayer>();
		GameObject minimap = Child(screen, "Minimap");
		foreach (string path in new[] { "Img_Map/Minimaps/Italy_Circuit", "Img_Mask/Italy_Circuit", "Img_Map_Type/Text_Map_FULL_MRR", "Img_Map_Type/Text_Map_ALT" })
			Path(minimap, "Map_Content/" + path);
		options.minimapHelper = minimap.AddComponent<UIMinimapHelper>();
		RaceEventsList list = Child(screen, "RaceEventsList").AddComponent<RaceEventsList>();
		list.content = Child(list.gameObject, "Content");
		list.content.AddComponent<RectTransform>();
		list.viewport = Child(list.gameObject, "Viewport");
		list.viewport.AddComponent<RectTransform>();
		list.origEntries = new GameObject[0];
		options.raceEventsList = list;
		TextFeed(screen, "Text_Opponents", "MPOpponentString");

		// The standings: a row a player, a row a computer driver.
		options.standingsTable = Child(screen, "Standings");
		GameObject templates = Child(screen, "Templates");
		templates.SetActive(false);
		options.standingsEntry = Child(templates, "Standing_Player");
		options.aiStandingsEntry = Child(templates, "Standing_AI");
		foreach (GameObject row in new[] { options.standingsEntry, options.aiStandingsEntry })
			foreach (string text in new[] { "Text_Number", "Text_Name", "Text_Points", "Text_PosA", "Text_PosB" })
				Text(row, text);
		Child(options.standingsEntry, "Img_Driver").AddComponent<Image>();

		// The continue button makes the multiplayer event the one raced, then continues.
		Button go = Child(screen, "Button_Continue").AddComponent<Button>();
		go.onClick.AddListener(() => CONT.Multiplayer.MakeCurrent(false));
		go.onClick.AddListener(options.ContinueToRace);
	}

	static void LeaderboardScreen(GameObject canvas, GlobeLocation[] locations)
	{
		GameObject screen = Child(canvas, "Screen_Multiplayer_Leaderboard");
		screen.SetActive(false);
		Screen_MultiplayerLeaderboard board = screen.AddComponent<Screen_MultiplayerLeaderboard>();
		board.locations = locations;
		board.locationName = Text(screen, "Text_Location");
		board.noDataText = Child(screen, "Text_No_Data");
		board.flags = Child(screen, "Flags").transform;
		foreach (GlobeLocation loc in locations)
			Child(board.flags.gameObject, loc.locName);
		// The table keeps its header and column titles; a row a driver.
		board.table = Child(screen, "Table");
		Child(board.table, "Header");
		Child(board.table, "Titles");
		GameObject templates = Child(screen, "Templates");
		templates.SetActive(false);
		board.rowTemplate = Child(templates, "Row");
		foreach (string text in new[] { "PosNum", "PosOrdinal", "Text_TLA", "Text_RACES", "Text_RACES_WINS", "Text_LAP_ALT", "Text_LAP_FULL", "Text_LAP_MRR", "Text_POINTS", "Text_TOTAL_TIME", "Text_SCORE" })
		{
			Text(board.rowTemplate, text);
			Child(board.rowTemplate, text.Replace("Text_", "Img_BG_")).AddComponent<Image>();
		}
		Child(board.rowTemplate, "Img_MP_Tab").AddComponent<Image>();
	}

	static void TextFeed(GameObject parent, string name, string key)
	{
		TMP_Text text = Text(parent, name);
		UpgradeScene.AddFeed<TextFeed>(text.gameObject, key, Feed.UpdatePolicy.Continuous).text = text;
	}

	static GameObject Path(GameObject parent, string path)
	{
		foreach (string name in path.Split('/'))
		{
			Transform found = parent.transform.Find(name);
			parent = found != null ? found.gameObject : Child(parent, name);
		}
		return parent;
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
