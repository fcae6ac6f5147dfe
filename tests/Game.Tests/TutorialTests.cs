using UnityEngine;
using Xunit;

// Job: the tutorial race. F_Tutorial turns on the tutorial's race type on its circuit; each step
// pauses the game on its hint until the player closes it, then the pit wall gives its instruction
// (in the pits too) and the step waits for the player to do it.
public class TutorialTests : GameFixture
{
	GameObject hint;

	void Close(string title)
	{
		Assert.True(hint.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(Locale.Get(title), hint.FindInChildren("Text_TUT_TITLE").GetComponent<TMPro.TMP_Text>().text);
		// The hint's button closes it.
		hint.transform.GetChild(0).gameObject.SetActive(false);
		StandInEngine.Steps(2);
	}

	[Fact]
	public void TheTutorialTeachesItsStepsInTurn()
	{
		StartGame();
		// The circuit's scene: the race scene with the tutorial's race type, its progress bar, the
		// hint with its canvas and texts, and the position readout it hides. F_Tutorial makes the
		// game's tutorial event current.
		RaceType_Tutorial tutorial = RaceHudScene.Build<WorldEvent_Tutorial, RaceType_Tutorial>("Tutorial", 0, false);
		tutorial.progressFill = RaceHudScene.Child(RaceHudScene.Child(RaceHudScene.Child(RaceHudScene.Panel.gameObject, "Progress"), "Bar"), "Fill").AddComponent<UnityEngine.UI.Image>();
		hint = new GameObject("TutorialHint") { tag = "TutorialHint" };
		GameObject canvas = RaceHudScene.Child(hint, "Canvas", false);
		RaceHudScene.Text(canvas, "Text_TUT_TITLE");
		RaceHudScene.Text(canvas, "Text_TUT_BODY");
		RacePartsScene.Position();
		FlowPump.inst.current = new F_Tutorial();
		StandInEngine.Steps(5);
		Vehicle player = RaceScene.Player;
		RacingContext rc = RaceScene.Context;
		// The first hint pauses the game; closed, the pit wall says what to do and the lights go green.
		Assert.Equal(0f, Time.timeScale);
		Close("[TUTORIAL_ACCELERATE_TITLE]");
		Assert.Equal(Locale.Get("[TUTORIAL_ACCELERATE_PIT_MESSAGE]"), rc.feedback.pitMessageEngiText.text);
		StandInEngine.Steps(180);
		Assert.True(ReadySteady.Check("R_CanDrive"));
		// Up to speed, down again, the boost used up (the player still racing its laps).
		RaceScene.Drive(1.5f, (player, 70f));
		Close("[TUTORIAL_BRAKE_TITLE]");
		RaceScene.Drive(1.5f, (player, 40f));
		Close("[TUTORIAL_BOOST_TITLE]");
		RaceScene.Input.SetButtonForTest("Boost", true);
		RaceScene.Drive(3.5f, (player, 60f));
		RaceScene.Input.SetButtonForTest("Boost", false);
		Close("[TUTORIAL_RACING_LINE_TITLE]");
		// Three seconds on the racing line; a rewind held, then let go.
		RaceScene.Drive(4.5f, (player, 60f));
		Close("[TUTORIAL_REWIND_TITLE]");
		RaceScene.Press("Rewind");
		RaceScene.Input.SetAxisForTest("RewindAxis", -1f);
		StandInEngine.Steps(20);
		RaceScene.Input.SetAxisForTest("RewindAxis", 0f);
		RaceScene.Press("Rewind");
		StandInEngine.Steps(70);
		// The rain blends in over a fifth of a lap; then into the pits, where the hints and the pit
		// wall's instructions still show: wet tyres fitted, fuel taken on, then the way out.
		Close("[TUTORIAL_WEATHER_TITLE]");
		RaceScene.Drive(3f, (player, 120f));
		Close("[TUTORIAL_PITTING_TITLE]");
		PittingTrigger.inst.SendMessage("OnTriggerEnter", player.carCollider);
		StandInEngine.Steps(60);
		RaceScene.Coast(8f, player);
		Close("[TUTORIAL_TYRES_TITLE]");
		Assert.Equal(Locale.Get("[TUTORIAL_TYRES_PIT_MESSAGE]"), rc.feedback.pitMessageEngiText.text);
		rc.pitMinigame.transform.Find("TyreWet").GetComponent<RepairChoice>().OnPointerClick(null);
		RaceScene.Coast(3f, player);
		Close("[TUTORIAL_FUEL_TITLE]");
		RaceScene.Input.SetAxisForTest("Fuel", 1f);
		RaceScene.Coast(1.5f, player);
		Assert.Equal(Locale.Get("[TUTORIAL_PITTING_PIT_MESSAGE2]"), rc.feedback.pitMessageEngiText.text);
	}
}
