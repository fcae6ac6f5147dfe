using TMPro;
using UnityEngine;
using Xunit;

// Job: the race HUD. In a race, the lap timer, race timer, fuel gauge, speedometer, slipstream
// gauge and the multiplayer countdown show what the car and the race do.
public class RaceHudTests : GameFixture
{
	[Fact]
	public void TheHudShowsLapsTimesFuelSpeedAndSlipstream()
	{
		StartGame();
		RaceScene.Build();
		GameObject canvas = RaceHudScene.Canvas;
		LapTime laps = RaceHudScene.Hud<LapTime>("LapTime", false);
		laps.lapTimers = RaceHudScene.Texts(laps.gameObject, "Lap", 3);
		laps.subLapTimers = RaceHudScene.Texts(laps.gameObject, "SubLap", 3);
		laps.relativeTimers = RaceHudScene.Texts(laps.gameObject, "Rel", 4);
		laps.relativeTimerNames = RaceHudScene.Texts(laps.gameObject, "RelName", 4);
		FuelGauge fuel = RaceHudScene.Hud<FuelGauge>("FuelGauge");
		fuel.readout = RaceHudScene.Bar(fuel);
		SlipstreamGauge slip = RaceHudScene.Hud<SlipstreamGauge>("SlipstreamGauge");
		slip.readout = RaceHudScene.Bar(slip);
		Speedometer speedo = RaceHudScene.Hud<Speedometer>("Speedometer");
		MultiplayerTimer countdown = RaceHudScene.Hud<MultiplayerTimer>("MultiplayerTimer", false);
		countdown.duration = 6f;
		RaceTimer clock = Object.FindObjectOfType<RaceTimer>(true);
		RaceScene.Start();
		Vehicle player = RaceScene.Player;
		// The lap timer and the countdown come on with the race.
		laps.gameObject.SetActive(true);
		countdown.gameObject.SetActive(true);

		// Driving: the speed shows in mph, and the fuel and slipstream bars read the car's.
		player.fuelTank.contents = 10f;
		player.slipstream.contents = 40f;
		TWK.FuelConsumptionEnabled = 1;
		RaceScene.Input.SetAxisForTest("Accelerate", 1f);
		RaceScene.Drive(1.5f, (player, 120f));
		Assert.Equal(((int)(120f * 0.6923077f * 2.23694f)).ToString(), speedo.text.text);
		Assert.InRange(player.fuelTank.contents, 1f, 9f);
		Assert.Equal(player.fuelTank.contents, TWK.CurrentFuelLevel);
		Assert.Equal(player.fuelTank.contents, fuel.readout.fillValue);
		Assert.Equal(40f, slip.readout.fillValue);
		// Below 15% the fuel warning is given to the driver, and the warning icon shows.
		Assert.True(fuel.warningIcon.color.a > 0f);
		// The lap panel shows lap 1 of 2, and the lap timer runs.
		Assert.Equal("1", clock.lapDisplay.text);
		Assert.Equal("2", clock.subLapDisplay.text);
		Assert.StartsWith("0:01.", laps.lapTimers[2].text);
		Assert.Equal(laps.lapTimers[2].text, TWK.ActiveLapTimer);
		// The multiplayer countdown turns urgent under five seconds and goes at its end.
		Assert.True(countdown.countdownUrgentText.gameObject.activeSelf);
		Assert.Equal("04.", countdown.countdownUrgentText.text);
		RaceScene.Drive(6f, (player, 120f));
		Assert.False(countdown.gameObject.activeSelf);
		// A new lap: the panel moves on with its animation, and the lap timer starts again.
		Assert.Equal("2", clock.lapDisplay.text);
		Assert.True(clock.newLapAnim.GetBool("NewLap"));
		Assert.StartsWith("0:0", laps.lapTimers[2].text);
		Assert.NotEqual("", laps.lapTimers[1].text);
	}
}
