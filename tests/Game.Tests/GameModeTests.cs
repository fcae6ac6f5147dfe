using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Job: game mode. Its screen hides the header buttons and shows one hint at a time (multiplayer
// over career over the default); its buttons go through their segues to the career hub (race
// events, and save slots, which take the same way), to the multiplayer screen (on the
// multiplayer loading screen), each of which backs out to game mode; backing out of game mode
// loads the first scene and the title flow starts again. Game mode keeps the chosen career in
// play, with the first-time hints off.
public class GameModeTests : MenuFixture
{
	[Fact]
	public void ModeSelectHintsItsButtonsAndBackingOutToTheTitle()
	{
		StartSavedCareer();
		Assert.IsType<F_GameModeInCareer>(Current);
		GameObject modeSelect = Top();
		ScreenModeSelect screen = modeSelect.GetComponent<ScreenModeSelect>();
		Assert.Equal(0, TWK.ShowHeaderButtons);
		Assert.True(screen.hintDef.activeSelf);
		screen.careerHT.OnPointerEnter(null);
		screen.multiplayerHT.OnPointerEnter(null);
		StandInEngine.Step();
		Assert.Equal(new[] { true, false, false }, Hints(screen));
		screen.multiplayerHT.OnPointerExit(null);
		StandInEngine.Step();
		Assert.Equal(new[] { false, true, false }, Hints(screen));

		FlowPump.Message("GoToMenu_Screen_Multiplayer");
		Assert.IsType<F_ProfileToMultiplayerScreenSegue>(Current);
		Assert.Contains(Object.FindObjectsOfType<LoadingScreen>(true), l => l.multiplayer);
		StandInEngine.Steps(40);
		Assert.IsType<F_MultiplayerScreen>(Current);
		Assert.Equal("Screen_Multiplayer", Top().name);
		Assert.Equal(1, TWK.MultiplayerCars);
		FlowPump.Message("MenuPop");
		Assert.IsType<F_GameModeInCareer>(Current);
		Assert.Equal(0, TWK.MultiplayerCars);
		// A fresh menu scene: the hover of the old one is gone, and the header buttons show
		// again once mode select is left.
		Assert.False(Top().GetComponent<ScreenModeSelect>().careerHT.triggered);

		FlowPump.Message("GoToMenu_Screen_Save_Slots");
		Assert.IsType<F_ProfileToRaceEventsScreenSegue>(Current);
		StandInEngine.Steps(40);
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
		Assert.Equal(1, TWK.ShowHeaderButtons);
		FlowPump.Message("MenuPop");
		Assert.IsType<F_GameModeInCareer>(Current);
		Assert.Equal("Screen_Mode_Select", Top().name);

		FlowPump.Message("MenuPop");
		Assert.Null(Current);
		StandInEngine.Steps(5);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.IsType<F_Title>(Current);
		FlowPump.Message("Start");
		Assert.IsType<F_TitleToGameModeSegue>(Current);
	}

	static bool[] Hints(ScreenModeSelect s)
	{
		return new[] { s.hintMultiplayer.activeSelf, s.hintCareer.activeSelf, s.hintDef.activeSelf };
	}

	/// <summary>
	/// Careers in slots 2 and 3, slot 2 played last: game mode and the hub keep it in play by
	/// every way in, and the hub saves into it.
	/// </summary>
	[Fact]
	public void TheChosenCareerStaysInPlayInGameModeAndTheHub()
	{
		StartSavedCareer(() =>
		{
			CareerData.id = "Career3";
			TWK.Bux = 3333;
			CareerData.Save("DEFAULT");
			CareerData.id = "Career2";
			TWK.Bux = 2222;
		});
		AssertCareer2(2222);
		TWK.Bux = 2500;
		EnterHub();
		AssertCareer2(2500);
		Assert.Equal(1, TWK.FtueHintsEnabled);
		PlayerFile.Load();
		Assert.Contains("|Bux|I|2500|", PlayerFile.GetString("Career2Tweaks"));
		Assert.Contains("|Bux|I|3333|", PlayerFile.GetString("Career3Tweaks"));
		FlowPump.Message("MenuPop");
		AssertCareer2(2500);
		Assert.Equal(0, TWK.FtueHintsEnabled);

		FlowPump.inst.current = EnterFlow.EnterProfile();
		FlowPump.Message(new ParamPacket("SelectSlot", "2"));
		StandInEngine.Steps(40);
		AssertCareer2(2500);
	}

	static void AssertCareer2(int bux)
	{
		Assert.Equal("Career2", CareerData.id);
		Assert.Equal(bux, TWK.Bux);
	}
}
