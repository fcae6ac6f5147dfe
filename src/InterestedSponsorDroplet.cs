/*
 * CooledDown always returns false and Execute does nothing, so only the fail streams run unless a
 * pass is forced.
 */
using System.Collections;


public class InterestedSponsorDroplet : CooldownDroplet
{

    Sponsor prospect;

    public override bool CooledDown()
    {
        return false;
    }

    public override IEnumerator Execute()
    {
        yield break;
    }
}
