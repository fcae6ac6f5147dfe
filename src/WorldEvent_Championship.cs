/*
 * Describes a championship as an ordered list of track names plus race-rule flags, and exposes
 * them by string key through Contextualise and through matching properties. GenerateListCards
 * builds a normal card and an expanded card and links them to each other. It fills in text and up
 * to ten track minimaps, then locks both cards on early-access state or on the number of
 * championships completed. Completion and win state come from two goals. It returns whether the
 * championship is unlocked and, as a side effect, writes TWK.MPBetaLocked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WorldEvent_Championship : WorldEvent_Multiplayer
{
    /// <summary>
    /// WorldEvent_Multiplayer.SaveChampProgress stores this ID, and LoadChampProgress looks for a
    /// championship with an equal ID. Changing the ID therefore stops saved progress from finding
    /// this championship again.
    /// </summary>
    [Header("ChampID is used for recording leaderboards. Keep it brief!")]
    public string champID = "CID";
    public int reverse;
    public int shortTrack;
    public string[] trackSequence;
    public string champTitle;
    public string champHeadline;
    public string champDesc;
    /// <summary>
    /// AdoptChampionshipSettings copies accumulateDamage into TWK.MPPersistentDamage. It inverts
    /// arcadePhysics into TWK.MPPhysics, so arcadePhysics 1 gives 0.
    /// </summary>
    public int accumulateDamage;
    public int arcadePhysics;
    public int offTrackHandling;
    public Mesh trophyMesh;
    public string blurb;
    /// <summary>
    /// Compared with TWK.ChampsCompleted in GenerateListCards; the cards stay locked while fewer
    /// championships than this have been completed.
    /// </summary>
    public int champsToUnlock;
    public bool readyForRelease;

    public override string UID()
    {
        return "Champ";
    }

    /// <summary>
    /// Keys not matched here fall through to WorldEvent_Multiplayer.Contextualise. "Title" returns
    /// the generic localised cup title, not champTitle. "HasWeather" is 0 only for Sun; every other
    /// weather choice gives 1.
    /// </summary>
    public override object Contextualise(string key)
    {
        switch (key)
        {
            case "Title": return Locale.Get("[CUP_TITLE]");
            case "AccumulateDamage": return accumulateDamage;
            case "ArcadePhysics": return arcadePhysics;
            case "HasWeather": return weather == WorldEvent.WeatherChoice.Sun ? 0 : 1;
            case "AIString": return AIStringFromFloat();
            case "Reverse": return reverse;
            case "ShortTrack": return shortTrack;
            case "WonChamp": return GoalIsComplete("WonChamp") ? 1 : 0;
        }

        return base.Contextualise(key);
    }

    /// <summary>
    /// These properties mirror the Contextualise cases one by one, so a change to one side should
    /// be made on the other as well.
    /// </summary>
    public string Title { get { return Locale.Get("[CUP_TITLE]"); } }
    public int AccumulateDamage { get { return accumulateDamage; } }
    public int ArcadePhysics { get { return arcadePhysics; } }
    public int HasWeather { get { return weather == WorldEvent.WeatherChoice.Sun ? 0 : 1; } }
    public string AIString { get { return AIStringFromFloat(); } }
    public int Reverse { get { return reverse; } }
    public int ShortTrack { get { return shortTrack; } }
    public int WonChamp { get { return GoalIsComplete("WonChamp") ? 1 : 0; } }


    private void Awake()
    {
    }

    /// <summary>
    /// This is the name of the card prefab that GenerateListCards asks the list for; the expanded
    /// prefab's name adds the field `expanded` to it. It is this class's own field, separate from
    /// the private one of the same name in WorldEvent_Multiplayer.
    /// </summary>
    [NonSerialized]
    string cardName = "Race_Event_Cup";

    public override void RefreshDifficulty(GameObject card, GameObject cardEx)
    {
    }

    /// <summary>
    /// Maps aICars to the nearest of four localised labels. For example, 1.0 gives MP_AI_1, 2.4
    /// gives MP_AI_2, and anything from 3.5 upward, such as 3.7, gives MP_AI_4.
    /// </summary>
    private string AIStringFromFloat()
    {
        if (aICars < 1.5f) return Locale.Get("[MP_AI_1]");
        if (aICars < 2.5f) return Locale.Get("[MP_AI_2]");
        if (aICars < 3.5f) return Locale.Get("[MP_AI_3]");
        return Locale.Get("[MP_AI_4]");
    }

    public override bool GenerateListCards(RaceEventsList rel, string locationGPTitle)
    {
        RaceEventsListCard cs = GameObject.Instantiate(rel.GetOrigByName(cardName), rel.content.transform).GetComponent<RaceEventsListCard>();
        cs.worldEvent = this;

        RaceEventsListCard css = GameObject.Instantiate(rel.GetOrigByName(cardName + expanded), rel.content.transform).GetComponent<RaceEventsListCard>();
        css.worldEvent = this;
        // The headline serves as both the expanded card's title and the normal card's description.
        css.eventTitle.text = cs.eventDesc.text = champHeadline;
        cs.eventTitle.text = champTitle;
        css.eventDesc.text = champDesc;

        // The expanded card has fixed children Track_0 to Track_9. Slots past the end of
        // trackSequence hide their first child, and tracks after the tenth are not shown.
        for(int n = 0; n < 10; n++)
        {
            GameObject newObj = css.gameObject.FindInChildren("Track_" + n);

            if (n < trackSequence.Length)
            {
                newObj.GetImage("Minimap").sprite = TrackDataLibrary.inst.trackDataMap[trackSequence[n]].trackImage;
            }
            else
            {
                newObj.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        // Cross-links the pair: the normal card points to its expanded card, the expanded card
        // points back, and the null on each side marks which role the card plays.
        cs.normalCard = null;
        cs.expandedCard = css;

        css.normalCard = cs;
        css.expandedCard = null;

        // Runs after all texts are set, so the assigned strings are part of what gets localised.
        Locale.LocaliseObject(cs.gameObject);
        Locale.LocaliseObject(css.gameObject);

        // Reset on every call and set to 1 only when the early-access lock applies, so it reflects
        // the last championship card generated.
        TWK.MPBetaLocked = 0;
        // The early-access lock applies only when neither EarlyAccessManager.higherChampsReady nor
        // readyForRelease is set and TWK.UnlockAllGPS is 0. It takes priority over the count lock,
        // and UnlockAllGPS lifts only this lock, not the count lock.
        if ((!EarlyAccessManager.higherChampsReady && !readyForRelease) && TWK.UnlockAllGPS == 0)
        {
            cs.locked = css.locked = true;
            string lockedInEA = Locale.Get("[CUP_LOCKED_EA]");
            css.gameObject.SetChildText("Text_Unlock_Title", "");
            cs.gameObject.SetChildText("Text_Unlock_Title", "");
            css.gameObject.SetChildText("Text_Unlock_Desc", lockedInEA);
            TWK.MPBetaLocked = 1;
        }
        else if (TWK.ChampsCompleted < champsToUnlock)
        {
            // The count of championships still needed is passed to the key before lookup. For
            // example, champsToUnlock 3 with 1 completed gives [CUP_LOCKED] with 2.
            cs.locked = css.locked = true;

            string lockedForChamps = Locale.Get("[CUP_LOCKED]".WithParams(champsToUnlock - TWK.ChampsCompleted));

            css.gameObject.SetChildText("Text_Unlock_Title", lockedForChamps);
            cs.gameObject.SetChildText("Text_Unlock_Title", lockedForChamps);
        }

        // "WonChamp" chooses between the crown and tick icons, while "PartChamp" sets the complete
        // flag and hides the alert.
        bool won = GoalIsComplete("WonChamp");
        bool completed = GoalIsComplete("PartChamp");

        cs.complete = completed;
        css.complete = completed;
        cs.alert.SetActive(!completed);
        css.alert.SetActive(!completed);

        cs.gameObject.GetImage("Img_Icon_Tick").enabled = !won;
        cs.gameObject.GetImage("Img_Icon_Crown").enabled = won;
        css.gameObject.GetImage("Img_Icon_Tick").enabled = !won;
        css.gameObject.GetImage("Img_Icon_Crown").enabled = won;

        // Returns true only when neither lock applied.
        return !cs.locked;
    }
}
