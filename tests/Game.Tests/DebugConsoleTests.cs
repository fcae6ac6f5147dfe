using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job: the debug console. The backquote key opens it; a line entered with Return runs its command
// (parts split by colons) against the loaded career, and the console logs the answer.
public class DebugConsoleTests : GameFixture
{
	DebugConsole console;

	/// <summary>
	/// The console as its prefab holds it: the component, its canvas (off) as the first child with
	/// the output text, the input field and the scroll view; its owner turns the component on.
	/// </summary>
	void BuildConsole(params BatchedCommands[] batches)
	{
		GameObject root = new GameObject("DebugConsole");
		root.SetActive(false);
		console = root.AddComponent<DebugConsole>();
		GameObject canvas = Child(root, "Canvas", false);
		console.output = Child(canvas, "Output").AddComponent<TextMeshProUGUI>();
		console.inputField = Child(canvas, "Input").AddComponent<TMP_InputField>();
		console.scrollRect = Child(canvas, "Scroll").AddComponent<ScrollRect>();
		console.batches.AddRange(batches);
		root.SetActive(true);
		console.enabled = true;
		StandInEngine.Step();
	}

	static void Press(KeyCode key)
	{
		Input.SetKeyForTest(key, true);
		StandInEngine.Step();
		Input.SetKeyForTest(key, false);
	}

	/// <summary>
	/// Types a line and presses Return: the field's end-edit event hands the text to OnCommand in
	/// that frame.
	/// </summary>
	void Enter(string line)
	{
		console.inputField.text = line;
		Input.SetKeyForTest(KeyCode.Return, true);
		StandInEngine.Step();
		console.OnCommand(console.inputField.text);
		Input.SetKeyForTest(KeyCode.Return, false);
		StandInEngine.Step();
	}

	string LastLine
	{
		get { string[] lines = console.output.text.TrimEnd('\n').Split('\n'); return lines[lines.Length - 1]; }
	}

	[Fact]
	public void TypedCommandsRunAgainstTheLoadedCareer()
	{
		StartGame();
		MenuScreens.LeaguePrefabData();
		BuildConsole();
		Press(KeyCode.BackQuote);
		Assert.True(DebugConsole.isOnScreen);
		Assert.Equal(1, TWK.BlockInput);

		Enter("prop:Player.Happiness:2");
		Assert.Equal(2f, CastList.inst.thePlayer.happiness);
		Enter("PROP:Player.Happiness");
		Assert.EndsWith("Response: </color>2", LastLine);

		Enter("startleague:F4");
		Assert.Equal("F4", TWK.League);
		Assert.Equal("RaceDataF4", TWK.RaceData.name);
		Assert.Same(CONT.TierF4, CONT.Tier);

		// The F4 teams' drivers are slots 30 to 39.
		Enter("swapdrivers:30:31");
		Assert.Same(CastList.inst.drivers[31], TWK.RaceData.teamsInRace[0].driver);
		Assert.Same(CastList.inst.drivers[30], TWK.RaceData.teamsInRace[1].driver);

		Enter("savecareer");
		CastList.inst.driversMap[30] = 30;
		TWK.League = "F5";
		CareerData.Load();
		Assert.Equal(31, CastList.inst.driversMap[30]);
		Assert.Equal("F4", TWK.League);

		Enter("bogus:1");
		Assert.Equal("<color=red>Unknown command 'bogus'</color>", LastLine);
		Assert.Equal("bogus:1", console.history[console.history.Count - 1]);

		Press(KeyCode.BackQuote);
		Assert.False(DebugConsole.isOnScreen);
		Assert.Equal(0, TWK.BlockInput);
	}

	[Fact]
	public void BatchesRunTheirCommandsAndBadCommandsChangeNothing()
	{
		StartGame();
		MenuScreens.LeaguePrefabData();
		BuildConsole(new BatchedCommands { name = "first", commands = new List<string> { "prop:Player.Happiness:1" } },
			new BatchedCommands { name = "promote", commands = new List<string> { "startleague:F3", "swapdrivers:20:21" } });
		Press(KeyCode.BackQuote);

		Enter("batch");
		Assert.Equal(1f, CastList.inst.thePlayer.happiness);
		Enter("batch:promote");
		Assert.Equal("F3", TWK.League);
		Assert.Same(CastList.inst.drivers[21], TWK.RaceData.teamsInRace[0].driver);
		Enter("batch:none");
		Assert.EndsWith("Unable to find batch </color>none", LastLine);

		// Ending the edit without Return (focus lost) runs nothing.
		console.OnCommand("startleague:F2");
		Assert.Equal("F3", TWK.League);
		Enter("startleague:f2");
		Enter("startleague:F3");
		Assert.EndsWith("is already [F3]", LastLine);
		Enter("swapdrivers:20:50");
		Assert.Equal("Invalid player index", LastLine);
		Enter("swapdrivers:20");
		Assert.Equal("F3", TWK.League);
		Assert.Equal(new[] { 21, 20 }, new[] { CastList.inst.driversMap[20], CastList.inst.driversMap[21] });
	}
}
