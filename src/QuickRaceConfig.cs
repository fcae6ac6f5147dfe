/*
 * Lays out race cards for the quick-race tier's events in a horizontal row and marks the card
 * named after TWK.ActiveTrack as Selected. Rebuild recreates the cards and resizes the row, while
 * Refresh only updates the states of existing cards. The Next and Prev methods step the tier,
 * difficulty, weather and lap count in TWK through fixed cycles. Only a tier change triggers
 * Rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuickRaceConfig : MonoBehaviour
{
	private void Awake()
	{
		// Cached once so each Rebuild starts its row at the same local position.
		this.firstCardPos = this.firstCardLocator.localPosition;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Refresh()
	{
		foreach (object obj in base.transform)
		{
			RaceCard componentInChildren = ((Transform)obj).GetComponentInChildren<RaceCard>();
			if (componentInChildren)
			{
				// Rebuild names each card after its track key, and this name test relies on that.
				componentInChildren.state = ((((Transform)obj).name == TWK.ActiveTrack) ? RaceCard.State.Selected : RaceCard.State.Unselected);
			}
		}
	}

	public void Rebuild()
	{
		foreach (object obj in base.transform)
		{
			// Destroy takes effect at the end of the frame, so the old cards remain children until
			// then.
			UnityEngine.Object.Destroy(((Transform)obj).gameObject);
		}
		List<string> list = WorldEventsLibrary.Inst.gpEventsPerTier[TWK.QR_Tier];
		Vector3 a = this.firstCardPos;
		int num = 0;
		foreach (string key in list)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(TrackDataLibrary.inst.trackDataMap[key].cardPrefab, base.transform);
			gameObject.name = key;
			Locale.LocaliseObject(gameObject);
			gameObject.transform.localPosition = a;
			a.x += this.spacing;
			RaceCard component = gameObject.GetComponent<RaceCard>();
			if (TWK.ActiveTrack == key)
			{
				component.state = RaceCard.State.Selected;
			}
			else
			{
				component.state = RaceCard.State.Unselected;
			}
			num++;
		}
		// Row width is the position after the last card plus four more spacings: with first x 0,
		// spacing 100 and three tracks, 300 + 400 = 700.
		a.x += this.spacing * 4f;
		base.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, a.x);
	}

	public void NextTier()
	{
		// Next goes F5 → F4 → F3 → F2 → F1 → F5; an unknown tier stays unchanged, but the row is
		// still rebuilt.
		string qr_Tier = TWK.QR_Tier;
		if (!(qr_Tier == "F5"))
		{
			if (!(qr_Tier == "F4"))
			{
				if (!(qr_Tier == "F3"))
				{
					if (!(qr_Tier == "F2"))
					{
						if (qr_Tier == "F1")
						{
							TWK.QR_Tier = "F5";
						}
					}
					else
					{
						TWK.QR_Tier = "F1";
					}
				}
				else
				{
					TWK.QR_Tier = "F2";
				}
			}
			else
			{
				TWK.QR_Tier = "F3";
			}
		}
		else
		{
			TWK.QR_Tier = "F4";
		}
		this.Rebuild();
	}

	public void PrevTier()
	{
		// Prev runs the other way: F1 → F2 → … → F5 → F1.
		string qr_Tier = TWK.QR_Tier;
		if (!(qr_Tier == "F5"))
		{
			if (!(qr_Tier == "F4"))
			{
				if (!(qr_Tier == "F3"))
				{
					if (!(qr_Tier == "F2"))
					{
						if (qr_Tier == "F1")
						{
							TWK.QR_Tier = "F2";
						}
					}
					else
					{
						TWK.QR_Tier = "F3";
					}
				}
				else
				{
					TWK.QR_Tier = "F4";
				}
			}
			else
			{
				TWK.QR_Tier = "F5";
			}
		}
		else
		{
			TWK.QR_Tier = "F1";
		}
		this.Rebuild();
	}

	public void NextDiff()
	{
		// Difficulty cycles TRIVIAL, EASY, MEDIUM, HARD, INSANE and wraps; an unrecognised value
		// is left as is.
		string qr_Diff = TWK.QR_Diff;
		if (qr_Diff == "[TRIVIAL]")
		{
			TWK.QR_Diff = "[EASY]";
			return;
		}
		if (qr_Diff == "[EASY]")
		{
			TWK.QR_Diff = "[MEDIUM]";
			return;
		}
		if (qr_Diff == "[MEDIUM]")
		{
			TWK.QR_Diff = "[HARD]";
			return;
		}
		if (qr_Diff == "[HARD]")
		{
			TWK.QR_Diff = "[INSANE]";
			return;
		}
		if (qr_Diff == "[INSANE]")
		{
			TWK.QR_Diff = "[TRIVIAL]";
		}
	}

	public void PrevDiff()
	{
		string qr_Diff = TWK.QR_Diff;
		if (qr_Diff == "[TRIVIAL]")
		{
			TWK.QR_Diff = "[INSANE]";
			return;
		}
		if (qr_Diff == "[EASY]")
		{
			TWK.QR_Diff = "[TRIVIAL]";
			return;
		}
		if (qr_Diff == "[MEDIUM]")
		{
			TWK.QR_Diff = "[EASY]";
			return;
		}
		if (qr_Diff == "[HARD]")
		{
			TWK.QR_Diff = "[MEDIUM]";
			return;
		}
		if (qr_Diff == "[INSANE]")
		{
			TWK.QR_Diff = "[HARD]";
		}
	}

	public void NextWeather()
	{
		// Weather cycles sun, rain, random.
		string qr_Weather = TWK.QR_Weather;
		if (qr_Weather == "[QR_WEATHER_SUN]")
		{
			TWK.QR_Weather = "[QR_WEATHER_RAIN]";
			return;
		}
		if (qr_Weather == "[QR_WEATHER_RAIN]")
		{
			TWK.QR_Weather = "[QR_WEATHER_RANDOM]";
			return;
		}
		if (qr_Weather == "[QR_WEATHER_RANDOM]")
		{
			TWK.QR_Weather = "[QR_WEATHER_SUN]";
		}
	}

	public void PrevWeather()
	{
		string qr_Weather = TWK.QR_Weather;
		if (qr_Weather == "[QR_WEATHER_SUN]")
		{
			TWK.QR_Weather = "[QR_WEATHER_RANDOM]";
			return;
		}
		if (qr_Weather == "[QR_WEATHER_RAIN]")
		{
			TWK.QR_Weather = "[QR_WEATHER_SUN]";
			return;
		}
		if (qr_Weather == "[QR_WEATHER_RANDOM]")
		{
			TWK.QR_Weather = "[QR_WEATHER_RAIN]";
		}
	}

	public void NextLaps()
	{
		// Laps wrap within 2–10.
		TWK.QR_Laps++;
		if (TWK.QR_Laps > 10)
		{
			TWK.QR_Laps = 2;
		}
	}

	public void PrevLaps()
	{
		TWK.QR_Laps--;
		if (TWK.QR_Laps < 2)
		{
			TWK.QR_Laps = 10;
		}
	}

	public float spacing;

	public Transform firstCardLocator;

	private Vector3 firstCardPos;
}
