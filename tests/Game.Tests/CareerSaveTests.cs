using System.Globalization;
using Xunit;

// Job: career save and load. CareerData.Save and Load run every subscriber; each tweak keeps its
// save type (career tweaks go with the career, global ones with the globals, the rest with neither).
public class CareerSaveTests : GameFixture
{
	[Fact]
	public void SaveAndLoadRunEverySubscriberAndKeepEachTweaksSaveType()
	{
		StartGame();
		CastList.inst.thePlayer.lastName = "Saved";
		TWK.Bux = 1234;
		TWK.P1ControllerType = 2;
		TWK.EngineerQuitChance = 5;
		CareerData.Save("TEST");

		CastList.inst.thePlayer.lastName = "Changed";
		TWK.Bux = 1;
		TWK.P1ControllerType = 3;
		TWK.EngineerQuitChance = 6;
		PlayerFile.Load();
		Assert.Equal("TEST", PlayerFile.GetString("Career1STATEID"));
		CareerData.Load();

		Assert.Equal("Saved", CastList.inst.thePlayer.lastName);
		Assert.Equal(1234, TWK.Bux);
		Assert.Equal(3, TWK.P1ControllerType);
		Assert.Equal(6, TWK.EngineerQuitChance);
	}

	[Fact]
	public void CareerFloatsLoadBackTheSameOnAMachineWithCommaDecimals()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			StartGame();
			TWK.MilesDriven = 12.5f;
			CareerData.Save("TEST");
			TWK.MilesDriven = 0f;
			PlayerFile.Load();
			CareerData.Load();
			Assert.Equal(12.5f, TWK.MilesDriven);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}
}
