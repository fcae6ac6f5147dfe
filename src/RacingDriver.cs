using UnityEngine;

[System.Serializable]
public class RacingDriver : BaseCharacter
{
    [SerializeReference] public TeamData teamData;
    public enum Temperament
    {
        Timid,
        Placid,
        Vengeful,
        Aggressive,
        Ambitious
    }

    public Temperament temper;

    public Mesh helmetLivery;
    public int helmetIndex;

    public Material suitMaterial;
    public float inRaceRelationshipDelta;
    public bool unlockedHeadToHead;


    [Header("Traits")]
    public float aggressionBoost = 0.2f;
    [Header("Runtime values")]
    public int wins;
    public int podiums;
    [System.NonSerialized] public Material tlaMaterial;
    public override string HappinessToEmotion()
    {
        // The cast truncates toward zero, so -0.9 becomes 0 and 2.7 becomes 2; the clamp keeps the
        // key within the eight DRIVERREL entries from -4 to 3.
        int happyIndex = Mathf.Clamp((int)happiness, -4, 3);
        return string.Concat("[DRIVERREL", happyIndex, "]").Get();
    }
    public override object Contextualise(string key)
    {
        switch (key)
        {
            case "TLA": return tla;
            case "EmotionString": return HappinessToEmotion();
            case "TeamLogo": return teamData.logo;
            case "ValidChar": return true; //this is an actual driver
            case "Role": return ("[ROLE_DRIVER]{" + teamData.teamName + "}").Get();
            case "ShortRole": return ("[ROLE_DRIVER]{" + teamData.shortName + "}").Get();
            case "Wins": return wins;
            case "Podiums": return podiums;
            case "TeamName": return teamData.teamName;
            case "TeamShortName": return teamData.shortName;
            case "TemperString": return ("[TEMP_" + temper.ToString() + "]").Get();
            case "StrategyString": return teamData.preferredStrategyString.Get();
            case "CharType": return "Driver";
            case "HelmetLivery": return helmetLivery;
            case "Helmet": return helmetIndex;
            case "CarTemplate": return teamData.carTemplate;
            case "Winnings": return teamData.winnings;
            case "Points": return teamData.championshipPoints;
            case "SuitMaterial": return suitMaterial;
            case "TLAMaterial": return tlaMaterial;
            default: return base.Contextualise(key);
        }
    }

    /// <summary>
    /// Result is the race's grudge, magnified by temperament; relPos &gt; 0 marks this driver as
    /// the rival just ahead.
    /// </summary>
    public float PostRaceReaction(int relPos)
    {
        float res = inRaceRelationshipDelta;

        if (temper == Temperament.Vengeful)
        {
            // Adding current happiness makes an unhappy vengeful driver react more harshly, and a
            // happy one less so.
            res += happiness; //mood now or toward me can fuel revenge, as a magnifier on events.
        }
        if (temper == Temperament.Ambitious)
        {
            // Only a negative result is doubled, so goodwill is never amplified.
            if (relPos > 0 && res < 0f) //if I got an angry-reaction from somebody, and I'm their last-before rival
            {
                res *= 2f; //it gets amplified
            }
        }

        return res;
    }

    public void ApplyRaceToRelationship(int relPos, float totalRelChange)
    {
        // Only a net negative change counts as impact; positive totals give 0, making lerpTarget 1
        // and co 0.
        float collisionImpact = -Mathf.Min(0f, totalRelChange);
        // Damping factor in (0, 1]: impact 10 gives 0.5 and co 0.5, impact 30 gives 0.25 and co
        // 0.75.
        float lerpTarget = 10f / (10f + collisionImpact);
        float co = 1f - lerpTarget;
        // Below -0.5 is treated as a grudge; anything else, including mild annoyance, takes the
        // goodwill branch.
        if (inRaceRelationshipDelta < -0.5f) //if I hate you ...
        {
            switch (temper)
            {
                case Temperament.Timid: //I don't dare disrespect you back
                    happiness += inRaceRelationshipDelta * 0.05f;
                    break;
                case Temperament.Placid:
                    // The delta is deepened before it feeds happiness, so it stays lowered for
                    // later reads this race.
                    inRaceRelationshipDelta -= co * 0.1f;
                    happiness += inRaceRelationshipDelta * 0.1f;
                    break;
                case Temperament.Ambitious:
                    if (relPos > 0)
                    {
                        //You're up, I'm down, I respect you
                        happiness += (inRaceRelationshipDelta - 0.5f) * 0.2f;
                    }
                    break;
                case Temperament.Vengeful:
                    // Vengeful drivers take the whole co and the whole delta, the largest swing of
                    // any temperament.
                    inRaceRelationshipDelta -= co;
                    happiness += inRaceRelationshipDelta; //Do onto others ...
                    break;
                case Temperament.Aggressive:
                    if (relPos < 0) //... and you're marginally a bigger threat to rank, I don't care about fairness
                    {
                        inRaceRelationshipDelta -= co * 0.2f; //... the only way I'm mad at you is if you drive into me
                    }
                    happiness += inRaceRelationshipDelta * 0.2f; //Do onto others ...
                    break;
            }
        }
        else //Most people are good
        {
            // The perk bonus applies to every temperament, before its own adjustment.
            happiness += Perks.PerkRegistry.charmOffensive;
            switch (temper)
            {
                case Temperament.Timid:
                    happiness += 0.5f;
                    break;
                case Temperament.Placid:
                    happiness += 1f * lerpTarget;
                    break;
                case Temperament.Ambitious:
                    if (relPos < 0)
                    {
                        happiness += 0.5f * lerpTarget; //nice person, plus I want to befriend you, you may be useful
                    }
                    break;
                case Temperament.Vengeful:
                    happiness += 0.2f * lerpTarget;
                    break;
                case Temperament.Aggressive:
                    happiness += 0.5f;
                    break;
            }
        }
        // Keeps happiness in the same -4 to 3 range the emotion lookup and RelMod assume.
        happiness = Mathf.Clamp(happiness, -4f, 3f);
    }
    /// <summary>
    /// Scales an annoyance by temperament; the sign of amt is kept.
    /// </summary>
    public float TemperInRaceChange(float amt)
    {
        //amt is negative and signifies annoyance;
        switch (temper)
        {
            case Temperament.Timid: //my minimal annoyance is dampened by 0.2
                return amt * 0.2f;
            case Temperament.Placid: //my minimal annoyance is dampened by 0.5
                return amt * 0.5f;
            case Temperament.Ambitious: //unchanged
                return amt;
            case Temperament.Vengeful: //blocking makes me more annoyed
                return amt * 2f;
            case Temperament.Aggressive: //blocking makes me more annoyed
                return amt * 1.5f;
        }
        return amt;
    }

    public float GetCurrentRaceRelationship(RacingDriver other) //perception only, not used within the drivers sim, just for summaries.
    {
        // Returns neutral while progression times are being produced.
        if (TWK.ProduceProgressionTimes == 1)
        {
            return 0;
        }

        // Toward non-player drivers a fixed value per temperament is returned; actual happiness
        // only applies toward the player team.
        if (other.teamData != TWK.PlayerTeamData)
        {
            switch (temper)
            {
                case Temperament.Timid:
                    return 1f;
                case Temperament.Placid:
                    return 0f;
                case Temperament.Ambitious:
                    return -1f;
                case Temperament.Vengeful: //only hates me if I act out
                    return (-1f);
                case Temperament.Aggressive:
                    return -2f;
                default:
                    return 0f;
            }
        }

        float res = happiness; //what the base relationship with the player
        res += inRaceRelationshipDelta; //add to it what has happened this race
        if (temper == Temperament.Aggressive)
        {
            res--; //I am easily annoyed
        }
        return res;
    }

    public override void LoadCareerData()
    {
        base.LoadCareerData();
        wins = CareerData.LoadInt(fullNameHidden + "Wins", 0);
        podiums = CareerData.LoadInt(fullNameHidden + "Podiums", 0);
    }

    public override void SaveCareerData()
    {
        base.SaveCareerData();
        CareerData.SaveInt(fullNameHidden + "Wins", wins);
        CareerData.SaveInt(fullNameHidden + "Podiums", podiums);
    }

    public void ApplyImpactToRelationship(float impact)
    {
        // The absolute value makes every impact lower the delta whatever its sign; spinDoctor
        // scales the loss, so 0 cancels it.
        inRaceRelationshipDelta -= Mathf.Abs(TemperInRaceChange(impact) * 0.1f) * Perks.PerkRegistry.spinDoctor;
    }

    public override void ContextSet(string query, object value)
    {
        switch (query)
        {
            case "RelMod":
                // The value is truncated to an int, so fractional changes such as 0.5 are lost.
                happiness = Mathf.Clamp(happiness + value.ToInt(), -4f, 3f);
                break;
            case "PointsMod":
                // Points never go below zero, so deducting more than the team holds leaves 0.
                teamData.championshipPoints = Mathf.Max(0, teamData.championshipPoints - value.ToInt());
                break;
            case "Ban":
                teamData.banLength = value.ToInt();
                break;
            default:
                base.ContextSet(query, value);
                break;
        }
    }

    /// <summary>
    /// Linear search; returns null when no driver has that id.
    /// </summary>
    public static RacingDriver LookUpFromId(int driverId)
    {
        var drivers = CastList.inst.drivers;
        for (int i = 0; i < drivers.Count; i++)
        {
            if (drivers[i].id == driverId)
            {
                return drivers[i];
            }
        }
        return null;
    }
}
