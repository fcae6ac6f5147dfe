using System.IO;
using UnityEngine;
using Xunit;

// Job: Steam on a machine with no Steam client. The SteamManager spawn takes its not-initialised
// path and the game runs on: a trophy award reaches no achievement, and the reboot into a saved
// career keeps the one SteamManager.
public class SteamTests : GameFixture
{
	[Fact]
	public void WithoutSteamTheGameRunsOnAndTheRebootKeepsTheManager()
	{
		StringWriter log = CaptureLog();
		OnSceneLoad(scene => { if (scene.buildIndex == 2) SaveSlotsScene.Build(); });
		StartGame();
		SteamManager steam = Persistent.inst.GetComponentInChildren<SteamManager>();
		Assert.NotNull(steam);
		Assert.False(SteamManager.Initialized);
		Assert.Contains("SteamAPI_Init() failed", log.ToString());
		Assert.False(Application.quitRequested);

		CastList.inst.thePlayer.lastName = "Racer";
		CareerData.Save();
		FlowPump.Message("Start");
		StandInEngine.Steps(40);
		Assert.IsType<F_GameModeInCareer>(Current);
		Assert.Same(steam, Object.FindObjectOfType<SteamManager>());
		Assert.Single(Object.FindObjectsOfType<SteamManager>());
		Assert.False(SteamManager.Initialized);

		// Starting a league awards its trophy, and with it the Steam achievement of that id.
		MenuScreens.LeaguePrefabData();
		Object.FindObjectOfType<TrophyCabinet>().trophies.Add(new TrophyCabinet.TrophyData { id = "F4", title = "[TROPHY_F4]" });
		F_ShowPromotion.StartLeague("F4");
		Assert.True(TrophyCabinet.Awarded("F4"));
		Assert.Equal("F4", TWK.LastTrophyAwarded);
		Assert.DoesNotContain("Steam achievement", log.ToString());
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
