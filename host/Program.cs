// The host's part of the start, in place of Unity: builds in code what the first scene holds (the
// Persistent root and the spawns it makes), adds the Persistent copy that every scene holds on each
// scene load, steps frames through the stand-in engine, and passes each typed line to FlowPump as a
// button would ("Name" a Packet, "Name arg..." a ParamPacket). After each line it prints the current
// flow and the screen on top of the menu stack. "quit" (or the end of the input) stops it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	const int FramesPerLine = 60;
	static GameObject prefabs;

	public static void Main()
	{
		Start();
		StandInEngine.Steps(FramesPerLine);
		Report();

		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				break;
			Console.WriteLine("> " + line);
			if (words.Length == 1)
				FlowPump.Message(words[0]);
			else
				FlowPump.Message(new ParamPacket(words[0], words.Skip(1).ToArray()));
			StandInEngine.Steps(FramesPerLine);
			Report();
		}
	}

	/// <summary>
	/// What Unity does as the first scene loads: the scene's Persistent root wakes, and so does the
	/// copy that each later scene holds. The tests start the game here too.
	/// </summary>
	public static void Start()
	{
		// The spawns are prefabs: kept under an inactive holder, so only their copies come alive.
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(prefabs);
		spawns = null;
		// The input manager's keyboard map: one action bound, as the defaults say.
		Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
		List<Rewired.ActionElementMap> keys = player.controllers.maps.GetMap(player.controllers.Keyboard, 0).AllMaps;
		if (keys.Count == 0)
			keys.Add(new Rewired.ActionElementMap("Pause", Rewired.KeyboardKeyCode.Escape));
		if (!hooked)
			SceneManager.sceneLoaded += (scene, mode) => BuildPersistent();
		hooked = true;
		BuildPersistent();
	}

	static bool hooked;

	static void Report()
	{
		Flow flow = FlowPump.inst != null ? FlowPump.inst.current : null;
		GameObject top = MenuStack.inst != null ? MenuStack.inst.stack.LastOrDefault() : null;
		Console.WriteLine("[flow: " + (flow != null ? flow.GetType().Name : "none") + ", screen: " + (top != null ? top.name : "none") + "]");
	}

	/// <summary>
	/// The Persistent root as each scene holds it, with the spawns it makes when it is the first.
	/// </summary>
	static void BuildPersistent()
	{
		GameObject root = new GameObject("Persistent");
		root.SetActive(false);
		GameObject cursor = new GameObject("CursorCanvas");
		cursor.transform.SetParent(root.transform);
		cursor.SetActive(false);
		// The tweaks sit on the root, off until the first Persistent turns them on; only the
		// first copy registers, and it outlives reboots with its defaults beside it.
		Tweaks tweaks = root.AddComponent<Tweaks>();
		tweaks.makeSingleton = true;
		tweaks.enabled = false;
		DefaultTweaks defaults = root.AddComponent<DefaultTweaks>();
		// Every tweak's starting value, as the editor exports them, then a new career's own.
		if (firstValues == null)
			firstValues = TWK.registry.Where(t => !(t.Value is RuntimeOnlyTweak)).Select(t => t.Value.Export(t.Key)).ToList();
		defaults.defaults.AddRange(firstValues);
		// A new career starts in the lowest league, unlocked.
		defaults.defaults.Add("String:(League|F5)");
		defaults.defaults.Add("Int:(MaxLeagueUnlocked|5)");
		// The player's team, the last of each league's ten.
		defaults.defaults.Add("String:(TeamName|PlayerTeam)");
		// The keyboard's default key for each action ("Action=Key", comma-separated).
		defaults.defaults.Add("String:(DefaultKeybinds|Pause=Escape)");
		Persistent persistent = root.AddComponent<Persistent>();
		persistent.dependencies = new GameObject[0];
		persistent.spawns = Spawns();
		root.SetActive(true);
	}

	static GameObject[] spawns;
	static List<string> firstValues;

	static GameObject[] Spawns()
	{
		if (spawns != null)
			return spawns;
		spawns = new[]
		{
			Spawn("Flow", typeof(FlowPump)),
			Spawn("SteamManager", typeof(SteamManager)),
			SoundSpawn(),
			Spawn("ControllerDetector", typeof(ControllerDetector)),
			Spawn("LoadingScreen", typeof(LoadingScreen)),
			Spawn("Specialisms", typeof(Specialisms)),
			UpgradeSpawn(),
			EconomySpawn(),
			Spawn("TrophyCabinet", typeof(TrophyCabinet)),
			AttireSpawn(),
			ColourSpawn(),
			LeaguesSpawn(),
			CastSpawn(),
			PerksSpawn(),
			HeadSpawn(),
			TracksSpawn(),
			EventsSpawn(),
			Spawn("CareerData", typeof(CareerData)),
		};
		return spawns;
	}

	/// <summary>
	/// The cast: the player, the commentator, the stand-in driver, the shady character, fifty
	/// drivers (the player takes slot 49) and the staff lists, whose slot 0 means nobody.
	/// </summary>
	static GameObject CastSpawn()
	{
		GameObject g = Spawn("CastList", typeof(CastList));
		CastList cast = g.GetComponent<CastList>();
		cast.thePlayer = new RacingDriver();
		cast.invisibleDriver = new RacingDriver { fullNameHidden = "InvisibleDriver" };
		cast.commentator = new IncidentalCharacter { firstName = "The", lastName = "Commentator", fullNameHidden = "TheCommentator" };
		cast.shady = new ShadyCharacter { firstName = "Shady", lastName = "Character", fullNameHidden = "ShadyCharacter" };
		cast.drivers = new List<RacingDriver>();
		for (int i = 0; i < 50; i++)
			cast.drivers.Add(new RacingDriver { firstName = "Driver", lastName = "Number" + i });
		cast.engineers = new List<EngineerCharacter>();
		cast.commercialManagers = new List<CommercialManagerCharacter>();
		cast.pitCrew = new List<PitCrewCharacter>();
		for (int i = 0; i < 3; i++)
		{
			cast.engineers.Add(new EngineerCharacter { firstName = "Engineer", lastName = "Number" + i });
			cast.commercialManagers.Add(new CommercialManagerCharacter { firstName = "Manager", lastName = "Number" + i });
			cast.pitCrew.Add(new PitCrewCharacter { firstName = "Crew", lastName = "Number" + i });
		}
		cast.sponsors = new List<Sponsor>();
		cast.stuntDoubles = new RacingDriver[0];
		cast.driverSuitMaterialTemplate = Blank();
		return g;
	}

	/// <summary>
	/// The perks, grouped under their league (the registry prefixes each perk's name with it): one
	/// a staff role, and the engineer's at two levels. Collision damage is unscaled in every league.
	/// </summary>
	static GameObject PerksSpawn()
	{
		GameObject g = Spawn("PerkRegistry", typeof(Perks.PerkRegistry));
		Perks.PerkRegistry registry = g.GetComponent<Perks.PerkRegistry>();
		registry.defaultCollisionDamageByTier = new[] { 1f, 1f, 1f, 1f, 1f, 1f };
		registry.defaultOffTrackHandlingByTier = new float[6];
		registry.defaultImpairmentReductionByTier = new float[6];
		GameObject league = Child(g, "F5");
		Perks.Perk wear = Perk<Perks.ReducedWearPerk>(league, "LowWear", CastList.CharType.Engineer, 0.8f);
		wear.upgrade = Perk<Perks.ReducedWearPerk>(league, "LowWear2", CastList.CharType.Engineer, 0.6f);
		Perk<Perks.FuelRatePerk>(league, "QuickFuel", CastList.CharType.PitCrew, 1.5f);
		Perks.SponsorPerk sponsor = Perk<Perks.SponsorPerk>(league, "Sponsor", CastList.CharType.Commercial, 0f);
		sponsor.achievementBonus = 500;
		registry.allPerks = g.GetComponentsInChildren<Perks.Perk>(true);
		return g;
	}

	static T Perk<T>(GameObject league, string name, CastList.CharType staff, float value) where T : Perks.Perk
	{
		T perk = Child(league, name).AddComponent<T>();
		perk.staffType = staff;
		perk.value = value;
		return perk;
	}

	/// <summary>
	/// The price tables, one entry a league (index 0 unused, 1 to 5) or a level.
	/// </summary>
	static GameObject EconomySpawn()
	{
		GameObject g = Spawn("Economy", typeof(Economy));
		Economy e = g.GetComponent<Economy>();
		for (int i = 0; i < 6; i++)
		{
			foreach (List<int> table in new[] { e.staffLevelCost, e.promotionBonus, e.engineerDemands, e.commercialDemands, e.pitCrewDemands, e.shadyOffer, e.shadyCost, e.upgradeCosts, e.minionHireCost, e.perkSlotCost, e.charitableDonations })
				table.Add(100 * (i + 1));
			foreach (List<float> table in new[] { e.tierUpgradeCostMultipliers, e.buxValueScales })
				table.Add(1f);
			e.repairCosts.Add(100f * (i + 1));
			foreach (List<Vector2Int> table in new[] { e.goalRewards, e.staffRequestCosts, e.buxAwards, e.buxCosts })
				table.Add(new Vector2Int(100 * (i + 1), 200 * (i + 1)));
		}
		return g;
	}

	/// <summary>
	/// The upgrade tree with no components to upgrade, and each league's top level.
	/// </summary>
	static GameObject UpgradeSpawn()
	{
		GameObject g = Spawn("UpgradeTree", typeof(UpgradeTree));
		g.GetComponent<UpgradeTree>().upperLimits = new[] { 16, 16, 16, 16, 16, 16 };
		return g;
	}

	/// <summary>
	/// The tracks: the tutorial circuit, in its own scene, and the F5 circuit of the first grand
	/// prix, scene 3.
	/// </summary>
	static GameObject TracksSpawn()
	{
		GameObject g = Spawn("TrackDataLibrary", typeof(TrackDataLibrary));
		TrackDataLibrary tracks = g.GetComponent<TrackDataLibrary>();
		tracks.rainAmountCompensation = new AnimationCurve();
		TrackData tutorial = new TrackData { name = "Tutorial_Circuit", nameString = "[TRACK_TUTORIAL]", selectedStrategies = new int[5], fuelPerLapByTier = new float[6] };
		tutorial.oneStopStrategies = Strategies();
		tutorial.twoStopStrategies = Strategies();
		tutorial.customStrategies = Strategies();
		tracks.trackData.Add(tutorial);
		// Each league races it on the two-stop strategy unless the player picks another.
		TrackData italy = new TrackData { name = "Italy_Circuit", nameString = "[TRACK_ITALY]", sceneID = 3, tyreWear = "[TYRE_WEAR_LOW]", selectedStrategies = new[] { 2, 2, 2, 2, 2 }, fuelPerLapByTier = new float[6] };
		italy.oneStopStrategies = Strategies();
		italy.twoStopStrategies = Strategies();
		italy.customStrategies = Strategies();
		tracks.trackData.Add(italy);
		return g;
	}

	/// <summary>
	/// One pit-stop strategy a league.
	/// </summary>
	static StopStrategy[] Strategies()
	{
		StopStrategy[] strategies = new StopStrategy[5];
		for (int i = 0; i < 5; i++)
			strategies[i] = new StopStrategy { fuelLoad = 50, tyreChoice = "Hard_Wheels", wetTyreChoice = "Wet_Wheels" };
		return strategies;
	}

	/// <summary>
	/// The world events: the tutorial race, and one location (country, then league, whose object
	/// holds the events) with the F5 season's first grand prix. The grand prix goals pay by league.
	/// </summary>
	static GameObject EventsSpawn()
	{
		GameObject g = Spawn("WorldEventsLibrary", typeof(WorldEventsLibrary));
		WorldEventsLibrary library = g.GetComponent<WorldEventsLibrary>();
		library.goals = new[] { "GPFirst", "GPSecond", "GPThird", "GPFourth", "GPFifth" }
			.Select((id, i) => new EventGoal { id = id, desc = "[GOAL_" + id.ToUpper() + "]", trophies = 5 - i, buxByTier = new[] { 0, 500, 400, 300, 200, 100 } }).ToArray();
		WorldEvent_GP gp = Child(Child(g, "Italy"), "F5").AddComponent<WorldEvent_GP>();
		gp.trackName = "Italy_Circuit";
		gp.tier = 5;
		gp.minSeasonProgress = 0;
		WorldEvent_Tutorial tutorial = Child(g, "Tutorial").AddComponent<WorldEvent_Tutorial>();
		tutorial.trackName = "Tutorial_Circuit";
		tutorial.raceType = "Tutorial";
		tutorial.tier = 5;
		// The tutorial puts the player ten laps on and has no finish: laps to spare keep it racing.
		tutorial.laps = 99;
		return g;
	}

	/// <summary>
	/// The sound library with no sounds (the clips are art), a small pool of sources, the mixer's
	/// music, game and interface groups, the two listeners it alternates, and the music player.
	/// </summary>
	static GameObject SoundSpawn()
	{
		GameObject g = Spawn("HullabalooLibrary", typeof(Hullabaloo), typeof(HBMusic));
		Hullabaloo sound = g.GetComponent<Hullabaloo>();
		sound.audioSourceCount = 16;
		sound.noiseSourceCount = 8;
		sound.musicMixer = new UnityEngine.Audio.AudioMixerGroup();
		sound.gameMixer = new UnityEngine.Audio.AudioMixerGroup();
		sound.uiMixer = new UnityEngine.Audio.AudioMixerGroup();
		sound.liveListener = Child(g, "LiveListener").AddComponent<AudioListener>();
		sound.altListener = Child(g, "AltListener").AddComponent<AudioListener>();
		sound.altListener.enabled = false;
		return g;
	}

	static GameObject ColourSpawn()
	{
		GameObject g = Spawn("CarColourTable", typeof(CarColourTable));
		g.GetComponent<CarColourTable>().liveryColours.AddRange(new[] { Color.red, Color.white, Color.black, Color.yellow });
		return g;
	}

	static GameObject AttireSpawn()
	{
		GameObject g = Spawn("PlayerAttireTable", typeof(PlayerAttireTable));
		PlayerAttireTable attire = g.GetComponent<PlayerAttireTable>();
		attire.clothing.Add(Blank());
		attire.skin.Add(Blank());
		attire.skin.Add(Blank());
		attire.hairMat.Add(Blank());
		attire.driverClothingTexture = new Texture2D(16, 16);
		return g;
	}

	/// <summary>
	/// Art is a blank placeholder: a material with nothing to draw.
	/// </summary>
	static Material Blank()
	{
		return (Material)Activator.CreateInstance(typeof(Material), true);
	}

	/// <summary>
	/// The head generator with one base head a gender, each part a group of one option, and one
	/// helmet livery.
	/// </summary>
	static GameObject HeadSpawn()
	{
		GameObject g = Spawn("PlayerHeadGenerator", typeof(PlayerHeadGenerator));
		PlayerHeadGenerator heads = g.GetComponent<PlayerHeadGenerator>();
		heads.maleHead = Head(g, "MaleHead");
		heads.femaleHead = Head(g, "FemaleHead");
		heads.playerHelmetLiveries = new List<Mesh> { new Mesh() };
		return g;
	}

	static GameObject Head(GameObject parent, string name)
	{
		GameObject head = Child(parent, name);
		foreach (string part in new[] { "Head", "Hair", "Facial", "AccA", "AccB", "Helmet" })
			Child(Child(head, part), part + "0");
		return head;
	}

	/// <summary>
	/// The five leagues, F1 to F5: each a tier, its goals and its race data.
	/// </summary>
	static GameObject LeaguesSpawn()
	{
		GameObject g = Spawn("Leagues");
		for (int league = 1; league <= 5; league++)
		{
			Child(g, "TierF" + league).AddComponent<TierContext>().seasonLength = 8;
			Child(g, "GoalsF" + league).AddComponent<GoalSelection>();
			NoData(Child(g, "F" + league + "Upgrades").AddComponent<CarUpgradeSettings>());
			RaceData race = Child(g, "RaceDataF" + league).AddComponent<RaceData>();
			// Ten teams, whose drivers take the league's ten driver slots; the last is the player's.
			race.teamsInRace = new TeamData[10];
			for (int i = 0; i < 10; i++)
				race.teamsInRace[i] = new TeamData { teamName = i == 9 ? "PlayerTeam" : "Team" + league + i, shortName = "T" + league + i, driverId = (league - 1) * 10 + i, traits = new TeamTraits(), strategies = new RaceStrategy[0] };
			race.buxForPlacement = new int[10];
			// Points by place from index 1 (index 0 is never awarded): one entry more than the teams.
			race.pointsForPlacement = new[] { 0, 25, 18, 15, 12, 10, 8, 6, 4, 2, 1 };
		}
		NoData(Child(g, "PreviewUpgrades").AddComponent<CarUpgradeSettings>());
		return g;
	}

	/// <summary>
	/// The data that the scene's prefabs would hold is not here: each list or array that is not set
	/// starts empty.
	/// </summary>
	static void NoData(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.GetValue(c) != null)
				continue;
			if (f.FieldType.IsArray)
				f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
				f.SetValue(c, Activator.CreateInstance(f.FieldType));
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		return g;
	}

	static GameObject Spawn(string name, params Type[] components)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(prefabs.transform, false);
		foreach (Type t in components)
			NoData(g.AddComponent(t));
		return g;
	}
}
