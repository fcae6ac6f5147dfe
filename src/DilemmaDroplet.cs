/*
 * Runs a staff dilemma between two hired staff. The check passes only when at least two of the
 * three hired roles are filled and the cooldown allows. Execute shuffles two of those staff to the
 * front, boxes them into the script context and shows each with a randomly picked localized plea.
 * It then waits until ChooseOutcome records the player's pick, raises the chosen one's
 * relationship and lowers the other's, holds for two seconds and pops the screen.
 */
using MoonSharp.Interpreter;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DilemmaDroplet : CooldownDroplet
{
    [Header("Screen to display")]
    public GameObject dilemmaScreen;

    /// <summary>
    /// Zero or below means no choice yet; Execute resets it to -1 and then waits for a positive
    /// value.
    /// </summary>
    int outcome = -1;

    List<StaffCharacter> availableStaff = new List<StaffCharacter>();

    public override bool CooledDown()
    {
        // Rebuilt on every check; Execute relies on this list holding only filled roles, those
        // with an id above 0.
        availableStaff.Clear();
        if (CastList.inst.hiredEngineer.id > 0)
        {
            availableStaff.Add(CastList.inst.hiredEngineer);
        }
        if (CastList.inst.hiredCommercial.id > 0)
        {
            availableStaff.Add(CastList.inst.hiredCommercial);
        }
        if (CastList.inst.hiredPitCrew.id > 0)
        {
            availableStaff.Add(CastList.inst.hiredPitCrew);
        }
        // Two staff are needed because Execute reads indexes 0 and 1.
        if (availableStaff.Count < 2)
        {
            return false;
        }

        if (!base.CooledDown())
        {
            return false;
        }
        return true;
    }

    public void ChooseOutcome(int o)
    {
        // Only the first choice after Execute's reset counts, so a second button press can't
        // switch sides.
        if (outcome == -1)
        {
            outcome = o;
        }
    }

    override public IEnumerator Execute()
    {
        TriggerCooldown();
        outcome = -1;

        // Shuffling seeded by the frame count decides which two of up to three staff face off.
        availableStaff.Shuffle<StaffCharacter>(time: Time.frameCount);
        ContextBox dilemma1 = Context.Box("Dilemma1", availableStaff[0]);
        ContextBox dilemma2 = Context.Box("Dilemma2", availableStaff[1]);

        string type1 = dilemma1["CharType"].ToString().ToUpper();
        string type2 = dilemma2["CharType"].ToString().ToUpper();
        // Displayed happiness is synced to the current value before the screen is shown and the
        // relationship changes.
        availableStaff[0].displayedHappiness = availableStaff[0].happiness;
        availableStaff[1].displayedHappiness = availableStaff[1].happiness;

        // Keys are built from the boxed CharType in upper case plus a variant from 1 to 6, since
        // integer Random.Range excludes 7.
        dilemmaScreen.SetChildText("DilemmaOpt1", Locale.Get("[DILEMMA_" + type1 + "_" + Random.Range(1, 7) + "]", false));
        dilemmaScreen.SetChildText("DilemmaOpt2", Locale.Get("[DILEMMA_" + type2 + "_" + Random.Range(1, 7) + "]", false));
        Debug.Log("Showing Dilemma Screen");

        MenuStack.SHideAndPush(dilemmaScreen);

        yield return new WaitUntil(() => outcome > 0);

        // Outcome 1 favours the first option and punishes the second; outcome 2 does the reverse.
        StaffCharacter cached = (StaffCharacter)((outcome == 1) ? dilemma1.unboxed : dilemma2.unboxed);
        StaffCharacter punished = (StaffCharacter)((outcome == 2) ? dilemma1.unboxed : dilemma2.unboxed);
        cached["RelMod"] = TWK.DilemmaUp;
        punished["RelMod"] = TWK.DilemmaDown;

        yield return new WaitForSeconds(2.0f);

        MenuStack.SPop();
    }
}
