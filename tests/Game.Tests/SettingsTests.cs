/*
 * Builds the display menu by hand as a tree of named children, wires each one into a
 * DisplaySettings field, then drives its cycle, apply and accept calls and checks the readouts
 * against the global Screen and Application state. Time passes only through StandInEngine steps,
 * so the countdown and the trial revert are checked at chosen frame counts. Screen mode, frame
 * rate, Display.displays and the quit flag are process-wide, so the tests that change them set
 * them back at their end. The last test drives the volume handler, cursor, scene switch and quit
 * relays on a started game.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Job: display and settings. The display menu cycles window mode, resolution and frame sync, applies
// them on trial and keeps them only if accepted within 15 s; a display change asks for a restart.
// The settings sliders set the volumes (which Hullabaloo's mixers follow) and are saved when the
// menu closes; the cursor follows its tweak; Quit asks the application to quit.
public class SettingsTests : GameFixture
{
	/// <summary>
	/// Set by BuildDisplayMenu; Readout and Shown find children of menu by name, so the menu must
	/// be built first.
	/// </summary>
	DisplaySettings display;
	GameObject menu;
	TMP_Text Readout(string name) { return menu.transform.Find(name).GetComponent<TMP_Text>(); }
	bool Shown(string name) { return menu.transform.Find(name).gameObject.activeSelf; }

	void BuildDisplayMenu()
	{
		// The starting state the first readouts are checked against: a fullscreen window at 1920 x
		// 1080 with no frame cap.
		Screen.SetResolution(1920, 1080, true, 60);
		Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
		Application.targetFrameRate = -1;
		menu = new GameObject("Screen_Display_Settings");
		// Kept inactive while the fields are wired, so DisplaySettings wakes only after every
		// reference is set.
		menu.SetActive(false);
		display = menu.AddComponent<DisplaySettings>();
		display.displayIndexObject = Child(menu, "Display");
		display.fullScreenObject = Child(menu, "Mode");
		display.resolutionObject = Child(menu, "Resolution");
		display.vSyncObject = Child(menu, "VSync");
		display.applyButton = Child(menu, "Button_Apply").AddComponent<Button>();
		display.restartButton = Child(menu, "Button_Restart");
		display.displayIndexReadout = Child(menu, "Text_Display").AddComponent<TextMeshProUGUI>();
		display.fullScreenReadout = Child(menu, "Text_Mode").AddComponent<TextMeshProUGUI>();
		display.resolutionReadout = Child(menu, "Text_Resolution").AddComponent<TextMeshProUGUI>();
		display.vSyncReadout = Child(menu, "Text_VSync").AddComponent<TextMeshProUGUI>();
		display.displaySettingsNavigation = Child(menu, "Navigation").AddComponent<NavScrollList>();
		display.dialogSettingsAccept = Child(menu, "Dialog_Accept", false);
		display.confirmationText = Child(display.dialogSettingsAccept, "Text").AddComponent<TextMeshProUGUI>();
		// The dialog's button clears its pressed look each time the dialog opens.
		GameObject accept = Child(display.dialogSettingsAccept, "Button_Accept");
		accept.AddComponent<Animator>().Play("Pressed");
		accept.AddComponent<Button>();
		accept.AddComponent<ResetButton>();
		menu.SetActive(true);
	}

	[Fact]
	public void TrialSettingsAreKeptOnlyWhenAccepted()
	{
		BuildDisplayMenu();
		// A fullscreen window hides the resolution row, a frame rate of -1 reads as System
		// Default, and nothing has changed yet, so Apply is off.
		Assert.Equal("Fullscreen Window", Readout("Text_Mode").text);
		Assert.False(Shown("Resolution"));
		Assert.Equal("System Default", Readout("Text_VSync").text);
		Assert.False(display.applyButton.interactable);

		// Mode forward from fullscreen window gives exclusive; resolution one step back from 1920
		// x 1080 gives 1600 x 900; VSync forward gives On and sets the frame rate to 60 at once.
		display.CycleMode(1);
		display.CycleResolution(-1);
		display.CycleVSync(1);
		Assert.Equal("Exclusive Fullscreen", Readout("Text_Mode").text);
		Assert.True(Shown("Resolution"));
		Assert.Equal("1600 x 900(60HZ)", Readout("Text_Resolution").text);
		Assert.Equal("On", Readout("Text_VSync").text);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.True(display.applyButton.interactable);

		// Applied on trial: the screen changes at once, and goes back when nobody accepts.
		display.ApplyScreenSettings();
		Assert.True(display.dialogSettingsAccept.activeSelf);
		Assert.True(display.dialogSettingsAccept.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Normal"));
		Assert.Equal(1600, Screen.currentResolution.width);
		Assert.Equal(FullScreenMode.ExclusiveFullScreen, Screen.fullScreenMode);
		// At 60 steps a second, 90 steps are 1.5 s of the 15 s, leaving 13.5, shown as 13.
		StandInEngine.Steps(90);
		Assert.Equal("Keep these settings? Reverting in 13 seconds.", display.confirmationText.text);
		// Another 14 s passes the 15 s limit, so the trial reverts to the starting mode and
		// resolution.
		StandInEngine.Steps(14 * 60);
		Assert.False(display.dialogSettingsAccept.activeSelf);
		Assert.Equal(1920, Screen.currentResolution.width);
		Assert.Equal(FullScreenMode.FullScreenWindow, Screen.fullScreenMode);
		Assert.Equal("Fullscreen Window", Readout("Text_Mode").text);
		Assert.False(display.applyButton.interactable);

		// One step back from fullscreen window gives windowed.
		display.CycleMode(-1);
		display.ApplyScreenSettings();
		StandInEngine.Step();
		// Once accepted the settings stay; Apply goes off again because they now match the screen.
		display.AcceptReject(1);
		StandInEngine.Step();
		Assert.False(display.dialogSettingsAccept.activeSelf);
		Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
		Assert.Equal("Windowed", Readout("Text_Mode").text);
		Assert.False(display.applyButton.interactable);
		// Puts the global screen state back for the tests after.
		Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
		Application.targetFrameRate = -1;
	}

	[Fact]
	public void AnotherDisplayAsksForARestart()
	{
		// The real display list, put back at the end.
		Display[] displays = Display.displays;
		Display.displays = new[] { new Display(), new Display() };
		BuildDisplayMenu();
		Assert.True(Shown("Display"));
		// Back from the first of two displays wraps to the second; with another display chosen,
		// only the restart route is shown.
		display.CycleDisplay(-1);
		Assert.Equal("2", Readout("Text_Display").text);
		Assert.False(Shown("Mode") || Shown("Resolution") || Shown("VSync") || Shown("Button_Apply"));
		Assert.True(Shown("Button_Restart"));

		display.RestartApp();
		Assert.Equal("This change takes effect when the game restarts.", display.confirmationText.text);
		StandInEngine.Steps(3);
		// The dialog closes with no monitor preference stored and no quit asked.
		display.AcceptReject(2);
		StandInEngine.Step();
		Assert.False(display.dialogSettingsAccept.activeSelf);
		Assert.False(PlayerPrefs.HasKey("UnitySelectMonitor"));
		Assert.False(Application.quitRequested);
		Display.displays = displays;
	}

	[Fact]
	public void SettingsReachTheMixersAndAreSavedWhenTheMenuCloses()
	{
		StartGame();
		SoundScene.Library().SetActive(true);
		GameObject settings = new GameObject("Screen_Settings");
		SettingsHandler handler = settings.AddComponent<SettingsHandler>();
		// UI volume 0.5 maps to -80 × 0.5^4 = -80 × 0.0625 = -5 dB.
		handler.MasterVolume(1f);
		handler.UIVolume(0.5f);
		handler.CameraLean(0.25f);
		StandInEngine.Step();
		float db;
		Hullabaloo.inst.uiMixer.audioMixer.GetFloat("InterfaceVolume", out db);
		// (1 - 0.5)^4 of the way to -80 dB.
		Assert.Equal(-5f, db, 3);
		Assert.Equal(0.25f, TWK.CameraLean);
		// Deactivating the settings screen is what writes the globals.
		settings.SetActive(false);
		Assert.Contains("InterfaceVolume|F|0.5|", PlayerFile.GetString("Globals"));

		// The cursor follows its tweak each frame.
		GameObject cursor = new GameObject("CursorCanvas");
		cursor.AddComponent<ShowHideMouse>();
		Child(cursor, "Cursor");
		TWK.CursorVisible = 0;
		StandInEngine.Step();
		// With CursorVisible at 0, the Cursor child turns off on the next step.
		Assert.False(cursor.transform.GetChild(0).gameObject.activeSelf);
		TWK.CursorVisible = 1;
		StandInEngine.Step();
		Assert.True(cursor.transform.GetChild(0).gameObject.activeSelf);

		// No keyboard: space never switches the scene.
		string scene = SceneManager.GetActiveScene().name;
		new GameObject("Switch").AddComponent<SwitchScene>();
		StandInEngine.Steps(5);
		Assert.Equal(scene, SceneManager.GetActiveScene().name);

		new GameObject("Button_Quit").AddComponent<QuitToDesktop>().Quit();
		Assert.True(Application.quitRequested);
		// Cleared so that later tests start with no quit asked.
		Application.quitRequested = false;
	}
}
