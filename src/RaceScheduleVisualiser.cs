/*
 * Each time it is enabled, rebuilds a horizontal row of race cards for the league's events, sets
 * each card's state and remembers a practice scene for the current event. The row is then sized
 * the same way as in QuickRaceConfig.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RaceScheduleVisualiser : MonoBehaviour
{
	private void Awake()
	{
		this.firstCardPos = this.firstCardLocator.localPosition;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void PracticeCurrentTrack()
	{
		// Marks the world event as a practice race before loading the stored scene.
		CONT.WorldEvent.RaceType = "PracticeRace";
		Debug.LogWarning("Loading scene from RaceScheduleVisualiser: " + this.practiceSceneID.ToString());
		SceneManager.LoadScene(this.practiceSceneID);
	}

	private void OnEnable()
	{
		foreach (object obj in base.transform)
		{
			UnityEngine.Object.Destroy(((Transform)obj).gameObject);
		}
		List<string> list = WorldEventsLibrary.Inst.gpEventsPerTier[TWK.League];
		Vector3 a = this.firstCardPos;
		// num stays 0, so the first event is marked Current and each later one Upcoming.
		int num = 0;
		int num2 = 0;
		foreach (string key in list)
		{
			TrackData trackData = TrackDataLibrary.inst.trackDataMap[key];
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(trackData.cardPrefab, base.transform);
			Locale.LocaliseObject(gameObject);
			gameObject.transform.localPosition = a;
			a.x += this.spacing;
			RaceCard component = gameObject.GetComponent<RaceCard>();
			if (num2 == num)
			{
				component.state = RaceCard.State.Current;
				// Stores the current track's sceneID plus 3 for PracticeCurrentTrack to load.
				this.practiceSceneID = trackData.sceneID + 3;
				gameObject.GetComponentInChildren<SnappingListEntry>().mePlease = true;
			}
			else if (num2 > num)
			{
				component.state = RaceCard.State.Upcoming;
			}
			else
			{
				component.state = RaceCard.State.Raced;
			}
			num2++;
		}
		// Width is the last card position plus four spacings.
		a.x += this.spacing * 4f;
		base.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, a.x);
	}

	public float spacing;

	public Transform firstCardLocator;

	private Vector3 firstCardPos;

	private int practiceSceneID;
}
