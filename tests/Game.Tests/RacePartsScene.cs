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
}
