// Stand-in for UnityEngine.Screen, Resolution, FullScreenMode and Display: one 1920x1080 display at 60 Hz; settings are kept as set.
using System;

namespace UnityEngine
{
	public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	public static class Screen
	{
		static int screenWidth = 1920;
		static int screenHeight = 1080;
		static int screenRefreshRate = 60;
		static FullScreenMode mode = FullScreenMode.FullScreenWindow;

		public static int width { get { return screenWidth; } }
		public static int height { get { return screenHeight; } }
		public static Resolution currentResolution { get { return new Resolution { width = screenWidth, height = screenHeight, refreshRate = screenRefreshRate }; } }
		public static Resolution[] resolutions
		{
			get
			{
				return new Resolution[]
				{
					new Resolution { width = 1280, height = 720, refreshRate = 60 },
					new Resolution { width = 1366, height = 768, refreshRate = 60 },
					new Resolution { width = 1600, height = 900, refreshRate = 60 },
					new Resolution { width = 1920, height = 1080, refreshRate = 60 },
				};
			}
		}
		public static bool fullScreen
		{
			get { return mode != FullScreenMode.Windowed; }
			set { if (value != fullScreen) mode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed; }
		}
		public static FullScreenMode fullScreenMode { get { return mode; } set { mode = value; } }

		/// <summary>
		/// Width and height change at once here, while Unity applies a resolution switch only when
		/// the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			screenWidth = width;
			screenHeight = height;
			if (preferredRefreshRate > 0) screenRefreshRate = preferredRefreshRate;
			fullScreen = fullscreen;
		}
	}

	public class Display
	{
		public static Display[] displays = { new Display() };
	}
}
