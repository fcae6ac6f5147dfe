/*
 * Runs a timed checkpoint event in which the player must reach each checkpoint in turn before the
 * event clock runs out. Awake starts AutoRace, which places the cars, builds the static checkpoint
 * arrays and starts ExitPits, and only then enables the component so Update can run. Update
 * watches the clock, the finish, and whether the player has passed the active checkpoint without
 * triggering it. The checkpoint state sits in static fields reached through inst, so other code
 * can advance it with StartNextCheckpoint. Store and Retrieve save and restore that state through
 * ISnapshot.
 */
using System;
using System.Collections;
using UnityEngine;

public class RaceType_Checkpoint : RaceType_Base, ISnapshot
{
	/// <summary>
	/// Update stays off until AutoRace enables the component, so no clock or miss checks run during
	/// setup, the pit-wall news or the countdown.
	/// </summary>
	private void Awake()
	{
		base.enabled = false;
		this.raceTypeUI = base.GetUITransform("Checkpoint");
		this.positionUI = GetUITransform("POSITION").gameObject;
		this.checkpointTimer = this.raceTypeUI.Find("CHECKPOINT TIMER").GetComponent<CheckpointTimer>();
		this.checkpointsCompleted = this.raceTypeUI.Find("Checkpoints Completed/CPT (TMP)").gameObject;
		this.checkpointsTotal = this.raceTypeUI.Find("Checkpoints Completed/SubCPT (TMP)").gameObject;
		this.msgCheckpoint = this.raceTypeUI.Find("CheckpointMissed").gameObject;
		base.StartCoroutine(this.AutoRace());
		RaceType_Checkpoint.inst = this;
		TWK.ChallengeEventOver = 0;
	}

	/// <summary>
	/// Checks run in a fixed order: quit, event over, debug shortcuts, timeout, finish, then the
	/// miss test. Each ending path returns at once, so only one ending can fire per frame.
	/// </summary>
	public void Update()
	{
		if (TWK.QuitRace == 1)
		{
			this.QuitRace();
		}
		if (TWK.ChallengeEventOver == 1)
		{
			return;
		}
		if (DebugHelper.CtrlPress(KeyCode.Alpha0))
		{
			this.ForceEventEnd("", 0);
			return;
		}
		if (DebugHelper.CtrlPress(KeyCode.Alpha1))
		{
			this.ForceEventEnd(WorldEvent_Checkpoint.Goal.CHWinNoRewind.ToString(), 3);
			return;
		}
		if (DebugHelper.CtrlPress(KeyCode.Alpha2))
		{
			this.ForceEventEnd(WorldEvent_Checkpoint.Goal.CHWinRewind.ToString(), 2);
			return;
		}
		if (DebugHelper.CtrlPress(KeyCode.Alpha3))
		{
			this.ForceEventEnd(WorldEvent_Checkpoint.Goal.CHOneLap.ToString(), 0);
			return;
		}
		// The clock is checked before the finish, so a frame in which time has reached 0 and the
		// race is also finished counts as a loss.
		if (TWK.EventTime <= 0f)
		{
			this.EventLost();
			return;
		}
		if (RaceType_Base.FinishedRace(RacingContextManager.inst.SinglePlayer.vehicle))
		{
			this.EventWon();
			return;
		}
		if (RaceType_Checkpoint.activeCheckpoint < 0)
		{
			return;
		}
		// Once a miss is flagged, it clears only when the active checkpoint index moves on from the
		// missed one, for example after a rewind or after the checkpoint is passed.
		if (this.missedCheckpoint >= 0)
		{
			if (RaceType_Checkpoint.activeCheckpoint != this.missedCheckpoint)
			{
				this.missedCheckpoint = -1;
			}
		}
		else
		{
			// The signed gap between the player's race position and the checkpoint's trackPos is
			// wrapped into plus or minus half a track length, so a gap across the start line stays
			// small. For example, with trackLength 1000, player at 10 and checkpoint at 990, the
			// gap is -980, which wraps to 20. That is more than 3, so the checkpoint is flagged as
			// missed.
			float num = 3f;
			float y = RacingContextManager.inst.SinglePlayer.vehicle.trackCounter.racePosition.y;
			float trackPos = RaceType_Checkpoint.checkpoints[RaceType_Checkpoint.activeCheckpoint].trackPos;
			float num2 = y - trackPos;
			while (num2 > Environment.inst.trackLength * 0.5f)
			{
				num2 -= Environment.inst.trackLength;
			}
			while (num2 < -Environment.inst.trackLength * 0.5f)
			{
				num2 += Environment.inst.trackLength;
			}
			if (num2 > num)
			{
				Debug.Log("MISSED playerTPos[" + y.ToString() + "] activeCheckpoint[" + RaceType_Checkpoint.activeCheckpoint.ToString() + "] cp.trackPos[" + RaceType_Checkpoint.checkpoints[RaceType_Checkpoint.activeCheckpoint].trackPos.ToString() + "]");
				this.missedCheckpoint = RaceType_Checkpoint.activeCheckpoint;
			}
		}
		// The message object is toggled only when its state differs from the flag, so SetActive is
		// not called every frame.
		bool flag = this.missedCheckpoint != -1;
		if (flag && !this.msgCheckpoint.activeSelf)
		{
			this.msgCheckpoint.SetActive(true);
		}
		if (!flag && this.msgCheckpoint.activeSelf)
		{
			this.msgCheckpoint.SetActive(false);
		}
		if (this.checkpointTimer != null)
		{
			this.checkpointTimer.showUrgent = (TWK.EventTime < this.redTimerLimitSec);
		}
	}

	/// <summary>
	/// Drives the player's car out of the pits under AI control, then hands control back once the
	/// pit stage returns to None. Until that happens the race state is not set to Racing, and the
	/// checkpoint timer and counter stay hidden.
	/// </summary>
	private IEnumerator ExitPits()
	{
		base.PreactivateHUD();
		base.BeginCountdown(false);
		ReadySteady.Go("R_CanDrive");
		RacingContextManager.inst.SinglePlayer.autoDriveWarn.SetActive(true);
		CarControl control = RacingContextManager.inst.SinglePlayer.vehicle.control;
		control.pitting = true;
		control.aiVersion = 2;
		control.selfDrive = true;
		control.pitStage = CarControl.PitStage.Leave;
		// Control.pitStage is expected to move from Leave to None during the automatic pit exit.
		// The steps after this line wait until it does.
		yield return new WaitUntil(() => RacingContextManager.inst.SinglePlayer.vehicle.control.pitStage == CarControl.PitStage.None);
		Rewind.inst.enabled = true;
		Rewind.inst.Reset();
		TWK.RaceState = "Racing";
		TWK.CheeringFactor = 20f;
		HBMusic.inst.Segue("MusicGame");
		base.ActivateHuds();
		RacingContextManager.inst.SinglePlayer.autoDriveWarn.SetActive(false);
		control.selfDrive = false;
		this.checkpointTimer.gameObject.SetActive(true);
		this.checkpointsCompleted.transform.parent.gameObject.SetActive(true);
		yield break;
	}

	/// <summary>
	/// Debug ending used by the Ctrl shortcuts. The won value goes straight into TWK.EventWon, and
	/// a goal is recorded only when goalId is not empty. Ctrl+0 passes an empty id, so no goal is
	/// recorded.
	/// </summary>
	private void ForceEventEnd(string goalId, int won)
	{
		TWK.ResultCheckpointsCompleted = RaceType_Checkpoint.completedCheckpoints.ToString() + "/" + RaceType_Checkpoint.totalCheckpoints.ToString();
		RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = 1000f;
		TWK.EventWon = won;
		this.msgCheckpoint.SetActive(false);
		this.checkpointTimer.StopUrgentSound();
		this.HideAll();
		base.NoGoal();
		if (goalId.Length > 0)
		{
			base.EventGoal(goalId);
		}
		base.StartCoroutine(base.FinishEvent("EndRaceCheckpoint", WonGO(this.raceTypeUI), LostGO(this.raceTypeUI), "[EVENT_RACE_OVER]", "DEBUG", 0));
	}

	/// <summary>
	/// Ends the event when time runs out. If the player has completed at least one lap, the result
	/// shows lap completed with position -1 and the one-lap goal is tried. If EventGoal returns
	/// false, the one-lap news is chosen. Otherwise the failed news replaces the repeat news only
	/// while the one-lap goal is still incomplete.
	/// </summary>
	private void EventLost()
	{
		TWK.ResultCheckpointsCompleted = RaceType_Checkpoint.completedCheckpoints.ToString() + "/" + RaceType_Checkpoint.totalCheckpoints.ToString();
		RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = 1000f;
		TWK.EventWon = 0;
		this.msgCheckpoint.SetActive(false);
		this.checkpointTimer.StopUrgentSound();
		this.HideAll();
		base.NoGoal();
		string message = "[CP_TITLE]";
		string submessage = "[CP_OUT_OF_TIME]";
		int position = 0;
		TWK.RaceEventNewsTitle = "[NEWS_CP_REPEAT_TITLE]";
		TWK.RaceEventNewsBody = "[NEWS_CP_REPEAT_BODY]";
		if (RaceType_Base.CurrentLap(RacingContextManager.inst.SinglePlayer.vehicle) > 0)
		{
			submessage = "[CP_LAP_COMPLETED]";
			position = -1;
			if (!base.EventGoal(WorldEvent_Checkpoint.Goal.CHOneLap.ToString()))
			{
				TWK.RaceEventNewsTitle = "[NEWS_CP_ONELAP_TITLE]";
				TWK.RaceEventNewsBody = "[NEWS_CP_ONELAP_BODY]";
			}
		}
		else if (!CONT.WorldEvent.GoalIsComplete(WorldEvent_Checkpoint.Goal.CHOneLap.ToString()))
		{
			TWK.RaceEventNewsTitle = "[NEWS_CP_FAILED_TITLE]";
			TWK.RaceEventNewsBody = "[NEWS_CP_FAILED_BODY]";
		}
		base.StartCoroutine(base.FinishEvent("EndRaceCheckpoint", WonGO(this.raceTypeUI), LostGO(this.raceTypeUI), message, submessage, position));
	}

	/// <summary>
	/// Ends the event when the player finishes the race. TWK.EventWon is 2 when any rewind was used
	/// and 3 when none was. The matching win goal picks the news. After that, the no-boost, wet and
	/// no-crash counters are raised where their conditions hold.
	/// </summary>
	private void EventWon()
	{
		TWK.ResultCheckpointsCompleted = RaceType_Checkpoint.completedCheckpoints.ToString() + "/" + RaceType_Checkpoint.totalCheckpoints.ToString();
		// The remaining time is the winning margin. It is clamped to at least 0.01, so finishing
		// with the clock at 0 still gives a positive margin.
		RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = Mathf.Max(TWK.EventTime, 0.01f);
		TWK.EventWon = 2;
		this.msgCheckpoint.SetActive(false);
		this.checkpointTimer.StopUrgentSound();
		this.HideAll();
		base.NoGoal();
		string message = "[CP_TITLE]";
		string submessage = "[CP_COMPLETE]";
		TWK.RaceEventNewsTitle = "[NEWS_CP_REPEAT_TITLE]";
		TWK.RaceEventNewsBody = "[NEWS_CP_REPEAT_BODY]";
		if (Rewind.HasUsedRewinds())
		{
			if (!base.EventGoal(WorldEvent_Checkpoint.Goal.CHWinRewind.ToString()))
			{
				TWK.RaceEventNewsTitle = "[NEWS_CP_ALLCHECKPOINTS_TITLE]";
				TWK.RaceEventNewsBody = "[NEWS_CP_ALLCHECKPOINTS_BODY]";
			}
		}
		else
		{
			TWK.EventWon = 3;
			submessage = "[CP_COMPLETE_NORW]";
			if (!base.EventGoal(WorldEvent_Checkpoint.Goal.CHWinNoRewind.ToString()))
			{
				TWK.RaceEventNewsTitle = "[NEWS_CP_NOREWINDS_TITLE]";
				TWK.RaceEventNewsBody = "[NEWS_CP_NOREWINDS_BODY]";
			}
			else
			{
				TWK.RaceEventNewsTitle = "";
				TWK.RaceEventNewsBody = "";
			}
		}
		if (TWK.UsedBoost == 0)
		{
			CONT.Goals.IncBeatCheckpoint_NB();
		}
		CONT.Goals.IncBeatCheckpoint();
		if (TWK.RaceWet > 0)
		{
			CONT.Goals.IncWinWet();
		}
		if ((float)CONT.Goals.worstImpact < TWK.CountsAsCrash)
		{
			CONT.Goals.IncWinNoCrash();
		}
		base.StartCoroutine(base.FinishEvent("EndRaceCheckpoint", WonGO(this.raceTypeUI), LostGO(this.raceTypeUI), message, submessage, -1));
	}

	/// <summary>
	/// Static setup that applies the default settings, then turns off fuel use and pitting for this
	/// race type.
	/// </summary>
	public static void RaceConfigure()
	{
		RaceType_Base.DefaultTWKSettings();
		TWK.FuelConsumptionEnabled = 0;
		TWK.PittingEnabled = 0;
	}

	/// <summary>
	/// Sequence: default settings, pit-wall news, context setup, clock set to startingTime, player
	/// placement, optional rivals, then a wait for the player's start press. After the press, the
	/// countdown runs, the checkpoints are built and the first one is armed.
	/// </summary>
	public IEnumerator AutoRace()
	{
		RaceType_Base.DefaultTWKSettings();
		yield return this.DoPitWallNews();
		RacingContextManager.inst.ConfigureActiveRacingContexts();
		RacingContextManager.inst.SinglePlayer.ConfigureFromUpgradeSettings(CONT.Upgrades);
		TWK.EventTime = this.startingTime;
		this.checkpointTimer.lowerCap = 0f;
		if (this.positionUI != null)
		{
			this.positionUI.SetActive(false);
		}
		Vehicle player = RaceType_Base.SetupPlayer(RacingContextManager.inst.SinglePlayer, -1, true);
		RaceType_Base.ForcePlayerStartPos(player, this.locatorPlayer);
		player.fuelTank.contents = 50f;
		WorldEvent_Checkpoint wec = (WorldEvent_Checkpoint)CONT.WorldEvent;
		if (wec.aiCars > 0f)
		{
			base.SetupRivals(0, 8, 1);
			int i;
			for (i = 0; i < RaceType_Base.vehiclesInGridOrder.Length; i++)
			{
				Vehicle vehicle = RaceType_Base.vehiclesInGridOrder[i];
				if (vehicle != null && vehicle != player)
				{
					// Grid index i sits (i - 1) × 9% of a lap along the route. With trackLength
					// 1000, index 0 goes to -90, index 1 to 0 and index 2 to 90. Both
					// racePosition.y and furthestPosition are set, so the track counter agrees
					// with the placement.
					float num = (float)(i - 1) * 0.09f * Environment.inst.trackLength;
					vehicle.trackCounter.racePosition.y = (vehicle.trackCounter.furthestPosition = num);
					float num2;
					float num3;
					Vector3 trackDirection;
					float trackWidth;
					Vector3 position = Waypoint.track.GetPositionOnRoute(num, 0f, out num2, out num3, out trackDirection, out trackWidth);
					RaycastHit raycastHit;
					// A ray cast downward from 5 units above the route snaps the car onto the
					// Track layer. If the ray hits nothing, the route position is kept.
					if (Physics.Raycast(new Ray(position + Vector3.up * 5f, Vector3.down), out raycastHit, 10f, LayerMask.GetMask(new string[]
					{
						"Track"
					})))
					{
						position = raycastHit.point;
					}
					Vector3 vector = Waypoint.track.GetTrackDirection(num);
					// The ground hit point is raised by 0.7 before both the transform and the
					// rigidbody are set, so the car starts slightly above the track surface.
					vehicle.transform.position = (vehicle.rigid.position = position + Vector3.up * 0.7f);
					vehicle.transform.forward = vector;
					vehicle.rigid.rotation = vehicle.transform.rotation;
				}
			}
		}
		TWK.CameraState = "Intro";
		yield return base.WaitForPlayerPressToBeginRace();
		base.BeginCountdown(false);
		ReadySteady.Go("R_CanRev");
		this.checkpointsRoot.SetActive(true);
		this.checkpointRoute.SetActive(true);
		// PrepareCheckpoints leaves activeCheckpoint at firstCheckpoint - 1 and the completed
		// count at -1. StartNextCheckpoint then moves to firstCheckpoint and raises the count to
		// 0. This call must come before totalCheckpoints, which reads checkpointGOs.Length.
		this.PrepareCheckpoints();
		RaceType_Checkpoint.StartNextCheckpoint();
		// Checkpoints left to reach over all laps. For example, 10 checkpoints, 3 laps and
		// firstCheckpoint 2 give 10 × 3 - 2 = 28.
		RaceType_Checkpoint.totalCheckpoints = RaceType_Checkpoint.checkpointGOs.Length * CONT.WorldEvent.Laps - this.firstCheckpoint;
		this.checkpointsTotal.SetText(RaceType_Checkpoint.totalCheckpoints.ToString());
		base.StartCoroutine(this.ExitPits());
		// Enabled only after the checkpoint arrays exist, because Update indexes the checkpoints
		// array.
		base.enabled = true;
		yield break;
	}

	/// <summary>
	/// Builds the checkpoint arrays from the route's children, which must be named Checkpoint0,
	/// Checkpoint1 and so on. It logs an error and returns early when the route has no children,
	/// leaving the arrays as they were.
	/// </summary>
	private void PrepareCheckpoints()
	{
		RaceType_Checkpoint.activeCheckpoint = this.firstCheckpoint - 1;
		RaceType_Checkpoint.completedCheckpoints = -1;
		int childCount = this.checkpointRoute.transform.childCount;
		if (childCount <= 0)
		{
			Debug.LogError("Need at least one checkpoint in " + this.checkpointRoute.name);
			return;
		}
		RaceType_Checkpoint.checkpointGOs = new GameObject[childCount];
		RaceType_Checkpoint.checkpoints = new Checkpoint[childCount];
		for (int i = 0; i < childCount; i++)
		{
			// The lookup goes by name rather than child order. A missing name is logged and its
			// slot is left null, which StartNextCheckpoint checks before activating.
			Transform transform = this.checkpointRoute.transform.Find("Checkpoint" + i.ToString());
			if (transform == null)
			{
				Debug.LogError("Could not find checkpoint [Checkpoint" + i.ToString() + "] in " + this.checkpointRoute.name);
			}
			else
			{
				RaceType_Checkpoint.checkpointGOs[i] = transform.gameObject;
				RaceType_Checkpoint.checkpointGOs[i].SetActive(false);
				RaceType_Checkpoint.checkpoints[i] = RaceType_Checkpoint.checkpointGOs[i].GetComponentInChild<Checkpoint>("Checkpoint_Trigger");
				RaceType_Checkpoint.checkpoints[i].trackPos = RaceType_Checkpoint.GetTrackPos(RaceType_Checkpoint.checkpointGOs[i]);
				RaceType_Checkpoint.checkpoints[i].isLast = (i == childCount - 1);
				RaceType_Checkpoint.checkpoints[i].RecordBoards();
			}
		}
	}

	/// <summary>
	/// Returns the index of the route point closest to the checkpoint, using squared distance to
	/// skip square roots. Because the comparison is strict, a tie keeps the earlier index, and an
	/// empty route returns 0.
	/// </summary>
	private static int GetTrackPos(GameObject checkpoint)
	{
		Circuit track = Waypoint.track;
		int num = track.points.Length;
		int result = 0;
		float num2 = float.MaxValue;
		Vector3 position = checkpoint.transform.position;
		for (int i = 0; i < num; i++)
		{
			float sqrMagnitude = (position - track.points[i]).sqrMagnitude;
			if (sqrMagnitude < num2)
			{
				num2 = sqrMagnitude;
				result = i;
			}
		}
		return result;
	}

	/// <summary>
	/// Moves to the next checkpoint index, wrapping after the last one. The completed count rises
	/// only when the index actually changes. The new checkpoint's object is activated and the
	/// counter text is refreshed.
	/// </summary>
	public static void StartNextCheckpoint()
	{
		int num = RaceType_Checkpoint.NextCP(RaceType_Checkpoint.activeCheckpoint);
		if (num != RaceType_Checkpoint.activeCheckpoint)
		{
			RaceType_Checkpoint.completedCheckpoints++;
		}
		RaceType_Checkpoint.activeCheckpoint = num;
		if (RaceType_Checkpoint.checkpointGOs[RaceType_Checkpoint.activeCheckpoint] != null)
		{
			RaceType_Checkpoint.checkpointGOs[RaceType_Checkpoint.activeCheckpoint].SetActive(true);
		}
		RaceType_Checkpoint.RefreshCheckpointsText();
	}

	public static void RefreshCheckpointsText()
	{
		RaceType_Checkpoint.inst.checkpointsCompleted.SetText(RaceType_Checkpoint.completedCheckpoints.ToString());
	}

	/// <summary>
	/// Returns null while no checkpoint is armed, such as when activeCheckpoint is -1 before the
	/// first StartNextCheckpoint call.
	/// </summary>
	public static Checkpoint GetActiveCheckpoint()
	{
		if (RaceType_Checkpoint.activeCheckpoint < 0 || RaceType_Checkpoint.activeCheckpoint >= RaceType_Checkpoint.checkpoints.Length)
		{
			return null;
		}
		return RaceType_Checkpoint.checkpoints[RaceType_Checkpoint.activeCheckpoint];
	}

	/// <summary>
	/// Wraps forward around the checkpoint list. With 5 checkpoints, NextCP(4) is 0 and NextCP(-1)
	/// is 0.
	/// </summary>
	public static int NextCP(int cp)
	{
		cp++;
		if (cp >= RaceType_Checkpoint.checkpointGOs.Length)
		{
			cp = 0;
		}
		return cp;
	}

	/// <summary>
	/// Wraps backward around the checkpoint list. With 5 checkpoints, PrevCP(0) is 4.
	/// </summary>
	public static int PrevCP(int cp)
	{
		cp--;
		if (cp < 0)
		{
			cp = RaceType_Checkpoint.checkpointGOs.Length - 1;
		}
		return cp;
	}

	/// <summary>
	/// Snapshot participation follows whether this GameObject is active.
	/// </summary>
	public bool Include()
	{
		return base.gameObject.activeSelf;
	}

	/// <summary>
	/// Writes four floats in this order: active checkpoint, event time, missed checkpoint and
	/// completed count. Retrieve reads them back in the same order, so the two methods must change
	/// together.
	/// </summary>
	public void Store(float[] buffer, ref int offset)
	{
		buffer[offset++] = (float)RaceType_Checkpoint.activeCheckpoint;
		buffer[offset++] = TWK.EventTime;
		buffer[offset++] = (float)this.missedCheckpoint;
		buffer[offset++] = (float)RaceType_Checkpoint.completedCheckpoints;
	}

	/// <summary>
	/// Checkpoint objects are touched only when the saved active index differs from the current
	/// one. The clock, miss flag, miss message and counter text are restored on every call.
	/// </summary>
	public void Retrieve(float[] buffer, ref int offset)
	{
		int num = (int)buffer[offset++];
		if (RaceType_Checkpoint.activeCheckpoint != num)
		{
			this.HideAll();
			RaceType_Checkpoint.activeCheckpoint = num;
			if (RaceType_Checkpoint.activeCheckpoint >= 0 && RaceType_Checkpoint.activeCheckpoint < RaceType_Checkpoint.checkpoints.Length)
			{
				RaceType_Checkpoint.checkpoints[RaceType_Checkpoint.activeCheckpoint].gameObject.SetActive(true);
				RaceType_Checkpoint.checkpointGOs[RaceType_Checkpoint.activeCheckpoint].SetActive(true);
			}
		}
		TWK.EventTime = buffer[offset++];
		this.missedCheckpoint = (int)buffer[offset++];
		this.msgCheckpoint.SetActive(this.missedCheckpoint != -1);
		RaceType_Checkpoint.completedCheckpoints = (int)buffer[offset++];
		RaceType_Checkpoint.RefreshCheckpointsText();
	}

	/// <summary>
	/// Calls HideRewind on every checkpoint in the static array, so the array must already have
	/// been built by PrepareCheckpoints.
	/// </summary>
	public void HideAll()
	{
		for (int i = 0; i < RaceType_Checkpoint.checkpoints.Length; i++)
		{
			RaceType_Checkpoint.checkpoints[i].HideRewind();
		}
	}

	/// <summary>
	/// AI difficulty comes from the event's aiCars value and the multiplayer lap count. Launch
	/// boosts are set to zero for every grid position.
	/// </summary>
	public override void ConfigTraits(TeamTraits traits, int gridPos)
	{
		WorldEvent_Checkpoint worldEvent_Checkpoint = (WorldEvent_Checkpoint)CONT.WorldEvent;
		traits.Config_ByMPDifficulty(worldEvent_Checkpoint.aiCars, gridPos, CONT.Multiplayer.Laps);
		traits.CalcLaunchBoosts(0f, 0f);
	}

	private CheckpointTimer checkpointTimer;

	public GameObject locatorPlayer;

	public GameObject checkpointsRoot;

	public GameObject checkpointRoute;

	private GameObject msgCheckpoint;

	public int firstCheckpoint;

	public float startingTime = 20f;

	public float redTimerLimitSec = 3f;

	public GameObject positionUI;

	public GameObject checkpointsCompleted;

	public GameObject checkpointsTotal;

	private Transform raceTypeUI;

	/// <summary>
	/// -1 means no missed checkpoint. Otherwise it holds the index of the checkpoint that was
	/// passed without being triggered.
	/// </summary>
	private int missedCheckpoint = -1;

	/// <summary>
	/// Index into checkpoints and checkpointGOs. It stays -1 until the first checkpoint is armed,
	/// and Update skips miss checks while it is negative.
	/// </summary>
	private static int activeCheckpoint = -1;

	private static int completedCheckpoints = -1;

	/// <summary>
	/// Computed once in AutoRace as checkpoints per lap × laps - firstCheckpoint. It is not saved
	/// in snapshots.
	/// </summary>
	private static int totalCheckpoints = -1;

	private static GameObject[] checkpointGOs;

	private static Checkpoint[] checkpoints;

	public static RaceType_Checkpoint inst;
}
