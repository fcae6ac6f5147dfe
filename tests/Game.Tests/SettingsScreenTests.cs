using UnityEngine;
using Xunit;

// Job: settings. The header's settings button opens the settings screen over the hub; its tabs
// and each player's controller type cycle both ways, each page (terms, credits with its roll,
// privacy, notifications, controls) comes back to it, and closing it saves the global settings,
// which load again. Player details and its achievements page open and close the same way.
public class SettingsScreenTests : MenuFixture
{
	[Fact]
	public void SettingsChangedOnItsScreenAreSavedWhenItClosesAndItsPagesComeBackToIt()
	{
		StartSavedCareer();
		EnterHub();
		TWK.P1ControllerConfig = 1;
		FlowPump.Message("GoToMenu_Screen_Settings");
		Assert.IsType<F_Settings>(Current);
		Assert.Equal("Screen_Settings", Top().name);
		Assert.False(GameObject.Find("MenuCanvas").transform.Find("Screen_Race_Events").gameObject.activeSelf);
		Screen_Settings settings = Top().GetComponent<Screen_Settings>();
		settings.NudgeTab(-1);
		Assert.Equal(4, TWK.SettingsTab);
		settings.NudgeTab(1);
		Assert.Equal(0, TWK.SettingsTab);
		// The second player's type starts from their stored config and wraps below 0.
		settings.SetIndicatedPlayer(1);
		settings.NudgeControllerType(-1);
		Assert.Equal(2, TWK.P2ControllerConfig);
		Assert.Equal(1, TWK.P1ControllerConfig);
		settings.SetIndicatedPlayer(0);
		Assert.Equal(1, TWK.ControllerConfigType);
		Top().GetComponent<SettingsHandler>().MasterVolume(0.25f);

		GameObject roll = GameObject.Find("MenuCanvas").transform.Find("Screen_Credits/Credits_Roll").gameObject;
		foreach (string page in new[] { "Dialog_Settings_Terms", "Screen_Credits", "Dialog_Settings_Privacy", "Dialog_Enable_Notifications", "Dialog_Settings_Controls" })
		{
			FlowPump.Message("GoToMenu_" + page);
			Assert.Equal(page, Top().name);
			Assert.Equal(page == "Screen_Credits", roll.activeSelf);
			FlowPump.Message("MenuPop");
			Assert.IsType<F_Settings>(Current);
			Assert.Equal("Screen_Settings", Top().name);
			Assert.False(roll.activeSelf);
		}

		FlowPump.Message("MenuPop");
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
		PlayerFile.Load();
		string globals = "|" + PlayerFile.GetString("Globals");
		Assert.Contains("|P2ControllerConfig|I|2|", globals);
		Assert.Contains("|MasterVolume|F|0.25|", globals);
		TWK.P2ControllerConfig = 0;
		TWK.MasterVolume = 1f;
		Tweaks.inst.LoadGlobals();
		Assert.Equal(2, TWK.P2ControllerConfig);
		Assert.Equal(0.25f, TWK.MasterVolume);

		FlowPump.Message("GoToMenu_Screen_Player_Details");
		Assert.IsType<F_PlayerDetails>(Current);
		FlowPump.Message("GoToMenu_Screen_Achievements");
		Assert.IsType<F_Achievements>(Current);
		Assert.Equal("Screen_Achievements", Top().name);
		FlowPump.Message("MenuPop");
		Assert.Equal("Screen_Player_Details", Top().name);
		FlowPump.Message("MenuPop");
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
	}
}
