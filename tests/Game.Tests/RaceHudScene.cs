using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// The race scene (RaceScene) made ready for another race type, as its scene would hold it: the
/// event of that type made current, the race type under PlugNPlay under its own name, and its HUD
/// panel (with its Won and Lost marks) on the player's HUD canvas.
/// </summary>
public static class RaceHudScene
{
	public static Transform Panel;

	/// <summary>
	/// Builds the race scene for an event of type E with the race type T; setup sets the event's
	/// fields, hud adds the panel's own parts before the race type wakes.
	/// </summary>
	public static T Build<E, T>(string name, int laps, bool aiCars = true, Action<E> setup = null, Action<Transform> hud = null) where E : WorldEvent where T : RaceType_Base
	{
		E ev = null;
		RaceScene.Build(aiCars, () =>
		{
			GameObject g = new GameObject(name + "Event");
			g.transform.SetParent(WorldEventsLibrary.Inst.transform, false);
			ev = g.AddComponent<E>();
			ev.trackName = "Tutorial_Circuit";
			ev.keyId = "Test.F5." + name;
			ev.tier = 5;
			ev.laps = laps;
			ev.weather = WorldEvent.WeatherChoice.Sun;
			if (setup != null)
				setup(ev);
			ev.MakeCurrent(true);
		});
		// The name tag the race hangs over each rival.
		GameObject tag = Child(Child(null, "Templates", false), "DriverInfoTrackerAI");
		DriverInfo info = Wire(Child(tag, "DriverInfo").AddComponent<DriverInfo>());
		tag.AddComponent<DriverInfoTracker>().driverInfoRace = info;
		tag.AddComponent<EmojiGenerator>();
		GameObject alert = Child(tag, "ProximityAlert");
		alert.AddComponent<LocationTracker>();
		ProximityAlert arrows = alert.AddComponent<ProximityAlert>();
		arrows.mainArrow = Text(alert, "Main");
		arrows.subArrow = Text(alert, "Sub");
		arrows.tla = Text(alert, "TLA");
		arrows.playerHelmet = Child(alert, "Helmet").AddComponent<SpriteRenderer>();
		RacingContextManager.inst.driverInfoTrackerAI = tag;
		InRaceFeedback feedback = RaceScene.Context.feedback;
		feedback.gameObject.AddComponent<RectTransform>();
		feedback.canvas = feedback.gameObject.AddComponent<Canvas>();
		feedback.emoteTemplate.AddComponent<LocationTracker>();
		feedback.emoteTemplate.AddComponent<TextMeshProUGUI>();
		// The race lights; their animation's green state sets the race on (SetTweakFromAnim),
		// which the stand-in's animator does not play: the test's callback does it.
		Child(null, "RaceLights").AddComponent<Countdown>();
		ReadySteady.WaitForIt("R_CanDrive", () => Tweaks.Set("RaceState", "Racing"));
		GameObject canvas = RaceScene.Context.hudCamera.gameObject.FindInChildren("HUDCanvas");
		Panel = Child(canvas, name).transform;
		Child(Panel.gameObject, "Won", false);
		Child(Panel.gameObject, "Lost", false);
		if (hud != null)
			hud(Panel);
		GameObject type = Child(PlugNPlay.inst.gameObject, name, false);
		return type.AddComponent<T>();
	}

	/// <summary>
	/// Starts the race from the grid: the flow turns the race type on, the player presses to
	/// begin (past the grid and the lights), and the steps run until the race is on.
	/// </summary>
	public static void Start()
	{
		FlowPump.inst.current = new F_Racing();
		StandInEngine.Steps(5);
		RaceScene.Press("UISelect");
		for (int i = 0; i < 600 && TWK.RaceState != "Racing"; i++)
			StandInEngine.Step();
	}

	/// <summary>
	/// Starts a race whose player leaves from the pits: the car is brought to its box, the
	/// strategy is picked, it leaves for the grid, and the race starts as in Start.
	/// </summary>
	public static void StartFromPits()
	{
		FlowPump.inst.current = new F_Racing();
		StandInEngine.Steps(5);
		RaceScene.Coast(8f, RaceScene.Player);
		RaceScene.Context.pitMinigame.ChooseStrat("1S");
		RaceScene.Coast(2f, RaceScene.Player);
		RaceScene.Press("UISelect");
		for (int i = 0; i < 600 && TWK.RaceState != "Racing"; i++)
			StandInEngine.Step();
	}

	/// <summary>
	/// Puts each car of the grid on the centre line at a distance round the circuit (in grains),
	/// where the track's surface would have held it.
	/// </summary>
	public static void Grid(params (Vehicle car, float distance)[] cars)
	{
		foreach ((Vehicle car, float distance) in cars)
			RaceScene.Place(car, car.trackCounter.racePosition.y = car.trackCounter.furthestPosition = distance);
	}

	public static Vehicle Rival(int gridSlot) { return RaceType_Base.vehiclesInGridOrder[gridSlot]; }

	/// <summary>
	/// Lets the player through the end-of-event message and returns what its flow heard.
	/// </summary>
	public static List<string> Continue()
	{
		Heard heard = new Heard();
		FlowPump.inst.current = heard;
		RaceScene.Press("UISelect");
		return heard.names;
	}

	public static GameObject Message { get { return GameObject.FindGameObjectWithTag("EventCompleteMessage"); } }

	public static TMP_Text Body { get { return GameObject.FindGameObjectWithTag("EventCompleteMessage").GetComponentInChild<TMP_Text>("Text_Body"); } }

	/// <summary>
	/// A flow that keeps each message handed to it (where the test checks the message, not the
	/// screens that follow it).
	/// </summary>
	public class Heard : Flow
	{
		public List<string> names = new List<string>();

		public override Flow Message(Packet pack)
		{
			names.Add(pack.name);
			return this;
		}
	}

	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent.transform, false);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// RaceScene's wiring of a component's plain parts to children of their names.
	/// </summary>
	public static T Wire<T>(T c) where T : Component
	{
		return (T)typeof(RaceScene).GetMethod("Wire", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(typeof(T)).Invoke(null, new object[] { c });
	}

	public static TMP_Text Text(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<TextMeshProUGUI>();
	}

	// ---- the HUD's gauges and timers, on the player's HUD canvas ----

	public static GameObject Canvas { get { return RaceScene.Context.hudCamera.gameObject.FindInChildren("HUDCanvas"); } }

	/// <summary>
	/// Adds a HUD part of type T for the player's context, its plain parts wired.
	/// </summary>
	public static T Hud<T>(string name, bool active = true) where T : Component
	{
		GameObject g = Child(Canvas, name, false);
		g.AddComponent<RectTransform>();
		T part = Wire(g.AddComponent<T>());
		FieldInfo rc = typeof(T).GetField("racingContext");
		if (rc != null)
			rc.SetValue(part, RaceScene.Context);
		g.SetActive(active);
		return part;
	}

	public static BarReadout Bar(Component owner)
	{
		GameObject g = Child(owner.gameObject, "Bar");
		g.AddComponent<UnityEngine.UI.Image>();
		BarReadout bar = g.AddComponent<BarReadout>();
		bar.visibleScaleTweak = bar.fillTweak = bar.glowTweak = "";
		return bar;
	}

	public static TMP_Text[] Texts(GameObject parent, string name, int count)
	{
		TMP_Text[] texts = new TMP_Text[count];
		for (int i = 0; i < count; i++)
			texts[i] = Text(parent, name + i);
		return texts;
	}
}
