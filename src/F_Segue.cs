/*
 * Base flow for moving between scenes behind a loading screen. Scene() records a build index or a
 * scene name, shows the loading screen and starts at WaitForLoadingScreen. Pump then waits 20
 * pumps, loads the scene asynchronously and waits for the ReadySteady flags before calling MoveOn.
 * Subclasses override MoveOn to pick the next flow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class F_Segue : Flow
{
	enum Stage
	{
		JustWaitDontLoad,
		WaitForLoadingScreen,
		WaitForNewScene,
		WaitToContinue
	}

	/// <summary>
	/// Without a Scene() call, stage keeps its default JustWaitDontLoad, so the segue loads nothing
	/// and only waits for readiness.
	/// </summary>
	Stage stage;
	/// <summary>
	/// A sceneID of -1 means the scene is loaded by sceneName instead.
	/// </summary>
	int sceneID = -1;
	string sceneName = "";
	int counter;

	bool waitToContinue;

	public Flow Scene(int sceneID, bool forceMP = false, bool waitToContinue = false, bool showControls = false)
	{
		this.sceneID = sceneID;
		Prep (forceMP, waitToContinue, showControls);
		return this;
	}

	public Flow Scene(string sceneName, bool forceMP = false, bool waitToContinue = false, bool showControls = false)
	{
		this.sceneName = sceneName;
		Prep (forceMP, waitToContinue, showControls);
		return this;
	}

	void Prep(bool forceMP = false, bool waitToContinue = false, bool showControls = false)
	{        
		this.waitToContinue = waitToContinue;
        stage = Stage.WaitForLoadingScreen;
		LoadingScreen.Show (forceMP, showControls);
		Persistent.waitForConfirmation = waitToContinue;

		counter = 0;
    }

	public override Flow Pump()
	{
		switch (stage) {
		case Stage.JustWaitDontLoad:
			stage = Stage.WaitForNewScene;
			ReadySteady.Unready ("Persistent");
			ReadySteady.Unready ("PersistentPending");
			return this;
		case Stage.WaitForLoadingScreen:
			// Counts pumps, giving the loading screen 20 pumps to appear before the load starts.
			if (++counter == 20) {
				stage = Stage.WaitForNewScene;
				MenuStack.inst = null;
				ReadySteady.Unready ("Persistent");
				ReadySteady.Unready ("PersistentPending");
				if (sceneID >= 0) {
					Debug.Log ("Loading scene from Segue: " + sceneID);
					SceneManager.LoadSceneAsync (sceneID);
				} else {
					Debug.Log ("Loading scene from Segue: " + sceneName);
					SceneManager.LoadSceneAsync (sceneName);
				}
				return this;
			}
			break;
		case Stage.WaitForNewScene:
				// With waitToContinue, the PersistentPending flag makes the new scene active and
				// asks for a continue press. Otherwise the Persistent flag hides the loading
				// screen and moves on.
				if (waitToContinue && ReadySteady.Check("PersistentPending")) {
					if (sceneID >= 0)
						SceneManager.SetActiveScene (SceneManager.GetSceneByBuildIndex (sceneID));
					else
						SceneManager.SetActiveScene (SceneManager.GetSceneByName (sceneName));
					LoadingScreen.ShowContinueMessage ();
                    stage = Stage.WaitToContinue;
				}
				else 
					if (ReadySteady.Check ("Persistent")) {
						LoadingScreen.Hide ();
						return MoveOn ();
					}
			break;
		case Stage.WaitToContinue:
				if (LoadingScreen.ContinuePressed ()) {
					LoadingScreen.Hide ();
					Persistent.waitForConfirmation = false;
					return MoveOn ();
				}
			break;
		}

		return base.Pump ();
	}

	/// <summary>
	/// The base version stays put; subclasses return the flow that should run after the load.
	/// </summary>
	protected virtual Flow MoveOn()
	{
		return this;
    }
}
