using System.Collections.Generic;
using Xunit;

// The readiness flags that the scene change waits on (Persistent raises "PersistentPending", then
// "Persistent"; F_Segue moves on once "Persistent" is set).
public class ReadySteadyTests
{
	public ReadySteadyTests()
	{
		ReadySteady.Reset("");
	}

	[Fact]
	public void ComboCallbackRunsOnceWhenEveryFlagIsUp()
	{
		int runs = 0;
		ReadySteady.WaitForIt("PersistentPending&Persistent", () => runs++);
		ReadySteady.Go("PersistentPending");
		Assert.Equal(0, runs);
		ReadySteady.Go("Persistent");
		Assert.Equal(1, runs);
		ReadySteady.Unready("Persistent");
		ReadySteady.Go("Persistent");
		Assert.Equal(1, runs);
	}

	[Fact]
	public void PrefixResetLowersOnlyMatchingFlags()
	{
		ReadySteady.Go("R_CanDrive");
		ReadySteady.Go("Persistent");
		ReadySteady.Reset("R_");
		Assert.False(ReadySteady.Check("R_CanDrive"));
		Assert.True(ReadySteady.Check("Persistent"));
		Assert.False(ReadySteady.Check("NeverRaised"));
	}
}
