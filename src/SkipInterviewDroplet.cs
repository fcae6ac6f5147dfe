/*
 * Posts the InterviewOver flow message before running the base droplet check.
 */
using System.Collections;

public class SkipInterviewDroplet : Droplet
{
    public override IEnumerator Check()
    {
        FlowPump.Message("InterviewOver");

        return base.Check();
    }
}
