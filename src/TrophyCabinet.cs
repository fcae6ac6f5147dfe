using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The career's trophies (the Hall of Fame shelves and the Steam achievements of the same ids).
/// The list is set up on this object; the static calls work on the live instance. Awarded and
/// inspected flags are saved with the career.
/// </summary>
public class TrophyCabinet : MonoBehaviour
{
	/// <summary>
	/// title and description are localisation keys. A negative progress means the trophy has no
	/// progress bar.
	/// </summary>
	[Serializable]
	public class TrophyData
	{
		public string id;
		public string title;
		public string description;
		public float progress;
		public bool awarded;
		public bool inspected;
	}

	public List<TrophyData> trophies = new List<TrophyData>();

	static TrophyCabinet inst;

	void Awake()
	{
		inst = this;
	}

	void OnEnable()
	{
		CareerData.saveAllCareerData += SaveCareerData;
		CareerData.loadAllCareerData += LoadCareerData;
	}

	void OnDisable()
	{
		CareerData.saveAllCareerData -= SaveCareerData;
		CareerData.loadAllCareerData -= LoadCareerData;
	}

	void SaveCareerData()
	{
		foreach (TrophyData t in trophies)
		{
			CareerData.SaveObjects("Trophy_" + t.id, t.awarded, t.inspected);
		}
	}

	void LoadCareerData()
	{
		foreach (TrophyData t in trophies)
		{
			CareerData.LoadObjects("Trophy_" + t.id, ref t.awarded, ref t.inspected);
		}
	}

	public static TrophyData Find(string id)
	{
		if (inst == null)
		{
			return null;
		}
		return inst.trophies.Find(t => t.id == id);
	}

	public static bool Exists(string id)
	{
		return Find(id) != null;
	}

	public static bool Awarded(string id)
	{
		TrophyData t = Find(id);
		return t != null && t.awarded;
	}

	public static bool Inspected(string id)
	{
		TrophyData t = Find(id);
		return t != null && t.inspected;
	}

	public static void Inspect(string id)
	{
		TrophyData t = Find(id);
		if (t != null)
		{
			t.inspected = true;
		}
	}

	public static float Progress(string id)
	{
		TrophyData t = Find(id);
		return t != null ? t.progress : 0f;
	}

	/// <summary>
	/// Awards a trophy once: it becomes the last awarded, shows as new until inspected, unlocks the
	/// Steam achievement of the same id and is announced. Unknown ids are ignored.
	/// </summary>
	public static void Award(string id)
	{
		TrophyData t = Find(id);
		if (t == null || t.awarded)
		{
			return;
		}
		t.awarded = true;
		t.inspected = false;
		TWK.LastTrophyAwarded = id;
		TWK.PromptVisitTrophies = 1;
		SteamManager.AwardAchievement(id);
		Notify(id);
	}

	/// <summary>
	/// Each race type has a trophy for finishing one, "Finish" + the race type.
	/// </summary>
	public static void FinishedEvent(string raceType)
	{
		Award("Finish" + raceType);
	}

	/// <summary>
	/// Shows a notice for id as a pit message in a race scene (a trophy's title, or "[id]" for
	/// other notices, such as a failed sponsor goal); elsewhere it is only logged.
	/// </summary>
	public static void Notify(string id)
	{
		TrophyData t = Find(id);
		string message = t != null ? t.title : "[" + id + "]";
		Debug.Log("Trophy notice: " + id);
		if (RacingContextManager.inst != null)
		{
			InRaceFeedback feedback = RacingContextManager.inst.SinglePlayer.feedback;
			feedback.QueuePitMessage(message, "Pete", "PM_Appear", feedback.PitMessageInfo);
		}
	}

	/// <summary>
	/// Refreshes the bars of the trophies that count toward a target, using the same targets as
	/// the code that awards them.
	/// </summary>
	public static void UpdateProgress()
	{
		if (inst == null)
		{
			return;
		}
		foreach (TrophyData t in inst.trophies)
		{
			if (t.progress < 0f)
			{
				continue;
			}
			switch (t.id)
			{
				case "DriveMiles":
					t.progress = TWK.MilesDriven / (250f * 1609.344f);
					break;
				case "BuxCount":
					t.progress = TWK.Bux / 10000f;
					break;
				case "WinGPS":
					t.progress = TWK.GPSWon / 25f;
					break;
				case "WinGPsInRowA":
					t.progress = CONT.Tier != null ? CONT.Tier.gPWinsInRow / 5f : 0f;
					break;
				case "WinGPsInRowB":
					t.progress = CONT.Tier != null ? CONT.Tier.gPWinsInRow / 10f : 0f;
					break;
				case "UnlockSilver":
					t.progress = TWK.ChampsCompleted / 2f;
					break;
				case "UnlockGold":
					t.progress = TWK.ChampsCompleted / 5f;
					break;
				default:
					continue;
			}
			t.progress = Mathf.Clamp01(t.progress);
		}
	}
}
