using UnityEngine;
using System;
using System.Text;
using Steamworks;
using AOT;

//
// The SteamManager provides a base implementation of Steamworks.NET on which you can build upon.
// It handles the basics of starting up and shutting down the SteamAPI for use.
//
[DisallowMultipleComponent]
public class SteamManager : MonoBehaviour {

	// Steam app id of the game (placeholder).
	private const uint SteamAppId = 0u;

	protected static bool s_EverInitialized = false;

    protected bool m_bInitialized = false;

    public static bool Initialized {
        get {
            return Instance.m_bInitialized;
        }
    }

    protected static SteamManager Instance {
        get {
            if (s_instance == null)
            {
                return new GameObject("SteamManager").AddComponent<SteamManager>();
            }
            else
            {
                return s_instance;
            }
        }
    }

    public static void AwardAchievement (string id)
    {
        if (s_instance && s_instance.m_bInitialized)
        {
            try
            {
                if (SteamUserStats.SetAchievement(id))
                {
                    Debug.Log("Set Steam achievement " + id);
                }
                else
                {
                    Debug.Log("Failed to set Steam achievement " + id);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    protected static SteamManager s_instance;

    protected SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;

    [AOT.MonoPInvokeCallback(typeof(SteamAPIWarningMessageHook_t))]
    protected static void SteamAPIDebugTextHook(int nSeverity, System.Text.StringBuilder pchDebugText) {
        Debug.LogWarning(pchDebugText);
    }

#if UNITY_2019_3_OR_NEWER
    // In case of disabled Domain Reload, reset static members before entering Play Mode.
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
    static void InitOnPlayMode() {
        s_EverInitialized = false;
        s_instance = null;
    }
#endif

    protected virtual void Awake() {
        // Only one instance of SteamManager at a time!
        if (s_instance != null) {
            Destroy(gameObject);
            return;
        }
        s_instance = this;

		if (s_EverInitialized) {
			// This is almost always an error.
			// The most common case of this happening is when SteamManager gets destroyed,
			// because of Application.Quit(), and then some Steamworks code in some other OnDestroy gets called afterwards,
			// creating a new SteamManager. You should never call Steamworks from OnDestroy().

			throw new System.Exception("Tried to Initialize the SteamAPI twice in one session!");
		}

		if (!Packsize.Test())
		{
			Debug.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.", this);
		}

		if (!DllCheck.Test())
		{
			Debug.LogError("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.", this);
		}

        try {
		    if (SteamAPI.RestartAppIfNecessary(new AppId_t(SteamAppId))) {
                Application.Quit();
                return;
            }
        }
        catch (System.DllNotFoundException e) { // We catch this exception here, as it will be the first occurence of it.
        	Debug.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e, this);

            Application.Quit();
            return;
        }

        // Initializes the Steamworks API.
        // If this returns false then this indicates one of the following conditions:
        // [*] The Steam client isn't running. A running Steam client is required to provide implementations of the various Steamworks interfaces.
        // [*] The Steam client couldn't determine the App ID of game. If you're running your application from the executable or debugger directly then you must have a [code-inline language="text"] steam_appid.txt[/code-inline] in your game directory next to the executable, with your app ID in it and nothing else. Steam will look for this file in the current working directory. If you are running your executable from a different directory you may need to relocate the [code-inline language="text"] steam_appid.txt[/code-inline] file.
        // [*] Your application is not running under the same OS user context as the Steam client, such as a different user or administration access level.
        // [*] Ensure that you own a license for the App ID on the currently active Steam account. Your game must show up in your Steam library.
        // [*] Your App ID is not completely set up, i.e. in Release State: Unavailable, or it's missing default packages.
        // Valve's documentation for this is located here:
        // https://partner.steamgames.com/doc/sdk/api#initialization_and_shutdown
        m_bInitialized = SteamAPI.Init();
        if (!m_bInitialized)
        {
            Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.", this);

            return;
        }
		else
		{
			Debug.Log("Purchase epoch: " + SteamApps.GetEarliestPurchaseUnixTime(new AppId_t(SteamAppId)).ToString());
		}

        s_EverInitialized = true;

		m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);

    }

	protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;
	float timescaleCache;
	//callback for overlay activation
	private void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
    {
		if(pCallback.m_bActive != 0)
        {
			Debug.Log("Steam Overlay has been activated");
			timescaleCache = Time.timeScale;
			Time.timeScale = 0.0f;
			Hullabaloo.DampGamePush(0.0f, 0.1f);//hopefully this is equivalent to game pause but it won't go kaboom when we unpause it
        }
        else
        {
			Debug.Log("Steam Overlay has been closed");
			Time.timeScale = timescaleCache;
			Hullabaloo.DampGamePop(0.1f);//hopefully this is fuckin equivalent to game unpause but it doesnt go kaboom when we unpause it
        }
    }

	// This should only ever get called on first load and after an Assembly reload, You should never Disable the Steamworks Manager yourself.
	protected virtual void OnEnable() {
        if (s_instance == null) {
            s_instance = this;
        }

        if (!m_bInitialized) {
            return;
        }

    if (m_SteamAPIWarningMessageHook == null) {
            // Set up our callback to receive warning messages from Steam.
            // You must launch with "-debug_steamapi" in the launch args to receive warnings.
      m_SteamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
      SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
        }
  }

	// OnDestroy gets called when the scene changes and when the application quits.
	// We should only call SteamAPI.Shutdown() if the game is actually quitting, not anytime the scene changes!
	protected virtual void OnDestroy() {
        if (s_instance != this) {
            return;
        }

        s_instance = null;

        if (!m_bInitialized) {
            return;
        }

        SteamAPI.Shutdown();
    }

	// Should only ever be called once per frame, or the callbacks don't get dispatched.
	protected virtual void Update() {
        if (!m_bInitialized) {
            return;
        }

        // Run Steam client callbacks
        SteamAPI.RunCallbacks();
    }
}
