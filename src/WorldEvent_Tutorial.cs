/*
 * Tutorial entry whose normal and expanded cards are instantiated directly, linked to each other,
 * localised and always marked complete. No lock state is set here, and it returns true.
 */
using UnityEngine;

public class WorldEvent_Tutorial : WorldEvent
{
	[System.NonSerialized] string cardName = "Race_Event_TUT";

	void Start()
	{
	}

	void Update()
	{
	}

	public override bool GenerateListCards(RaceEventsList rel, string locationGPTitle)
	{
        // Only the expanded card gets a SnappingListEntry in this event.
        var raceEventListCard1 = GameObject.Instantiate(rel.GetOrigByName(cardName), rel.content.transform).GetComponent<RaceEventsListCard>();
        raceEventListCard1.worldEvent = this;

        var card = GameObject.Instantiate(rel.GetOrigByName(cardName + expanded), rel.content.transform);
        var raceEventListCard2 = card.GetComponent<RaceEventsListCard>();
        card.AddComponent<SnappingListEntry>();
        raceEventListCard2.worldEvent = this;
        
        raceEventListCard1.normalCard = null;
        raceEventListCard1.expandedCard = raceEventListCard2;
        raceEventListCard2.normalCard = raceEventListCard1;
        raceEventListCard2.expandedCard = null;
        raceEventListCard1.complete = raceEventListCard2.complete = true;

        raceEventListCard1.gameObject.LocaliseObject();
        raceEventListCard2.gameObject.LocaliseObject();

        return true;
	}

	/// <summary>
	/// Empty, so no base difficulty refresh runs for the tutorial cards.
	/// </summary>
	public override void RefreshDifficulty(GameObject card, GameObject cardEx)
	{
	}
}
