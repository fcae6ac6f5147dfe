// Stand-in for UnityEngine.ParticleSystem: no particles are made, but it keeps whether it plays and the values set through its modules; as in Unity, a module is a small struct that writes through to its system.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing;
		float mainStartSpeed = 5f;
		Color mainStartColor = Color.white;
		bool emissionEnabled = true;
		float emissionRateOverTimeMultiplier = 1f;
		float emissionRateOverDistanceMultiplier = 1f;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }

		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem particleSystem) { system = particleSystem; }

			public float startSpeed { get { return system.mainStartSpeed; } set { system.mainStartSpeed = value; } }
			public Color startColor { get { return system.mainStartColor; } set { system.mainStartColor = value; } }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem particleSystem) { system = particleSystem; }

			public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
			public float rateOverTimeMultiplier { get { return system.emissionRateOverTimeMultiplier; } set { system.emissionRateOverTimeMultiplier = value; } }
			public float rateOverDistanceMultiplier { get { return system.emissionRateOverDistanceMultiplier; } set { system.emissionRateOverDistanceMultiplier = value; } }
		}
	}
}
