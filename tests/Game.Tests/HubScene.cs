using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the menu scene holds for the career hub, as the scene would, added to the menu canvas that
/// SaveSlotsScene builds: the race events screen (the globe with the Italy marker, the events list
/// with its grand prix card templates, the location tag, the minimap, the tier buttons), the league
/// screen with its championship and results rows, the race confirmation and repair dialogs, the
/// race roster and pre-race car screens, and the pre-race waterfall.
/// </summary>
public static class HubScene
{
	public static void Build()
	{
		GameObject canvas = GameObject.Find("MenuCanvas");
		RaceEventsScreen(canvas);
		LeagueScreen(canvas);
		foreach (string screen in new[] { "Dialog_Race_Confirmation", "Dialog_Comp_Warning", "Screen_Race_Roster" })
			Child(canvas, screen).SetActive(false);
		PreRaceCarScreen(canvas);
		// The waterfall of pre-race events: a droplet with nothing to check.
		GameObject waterfall = new GameObject("PreRaceWaterfall") { tag = "PreRaceWaterfall" };
		waterfall.AddComponent<PreRaceWaterfall>().waterfall = Child(waterfall, "Droplets").AddComponent<Droplet>();
	}

	static void RaceEventsScreen(GameObject canvas)
	{
		GameObject screen = Child(canvas, "Screen_Race_Events");
		screen.SetActive(false);
		ScreenRaceEvents s = screen.AddComponent<ScreenRaceEvents>();
		s.globeAnimator = screen.AddComponent<Animator>();

		// The globe, with its one location, where the leagues that are ready (F5 and F4) race.
		GlobeControl globe = Child(screen, "Globe").AddComponent<GlobeControl>();
		GameObject marker = Child(globe.gameObject, "Marker_Italy");
		Child(marker, "Img_Crown");
		marker.AddComponent<MeshRenderer>().sharedMaterial = Blank<Material>();
		GlobeLocation italy = marker.AddComponent<GlobeLocation>();
		italy.locName = "Italy";
		italy.locationGPTitle = "[GP_TITLE]";
		italy.flag = Child(marker, "Flag_Italy");
		globe.locs = new[] { italy };
		globe.locationsByTier = new GlobeControl.GlobeLocationOrder[6];
		for (int t = 0; t < 6; t++)
			globe.locationsByTier[t] = new GlobeControl.GlobeLocationOrder { locs = t >= 4 ? new[] { italy } : new GlobeLocation[0] };
		s.globe = globe;
		s.locationCar = Child(screen, "LocationCar").transform;

		// The events list and its card templates.
		RaceEventsList list = Child(screen, "RaceEventsList").AddComponent<RaceEventsList>();
		list.content = Rect(list.gameObject, "Content");
		list.viewport = Rect(list.gameObject, "Viewport");
		GameObject templates = Child(list.gameObject, "Templates");
		templates.SetActive(false);
		list.origEntries = new[] { Card(templates, "Race_Event_GP", 0), Card(templates, "Race_Event_GP_Expanded", 10) };
		s.raceEventsList = list;
		s.unlockLocationText = Text(screen, "Text_Unlock_Location");
		s.flagPreview = Child(screen, "Img_Flag_Preview").AddComponent<Image>();

		// The location tag.
		GameObject tag = s.raceEventTag = Child(screen, "Race_Event_Tag");
		Text(tag, "Tag_Content/Text_TyreWear_Title");
		Text(tag, "Tag_Content/Img_Header/Text_Location");
		foreach (string path in new[] { "Weather/Img_Weather_Sunny", "Weather/Img_Weather_Mixed", "Weather/Img_Weather_Rainy", "Img_Footer/Season Progress/Content",
			"Img_Header/Img_Flag_BG/Img_Mask/Img_Flag", "Img_Footer/Hint_Difficulty_Easy", "Img_Footer/Hint_Difficulty_Medium", "Img_Footer/Hint_Difficulty_Hard",
			"VIDEO/Video_Players", "VIDEO/NSGP_TV" })
			Path(tag, "Tag_Content/" + path);
		GameObject flag = s.SeasonRaceFlag = Child(templates, "Season_Race_Flag");
		Child(flag, "Highlight").AddComponent<Image>();
		Child(flag, "Flag").AddComponent<Image>();

		GameObject minimap = Child(screen, "Minimap");
		foreach (string path in new[] { "Img_Map/Minimaps", "Img_Mask", "Img_Map_Type/Text_Map_FULL_MRR", "Img_Map_Type/Text_Map_ALT" })
			Path(minimap, "Map_Content/" + path);
		s.minimapHelper = minimap.AddComponent<UIMinimapHelper>();

		// The tier buttons, one a league.
		s.buttonsTierSelect = Child(screen, "Buttons_Tier_Select");
		for (int t = 1; t <= 5; t++)
		{
			GameObject button = Path(s.buttonsTierSelect, "Parent/Content/Hor group/Button_RaceTier " + t);
			button.AddComponent<Button>();
			button.AddComponent<Animator>();
		}
		s.buttonRaceTier = Child(screen, "Button_RaceTier");
		Text(s.buttonRaceTier, "No Raycast/Text_Era");
		s.continueButton = Child(screen, "Button_Continue").AddComponent<Button>();
		s.continueButton.onClick.AddListener(list.OnContinueButton);
		s.continueHint = Child(screen, "Continue_Hint");
	}

	/// <summary>
	/// A race event card: its texts, the completed and difficulty parts, and for the expanded card
	/// the personal best and the reward rows (the first half for the goals, the second half for
	/// the goals once completed).
	/// </summary>
	static GameObject Card(GameObject parent, string name, int rewardRows)
	{
		GameObject card = Rect(parent, name);
		RaceEventsListCard c = card.AddComponent<RaceEventsListCard>();
		c.alert = Child(card, "Alert");
		c.trophyEarned = Text(card, "Text_Trophies");
		c.eventTitle = Text(card, "Text_Event_Title");
		c.eventCompleteTitle = Text(card, "Text_Event_Complete_Title");
		Text(card, "Event_Completed/Text_Event_Trophies_Earned");
		Text(card, "Text_Completed");
		Path(card, "Event_Difficulty/Complexity_0").SetActive(false);
		Text(card, "Text_PB_Time");
		Text(card, "Text_PB_Body");
		for (int i = 0; i < rewardRows; i++)
		{
			GameObject row = Child(card, "Reward_Row_" + i);
			row.SetActive(false);
			row.AddComponent<Animator>();
			Text(row, "Text_Bux_Reward");
			Text(row, "Text_Objective_Desc");
			Child(row, "Img_Trophy_1");
			Path(row, "Trophies/Img_Trophy_1").AddComponent<Image>();
			Path(row, "Trophies/Img_Trophy_BG_1").AddComponent<Image>();
			row.AddComponent<RewardsRow>();
		}
		return card;
	}

	/// <summary>
	/// The pre-race car screen: the main screen and its dialogs, the rain preview, and the weather
	/// forecast for each part of the race.
	/// </summary>
	static void PreRaceCarScreen(GameObject canvas)
	{
		GameObject screen = Child(canvas, "Screen_PreRace_Car");
		screen.SetActive(false);
		Screen_PreRaceCar car = screen.AddComponent<Screen_PreRaceCar>();
		car.mainScreen = Child(screen, "Main");
		car.tyreDialog = Child(screen, "Dialog_Tyres");
		car.fuelDialog = Child(screen, "Dialog_Fuel");
		car.aeroDialog = Child(screen, "Dialog_Aero");
		car.strategyDialog = Child(screen, "Dialog_Strategy");
		car.trackInfoDialog = Child(screen, "Dialog_Track_Info");
		Child(car.trackInfoDialog, "Minimaps");
		GameObject rain = Child(screen, "Rain");
		rain.SetActive(false);
		car.rainMesh = rain.AddComponent<RainMaker>();
		car.lap12Weather = Forecast(car.mainScreen, "Weather_Lap12");
		car.lap34Weather = Forecast(car.mainScreen, "Weather_Lap34");
		car.lap56Weather = Forecast(car.mainScreen, "Weather_Lap56");
		car.tyrePreviews = new MeshRenderer[0];
	}

	static GameObject Forecast(GameObject parent, string name)
	{
		GameObject forecast = Child(parent, name);
		Child(forecast, "Img_Icon").AddComponent<Image>();
		Text(forecast, "Text_Percentage");
		return forecast;
	}

	static void LeagueScreen(GameObject canvas)
	{
		GameObject screen = Child(canvas, "Screen_League");
		screen.SetActive(false);
		Screen_LeagueView league = screen.AddComponent<Screen_LeagueView>();
		Screen_ResultsView results = screen.AddComponent<Screen_ResultsView>();
		GameObject templates = Child(screen, "Templates");
		templates.SetActive(false);
		league.panel = Child(screen, "UID_ChampPanel");
		league.championshipPlaceTemplate = Row(templates, "Championship_Place");
		results.panel = Child(screen, "UID_ResultsPanel");
		results.raceResultTemplate = Row(templates, "Race_Result");
		// A row's tyre stints: one set for each count of stops, one to three.
		for (int stops = 1; stops <= 3; stops++)
		{
			GameObject strat = Path(results.raceResultTemplate, "Pit_Strat_" + stops);
			for (int i = 0; i <= stops; i++)
			{
				Text(strat, "Text_Tyre_" + i);
				Child(strat, "Img_Tyre_" + i + "_Col").AddComponent<Image>();
				if (i > 0)
					Text(strat, "Text_Laps_Tyre_" + i);
			}
		}
	}

	/// <summary>
	/// A row of the league's tables: the driver's portrait, texts, team colours and details button.
	/// </summary>
	static GameObject Row(GameObject parent, string name)
	{
		GameObject row = Rect(parent, name);
		row.AddComponent<UICamera>();
		foreach (string text in new[] { "UID_DriverName", "UID_Points", "UID_Position", "UID_Earnings", "UID_Change" })
			Text(row, text);
		foreach (string part in new[] { "UID_Tri_Pos", "UID_Tri_Neg", "UID_Tri_Neu", "UID_Highlight" })
			Child(row, part);
		for (int i = 1; i <= 3; i++)
			Child(row, "UID_TeamColour_" + i).AddComponent<Image>();
		Child(row, "Button_Details").AddComponent<Button>();
		return row;
	}

	public static T Blank<T>()
	{
		return (T)Activator.CreateInstance(typeof(T), true);
	}

	public static TMP_Text Text(GameObject parent, string path)
	{
		return Path(parent, path).AddComponent<TextMeshProUGUI>();
	}

	static GameObject Rect(GameObject parent, string name)
	{
		GameObject g = Child(parent, name);
		g.AddComponent<RectTransform>();
		return g;
	}

	/// <summary>
	/// The object at the path below parent, made with any missing objects along the way.
	/// </summary>
	public static GameObject Path(GameObject parent, string path)
	{
		foreach (string name in path.Split('/'))
		{
			Transform found = parent.transform.Find(name);
			parent = found != null ? found.gameObject : Child(parent, name);
		}
		return parent;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		return g;
	}
}
