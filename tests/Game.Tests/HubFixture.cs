using System;
using UnityEngine;

/// <summary>
/// Starts the game with a saved career, whose menu scene (scene 2) holds the save slots and the
/// career hub, and goes on to game mode; the career hub is one button further.
/// </summary>
public abstract class HubFixture : GameFixture
{
	/// <summary>
	/// prepare sets what the saved career holds before it is saved.
	/// </summary>
	protected void StartSavedCareer(Action prepare = null)
	{
		StartGame();
		CastList.inst.thePlayer.lastName = "Racer";
		if (prepare != null)
			prepare();
		// The career was the last one played, as entering it saves in the globals.
		TWK.MostRecentSlot = CareerData.id[6] - '0';
		Tweaks.inst.SaveGlobals();
		CareerData.Save("DEFAULT");
		StandInEngine.Reset();
		OnSceneLoad(scene => { if (scene.buildIndex == 2) BuildMenuScene(); });
		StartGame();
		FlowPump.Message("Start");
		StandInEngine.Steps(40);
	}

	/// <summary>
	/// What the menu scene holds as it loads; fixtures for other screens add theirs.
	/// </summary>
	protected virtual void BuildMenuScene()
	{
		SaveSlotsScene.Build();
		HubScene.Build();
	}

	protected void EnterHub()
	{
		FlowPump.Message("GoToMenu_Screen_Race_Events");
		StandInEngine.Steps(40);
	}

	protected static GameObject Top()
	{
		return MenuStack.inst.stack[MenuStack.inst.stack.Count - 1];
	}
}
