using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

// Job: sound events. Hullabaloo plays a named event from its library (NoiseGroups of Noises, each
// with a clip) through a NoiseHandle and a pooled NoiseSource on a pooled AudioSource; NoiseMaker
// plays one for its object; HBMusic crossfades the music.
public class SoundTests : GameFixture
{
	GameObject library;

	/// <summary>
	/// The library as its prefab holds it: Hullabaloo with a small pool, its mixer groups and
	/// listeners, HBMusic, and one NoiseGroup child an event (each sequential), its Noise children
	/// one clip each.
	/// </summary>
	void BuildLibrary()
	{
		library = new GameObject("HullabalooLibrary");
		library.SetActive(false);
		Hullabaloo sound = library.AddComponent<Hullabaloo>();
		sound.audioSourceCount = 6;
		sound.noiseSourceCount = 4;
		sound.musicMixer = new AudioMixerGroup();
		sound.gameMixer = new AudioMixerGroup();
		sound.uiMixer = new AudioMixerGroup();
		sound.liveListener = Child(library, "LiveListener").AddComponent<AudioListener>();
		sound.altListener = Child(library, "AltListener").AddComponent<AudioListener>();
		Group("Horn", 0.8f, false, Noise("HornClip", 0.5f, 0.5f));
		Group("Chime", 1f, false, Noise("Chime1", 0.5f, 1f), Noise("Chime2", 0.5f, 1f));
		Group("Engine", 1f, true, Noise("EngineLoop", 2f, 1f));
		Group("MusicUI", 1f, true, Noise("UITrack", 60f, 1f));
		Group("MusicGame", 1f, true, Noise("GameTrack", 60f, 1f));
		library.AddComponent<HBMusic>();
		library.SetActive(true);
	}

	void Group(string name, float volume, bool looped, params Noise[] noises)
	{
		NoiseGroup group = Child(library, name).AddComponent<NoiseGroup>();
		group.volume = volume;
		group.looped = looped;
		group.noises = noises;
		foreach (Noise n in noises)
			n.transform.SetParent(group.transform, false);
	}

	Noise Noise(string clip, float length, float volume)
	{
		Noise n = new GameObject(clip).AddComponent<Noise>();
		n.clip = new AudioClip { name = clip };
		typeof(AudioClip).GetField("m_Length", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(n.clip, length);
		n.volume = volume;
		return n;
	}

	/// <summary>The pooled AudioSource now playing the clip, or null.</summary>
	AudioSource Playing(string clip)
	{
		return library.GetComponentsInChildren<AudioSource>().SingleOrDefault(s => s.isPlaying && s.clip.name == clip);
	}

	[Fact]
	public void NamedEventsPlayOnPooledSourcesAtTheirVolumeAndStop()
	{
		BuildLibrary();
		StandInEngine.Step();

		// A one-shot plays at the group's volume times the noise's, and stops when its clip ends.
		Hullabaloo.AutoPlay("Horn");
		StandInEngine.Step();
		Assert.Equal(0.4f, Playing("HornClip").volume, 3);
		StandInEngine.Steps(31);
		Assert.Null(Playing("HornClip"));
		// A group of several plays them in turn, from its first.
		Hullabaloo.AutoPlay("Chime");
		StandInEngine.Step();
		Assert.NotNull(Playing("Chime1"));
		Hullabaloo.AutoPlay("Chime");
		StandInEngine.Step();
		Assert.NotNull(Playing("Chime2"));

		// A NoiseMaker plays its event looped on its object, following it, while the object is on.
		GameObject car = new GameObject("Car");
		car.SetActive(false);
		NoiseMaker maker = car.AddComponent<NoiseMaker>();
		maker.noise = "Engine";
		maker.volume = 0.5f;
		car.SetActive(true);
		StandInEngine.Step();
		AudioSource engine = Playing("EngineLoop");
		Assert.Equal(0.5f, engine.volume, 3);
		Assert.True(engine.loop);
		car.transform.position = new Vector3(10f, 0f, 5f);
		StandInEngine.Steps(200);
		Assert.Same(engine, Playing("EngineLoop"));
		Assert.Equal(car.transform.position, engine.transform.position);
		car.SetActive(false);
		Assert.False(engine.isPlaying);
		StandInEngine.Step();
		car.SetActive(true);
		StandInEngine.Step();
		Assert.NotNull(Playing("EngineLoop"));

		// A handle's decay fades the sound out over its duration, then stops it.
		NoiseHandle handle = NoiseHandle.Obtain(library, "Horn").Volume(1f).Play();
		AudioSource horn = Playing("HornClip");
		handle.Decay(0.4f);
		StandInEngine.Steps(12);
		Assert.Equal(0.4f * 0.5f, horn.volume, 1);
		Assert.False(handle.Playing());
		StandInEngine.Steps(13);
		Assert.False(horn.isPlaying);
	}

	[Fact]
	public void MusicRampsInAndCrossfadesOnASegue()
	{
		BuildLibrary();
		// Asked before HBMusic has started, the segue waits for it.
		HBMusic.inst.Segue("MusicUI");
		StandInEngine.Steps(31);
		Assert.Equal(0.5f, Playing("UITrack").volume, 1);
		StandInEngine.Steps(40);
		AudioSource ui = Playing("UITrack");
		Assert.Equal(1f, ui.volume, 3);

		HBMusic.inst.Segue("MusicGame");
		StandInEngine.Steps(30);
		Assert.Equal(0.5f, ui.volume, 1);
		Assert.Equal(0.5f, Playing("GameTrack").volume, 1);
		StandInEngine.Steps(32);
		Assert.False(ui.isPlaying);
		AudioSource game = Playing("GameTrack");
		Assert.Equal(1f, game.volume, 3);

		// The category already playing is not restarted; Decay fades it out.
		HBMusic.inst.Segue("MusicGame");
		StandInEngine.Step();
		Assert.Equal(1f, game.volume, 3);
		HBMusic.inst.Decay();
		StandInEngine.Steps(62);
		Assert.False(game.isPlaying);
	}

	[Fact]
	public void TheHostsEmptyLibraryOutlivesRebootsAndIgnoresUnknownEvents()
	{
		StringWriter log = CaptureLog();
		StartGame();
		Hullabaloo sound = Hullabaloo.inst;
		HBMusic music = HBMusic.inst;
		Persistent.inst.Reboot();
		StandInEngine.Step();
		Assert.Same(sound, Hullabaloo.inst);
		Assert.Single(Object.FindObjectsOfType<Hullabaloo>());
		Assert.Same(music, HBMusic.inst);

		Hullabaloo.AutoPlay("Select");
		Hullabaloo.AutoPlay("Blowout", Vector3.one);
		NoiseHandle braking = NoiseHandle.Obtain(new GameObject("Brakes"), "Braking").Track(null).Volume(0f).Play();
		HBMusic.inst.Segue("MusicUI");
		StandInEngine.Steps(5);
		HBMusic.inst.Decay();
		StandInEngine.Steps(5);
		Assert.False(braking.Playing());
		Assert.DoesNotContain(Hullabaloo.inst.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
