using UnityEngine;
using Xunit;

// Job: the tweak setters. A feed writes its content into a tweak (a literal once, or another tweak's
// value every frame), an animator state sets a tweak as it is entered, a settings arrow cycles a
// tweak through its range both ways, and an adjuster nudges a tweak within its limits.
public class TweakSetterTests : GameFixture
{
	[Fact]
	public void SettersWriteTheirTweaks()
	{
		StartGame();
		GameObject screen = new GameObject("Screen_Options");
		screen.SetActive(false);
		SetTweak literal = screen.AddComponent<SetTweak>();
		literal.tweakName = "League";
		literal.contentKey = "F3";
		SetTweak copy = screen.AddComponent<SetTweak>();
		copy.tweakName = "MobileRaceInputMode";
		copy.contentKey = "CursorVisible";
		copy.update = Feed.UpdatePolicy.Continuous;
		CycleTweak arrows = screen.AddComponent<CycleTweak>();
		arrows.tweakName = "P1ControllerConfig";
		arrows.range = new Vector2Int(1, 3);
		TweakAdjuster adjuster = screen.AddComponent<TweakAdjuster>();
		adjuster.tweakName = "MasterVolume";
		adjuster.limits = new Vector2(0f, 1f);
		TWK.CursorVisible = 1;
		screen.SetActive(true);
		Assert.Equal("F3", Tweaks.AsString("League"));
		Assert.Equal(1, TWK.MobileRaceInputMode);
		TWK.CursorVisible = 0;
		StandInEngine.Step();
		Assert.Equal(0, TWK.MobileRaceInputMode);

		// Entering the animator state that carries it sets its tweak.
		new SetTweakFromAnim { tweakNameValue = "CursorVisible|1" }.OnStateEnter(screen.AddComponent<Animator>(), default(AnimatorStateInfo), 0);
		Assert.Equal(1, TWK.CursorVisible);

		// Through the range 1..3, wrapping at both ends.
		Tweaks.SetInt("P1ControllerConfig", 2);
		arrows.Cycle(1);
		Assert.Equal(3, Tweaks.AsInt("P1ControllerConfig"));
		arrows.Cycle(1);
		Assert.Equal(1, Tweaks.AsInt("P1ControllerConfig"));
		arrows.Cycle(-1);
		Assert.Equal(3, Tweaks.AsInt("P1ControllerConfig"));

		TWK.MasterVolume = 0.9f;
		adjuster.Modify(0.3f);
		Assert.Equal(1f, TWK.MasterVolume);
		adjuster.Modify(-0.25f);
		Assert.Equal(0.75f, TWK.MasterVolume);
		adjuster.Modify(-2f);
		Assert.Equal(0f, TWK.MasterVolume);
	}
}
