/*
 * Staff characters answer string-keyed queries through Contextualise and take string-keyed updates
 * through ContextSet, and each override hands unknown keys to its base class. The three role
 * subclasses add role answers: a level and level cost read from TWK, a demand cost and a half-size
 * bonus cost from Economy for the current league, and a role string that changes when the instance
 * is the one currently hired in CastList.inst. Happiness, quitRisk and injured are stored together
 * in CareerData under fullNameHidden plus "Base". Id 0 is treated as the player character: it is
 * never Functional, and RelMod and Recover leave it unchanged.
 */
using System;
using UnityEngine;
using Rewired;
using System.Linq;

public class StaffCharacter : BaseCharacter
{
    public bool quitRisk;

    public override string ListProperties()
    {
        return base.ListProperties();
    }

    /// <summary>
    /// A character hired as commercial, engineer or pit crew head shows the player team's logo.
    /// Anyone else borrows a logo from the race's teams by id modulo 9, so id 13 uses index 4;
    /// teamsInRace therefore needs entries up to index 8.
    /// </summary>
    private GameObject GetTeamLogo()
    {
        if (CastList.inst.hiredCommercial == this)
        {
            return TWK.PlayerTeamData.logo; //is head of comms
        }
        if (CastList.inst.hiredEngineer == this)
        {
            return TWK.PlayerTeamData.logo; //is head of engineering
        }
        if (CastList.inst.hiredPitCrew == this)
        {
            return TWK.PlayerTeamData.logo; //is head of pit crew
        }

        return TWK.RaceData.teamsInRace[id % 9].logo;
    }

    /// <summary>
    /// Replaces the base save rather than extending it, so only these three values are written, as
    /// one record.
    /// </summary>
    public override void SaveCareerData()
    {
        CareerData.SaveObjects(fullNameHidden + "Base", happiness, quitRisk, injured);
    }

    public override void LoadCareerData()
    {
        // Zeroed first, so happiness has a set value going into the load; quitRisk and injured go
        // in as they are.
        happiness = 0f;
        CareerData.LoadObjects(fullNameHidden + "Base", ref happiness, ref quitRisk, ref injured);
        // Copies the loaded value so displayedHappiness matches happiness straight after a load.
        displayedHappiness = happiness;
    }

    /// <summary>
    /// Exposed to queries as 1 or 0 under the "Functional" key.
    /// </summary>
    public bool Functional()
    {
        if (id == 0) return false; //player character
        if (injured > 0) return false; //injury is still active
        return true;
    }

    public override void ContextSet(string query, object value)
    {
        switch(query)
        {
            case "RelMod": //increase or decrease in happiness, crew can never be angry at player.
                if (id == 0) { return; }
                float amt = value.ToFloat();
                // The quit flag is set only when happiness is already exactly -4 and the change is
                // negative, so it takes a further drop at the bottom of the range to raise it.
                if (happiness == -4 && amt < 0f)
                {
                    quitRisk = true;
                }
                happiness = ClampHappiness(happiness + amt);
                // The flag clears only once happiness is above -3. Between -4 and -3 it keeps its
                // earlier state, so a small rise from -4 to -3.5 leaves a raised flag in place.
                if (happiness > -3f)
                {
                    quitRisk = false;
                }
                break;
            case "Recover":
                if (id == 0) { return; }
                int iamt = value.ToInt();
                // Injury counts down and never goes below zero; with injured at 3, a Recover of 5
                // gives 0.
                injured = Mathf.Max(0, injured - iamt);
                break;
            case "Happiness":
                // Sets an absolute value with no player check and no change to quitRisk.
                happiness = ClampHappiness(value.ToFloat());
                break;
            default:
                base.ContextSet(query, value); break;
        }
    }

    public override object Contextualise(string key)
    {
        switch (key)
        {
            case "ShowHelmet": return false;
            case "TeamLogo": return GetTeamLogo();
            case "Functional": return (Functional() ? 1 : 0);
            default: return base.Contextualise(key);
        }
    }
}

[System.Serializable]
public class EngineerCharacter : StaffCharacter
{
    public override string ListProperties()
    {
        return base.ListProperties();
    }

    public override object Contextualise(string key)
    {
        switch (key)
        {
            case "HappinessTrajectory": return Perks.PerkRegistry.engineerHappiness;
            case "Level": return TWK.EngineerLevel;
            case "LevelCost": return Economy.StaffLevelCost(TWK.EngineerLevel);
            case "StatTitleString": return "[STAFF_ENGINEER_STATS]";
            case "CurrentHire": return CastList.inst.hiredEngineer;
            // The role token depends on whether this is the hired engineer, and Get turns it into
            // display text.
            case "Role": return ((this == CastList.inst.hiredEngineer) ? "[ROLE_PLAYER_ENGINEER]" : "[ROLE_ENGINEER]").Get();
            case "CharType": return "Engineer";
            case "DemandCost": return Economy.EngineerDemand(TWK.LeagueNumber, 1.0f);
            // Half of the full demand at the same league.
            case "BonusCost": return Economy.EngineerDemand(TWK.LeagueNumber, 0.5f);
            case "BonusCostString": return Economy.EngineerDemand(TWK.LeagueNumber, 0.5f).ToBux();
            case "HappyBonusString": return "[STAFF_ENGINEER_BONUS]";
            case "ProspectCall": return "[PROSPECT_OFFER_ENGINEER]";
            default: return base.Contextualise(key);
        }
    }
}

[System.Serializable]
public class CommercialManagerCharacter : StaffCharacter
{
    public override string ListProperties()
    {
        return base.ListProperties();
    }

    public override object Contextualise(string key)
    {
        switch (key)
        {
            case "HappinessTrajectory": return Perks.PerkRegistry.commercialHappiness;
            case "Level": return TWK.CommercialLevel;
            case "LevelCost": return Economy.StaffLevelCost(TWK.CommercialLevel);
            case "StatTitleString": return "[STAFF_COMMERCIAL_STATS]";
            case "CurrentHire": return CastList.inst.hiredCommercial;
            case "Role": return ((this == CastList.inst.hiredCommercial) ? "[ROLE_PLAYER_COMMERCIAL]" : "[STAFF_COMMERCIAL]").Get();
            case "CharType": return "Commercial";
            case "ProspectCall": return "[PROSPECT_OFFER_COMMERCIAL]";
            case "DemandCost": return Economy.CommercialDemand(TWK.LeagueNumber, 1.0f);
            case "BonusCost": return Economy.CommercialDemand(TWK.LeagueNumber, 0.5f);
            case "BonusCostString": return Economy.CommercialDemand(TWK.LeagueNumber, 0.5f).ToBux();
            case "HappyBonusString": return "[STAFF_COMMERCIAL_BONUS]";
            case "NewSponsorString": return "[COMMERCIAL_NEWSPONSOR]".Get();
            default: return base.Contextualise(key);
        }
    }

    /// <summary>
    /// Only forwards, so commercial managers accept the same keys as other staff.
    /// </summary>
    public override void ContextSet(string query, object value)
    {
        base.ContextSet(query, value);
    }
}

[System.Serializable]
public class PitCrewCharacter : StaffCharacter
{
    public override string ListProperties()
    {
        return base.ListProperties();
    }

    public override object Contextualise(string key)
    {
        switch (key)
        {
            case "HappinessTrajectory": return Perks.PerkRegistry.pitCrewHappiness;
            case "Level": return TWK.PitCrewLevel;
            case "LevelCost": return Economy.StaffLevelCost(TWK.PitCrewLevel);
            case "StatTitleString": return "[STAFF_PITCREW_STATS]";
            case "CurrentHire": return CastList.inst.hiredPitCrew;
            case "Role": return ((this == CastList.inst.hiredPitCrew) ? "[ROLE_PLAYER_PITCREW]" : "[ROLE_PITCREW]").Get();
            case "CharType": return "PitCrew";
            case "ProspectCall": return "[PROSPECT_OFFER_PITCREW]";
            case "DemandCost": return Economy.PitCrewDemand(TWK.LeagueNumber, 1.0f);
            case "BonusCost": return Economy.PitCrewDemand(TWK.LeagueNumber, 0.5f);
            case "BonusCostString": return Economy.PitCrewDemand(TWK.LeagueNumber, 0.5f).ToBux();
            case "HappyBonusString": return "[STAFF_PITCREW_BONUS]";
            default: return base.Contextualise(key);
        }
    }
}
