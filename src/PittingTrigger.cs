/*
 * Lays the pit garages out along a pit-lines mesh. When a vehicle enters the trigger, it moves
 * that vehicle's pit minigame to its team's garage and starts it, and the StartFromPits methods do
 * the same placement before a race. Awake finds the mesh, works out the grid side, positions the
 * garages and numbers them, so every placement relies on it having run.
 */
using UnityEngine;

public class PittingTrigger : MonoBehaviour
{
	public static PittingTrigger inst;

	public bool rightHandPitGrid = true;

	[Header("Ordered Garages - Closest one to the exit first")]
	public PitGarage[] garages;

	public Transform resumePoint;

	public Transform pitGarageLinesMesh;

	public void MatchGaragePositionsToPitGarageLines()
	{
		if (this.pitGarageLinesMesh == null)
		{
			return;
		}
		Vector3 a = new Vector3(-134.55f, 0f, 0f);
		Vector3 b = new Vector3(135.5f, 0f, 0f);
		for (int i = 0; i < this.garages.Length; i++)
		{
			// Spreads the garages evenly from b to a in the mesh's local space: with three garages
			// t is 0, 0.5 and 1. At least two garages are needed for the divisor to be nonzero.
			this.garages[i].transform.position = this.pitGarageLinesMesh.TransformPoint(Vector3.Lerp(b, a, (float)i / (float)(this.garages.Length - 1)));
			this.garages[i].transform.forward = this.pitGarageLinesMesh.right;
		}
	}

	private void Awake()
	{
		if (!this.pitGarageLinesMesh)
		{
			this.pitGarageLinesMesh = GameObject.Find("Pit_Garage_Lines").transform;
		}
		// Overwrites the inspector value: the grid counts as right-handed when the trigger faces
		// against the mesh's up axis.
		this.rightHandPitGrid = (Vector3.Dot(base.transform.forward, this.pitGarageLinesMesh.up) < 0f);
		this.MatchGaragePositionsToPitGarageLines();
		PittingTrigger.inst = this;
		for (int i = 0; i < this.garages.Length; i++)
		{
			this.garages[i].index = i;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		Vehicle componentInParent = other.GetComponentInParent<Vehicle>();
		this.PlayPittingMinigame(componentInParent);
	}

	private void PlaceGarage(Vehicle v)
    {
		// The team's index reads the garages array by position, which matches the index numbers
		// Awake assigns.
		int pitGarageIndex = v.control.team.pitGarageIndex;
		PitMinigame pitMinigame = v.racingContext.pitMinigame;
		pitMinigame.transform.position = this.garages[pitGarageIndex].transform.position;
		// Turns the minigame along the garage's right axis, flipped on a right-hand grid; the
		// entry point below sits 20 units behind the garage and 0.66 up.
		pitMinigame.transform.forward = this.garages[pitGarageIndex].transform.right * (this.rightHandPitGrid ? -1f : 1f);
		pitMinigame.resumePoint.transform.position = this.resumePoint.position;
		pitMinigame.resumePoint.transform.rotation = this.resumePoint.rotation;
		pitMinigame.enterPitPoint.transform.position = pitMinigame.transform.position - this.garages[pitGarageIndex].transform.forward * 20f + new Vector3(0f, 0.66f, 0f);
		pitMinigame.enterPitPoint.transform.rotation = this.garages[pitGarageIndex].transform.rotation;
	}

	private void PlayPittingMinigame(Vehicle v)
	{
		// Skips a restart while the minigame is already playing.
		if (TWK.PittingEnabled == 1 && !v.racingContext.pitMinigame.playingMinigame)
		{
			this.PlaceGarage(v);
			v.racingContext.pitMinigame.PlayMinigame();
		}
	}

	public void StartFromPits(Vehicle v)
	{
		this.PlaceGarage(v);
		v.racingContext.pitMinigame.PreRaceSetup(false);
	}

	public void StartFromPitsWithStrategy(Vehicle v)
    {
        this.PlaceGarage(v);
        v.racingContext.pitMinigame.PreRaceSetup(true);
    }

	private void Update()
	{
		if (Application.isEditor && Input.GetKeyDown(KeyCode.P) && !DebugConsole.isOnScreen)
		{
			this.PlayPittingMinigame(RacingContextManager.inst.SinglePlayer.vehicle);
		}
	}

	public PitGarage GetGarage(int index)
	{
		for (int i = 0; i < this.garages.Length; i++)
		{
			if (this.garages[i].index == index)
			{
				return this.garages[i];
			}
		}
		Debug.LogError("No garage found[" + index + "]");
		return null;
	}
}
