/*
 * Spawns the racing contexts and race menus prefabs on Awake and moves the player car template to
 * the pose of this object's first child. An editor context-menu command copies that pose the other
 * way, from a car already in the scene onto the child.
 */
using UnityEngine;


public class RaceSceneInitialiser : MonoBehaviour {

	public GameObject cameraObject;
	public GameObject racingContextsPrefab;
	public GameObject raceMenusPrefab;

	[ContextMenu("Grab Config From Scene")]
	public void GrabConfigFromScene() {
		cameraObject = MyExtensions.FindEvenInactiveBreadthFirst("RaceCam");

		// The first child marks the car's start pose, so this object needs at least one child.
		Transform dummyCarTransform = this.transform.GetChild(0);
		GameObject  playerCar = MyExtensions.FindEvenInactiveBreadthFirst("RacingContexts")
						.FindInChildren("SinglePlayerRacingContext")
						.FindInChildren("PlayerCarTemplate");

		dummyCarTransform.position = playerCar.transform.position;
		dummyCarTransform.rotation = playerCar.transform.rotation;
	}


	void Awake() {
		GameObject racingContexts = GameObject.Instantiate(racingContextsPrefab);
		// This renaming gives the instance the name that GrabConfigFromScene searches for.
		racingContexts.name = "RacingContexts";
		racingContexts.GetComponent<CameraSelector>().cameraObject = cameraObject;

		GameObject playerCar = racingContexts.FindInChildren("SinglePlayerRacingContext")
									.FindInChildren("PlayerCarTemplate");
		Transform dummyCarTransform = this.transform.GetChild(0);
		playerCar.transform.position = dummyCarTransform.position;
		playerCar.transform.rotation = dummyCarTransform.rotation;

		GameObject raceMenus = GameObject.Instantiate(raceMenusPrefab);
		raceMenus.name = "RaceMenus";

	}

	// Start is called before the first frame update
	void Start() {
        
	}

	// Update is called once per frame
	void Update() {
        
	}
}
