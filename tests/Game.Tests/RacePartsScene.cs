using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The parts of the race scene that the other race types and the race's own helpers look up, as
/// the scene holds them (on top of RaceScene and RaceHudScene).
/// </summary>
public static class RacePartsScene
{
	/// <summary>
	/// The position readout on the player's HUD, which the practice hides.
	/// </summary>
	public static PositionReadout Position()
	{
		return RaceHudScene.Wire(RaceHudScene.Child(RaceHudScene.Canvas.FindInChildren("POSITION"), "Readout").AddComponent<PositionReadout>());
	}

	/// <summary>
	/// Starts a race that leaves from the pits with no strategy panel: the car is brought to its
	/// box, the player presses to leave, and it coasts out until the race is on.
	/// </summary>
	public static void LeaveThePits()
	{
		FlowPump.inst.current = new F_Racing();
		StandInEngine.Steps(5);
		RaceScene.Coast(8f, RaceScene.Player);
		RaceScene.Press("LeavePit");
		for (int i = 0; i < 900 && TWK.RaceState != "Racing"; i++)
			RaceScene.Coast(1f / 60f, RaceScene.Player);
	}

	/// <summary>
	/// The garage's upgrade tree (UpgradeScene's) whose stock engine also holds the efficiency the
	/// fuel predictor reads, and the engine efficiency a level gives.
	/// </summary>
	public static UpgradeTree Tree(int engineEfficiency, int gearboxEfficiency)
	{
		UpgradeTree tree = UpgradeScene.BuildTree();
		List<StatModifier> mods = tree.componentUpgradeTrees[0].notches[0].modifiers;
		mods.Add(new StatModifier { stat = "EngineEfficiency", amount = engineEfficiency });
		mods.Add(new StatModifier { stat = "GearboxEfficiency", amount = gearboxEfficiency });
		tree.upgradedEngineEffiency = new[] { 10f, 20f };
		return tree;
	}

	/// <summary>
	/// A menu panel with the component T, its named bars (each a BarReadout) and the bar sound.
	/// </summary>
	public static T Panel<T>(params string[] bars) where T : Component
	{
		GameObject g = RaceHudScene.Child(null, typeof(T).Name, false);
		foreach (string bar in bars)
			RaceHudScene.Bar(RaceHudScene.Child(g, bar).transform);
		RaceHudScene.Child(g, "BarSFX").AddComponent<BarSFX>().noise = "BarTick";
		T part = g.AddComponent<T>();
		g.SetActive(true);
		return part;
	}

	/// <summary>
	/// A pit-stop wheel on the player's pit panel with a repair choice for each category given.
	/// </summary>
	public static RepairHub Hub(params RepairChoice.Category[] categories)
	{
		PitMinigame pit = RaceScene.Context.pitMinigame;
		GameObject g = RaceHudScene.Child(pit.mainCanvas, "RepairHub", false);
		g.AddComponent<UnityEngine.UI.Image>();
		RepairHub hub = RaceHudScene.Wire(g.AddComponent<RepairHub>());
		hub.racingContext = RaceScene.Context;
		int n = 0;
		foreach (RepairChoice.Category category in categories)
		{
			RepairChoice choice = RaceHudScene.Wire(RaceHudScene.Child(g, category + "" + n++).AddComponent<RepairChoice>());
			choice.racingContext = RaceScene.Context;
			choice.category = category;
			choice.subcategory = category == RepairChoice.Category.Tyre ? RepairChoice.Subcategory.Soft : RepairChoice.Subcategory.None;
			choice.duration = 2f;
			choice.timerImage = RaceHudScene.Child(choice.timerBackground, "Fill").AddComponent<UnityEngine.UI.Image>();
			choice.repairedItems = category == RepairChoice.Category.Tyre ? new[] { TWK.RaceData.dryAITyres } : new GameObject[0];
		}
		g.SetActive(true);
		// The pit panel is hidden until a stop brings it up.
		pit.mainCanvas.SetActive(false);
		return hub;
	}

	/// <summary>
	/// A one-second sound in the host's sound library, under its id; the clip is the id in lower case.
	/// </summary>
	public static void Sound(string id)
	{
		Noise noise = RaceHudScene.Child(Hullabaloo.inst.gameObject, id).AddComponent<Noise>();
		noise.clip = new AudioClip { name = id.ToLower() };
		typeof(AudioClip).GetField("m_Length", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(noise.clip, 1f);
		NoiseGroup group = noise.gameObject.AddComponent<NoiseGroup>();
		group.noises = new[] { noise };
		Hullabaloo.inst.library[id] = group;
	}
}
