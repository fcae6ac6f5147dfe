/*
 * Turns the car's distance along the track into a lap count and lap readout, fires a new-lap
 * animation, and adds up race time in fixed steps between the start and the final lap. Lap
 * progress only moves forward. The lap count and elapsed time are written to and read from
 * snapshot buffers so they can be restored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class RaceTimer : MonoBehaviour, ISnapshot
{
	public RacingContext racingContext;

	public TMP_Text mainTimer;

	public TMP_Text subTimer;

	public TMP_Text lapDisplay;

	public TMP_Text subLapDisplay;

	public GameObject lapPanel;

	public Animator newLapAnim;

	private int lapcounter;

	private float refTime;

	private float[] lapTimes;

	private int[] pitted;
	private string[] tyrespicked;
	
	/// <summary>
	/// With zero laps set on CONT.WorldEvent the panel stays hidden, whatever is asked.
	/// </summary>
	void SetActiveLapPannel(bool active){
		if(CONT.WorldEvent.Laps == 0)
		{
			lapPanel.SetActive(false);
			return;
		}
		else
		{
		lapPanel.SetActive(active);
		}
	}

	/// <summary>
	/// Starts high so the first lap shown never fires the new-lap trigger.
	/// </summary>
	int displayedLap = 100;

	public void Reset()
	{
		int n = CONT.WorldEvent.Laps;

		SetActiveLapPannel(true);

		lapTimes = new float[n];
		pitted = new int[n];
		tyrespicked = new string[n];

		// -1 means the start line hasn't been crossed, and FixedUpdate adds no time until it
		// reaches 0.
		lapcounter = -1;
		refTime = 0f;
		lapDisplay.text = "0";
		subLapDisplay.text = n.ToString();

	}

	void Start()
	{
		Reset();
		TWK.LapFraction = 0f;
	}

	void Update()
	{
		float lapFraction = racingContext.vehicle.trackCounter.racePosition.y / Environment.inst.trackLength;
		TWK.LapFraction = Mathf.Max(TWK.LapFraction, lapFraction);
		if (lapFraction > 0f)
		{
			// Max stops the lap count going backwards; a fraction of 2.4 gives lapcounter 2 and
			// shows lap 3, capped at Laps.
			lapcounter = Mathf.Max(lapcounter, (int)lapFraction);
			int lapToDisplay = Mathf.Min(CONT.WorldEvent.Laps, lapcounter + 1);
				lapDisplay.text = lapToDisplay.ToString();
			if (lapToDisplay > displayedLap)
			{
				newLapAnim.SetTrigger("NewLap");
			}
			displayedLap = lapToDisplay;

			SetActiveLapPannel(lapcounter < CONT.WorldEvent.Laps);
		}
		else
		{
			SetActiveLapPannel(false);
		}
		
	}

	void FixedUpdate()
	{
		if (lapcounter >= 0 && lapcounter < CONT.WorldEvent.Laps)
		{
			refTime += Time.fixedDeltaTime;
		}
	}

	public bool Include()
	{
		return true;
	}

	/// <summary>
	/// Writes two values in this order and advances offset by two, so Retrieve must read them back
	/// in the same order.
	/// </summary>
	public void Store(float[] buffer, ref int offset)
	{
		buffer[offset++] = lapcounter;
		buffer[offset++] = refTime;
	}

	public void Retrieve(float[] buffer, ref int offset)
	{
		lapcounter = (int)buffer[offset++];
		refTime = buffer[offset++];
	}

	void OnTriggerEnter(Collider col){
		if(lapcounter == CONT.WorldEvent.Laps){	
			SetActiveLapPannel(false);
		}else{
			if(!CONT.WorldEvent.RaceType.Equals("PracticeRace")){
				SetActiveLapPannel(true);
			}
		}
	}
}
