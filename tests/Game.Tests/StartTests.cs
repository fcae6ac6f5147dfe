using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Job: the start. The host builds the Persistent root, FlowPump starts the title, and Start goes
// through the segue to the tutorial (a new player) or to game mode (a saved career).
public class StartTests : GameFixture
{
	[Fact]
	public void StartTakesANewPlayerThroughTheSegueToTheTutorial()
	{
		GameObject tutorialRace = null;
		// The tutorial circuit holds its PlugNPlay with the race types, off until one is chosen.
		OnSceneLoad(scene =>
		{
			if (scene.name != "Tutorial_Circuit") return;
			GameObject pnp = new GameObject("PlugNPlay");
			pnp.SetActive(false);
			pnp.AddComponent<PlugNPlay>();
			tutorialRace = Child(pnp, "Tutorial", false);
		});
		StartGame();
		Assert.IsType<F_Title>(Current);
		Assert.Single(Object.FindObjectsOfType<Persistent>());

		FlowPump.Message("Start");
		Assert.IsType<F_TutorialSegue>(Current);
		Assert.True(LoadingScreen.Visible());

		StandInEngine.Steps(40);
		Assert.Equal("Tutorial_Circuit", SceneManager.GetActiveScene().name);
		Assert.True(ReadySteady.Check("Persistent"));
		Assert.IsType<F_Tutorial>(Current);
		Assert.False(LoadingScreen.Visible());
		Assert.True(tutorialRace.activeSelf);
		Assert.Equal("Tutorial", CONT.WorldEvent.raceType);
		// The scene's own Persistent copy stood down once ready; the first one lives on.
		StandInEngine.Step();
		Assert.Single(Object.FindObjectsOfType<Persistent>());
	}
}

// Job: the start with a saved career: Start reboots into that career and goes to game mode.
public class StartWithCareerTests : GameFixture
{
	[Fact]
	public void StartTakesASavedCareerToGameMode()
	{
		StartGame();
		CastList.inst.thePlayer.lastName = "Racer";
		TWK.MostRecentSlot = 1;
		Tweaks.inst.SaveGlobals();
		CareerData.Save("DEFAULT");
		StandInEngine.Reset();
		OnSceneLoad(scene => { if (scene.buildIndex == 2) SaveSlotsScene.Build(); });
		StartGame();

		FlowPump.Message("Start");
		Assert.IsType<F_TitleToGameModeSegue>(Current);
		StandInEngine.Steps(40);

		Assert.IsType<F_GameModeInCareer>(Current);
		Assert.Equal("Screen_Mode_Select", MenuStack.inst.stack[0].name);
		Assert.Equal("Racer", CastList.inst.thePlayer.lastName);
		Assert.True(GameObject.Find("SAVE_SLOT1").transform.Find("Active").gameObject.activeSelf);
		Assert.False(GameObject.Find("SAVE_SLOT2").transform.Find("Active").gameObject.activeSelf);
	}
}
