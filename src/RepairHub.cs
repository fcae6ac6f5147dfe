/*
 * Lays out up to eight RepairChoice children on a spinning ring during a pit stop and lets the
 * player pick one with the stick or buttons. OnEnable rebuilds the list. Once the car has stopped,
 * Update places the choices and swaps finished ones for queued extras, while FixedUpdate grows the
 * ring and slows its spin.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RepairHub : MonoBehaviour
{
	public RacingContext racingContext;

	public float radius = 180f;

	private RepairChoice[] choices;

	private List<RepairChoice> visibleChoices = new List<RepairChoice>();

	private List<RepairChoice> pendingChoices = new List<RepairChoice>();

	private float spinSpeed = 1f;

	private RepairChoice indicated;

	public GameObject frontWingSlider;

	public GameObject rearWingSlider;

	public GameObject enteringPitMessage;

	private Image stickArrows;

	private float[] directions;

	private float spinAngle;

	private bool editingWings;

	private void Awake()
	{
		choices = GetComponentsInChildren<RepairChoice>();
		stickArrows = GetComponent<Image>();
	}

	/// <summary>
	/// Adds each choice of the category that isn't already listed; the first eight go on the ring
	/// and the rest queue in pendingChoices.
	/// </summary>
	private void AddChoices(RepairChoice.Category cat)
	{
		for (int i = 0; i < choices.Length; i++)
		{
			if (choices[i].category == cat && !visibleChoices.Contains(choices[i]) && !pendingChoices.Contains(choices[i]))
			{
				if (visibleChoices.Count < 8)
				{
					visibleChoices.Add(choices[i]);
				}
				else
				{
					pendingChoices.Add(choices[i]);
				}
			}
		}
	}

	private void OnEnable()
	{
		visibleChoices.Clear();
		pendingChoices.Clear();
		AddChoices(RepairChoice.Category.Tyre);
		if (TWK.PreRacePit == 1)
		{
			base.transform.localScale = Vector3.one;
			enteringPitMessage.SetActive(value: false);
		}
		else
		{
			base.transform.localScale = Vector3.zero;
			enteringPitMessage.SetActive(value: true);
			// Parts over 70 wear are added first so they claim ring slots before the routine wing
			// options; the Contains checks stop the later wing calls from adding duplicates.
			if (racingContext.vehicle.frontWing.damage > 70f)
			{
				AddChoices(RepairChoice.Category.FrontWing);
			}
			if (racingContext.vehicle.rearWing.damage > 70f)
			{
				AddChoices(RepairChoice.Category.RearWing);
			}
			if (racingContext.engineWear > 70f)
			{
				AddChoices(RepairChoice.Category.Engine);
			}
			if (racingContext.suspensionWear > 70f)
			{
				AddChoices(RepairChoice.Category.Suspension);
			}
			if (racingContext.brakesWear > 70f)
			{
				AddChoices(RepairChoice.Category.Brakes);
			}
			if (racingContext.gearboxWear > 70f)
			{
				AddChoices(RepairChoice.Category.Gearbox);
			}
			AddChoices(RepairChoice.Category.FrontWing);
			AddChoices(RepairChoice.Category.RearWing);
		}
		Debug.Log("Turning off pit choices...");
		// All choices start hidden and available, and Update activates the visible ones.
		for (int i = 0; i < choices.Length; i++)
		{
			choices[i].gameObject.SetActive(value: false);
			choices[i].available = true;
		}
		directions = new float[visibleChoices.Count];
		for (int j = 0; j < visibleChoices.Count; j++)
		{
			// Angles are in units of pi, evenly spaced from the top; four choices give 0.5, 1, 1.5
			// and 2, which are top, left, bottom and right.
			directions[j] = (float)j * 2f / (float)visibleChoices.Count + 0.5f;
		}
		if (TWK.PreRacePit == 1)
		{
			spinSpeed = 0f;
			return;
		}
		ArrayShuffle.Do<float>(directions, 20);
		spinSpeed = 10f * Perks.PerkRegistry.pitWheelRateMod;
	}

	private void FixedUpdate()
	{
		if (!racingContext.pitMinigame.pendingHints && racingContext.pitMinigame.carStopped)
		{
			enteringPitMessage.SetActive(value: false);
			base.transform.localScale = Vector3.Lerp(base.transform.localScale, Vector3.one, 0.1f);
			// The spin loses 3% per fixed step, and below 0.5 it is also halved each step, so the
			// ring settles quickly.
			spinSpeed *= 0.97f;
			if (spinSpeed < 0.5f)
			{
				spinSpeed *= 0.5f;
			}
		}
	}

	private void Update()
	{
		if (racingContext.playerIndex == 0)
		{
			stickArrows.enabled = TWK.MouseControllerHide == 1;
		}
		if (racingContext.pitMinigame.pendingHints || !racingContext.pitMinigame.carStopped)
		{
			return;
		}
		spinAngle += spinSpeed * Time.deltaTime;
		int i = 0;
		foreach (RepairChoice visibleChoice in visibleChoices)
		{
			if (!visibleChoice.gameObject.activeSelf)
			{
				visibleChoice.gameObject.SetActive(value: true);
				Debug.Log("Checking for autorepair", visibleChoice);
				// Runs once each time a choice appears, since OnEnable hid them all.
				visibleChoice.CheckForAutoRepair();
			}
			float f = directions[i] + spinAngle;
			visibleChoice.transform.localPosition = new Vector3(radius * Mathf.Cos(f * Mathf.PI), radius * Mathf.Sin(f * Mathf.PI), 0f);
			i++;
		}
		if (pendingChoices.Count > 0)
		{
			for (i = 0; i < visibleChoices.Count; i++)
			{
				// A choice that has finished and become unavailable gives its slot and position to
				// the next queued one.
				if (!visibleChoices[i].available && pendingChoices.Count > 0)
				{
					pendingChoices[0].transform.localPosition = visibleChoices[i].transform.localPosition;
					pendingChoices[0].gameObject.SetActive(value: true);
					visibleChoices[i].gameObject.SetActive(value: false);
					visibleChoices[i] = pendingChoices[0];
					pendingChoices.RemoveAt(0);
				}
			}
		}
		if (editingWings)
		{
			return;
		}
		Vector2 pos = new Vector3(racingContext.player.GetAxis("UI X"), racingContext.player.GetAxis("UI Y"), 0f);
		// On mobile, letting the stick fall within 0.1 while a choice is indicated confirms that
		// choice.
		if (TWK.RunningOnMobile == 1 && indicated != null && pos.magnitude <= 0.1f)
		{
			indicated.InitiateRepair(0f, false);
		}
		RepairChoice repairChoice = indicated;
		if (indicated != null)
		{
			indicated.selected = false;
		}
		// The selection is rebuilt from the stick every frame.
		indicated = null;
		if (racingContext.CanRepair == 1)
		{
			racingContext.PitHintSelect = 0;
			if (pos.magnitude > 0.3f && !PitMinigame.blockParts)
			{
				float num = 0f;
				foreach (RepairChoice visibleChoice2 in visibleChoices)
				{
					// Picks the choice whose ring position lines up best with the stick; because
					// the best score starts at 0, choices more than 90° away are never picked.
					float num2 = Vector3.Dot(visibleChoice2.transform.localPosition, pos);
					if (num2 > num)
					{
						indicated = visibleChoice2;
						num = num2;
						racingContext.PitHintSelect = 1;
					}
				}
			}
			if (indicated != null)
			{
				if (repairChoice != indicated)
				{
					Hullabaloo.AutoPlay("Select");
				}
				indicated.selected = true;
				if (TWK.RunningOnMobile == 0 && (racingContext.player.GetButtonDown("UISelect") || racingContext.player.GetButtonDown("UIContinue")))
				{
					indicated.InitiateRepair(0f, false);
				}
			}
		}
	}
}
