// Stand-in for UnityEngine.Input, Touch and TouchPhase: no keyboard, mouse, joystick or touch screen is attached, so nothing is pressed unless a test presses a key with SetKeyForTest.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		class KeyState
		{
			public bool down;
			public bool wasDown;
			public int changeFrame;
		}

		static readonly Dictionary<KeyCode, KeyState> keys = new Dictionary<KeyCode, KeyState>();

		public static bool GetKey(KeyCode key)
		{
			KeyState s;
			if (!keys.TryGetValue(key, out s)) return false;
			return Time.frameCount >= s.changeFrame ? s.down : s.wasDown;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			KeyState s;
			return keys.TryGetValue(key, out s) && s.down && !s.wasDown && Time.frameCount == s.changeFrame;
		}

		public static float GetAxis(string axisName) { return 0f; }
		public static string[] GetJoystickNames() { return new string[0]; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

		// Stand-in only: a test presses (down = true) or releases a key. As with Rewired's SetButtonForTest, the
		// change is read from the next frame (Time.frameCount + 1): GetKey answers it from that frame on and
		// GetKeyDown is true in that frame only.
		public static void SetKeyForTest(KeyCode key, bool down)
		{
			KeyState s;
			if (!keys.TryGetValue(key, out s))
			{
				s = new KeyState();
				keys[key] = s;
			}
			s.wasDown = GetKey(key);
			s.down = down;
			s.changeFrame = Time.frameCount + 1;
		}

		internal static void ResetStandIn() { keys.Clear(); }
	}
}
