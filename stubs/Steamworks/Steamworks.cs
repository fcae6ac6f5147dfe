// Stand-in for Steamworks.NET: no Steam client runs, so SteamAPI.Init() answers false and nothing reaches Steam.
using System.Text;

namespace Steamworks
{
	public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);

	public struct AppId_t
	{
		readonly uint m_AppId;

		public AppId_t(uint value) { m_AppId = value; }
	}

	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public static class SteamAPI
	{
		public static bool RestartAppIfNecessary(AppId_t unOwnAppID) { return false; }
		public static bool Init() { return false; }
		public static void Shutdown() { }
		public static void RunCallbacks() { }
	}

	public static class SteamClient
	{
		public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction) { }
	}

	public static class SteamApps
	{
		/// <summary>
		/// The earliest purchase time is always 0 here, since no Steam client answers.
		/// </summary>
		public static uint GetEarliestPurchaseUnixTime(AppId_t nAppID) { return 0u; }
	}

	public static class SteamUserStats
	{
		public static bool SetAchievement(string pchName) { return false; }
	}

	public static class Packsize
	{
		/// <summary>
		/// This passes without checking anything; DllCheck below does the same.
		/// </summary>
		public static bool Test() { return true; }
	}

	public static class DllCheck
	{
		public static bool Test() { return true; }
	}

	public sealed class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		Callback() { }

		// No Steam client runs, so no callback is ever dispatched.
		public static Callback<T> Create(DispatchDelegate func) { return new Callback<T>(); }
	}
}
