/*
 * Runs one checkpoint gate in a checkpoint race, adding bonus time when a vehicle passes and
 * keeping two physics boards resettable. OnTriggerEnter decides whether the pass earns time,
 * adding it to TWK.CheckpointAdd for the event timer to pick up. It then starts
 * TransitionCheckpoint, which plays effects, hands over to the next checkpoint and hides this
 * gate. HideRewind cancels a pending transition. RecordBoards must run before ReplaceBoards, which
 * puts the boards back at those poses with no velocity.
 */
using Rewired;
using Steamworks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Checkpoint : MonoBehaviour
{
	/// <summary>
	/// Bonus time per lap, indexed by the lap the vehicle is on when it passes.
	/// </summary>
	public List<int> times;
	[HideInInspector]
	public bool isLast = false;
	[HideInInspector]
	public int trackPos;

	private Coroutine co;

    public ParticleSystem particles;

	public GameObject board0;
	public GameObject board1;
	Vector3 b0Pos;
	Quaternion b0Rot;
	Vector3 b1Pos;
	Quaternion b1Rot;

	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Passes during fast forward, rewind or after the event ends are ignored entirely. Lap is the
	/// whole number of track lengths covered: with trackLength 1000 and racePosition.y 2500, lap is
	/// 2 and times[2] is added. Negative positions (before the start) and laps past the end of
	/// times add nothing and skip the transition.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		if (TWK.FastForwardActive == 1 || TWK.RewindActive == 1 || TWK.ChallengeEventOver == 1)
			return;
		Vehicle vehicle = collider.GetComponentInParent<Vehicle>();
		int lap = (int) (vehicle.trackCounter.racePosition.y / Environment.inst.trackLength);
		if (lap < 0)
			return;
		if (lap >= times.Count)
			return;
		bool isActualFinish = true;
		// On the last checkpoint, a pass on the final lap earns no bonus. With 3 laps and
		// y/trackLength at 2.0 or more, the pass is not counted, though the transition still runs.
		if (isLast)
		{
			if (vehicle.trackCounter.racePosition.y / Environment.inst.trackLength >= CONT.WorldEvent.Laps - 1)
				isActualFinish = false;
		}
		if (isActualFinish)
			TWK.CheckpointAdd += times[lap];
		// The coroutine runs on RaceType_Checkpoint because TransitionCheckpoint deactivates this
		// object, and Unity stops coroutines owned by an inactive object.
		co = RaceType_Checkpoint.inst.StartCoroutine(TransitionCheckpoint());
		
	}

	/// <summary>
	/// After two seconds the gate is reactivated but its parent is hidden. co is cleared so
	/// HideRewind knows nothing is pending.
	/// </summary>
	public IEnumerator TransitionCheckpoint()
	{
		if (particles != null)
		particles.Play();

		Hullabaloo.AutoPlay("Checkpoint");
		RaceType_Checkpoint.StartNextCheckpoint();
		gameObject.SetActive(false);
		yield return new WaitForSeconds(2);
		HideSafe();
		co = null;
	}

	public void HideSafe()
	{
		gameObject.SetActive(true);
		transform.parent.gameObject.SetActive(false);
		ReplaceBoards();
	}

	/// <summary>
	/// Stops a pending transition so its delayed HideSafe cannot run later, then hides the gate at
	/// once.
	/// </summary>
	public void HideRewind()
	{
		if (co != null)
		{
			RaceType_Checkpoint.inst.StopCoroutine(co);
			co = null;
		}
		HideSafe();
	}

	public void ReplaceBoards()
	{
		board0.transform.position = b0Pos;
		board0.transform.rotation = b0Rot;
		board1.transform.position = b1Pos;
		board1.transform.rotation = b1Rot;
		board0.GetComponent<Rigidbody>().velocity = Vector3.zero;
		board1.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	public void RecordBoards()
	{
		b0Pos = board0.transform.position;
		b0Rot = board0.transform.rotation;
		b1Pos = board1.transform.position;
		b1Rot = board1.transform.rotation;
	}
}
