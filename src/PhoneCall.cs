using System.Collections;
using UnityEngine;

/// <summary>
/// The phone call dialog's prompts: a hired staff member calls with a one-line nudge, the player
/// can only hang up. The last dialog to wake is inst.
/// </summary>
public class PhoneCall : MonoBehaviour
{
    public static PhoneCall inst;

    void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// The engineer calls to say an upgrade is waiting, and the upgrades tab is flagged for a visit.
    /// </summary>
    public IEnumerator PromptUpgrade()
    {
        yield return GenericPrompt(CastList.inst.hiredEngineer, "UPGRADE_PROMPT");
        TWK.PromptVisitUpgrades = 1;
    }

    /// <summary>
    /// Shows the text "[" + prompt + "]" as said by the caller, and waits until the player hangs up.
    /// </summary>
    public IEnumerator GenericPrompt(StaffCharacter caller, string prompt)
    {
        // -1 keeps the call open; the dialog's button sets an outcome above 0.
        TWK.CallOutcome = -1;
        TWK.PhoneButtonSet = 0;
        TWK.PhoneShowRel = 0;
        TWK.PhoneOpt1 = "[OKAY]".Loc();
        Context.Box("Caller", caller);
        caller.displayedHappiness = caller.happiness;

        MenuStack.SHideAndPush(gameObject);
        gameObject.SetChildText("Text_Body", ("[" + prompt + "]").Loc());

        yield return new WaitUntil(() => TWK.CallOutcome > 0);

        Hullabaloo.AutoPlay("PhoneHangUpGood");
        MenuStack.SPop();
    }
}
