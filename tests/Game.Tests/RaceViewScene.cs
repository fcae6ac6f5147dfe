using UnityEngine;

/// <summary>
/// The race scene's view parts, as the scene would hold them (over RaceScene): trackside cameras,
/// pinned viewports under a UI canvas.
/// </summary>
public static class RaceViewScene
{
	/// <summary>
	/// A trackside camera whose view point (its first child) is at the given place; its field of
	/// view falls from 60 to 20 over 100 units.
	/// </summary>
	public static SpectatorCam Spectator(string name, Vector3 at, float priority, bool active = false)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.AddComponent<BoxCollider>();
		GameObject view = new GameObject("View");
		view.transform.SetParent(g.transform, false);
		view.transform.position = at;
		SpectatorCam cam = g.AddComponent<SpectatorCam>();
		cam.fov = new AnimationCurve(new Keyframe(0f, 60f), new Keyframe(100f, 20f));
		cam.forward = 5f;
		cam.priority = priority;
		cam.active = active;
		g.SetActive(true);
		return cam;
	}

	/// <summary>
	/// The intro's animated object: an animator and its director.
	/// </summary>
	public static IntroAnimDirector Intro(bool triggerContinue)
	{
		GameObject g = new GameObject("Intro");
		g.SetActive(false);
		g.AddComponent<Animator>();
		IntroAnimDirector intro = g.AddComponent<IntroAnimDirector>();
		intro.triggerContinue = triggerContinue;
		g.SetActive(true);
		return intro;
	}

	/// <summary>
	/// A 100 by 100 canvas ten units in front of the camera it is seen through (at the origin),
	/// holding a region of the given size at the given place that pins the returned camera's view.
	/// </summary>
	public static Camera Pin(Vector2 size, Vector3 at)
	{
		GameObject canvas = new GameObject("UICanvas", typeof(RectTransform));
		canvas.transform.position = new Vector3(0f, 0f, 10f);
		canvas.AddComponent<UICameraDirector>().visibleVia = new GameObject("UICam").AddComponent<Camera>();
		GameObject region = new GameObject("Region", typeof(RectTransform));
		region.SetActive(false);
		region.transform.SetParent(canvas.transform, false);
		((RectTransform)region.transform).sizeDelta = size;
		region.transform.localPosition = at;
		Camera cam = new GameObject("PinnedCam").AddComponent<Camera>();
		region.AddComponent<PinVP>().myCamera = cam;
		region.SetActive(true);
		return cam;
	}

	/// <summary>
	/// Presses and releases a key, a frame each.
	/// </summary>
	public static void Key(KeyCode key)
	{
		Input.SetKeyForTest(key, true);
		StandInEngine.Step();
		Input.SetKeyForTest(key, false);
		StandInEngine.Step();
	}

	/// <summary>
	/// The race scene's initialiser with its prefabs (the racing contexts, holding the camera
	/// selector and the player's car template, and the race menus) and its mark for the player's
	/// car (its first child), woken.
	/// </summary>
	public static RaceSceneInitialiser Initialiser(Vector3 at, Quaternion facing)
	{
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject contexts = RaceHudScene.Child(prefabs, "RacingContextsPrefab");
		contexts.AddComponent<CameraSelector>();
		RaceHudScene.Child(RaceHudScene.Child(contexts, "SinglePlayerRacingContext"), "PlayerCarTemplate");
		GameObject g = new GameObject("RaceSceneInitialiser");
		g.SetActive(false);
		Transform mark = RaceHudScene.Child(g, "DummyCar").transform;
		mark.position = at;
		mark.rotation = facing;
		RaceSceneInitialiser init = g.AddComponent<RaceSceneInitialiser>();
		init.cameraObject = MyExtensions.FindEvenInactiveBreadthFirst("RaceCam");
		init.racingContextsPrefab = contexts;
		init.raceMenusPrefab = RaceHudScene.Child(prefabs, "RaceMenusPrefab");
		g.SetActive(true);
		return init;
	}

	/// <summary>
	/// A cornering trainer for the car, from the configuration and the wheel set.
	/// </summary>
	public static CorneringTrainer Trainer(Vehicle car, GameObject config, Transform wheelSet)
	{
		GameObject g = new GameObject("CorneringTrainer");
		g.SetActive(false);
		CorneringTrainer trainer = g.AddComponent<CorneringTrainer>();
		trainer.vehicle = car;
		trainer.carConfig = config;
		// The configuration's lists are as its prefab holds them, empty.
		config.GetComponent<FuelTank>().lapHistory = new System.Collections.Generic.List<Vector2>();
		trainer.wheelSet = wheelSet;
		trainer.tier = 5;
		g.SetActive(true);
		return trainer;
	}
}
