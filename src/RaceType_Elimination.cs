/*
 * Runs an elimination race in which a countdown timer repeatedly knocks out the car in last place
 * until either the player is knocked out or only one car is left ahead of the knocked-out cars.
 * AutoRace places the player in the sixth grid slot, sets up four rival teams and starts
 * CrossStartLine, which shows the timer once the player crosses the start line. HideLastCar breaks
 * the engine of the last running car and records it in hiddenCars, using killCount as the next
 * free slot. Store and Retrieve use that count to restore the engines after a rewind.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class RaceType_Elimination : RaceType_Base, ISnapshot
{
	private void Awake()
	{
		base.enabled = false;
		this.raceTypeUI = base.GetUITransform("Elimination");
		this.timer = this.raceTypeUI.Find("ELIMINATION TIMER").GetComponent<EliminationTimer>();
		this.msgGeneral = this.raceTypeUI.Find("General").gameObject;
		this.msgGeneralText = this.raceTypeUI.Find("General/TEXTMsg (TMP)").gameObject.GetComponent<TMP_Text>();
		this.msgLastText = this.raceTypeUI.Find("General/TEXTMsg LAST (TMP)").gameObject.GetComponent<TMP_Text>();
		RaceType_Elimination.inst = this;
		base.StartCoroutine(this.AutoRace());
		TWK.ChallengeEventOver = 0;
	}

	/// <summary>
	/// After the debug shortcuts, the last-place warning and timer colour are updated only during
	/// racing, with the timer visible and no rewind or fast-forward running.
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
			this.ForceEventEnd("");
			return;
		}
		if (DebugHelper.CtrlPress(KeyCode.Alpha1))
		{
			RacingContextManager.inst.SinglePlayer.vehicle.trackCounter.bestLapTime = 60f;
			this.EventWon();
			return;
		}
		if (DebugHelper.CtrlPress(KeyCode.Alpha2))
		{
			this.ForceEventEnd(WorldEvent_Elimination.Goal.ELWinRewind.ToString());
			return;
		}
		if (DebugHelper.CtrlPress(KeyCode.Alpha3))
		{
			this.ForceEventEnd(WorldEvent_Elimination.Goal.ELComplete.ToString());
			return;
		}
		// The timer only becomes active in CrossStartLine, so these gates keep the last-place
		// warning off until the player has crossed the start line.
		if (TWK.RaceState != "Racing")
		{
			return;
		}
		if (PositionTracker.inst.carsInRaceOrder.Length == 0)
		{
			return;
		}
		if (!this.timer.gameObject.activeSelf)
		{
			return;
		}
		if (TWK.FastForwardActive == 1 || TWK.RewindActive == 1)
		{
			return;
		}
		// While ShowKilledMsg holds the message panel, infoMsgUp stops this block from overwriting
		// it with the last-place warning.
		if (!this.infoMsgUp)
		{
			int num = PositionTracker.inst.carsInRaceOrder.Length - 1;
			if (PositionTracker.inst.carsInRaceOrder[num] == RacingContextManager.inst.SinglePlayer.vehicle)
			{
				this.msgGeneral.SetActive(true);
				this.msgGeneralText.text = "";
				this.msgLastText.text = Locale.Get("[ELIMINATION_YOULAST]", false);
			}
			else
			{
				this.msgGeneral.SetActive(false);
			}
		}
		if (this.timer != null)
		{
			this.timer.showUrgent = (TWK.EventTime < this.redTimerLimitSec);
		}
	}

	/// <summary>
	/// Waits for racing to begin and for the player's race position to reach 0 or more. Only then
	/// does it show the timer, which opens the rest of Update.
	/// </summary>
	private IEnumerator CrossStartLine()
	{
		yield return new WaitUntil(() => TWK.RaceState == "Racing");
		yield return new WaitUntil(() => RacingContextManager.inst.SinglePlayer.vehicle.trackCounter.racePosition.y >= 0f);
		this.timer.gameObject.SetActive(true);
		yield break;
	}

	public static void RaceConfigure()
	{
		RaceType_Base.DefaultTWKSettings();
		TWK.FuelConsumptionEnabled = 0;
		TWK.PittingEnabled = 0;
	}

	/// <summary>
	/// The timer counts down from killOffTime, with a floor of 0 and a reset to killOffTime. The
	/// player starts with 50 fuel and the rivals with 70. Rewind is enabled after the countdown
	/// begins.
	/// </summary>
	public IEnumerator AutoRace()
	{
		RaceType_Base.DefaultTWKSettings();
		yield return this.DoPitWallNews();
		RacingContextManager.inst.ConfigureActiveRacingContexts();
		RacingContextManager.inst.SinglePlayer.ConfigureFromUpgradeSettings(CONT.Upgrades);
		this.ApplyRandomBoostsAndPenalties(0f, 0f);
		this.timer.lowerCap = 0f;
		this.timer.countUp = false;
		this.timer.resetTime = this.killOffTime;
		TWK.EventTime = this.killOffTime;
		Vehicle vehicle = RaceType_Base.SetupPlayer(RacingContextManager.inst.SinglePlayer, -1, false);
		// The player takes the Rival6 spawn point and is written into grid slot 5, so SetupRivals
		// fills the other slots around the player.
		GameObject gameObject = PlugNPlay.inst.rivals.FindInChildren("Rival6");
		vehicle.rigid.position = (vehicle.transform.position = gameObject.transform.position);
		vehicle.rigid.rotation = (vehicle.transform.rotation = gameObject.transform.rotation);
		vehicle.fuelTank.contents = 50f;
		RaceType_Base.vehiclesInGridOrder[5] = vehicle;
		int firstTeam = ((WorldEvent_Elimination)CONT.WorldEvent).firstTeam;
		base.SetupRivals(firstTeam, firstTeam + 4, 1);
		Vehicle[] array = RaceType_Base.vehiclesInGridOrder;
		for (int i = 0; i < array.Length; i++)
		{
			Vehicle vehicle2 = array[i];
			if (vehicle2 && vehicle2 != vehicle)
			{
				vehicle2.fuelTank.contents = 70f;
			}
		}
		// Holds up to 10 knocked-out cars in the order they were eliminated, indexed by killCount.
		this.hiddenCars = new Vehicle[10];
		this.eliminationRoot.SetActive(true);
		this.SetGridContexts();
		TWK.CameraState = "Intro";
		yield return base.WaitForPlayerPressToBeginRace();
		base.BeginCountdown(true);
		ReadySteady.Go("R_CanRev");
		this.EnableRewind();
		base.StartCoroutine(this.CrossStartLine());
		base.enabled = true;
		yield break;
	}

	/// <summary>
	/// Debug ending that puts the knocked-out cars back in the position tracker and refreshes the
	/// positions. It records goalId only when goalId is not empty.
	/// </summary>
	private void ForceEventEnd(string goalId)
	{
		TWK.ResultWinningMargin = "-";
		RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = 0f;
		this.timer.StopUrgentSound();
		for (int i = 0; i < this.hiddenCars.Length; i++)
		{
			Vehicle v = this.hiddenCars[i];
			if (!(v == null))
			{
				PositionTracker.inst.Register(v);
			}
		}
		PositionTracker.inst.RefreshPositions();
		this.msgGeneral.SetActive(false);
		base.NoGoal();
		if (goalId.Length > 0)
		{
			base.EventGoal(goalId);
		}
		base.StartCoroutine(base.FinishEvent("EndRaceElimination", WonGO(this.raceTypeUI), LostGO(this.raceTypeUI), "[EVENT_RACE_OVER]", "DEBUG", 0));
	}

	/// <summary>
	/// Called from HideLastCar with the player's finishing position. The ELComplete goal is always
	/// recorded, and the lose news replaces the repeat news while the rewind win goal is still
	/// incomplete.
	/// </summary>
	private void EventLost(int position)
	{
		TWK.ResultWinningMargin = "-";
		RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = 0f;
		TWK.EventWon = 0;
		this.timer.StopUrgentSound();
		for (int i = 0; i < this.hiddenCars.Length; i++)
		{
			Vehicle v = this.hiddenCars[i];
			if (!(v == null))
			{
				PositionTracker.inst.Register(v);
			}
		}
		PositionTracker.inst.RefreshPositions();
		this.msgGeneral.SetActive(false);
		TWK.RaceEventNewsTitle = "[NEWS_ELIMINATION_REPEAT_TITLE]";
		TWK.RaceEventNewsBody = "[NEWS_ELIMINATION_REPEAT_BODY]";
		if (!CONT.WorldEvent.GoalIsComplete(WorldEvent_Elimination.Goal.ELWinRewind.ToString()))
		{
			TWK.RaceEventNewsTitle = "[NEWS_ELIMINATION_LOSE_TITLE]";
			TWK.RaceEventNewsBody = "[NEWS_ELIMINATION_LOSE_BODY]";
		}
		base.NoGoal();
		base.EventGoal(WorldEvent_Elimination.Goal.ELComplete.ToString());
		base.StartCoroutine(base.FinishEvent("EndRaceElimination", WonGO(this.raceTypeUI), LostGO(this.raceTypeUI), "[EL_TITLE]", "[ELIMINATED_RESULT]", position));
	}

	private void EventWon()
	{
		// The margin is the absolute track-time gap between the first and second cars in race
		// order, formatted as minutes, seconds and hundredths.
		float num = Mathf.Abs(PositionTracker.inst.GetRelativeTrackTime(0, 1));
		TWK.ResultWinningMargin = MyExtensions.MinutesSecondsHundredths(num, -1f);
		RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.relevantMargin = num;
		TWK.EventWon = 2;
		this.timer.StopUrgentSound();
		for (int i = 0; i < this.hiddenCars.Length; i++)
		{
			Vehicle v = this.hiddenCars[i];
			if (!(v == null))
			{
				PositionTracker.inst.Register(v);
			}
		}
		PositionTracker.inst.RefreshPositions();
		this.msgGeneral.SetActive(false);
		string submessage = "[EL_RIVALS_ELIMINATED]";
		TWK.RaceEventNewsTitle = "[NEWS_ELIMINATION_REPEAT_TITLE]";
		TWK.RaceEventNewsBody = "[NEWS_ELIMINATION_REPEAT_BODY]";
		base.NoGoal();
		if (Rewind.HasUsedRewinds())
		{
			if (!base.EventGoal(WorldEvent_Elimination.Goal.ELWinRewind.ToString()))
			{
				TWK.RaceEventNewsTitle = "[NEWS_ELIMINATION_WIN_TITLE]";
				TWK.RaceEventNewsBody = "[NEWS_ELIMINATION_WIN_BODY]";
			}
		}
		else
		{
			TWK.EventWon = 3;
			if (!base.EventGoal(WorldEvent_Elimination.Goal.ELWinNoRewind.ToString()))
			{
				TWK.RaceEventNewsTitle = "[NEWS_ELIMINATION_NOREWINDS_TITLE]";
				TWK.RaceEventNewsBody = "[NEWS_ELIMINATION_NOREWINDS_BODY]";
			}
			else
			{
				TWK.RaceEventNewsTitle = "";
				TWK.RaceEventNewsBody = "";
			}
			submessage = "[EL_RIVALS_ELIMINATED_NORW]";
		}
		if (TWK.UsedBoost == 0)
		{
			CONT.Goals.IncWinElimination_NB();
		}
		CONT.Goals.IncWinElimination();
		if (TWK.RaceWet > 0)
		{
			CONT.Goals.IncWinWet();
		}
		if ((float)CONT.Goals.worstImpact < TWK.CountsAsCrash)
		{
			CONT.Goals.IncWinNoCrash();
		}
		base.StartCoroutine(base.FinishEvent("EndRaceElimination", WonGO(this.raceTypeUI), LostGO(this.raceTypeUI), "[EL_TITLE]", submessage, -1));
	}

	/// <summary>
	/// Shows the eliminated position and driver name for 2 seconds. During that time, infoMsgUp
	/// blocks the last-place warning in Update.
	/// </summary>
	private IEnumerator ShowKilledMsg(int lastIndex, string name)
	{
		this.infoMsgUp = true;
		this.msgGeneral.SetActive(true);
		this.msgGeneralText.text = Locale.Get("[EVENT_ELIMINATION_OUT_P]", false) + lastIndex.ToString() + Locale.Get("[EVENT_ELIMINATION_OUT]", false) + name;
		this.msgLastText.text = "";
		yield return new WaitForSeconds(2f);
		this.msgGeneral.SetActive(false);
		this.infoMsgUp = false;
		yield break;
	}

	public override void ConfigTraits(TeamTraits traits, int gridPos)
	{
		traits.Config_ByProgression(gridPos);
		float num = 1f;
		// The spread-out boost is scaled by InverseLerp(5, 1, gridPos). Grid 1 gets the full
		// boost, grid 3 gets half, and grid 5 or higher gets none.
		traits.CalcLaunchBoosts(((WorldEvent_Elimination)CONT.WorldEvent).spreadoutBoost, Mathf.InverseLerp(5f, 1f, (float)gridPos) * num);
	}

	/// <summary>
	/// Starts at last place and steps forward past cars whose engines are already broken, but never
	/// past index 0. It then breaks the engine of the first running car it finds with damage 105.
	/// If that car is the player, the event is lost at position num + 1.
	/// </summary>
	public void HideLastCar()
	{
		int num = PositionTracker.inst.carsInRaceOrder.Length - 1;
		while (num > 0 && PositionTracker.inst.carsInRaceOrder[num].engine.broken)
		{
			num--;
		}
		Vehicle vehicle = PositionTracker.inst.carsInRaceOrder[num];
		vehicle.engine.broken = true;
		vehicle.engine.damage = 105f;
		Debug.Log("HideLastCar! [" + num.ToString() + "] - " + vehicle.driverInfo.driverName.text);
		if (RacingContextManager.inst.SinglePlayer.vehicle == vehicle)
		{
			Hullabaloo.AutoPlay("DamageEngine");
			RacingContextManager.inst.SinglePlayer.engineWear = 105f;
			RacingContextManager.inst.SinglePlayer.raceCamera.Jiggle(0.1f, 1.9f, 0.9f);
			RacingContextManager.inst.SinglePlayer.raceCamera.PosJiggle(0.2f, 1.9f, 0.9f);
			this.EventLost(num + 1);
			return;
		}
		// A knocked-out car at index 1 that isn't the player ends the event as won. This car is
		// not added to hiddenCars.
		if (num == 1)
		{
			this.EventWon();
			return;
		}
		base.StartCoroutine(this.ShowKilledMsg(num + 1, vehicle.driverInfo.driverName.text));
		// The car is stored at the current killCount before the count rises, which matches the "i
		// < num" test in Retrieve.
		this.hiddenCars[this.killCount] = vehicle;
		this.killCount++;
		PositionTracker.inst.RefreshPositions();
	}

	/// <summary>
	/// The player's lap-time panel is hidden on the results screen.
	/// </summary>
	protected override void PopulateLapTimes(EventCompleteMessage message)
	{
		message.gameObject.FindInChildren("Player_Lap_Times").SetActive(false);
	}

	public bool Include()
	{
		return base.gameObject.activeSelf;
	}

	/// <summary>
	/// Only the kill count and the time are saved. Retrieve sets the knocked-out cars' engines from
	/// the kill count.
	/// </summary>
	public void Store(float[] buffer, ref int offset)
	{
		buffer[offset++] = (float)this.killCount;
		buffer[offset++] = TWK.EventTime;
	}

	/// <summary>
	/// Engines are restored only when the saved count differs from the current one. The event time
	/// is restored on every call.
	/// </summary>
	public void Retrieve(float[] buffer, ref int offset)
	{
		int num = (int)buffer[offset++];
		if (num != this.killCount)
		{
			for (int i = 0; i < this.hiddenCars.Length; i++)
			{
				Vehicle vehicle = this.hiddenCars[i];
				if (!(vehicle == null))
				{
					// Entries before num were already knocked out at the saved moment. Entries
					// after it get their engines back.
					vehicle.engine.broken = i < num;
					vehicle.engine.damage = i < num ? 105f : 0f;
				}
			}
			PositionTracker.inst.RefreshPositions();
			this.killCount = num;
		}
		TWK.EventTime = buffer[offset++];
	}

	public GameObject eliminationRoot;

	public float killOffTime = 20f;

	public float redTimerLimitSec = 3f;

	public static RaceType_Elimination inst;

	/// <summary>
	/// Number of cars knocked out so far, and the next free slot in hiddenCars.
	/// </summary>
	private int killCount;

	private Vehicle[] hiddenCars;

	private bool infoMsgUp;

	private Transform raceTypeUI;

	private EliminationTimer timer;

	private GameObject msgGeneral;

	private TMP_Text msgGeneralText;

	private TMP_Text msgLastText;
}
