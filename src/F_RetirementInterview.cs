/*
 * Runs a poor-result interview in a coroutine that offers two of the three staff roles to blame.
 * The chosen option is recorded as the interview fallout. When the interview ends, the flow saves
 * the default career and segues to post-race in scene 2.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class F_RetirementInterview : Flow
{
	public F_RetirementInterview()
	{
		StartCoroutine(ApportionBlame());
	}

	System.Collections.IEnumerator ApportionBlame()
	{
		string opt1;
		string opt2;

		// Range with int arguments excludes 3, so 0, 1 and 2 are equally likely and the default
		// case handles 2.
		switch (UnityEngine.Random.Range(0, 3))
		{
			case 0: opt1 = "[BLAME_ENGINEER]"; opt2 = "[BLAME_PITCREW]"; break;
			case 1: opt1 = "[BLAME_ENGINEER]"; opt2 = "[BLAME_COMMERCIAL]"; break;
			default: opt1 = "[BLAME_COMMERCIAL]"; opt2 = "[BLAME_PITCREW]"; break;
		}

		yield return Interview.inst.DoInterview("[POOR_RESULT]", "[NEWS_POST_RACE_DILEMMA_POOR_RESULT]", null, null, opt1, opt2);

		if (TWK.InterviewAnswer == 1) { TWK.InterviewFallout = opt1; }
		else { TWK.InterviewFallout = opt2; }
	}

	public override Flow Message(Packet pack)
	{
		if (pack.name == "InterviewOver")
		{
			CareerData.Save("DEFAULT");
			return new F_PostRaceSegue().Scene(2);
		}

		return base.Message(pack);
	}
}
