using UnityEngine;
using Xunit;

// Job: the sound relays. A button's HBRelay plays a sound and asks for music (waiting for the music
// player to wake), the crowd's CheeringController swells the crowd group on request, QuietFan caps
// the frame rate, OccasionalSFX keeps its clip list: all through a HullabalooLibrary as the prefab holds it.
public class SoundRelayTests : GameFixture
{
	[Fact]
	public void RelaysReachHullabaloo()
	{
		// No cheer is asked for yet (the tweak outlives the tests before).
		TWK.CheeringFactor = 0f;
		GameObject lib = SoundScene.Library("UI_Click", "Music_Menu", "Crowd");
		SoundScene.Group(lib, "Music_Menu").looped = true;
		NoiseGroup crowd = SoundScene.Group(lib, "Crowd");
		crowd.volume = 0.8f;
		CheeringController cheer = crowd.gameObject.AddComponent<CheeringController>();
		cheer.target = crowd;
		QuietFan fan = lib.AddComponent<QuietFan>();
		fan.targetFrameRate = 30;
		OccasionalSFX sfx = lib.AddComponent<OccasionalSFX>();
		sfx.clip = new AudioClip { name = "seagull" };
		sfx.frequency = new Vector2(1f, 2f);
		lib.SetActive(true);
		HBRelay relay = new GameObject("Button").AddComponent<HBRelay>();
		StandInEngine.Step();
		Assert.Equal(30, Application.targetFrameRate);
		Assert.False(fan.enabled);
		Assert.Equal(new[] { sfx.clip }, sfx.clips);
		// At rest the crowd sits at 0.4 of its level and pitch 0.9.
		Assert.Equal(0.32f, crowd.volume, 3);
		Assert.Equal(0.9f, crowd.pitch, 3);

		relay.Play("UI_Click");
		Assert.NotNull(SoundScene.Playing("ui_click"));

		// No music player yet: the request waits for one, then it segues.
		relay.Music("Music_Menu");
		StandInEngine.Steps(5);
		Assert.Null(SoundScene.Playing("music_menu"));
		new GameObject("Music").AddComponent<HBMusic>();
		StandInEngine.Steps(5);
		Assert.NotNull(SoundScene.Playing("music_menu"));

		// A cheer request rises 0.1 a physics step to its level, then is cleared and fades 1% a step;
		// the crowd sound played then has the swollen group's pitch.
		TWK.CheeringFactor = 1f;
		StandInEngine.Steps(15);
		Assert.Equal(0f, TWK.CheeringFactor);
		Assert.InRange(crowd.pitch, 1.12f, 1.15f);
		Assert.InRange(crowd.volume, 0.8f * 1.4f, 0.8f * 1.5f);
		Hullabaloo.AutoPlay("Crowd");
		Assert.Equal(crowd.pitch, SoundScene.Playing("crowd").pitch, 3);
		Application.targetFrameRate = -1;
	}

	[Fact]
	public void ACheerPeakAboveOneHoldsOffTheNextForTwoSeconds()
	{
		GameObject lib = SoundScene.Library("Crowd");
		NoiseGroup crowd = SoundScene.Group(lib, "Crowd");
		crowd.gameObject.AddComponent<CheeringController>().target = crowd;
		lib.SetActive(true);
		TWK.CheeringFactor = 2f;
		StandInEngine.Steps(30);
		TWK.CheeringFactor = 3f;
		StandInEngine.Steps(3);
		Assert.Equal(0f, TWK.CheeringFactor);
		StandInEngine.Steps(120);
		TWK.CheeringFactor = 3f;
		StandInEngine.Steps(3);
		Assert.Equal(3f, TWK.CheeringFactor);
	}
}
