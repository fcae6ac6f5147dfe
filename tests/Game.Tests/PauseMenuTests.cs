using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Job: the pause menu. In a race the Pause button stops the game under the menu and resumes it;
// restart and quit leave the race for the loading screen.
public class PauseMenuTests : GameFixture
{
	PauseMenu Race()
	{
		StartGame();
		RaceScene.Build();
		GameObject g = new GameObject("PauseMenu");
		PauseMenu menu = RaceHudScene.Wire(g.AddComponent<PauseMenu>());
		menu.myCanvas.gameObject.SetActive(false);
		RaceScene.Start();
		return menu;
	}

	[Fact]
	public void PauseStopsTheRaceResumeGoesOnAndQuitLeavesBehindTheLoadingScreen()
	{
		PauseMenu menu = Race();
		int races = TWK.CareerRaces;
		RaceScene.Press("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, TWK.RacePaused);
		Assert.True(menu.myCanvas.gameObject.activeSelf && menu.myCanvas.enabled);
		// While paused the clock stands still; the same button resumes.
		float time = TWK.EventTime;
		StandInEngine.Steps(30);
		Assert.Equal(time, TWK.EventTime);
		RaceScene.Press("Pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, TWK.RacePaused);
		Assert.False(menu.myCanvas.gameObject.activeSelf);

		// Quit from the menu: time runs again, the race type hands the quit to the flow, which
		// leaves for the race events screen behind the loading screen; the race is not counted.
		RaceScene.Press("Pause");
		menu.Quit();
		Assert.Equal(1f, Time.timeScale);
		StandInEngine.Step();
		Assert.Equal(0, TWK.QuitRace);
		Assert.IsType<F_ProfileToRaceEventsScreenSegue>(Current);
		Assert.True(LoadingScreen.Visible());
		Assert.Equal("None", TWK.RaceState);
		Assert.Equal(races, TWK.CareerRaces);
		// No pausing once the race is left.
		RaceScene.Press("Pause");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheGameSoundFadesDownWhilePausedAndFadesBackUpOnResume()
	{
		Race();
		// The player's volume settings.
		TWK.MasterVolume = 1f;
		TWK.RaceVolume = 1f;
		StandInEngine.Step();
		Assert.Equal(0f, GameVolume());
		RaceScene.Press("Pause");
		StandInEngine.Steps(30);
		Assert.InRange(GameVolume(), -80f, -40f);
		// Resuming fades back up from where the pause left it, a little each frame.
		RaceScene.Press("Pause");
		float resumed = GameVolume();
		Assert.InRange(resumed, -80f, -30f);
		StandInEngine.Steps(5);
		Assert.InRange(GameVolume(), resumed + 10f, -1f);
	}

	static float GameVolume()
	{
		float db;
		Hullabaloo.inst.gameMixer.audioMixer.GetFloat("GameVolume", out db);
		return db;
	}

	[Fact]
	public void RestartReloadsTheRaceSceneBehindTheLoadingScreen()
	{
		PauseMenu menu = Race();
		int scene = SceneManager.GetActiveScene().buildIndex;
		RaceScene.Press("Pause");
		menu.RestartRace();
		StandInEngine.Step();
		Assert.IsType<F_BeginRaceSegue>(Current);
		Assert.Equal(1, TWK.IsRestart);
		Assert.True(LoadingScreen.Visible());
		Assert.Null(PositionTracker.inst);
		Assert.False(Object.FindObjectOfType<PlugNPlay>(true) == null);
		// Behind it the race's scene is loaded again (its content, the scene's own, is not here).
		for (int i = 0; i < 30 && Object.FindObjectOfType<PlugNPlay>(true) != null; i++)
			StandInEngine.Step();
		Assert.True(Object.FindObjectOfType<PlugNPlay>(true) == null);
		Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
	}
}
