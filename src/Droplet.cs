/*
 * Defines the node of a branching chain of news and interview events: each node is a coroutine
 * that routes into pass or fail lists of further droplets. A node's cooldown is held as
 * activeCooldownType plus activeCooldown. TriggerCooldown turns a relative amount into an absolute
 * deadline in races, GPs or minutes, or into a plain countdown of checks, and CooledDown compares
 * that value against the current counter. SaveCareer and LoadCareer store that pair per GameObject
 * name and league, and recurse through both stream lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Droplet : MonoBehaviour
{
    [Header("Ensure Game Object name is Unique!")]
    [Header("Onward Streams")]
    [Tooltip("Checks or events to chain if this event fires")]
    public List<Droplet> passStreams = new List<Droplet>();
    [Tooltip("Checks or events to chain if this event does not fire")]
    public List<Droplet> failStreams = new List<Droplet>();

    [Header("Cooldown Settings")]
    [Tooltip("Events can cool down over races, number of times they are checked, or realtime (in minutes),\nand can have different cooldowns for different outcomes.")]
    public List<DropletCooldown> cooldowns = new List<DropletCooldown>();
    public DropletCooldown.Type activeCooldownType;
    public int activeCooldown;
    public bool yielding = false;

    /// <summary>
    /// Sets another droplet's saved cooldown by name without needing its instance, converting amt
    /// to an absolute deadline the same way the instance method does; a Checks amount is stored as
    /// given.
    /// </summary>
    public static void TriggerCooldown(string drop, DropletCooldown.Type type, int amt)
    {
        int originalAmt = amt;
        if (type == DropletCooldown.Type.Races) amt += TWK.CareerRaces + 1;
        if (type == DropletCooldown.Type.GPs) amt += CONT.Tier.seasonProgress + 1;
        if (type == DropletCooldown.Type.RealTime) amt += MyExtensions.ThisMinute();
        CareerData.SaveInt(drop + TWK.League + "_ACT", (int)type);
        CareerData.SaveInt(drop + TWK.League + "_AC", amt);
        Debug.Log("Triggering droplet cooldown remotely: " + drop + "=" + amt + " (" + originalAmt + ")");
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public virtual IEnumerator Check()
    {
        yield break;
    }

    public virtual IEnumerator Execute()
    {
        yield break;
    }

    public void TriggerCooldown(string s, int amt = -1)
    {
        for (int i = 0; i < cooldowns.Count; i++)
        {
            if (cooldowns[i].name == s)
            {
                TriggerCooldown(i, amt);
            }
        }
    }

    public void TriggerCooldown(int i = 0, int amt = -1)
    {
        activeCooldownType = cooldowns[i].type;
        // A negative amt picks at random from value.x to value.y inclusive, because the integer
        // Range excludes its upper bound. With value (2,4), type Races and CareerRaces 10, the
        // deadline becomes 13 to 15.
        activeCooldown = amt >= 0 ? amt : UnityEngine.Random.Range(cooldowns[i].value.x, cooldowns[i].value.y + 1);
        switch (activeCooldownType)
        {
            case DropletCooldown.Type.Races:
                activeCooldown += (TWK.CareerRaces + 1);
                break;
            case DropletCooldown.Type.GPs:
                activeCooldown += CONT.Tier.seasonProgress + 1;
                break;
            case DropletCooldown.Type.RealTime:
                activeCooldown += MyExtensions.ThisMinute();
                break;
            default:
                break;
        }
    }

    public virtual bool CooledDown()
    {
        // The value 999 is replaced by a freshly rolled cooldown from entry 0 before the
        // comparison.
        if (activeCooldown == 999)
        {
            TriggerCooldown(0);
        }

        switch (activeCooldownType)
        {
            case DropletCooldown.Type.Checks:
                // Checks counts down by one per call and passes once it reaches zero, and it keeps
                // passing until the cooldown is triggered again.
                if (activeCooldown == 0)
                {
                    return true;
                }
                else
                {
                    activeCooldown--;
                    return false;
                }
            case DropletCooldown.Type.Races:
                return activeCooldown <= TWK.CareerRaces + 1;
            case DropletCooldown.Type.GPs:
                return activeCooldown <= CONT.Tier.seasonProgress + 1;
            case DropletCooldown.Type.RealTime:
                return activeCooldown <= MyExtensions.ThisMinute();
        }

        return true;
    }

    public virtual void SaveCareer()
    {
        // Keys combine the GameObject name and the league, so droplets that share a name would
        // overwrite each other's saved cooldowns.
        CareerData.SaveInt(gameObject.name + TWK.League + "_ACT", (int)activeCooldownType);
        CareerData.SaveInt(gameObject.name + TWK.League + "_AC", activeCooldown);
        foreach (Droplet dpl in passStreams)
        {
            dpl.SaveCareer();
        }
        foreach (Droplet dpl in failStreams)
        {
            dpl.SaveCareer();
        }
    }

    public virtual void LoadCareer()
    {
        // The current values are passed as defaults, so a droplet with nothing saved keeps its
        // inspector settings.
        activeCooldownType = (DropletCooldown.Type)CareerData.LoadInt(gameObject.name + TWK.League + "_ACT", (int)activeCooldownType);
        activeCooldown = CareerData.LoadInt(gameObject.name + TWK.League + "_AC", activeCooldown);
        foreach (Droplet dpl in passStreams)
        {
            dpl.LoadCareer();
        }
        foreach (Droplet dpl in failStreams)
        {
            dpl.LoadCareer();
        }
    }
}

[System.Serializable]
public class DropletCooldown
{
    public string name;
    public Type type;
    /// <summary>
    /// Inclusive minimum and maximum of the random amount TriggerCooldown draws when no amount is
    /// given.
    /// </summary>
    public Vector2Int value;

    public enum Type
    {
        Races,
        Checks,
        RealTime,
        GPs
    }
}
