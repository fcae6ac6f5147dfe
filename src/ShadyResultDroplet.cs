/*
 * Shows the shady character's follow-up call once TWK.ShadyOutcome holds a match-fix or podium-fix
 * success or failure. ChooseCallContent sets the button text, body and cash reward from that
 * outcome. Execute shows the call, pays the reward into Bux after the player answers and plays a
 * hang-up sound.
 */
using System.Collections;
using UnityEngine;

public class ShadyResultDroplet : CooldownDroplet
{
    public GameObject callScreen;

    private int reward;
    private string body;

    public override bool CooledDown()
    {
        switch (TWK.ShadyOutcome)
        {
            case "MATCHFIX_SUCCESS":
            case "MATCHFIX_FAILURE":
            case "FIXPODIUM_SUCCESS":
            case "FIXPODIUM_FAILURE":
                return true;
        }
        return false;
    }

    private void ChooseCallContent()
    {
        // Failures keep the reward at 0, and a podium-fix success pays twice a match-fix success.
        this.reward = 0;

        switch (TWK.ShadyOutcome)
        {
            case "MATCHFIX_SUCCESS":
                TWK.PhoneOpt1 = "[SHADY_MATCHFIX_THANKS]".Loc();
                this.reward = Economy.ShadyOffer(TWK.LeagueNumber);
                body = "[SHADY_MATCHFIX_SUCCESS]";
                break;
            case "FIXPODIUM_SUCCESS":
                TWK.PhoneOpt1 = "[SHADY_MATCHFIX_THANKS]".Loc();
                this.reward = Economy.ShadyOffer(TWK.LeagueNumber) * 2;
                body = "[SHADY_MATCHFIX_SUCCESS]";
                break;
            case "MATCHFIX_FAILURE":
            case "FIXPODIUM_FAILURE":
                TWK.PhoneOpt1 = "[SHADY_MATCHFIX_SORRY]".Loc();
                body = "[SHADY_MATCHFIX_FAILURE]";
                break;
        }
    }

    public override IEnumerator Execute()
    {
        TWK.CallOutcome = -1;
        TWK.PhoneButtonSet = 0;

        this.ChooseCallContent();

        // select the shady
        Context.Box("Caller", CastList.inst.shady);

        // populate body text
        this.callScreen.SetChildText("Text_Body", body.Loc());

        UnityEngine.Debug.Log("Showing Interview Fallout Screen");

        TWK.PhoneShowRel = 0; // none
        MenuStack.SHideAndPush(this.callScreen);

        yield return new WaitUntil(() => TWK.CallOutcome > 0);

        // The reward is paid only after the player answers, just before the screen is popped.
        TWK.Bux += this.reward;

        // play a hangup sound
        if (this.reward == 0) { Hullabaloo.AutoPlay("PhoneHangUpBad"); }
        else { Hullabaloo.AutoPlay("PhoneHangUpGood"); }

        MenuStack.SPop();
    }
}
