/*
 * Prompts an upgrade phone call when the hired engineer is functional and any component upgrade
 * tree has an upgrade available.
 */
using System.Collections;

public class UpgradePromptDroplet : CooldownDroplet
{
    public override bool CooledDown()
    {
        if (!CastList.inst.hiredEngineer.Functional()) return false;

        bool upgradeAvailable = false;
        for (int i = 0; i < UpgradeTree.inst.componentUpgradeTrees.Count; i++)
        {
            // The |= does not short-circuit, so every tree's UpgradeAvailable is called.
            upgradeAvailable |= UpgradeTree.inst.componentUpgradeTrees[i].UpgradeAvailable();
        }

        // The base cooldown is checked only once an upgrade is available.
        return upgradeAvailable && base.CooledDown();
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown();
        yield return base.StartCoroutine(PhoneCall.inst.PromptUpgrade());
    } 
}
