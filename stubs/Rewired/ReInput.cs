// Stand-in for Rewired.ReInput and Rewired.InputManager: the players (0..7 and the system player) and the controllers exist; no joystick is attached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	/// <summary>
	/// Player 0 always gets the keyboard and mouse here, whatever Rewired's own settings would
	/// assign at start.
	/// </summary>
	public static class ReInput
	{
		internal const int PlayerCount = 8;
		internal const int SystemPlayerId = 9999999;

		static PlayerHelper playerHelper;
		static ControllerHelper controllerHelper;

		public static PlayerHelper players
		{
			get
			{
				if (playerHelper == null) playerHelper = new PlayerHelper();
				return playerHelper;
			}
		}

		public static ControllerHelper controllers
		{
			get
			{
				if (controllerHelper == null) controllerHelper = new ControllerHelper();
				return controllerHelper;
			}
		}

		/// <summary>
		/// Nothing here raises this event, as no joystick ever connects; Rewired raises it when a
		/// controller connects.
		/// </summary>
		public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;

		// Stand-in only: a fresh input system for the next test (StandInEngine.Reset calls it).
		internal static void ResetStandIn()
		{
			playerHelper = null;
			controllerHelper = null;
			ControllerConnectedEvent = null;
		}

		public sealed class PlayerHelper
		{
			readonly List<Player> players = new List<Player>();
			readonly List<Player> allPlayers = new List<Player>();

			internal PlayerHelper()
			{
				for (int i = 0; i < PlayerCount; i++) players.Add(new Player(i));
				allPlayers.Add(new Player(SystemPlayerId));
				allPlayers.AddRange(players);
				players[0].controllers.AddController(controllers.Keyboard, false);
				players[0].controllers.AddController(controllers.Mouse, false);
			}

			public IList<Player> Players { get { return players.AsReadOnly(); } }
			public IList<Player> AllPlayers { get { return allPlayers.AsReadOnly(); } }

			public Player GetPlayer(int playerId)
			{
				foreach (Player p in allPlayers) if (p.id == playerId) return p;
				return null;
			}
		}

		public sealed class ControllerHelper
		{
			readonly List<Joystick> joysticks = new List<Joystick>();

			internal ControllerHelper() { }

			internal Keyboard Keyboard { get; } = new Keyboard();
			internal Mouse Mouse { get; } = new Mouse();

			/// <summary>
			/// This list stays empty, so GetJoystick gives null and IsJoystickAssignedToPlayer
			/// gives false for any id.
			/// </summary>
			public IList<Joystick> Joysticks { get { return joysticks.AsReadOnly(); } }

			public Joystick GetJoystick(int joystickId)
			{
				foreach (Joystick j in joysticks) if (j.id == joystickId) return j;
				return null;
			}

			public bool IsJoystickAssigned(Joystick joystick)
			{
				foreach (Player p in players.AllPlayers) if (p.controllers.ContainsController(joystick)) return true;
				return false;
			}

			public bool IsJoystickAssignedToPlayer(int joystickId, int playerId)
			{
				Joystick j = GetJoystick(joystickId);
				Player p = players.GetPlayer(playerId);
				return j != null && p != null && p.controllers.ContainsController(j);
			}
		}
	}

	public class InputManager : MonoBehaviour
	{
	}
}
