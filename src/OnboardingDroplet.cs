/*
 * Shows one-off onboarding phone prompts and remembers, under the game object's name, which ones
 * have been shown. Flags live in a char array indexed by the Prompt value, where 'N' means still
 * available and 'Y' means done. LoadCareer and SaveCareer move that array through CareerData as a
 * string. CooledDown picks the prompt to show, and Execute plays it and then ticks it off.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Video;

public class OnboardingDroplet : CooldownDroplet
{
    enum Prompt {None, Sponsors};
    private Prompt toShow;

    override public void SaveCareer()
    {
        //save whether the track onboarding has been done
        CareerData.SaveString(gameObject.name + "Expired", new string(expired));

        base.SaveCareer();
    }
    override public void LoadCareer()
    {
        // When nothing is stored, the default is all 'N', so every prompt is available in a new
        // career.
        expired = CareerData.LoadString(gameObject.name + "Expired", "NNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNN").ToCharArray();
        base.LoadCareer();
    }

    private char[] expired = ("NNNNNNNNNNNNNNNNNNNN").ToCharArray();

    bool Available(Prompt p)
    {
        // The index is the enum value, so Sponsors reads slot 1.
        return expired[(int)p] == 'N';
    }
    void TickOff(Prompt p)
    {
        expired[(int)p] = 'Y';
    }

    public override bool CooledDown()
    {
        //decide which onboarding to do here... return true if anything needs to happen
        toShow = Prompt.None;
        // The sponsor prompt is chosen whenever its flag is still 'N' and the trophy count is zero
        // or more.
        if (CONT.TierF5.trophiesComplete >= 0 && Available(Prompt.Sponsors))
        {
            toShow = Prompt.Sponsors;
        }
        return toShow!=Prompt.None;
    }

    public override IEnumerator Execute()
    {
        switch (toShow)
        {
            case Prompt.Sponsors:
                yield return StartCoroutine(PhoneCall.inst.GenericPrompt(CastList.inst.hiredCommercial, "ONBOARD_SPONSORS"));
                break;
        }
        // Ticking off after the call means the prompt is marked done only once it has played.
        TickOff(toShow);
    }

}
