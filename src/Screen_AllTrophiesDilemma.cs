/*
 * Offers the player a choice between two perks, each tied to a hired staff member. Enter builds
 * the offer from the perk registry, fills the texts, shows the canvas and starts a coroutine. The
 * coroutine waits until ChooseOutcome stores a positive value, then marks the chosen perk owned
 * and adjusts staff relationship modifiers. After two seconds it hides the screen and sends
 * DoneDilemma to the flow. Enter returns false and shows nothing when no perk qualifies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Perks;

public class Screen_AllTrophiesDilemma : MonoBehaviour
{
    public Canvas myCanvas;
    public GameObject accessories;
    int outcome = 0;
    StaffCharacter staff1, staff2;
    Perks.Perk perk1, perk2;

    public bool Enter()
    {
        // -1 means no choice yet. Resetting it here keeps a choice from an earlier dilemma from
        // completing this one at once.
        outcome = -1;
        staff1 = null;
        staff2 = null;
        List<Perks.Perk> offerOne = new List<Perks.Perk>();
        List<Perks.Perk> altOffer = new List<Perks.Perk>();
        foreach (Perks.Perk p in PerkRegistry.inst.allPerks)
        {
            // Perks awardable under the false flag form the main offer. Perks awardable only under
            // the true flag become fallbacks.
            if (p.Awardable(false))
                offerOne.Add(p);
            else if (p.Awardable(true))
                altOffer.Add(p);
        }
        int n = 0;
        // Pads the offer up to two perks from the fallbacks, as far as they go.
        while (offerOne.Count < 2 && n < altOffer.Count)
        {
            offerOne.Add(altOffer[n]);
            n++;
        }
        offerOne.Shuffle(Time.frameCount, 100);
        // numSames counts distinct staff types among the offered perks and keeps the first perk
        // seen for each type. For example, two Engineer perks give 1, while an Engineer and a
        // PitCrew perk give 2.
        int numSames = 0;
        Perks.Perk engPerk = null, comPerk = null, pitPerk = null;
        foreach (Perks.Perk p in offerOne)
        {
            switch (p.staffType)
            {
                case CastList.CharType.Engineer:
                    if (engPerk == null)
                    {
                        numSames++;
                        engPerk = p;
                    }
                    break;
                case CastList.CharType.Commercial:
                    if (comPerk == null)
                    {
                        numSames++;
                        comPerk = p;
                    }
                    break;
                case CastList.CharType.PitCrew:
                    if (pitPerk == null)
                    {
                        numSames++;
                        pitPerk = p;
                    }
                    break;
            }
        }
        // When two or more types are present, the offer is rebuilt with one perk per type. Types
        // the player owns no perks of are preferred; the rest go to rejectionSources and top the
        // offer back up to two. Each kept perk lands in one of the two lists, so together they
        // hold at least two.
        if (numSames > 1)
        {
            offerOne.Clear();
            List<Perks.Perk> rejectionSources = new List<Perks.Perk>();
            if (engPerk && PerkRegistry.inst.OwnedOfTypeByTier(CastList.CharType.Engineer) == 0) offerOne.Add(engPerk);
            else if (engPerk) rejectionSources.Add(engPerk);
            if (comPerk && PerkRegistry.inst.OwnedOfTypeByTier(CastList.CharType.Commercial) == 0) offerOne.Add(comPerk);
            else if (comPerk) rejectionSources.Add(comPerk);
            if (pitPerk && PerkRegistry.inst.OwnedOfTypeByTier(CastList.CharType.PitCrew) == 0) offerOne.Add(pitPerk);
            else if (pitPerk) rejectionSources.Add(pitPerk);
            rejectionSources.Shuffle(Time.frameCount * 13, 10);
            offerOne.Shuffle(Time.frameCount * 17, 10);
            int n2 = 0;
            while (offerOne.Count < 2)
            {
                offerOne.Add(rejectionSources[n2]);
                n2++;
            }
        }
        if (offerOne.Count == 0)
            return false;
        perk1 = offerOne[0];
        // With a single perk, both slots show the same perk, and staff1 and staff2 become the same
        // person.
        perk2 = offerOne[Mathf.Min(1, offerOne.Count - 1)];
        // Each perk maps to the hired staff member of its type. A type not listed here leaves the
        // slot null.
        switch (perk1.staffType)
        {
            case CastList.CharType.Engineer:
                staff1 = CastList.inst.hiredEngineer;
                break;
            case CastList.CharType.Commercial:
                staff1 = CastList.inst.hiredCommercial;
                break;
            case CastList.CharType.PitCrew:
                staff1 = CastList.inst.hiredPitCrew;
                break;
        }
        Context.Box("Dilemma1", staff1);
        switch (perk2.staffType)
        {
            case CastList.CharType.Engineer:
                staff2 = CastList.inst.hiredEngineer;
                break;
            case CastList.CharType.Commercial:
                staff2 = CastList.inst.hiredCommercial;
                break;
            case CastList.CharType.PitCrew:
                staff2 = CastList.inst.hiredPitCrew;
                break;
        }
        Context.Box("Dilemma2", staff2);
        gameObject.SetChildText("Text_Perk1_Title", perk1.Title());
        gameObject.SetChildText("Text_Perk2_Title", perk2.Title());
        gameObject.SetChildText("Text_Perk1_Desc", perk1.Description(false));
        gameObject.SetChildText("Text_Perk2_Desc", perk2.Description(false));
        Debug.Log("Showing Dilemma Screen");
        myCanvas.gameObject.SetActive(true);
        accessories.SetActive(true);
        StartCoroutine(ChooseStaffToUpgrade());
        return true;
    }

    /// <summary>
    /// 1 selects the first perk; any other positive value selects the second.
    /// </summary>
    public void ChooseOutcome(int i)
    {
        outcome = i;
    }

    IEnumerator ChooseStaffToUpgrade()
    {
        yield return new WaitUntil(() => outcome > 0);
        StaffCharacter chosenStaff = outcome == 1 ? staff1 : staff2;
        StaffCharacter rejectedStaff = outcome == 1 ? staff2 : staff1;
        Perks.Perk selPerk = outcome == 1 ? perk1 : perk2;
        // Picks the staff tab to open after the race: 0 for engineer, 1 for commercial, 2 for pit
        // crew.
        if (chosenStaff == CastList.inst.hiredEngineer) TWK.PostRaceStaffTab = 0;
        if (chosenStaff == CastList.inst.hiredCommercial) TWK.PostRaceStaffTab = 1;
        if (chosenStaff == CastList.inst.hiredPitCrew) TWK.PostRaceStaffTab = 2;
        // Picked and not-picked modifiers apply only when the two perks belong to different staff
        // members. When both are the same person, RelMod is set to 1 later, after the screen
        // closes.
        if (chosenStaff != rejectedStaff)
        {
            chosenStaff["RelMod"] = TWK.PickedPerkRelMod;
            rejectedStaff["RelMod"] = TWK.NotPickedPerkRelMod;
        }
        // The perk is marked owned before the registry checks for upgraded perks.
        selPerk.owned = true;
        Perks.PerkRegistry.inst.CheckForUpgradedPerks();
        yield return new WaitForSeconds(2);
        myCanvas.gameObject.SetActive(false);
        accessories.SetActive(false);
        if (chosenStaff == rejectedStaff) chosenStaff["RelMod"] = 1;
        // Sent only after the canvas and accessories are hidden.
        FlowPump.Message("DoneDilemma");
    }
}
