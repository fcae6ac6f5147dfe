// Stand-in for UnityEngine.Application: settings kept as set; Quit ends the host's run.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13, LinuxEditor = 16 }

	public static class Application
	{
		public static bool runInBackground;
		public static int targetFrameRate = -1;
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string dataPath { get { return AppContext.BaseDirectory + "Game_Data"; } }
		/// <summary>Set by Quit; the host stops stepping once it is true.</summary>
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }
	}
}
