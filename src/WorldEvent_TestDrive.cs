/*
 * Test drive entry set to 99 laps with wear, fuel use and pitting. Its two cards are instantiated
 * directly, linked to each other, and each given a SnappingListEntry. They are marked complete
 * only when every WorldEvent on the same GameObject has reached its maximum trophies.
 */
using UnityEngine;

public class WorldEvent_TestDrive : WorldEvent
{
	void Awake()
	{
		raceType = "TestDrive";
		tyreWear = 1;
		maxAggression = 0;
		fuelUse = 1;
		laps = 99;
		pitting = 1;
		blockLimit = 1;
		preRacingDrive = 0;
		componentWear = 1;
	}

	[System.NonSerialized] string cardName = "Race_Event_TESTDRIVE";

	void Start()
	{

	}

	void Update()
	{
	}

	public override bool GenerateListCards(RaceEventsList rel, string locationGPTitle)
	{
		GameObject card = GameObject.Instantiate(rel.GetOrigByName(cardName), rel.content.transform);
		RaceEventsListCard rel1 = card.GetComponent<RaceEventsListCard>();
		rel1.worldEvent = this;
		card.AddComponent<SnappingListEntry>();

		GameObject cardEx = GameObject.Instantiate(rel.GetOrigByName(cardName + expanded), rel.content.transform);
		RaceEventsListCard rel2 = cardEx.GetComponent<RaceEventsListCard>();
		cardEx.AddComponent<SnappingListEntry>();
		rel2.worldEvent = this;
		
		rel1.normalCard = null;
		rel1.expandedCard = rel2;
		
		rel2.normalCard = rel1;
		rel2.expandedCard = null;

		bool allDone = true;
		// The array includes this component too, so its own trophy counts are part of the check.
		// If the array holds only this component, the result depends on its own counts alone.
		WorldEvent[] wes = GetComponents<WorldEvent>();
		for (int i = 0; i < wes.Length; ++i)
		{
			if (wes[i].CurrentTrophies() < wes[i].MaxTrophies())
				allDone = false;
		}
		rel1.complete = rel2.complete = allDone;

		rel1.gameObject.LocaliseObject();
		rel2.gameObject.LocaliseObject();
		return true;
	}

	/// <summary>
	/// The empty override keeps the base RefreshDifficulty from running for these cards.
	/// </summary>
	public override void RefreshDifficulty(GameObject card, GameObject cardEx)
	{
	}
}
