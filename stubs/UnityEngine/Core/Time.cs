// Stand-in for UnityEngine.Time: frame time kept by StandInEngine.Step.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// This is a public field that any code can write, while Unity's Time.time is read-only.
		/// </summary>
		public static float time;
		// Inside the physics steps, the physics step; else the frame's.
		public static float deltaTime { get { return inFixedTimeStep ? fixedDeltaTime : frameDeltaTime; } }
		static float frameDeltaTime;
		public static float unscaledTime;
		public static float unscaledDeltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime;
		public static float realtimeSinceStartup;
		public static float timeScale = 1f;
		public static int frameCount;
		public static bool inFixedTimeStep;
		internal static float timeSinceLevelLoadStart;
		public static float timeSinceLevelLoad { get { return time - timeSinceLevelLoadStart; } }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			// This advances by the stepped dt, not by wall-clock time as Unity's does.
			realtimeSinceStartup += dt;
			frameDeltaTime = dt * timeScale;
			time += frameDeltaTime;
		}

		internal static void Reset()
		{
			time = frameDeltaTime = unscaledTime = unscaledDeltaTime = fixedTime = realtimeSinceStartup = timeSinceLevelLoadStart = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
