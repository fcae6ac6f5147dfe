/*
 * Character with goal fields whose four old payout keys answer "DEPRECATED" and whose career save
 * adds goalsPassed, stored under its hidden full name plus GoalsPassed after the base happiness
 * data.
 */
using UnityEngine;
using System;

[Serializable]
public class Sponsor : BaseCharacter
{
    public int goalsNeeded;
    public int leagueNeeded;
    public int goalsPassed;

    public override object Contextualise(string key)
    {
        switch (key)
        {
            case "FlatRate":
                {
                    return "DEPRECATED";
                }
            case "BonusBux":
                {
                    return "DEPRECATED";
                }
            case "GoalRate":
                {
                    return "DEPRECATED";
                }
            case "BonusOrdinal":
                {
                    return "DEPRECATED";
                }
        }
        return base.Contextualise(key);
    }

    public override void SaveCareerData()
    {
        base.SaveCareerData();

        CareerData.SaveInt(fullNameHidden + "GoalsPassed", goalsPassed);

    }

    public override void LoadCareerData()
    {
        // The base load runs first, so happiness is restored before goalsPassed; a missing entry
        // gives 0.
        base.LoadCareerData();

        goalsPassed = CareerData.LoadInt(fullNameHidden + "GoalsPassed", 0);
    }
}
