/*
 * Lets the player set the car's starting fuel before a race and shows what that fuel buys. Each
 * frame, Update adds the first Rewired player's right stick X axis to a smoothed rate that
 * FuelChange sets, clamps the result to the tank capacity, plays the bar sound when the contents
 * moved and writes a percentage. The static predictor rebuilds the applied upgrade mods from all
 * installed trees, works out fuel use per lap and writes the fuel fraction, a lap speed hint and a
 * coloured laps estimate into TWK.
 */
using System.Collections.Generic;
using UnityEngine;
using Rewired;

public class StartingFuel : MonoBehaviour
{
    public float pingInterval = 10f;
    /// <summary>
    /// Endpoints of the lap speed hint: an empty tank gives 100 and a full one gives 50.
    /// </summary>
    public const float minLapSpeed = 50f;
    public const float maxLapSpeed = 100f;

    private Player player;
    private float fuelChangeRate;
    private float targetFuelChangeRate;
    void Start()
    {
        player = ReInput.players.GetPlayer(0);
        UpdatePredictorAndLapSpeedHint();
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the rate 5% of the remaining gap each frame, so a target of 1 from 0 gives 0.05,
        // then 0.0975.
        fuelChangeRate = Mathf.Lerp(fuelChangeRate, targetFuelChangeRate, 0.05f);
        float targetChange = player.GetAxis("RightStickX") + fuelChangeRate;


        float initialFuel = TWK.FuelTankStartingContents;
        TWK.FuelTankStartingContents = Mathf.Clamp(initialFuel + targetChange, 0f, TWK.FuelTankCapacity);

        // Compares against the clamped value, so pushing against empty or full stays silent.
        if (TWK.FuelTankStartingContents - initialFuel != 0f)
        {
            BarSFX.play = true;
        }

        UpdatePredictorAndLapSpeedHint();

        // maxLapSpeed serves as the 100 multiplier here, and the int cast truncates: 37.9 of 50
        // gives 75.8 and shows "75%".
        TWK.FuelTankPercentage = ((int)(TWK.FuelTankStartingContents * maxLapSpeed / TWK.FuelTankCapacity)).ToString() + "%";
    }

    public void DirectFuelChange(float amt)
    {
        TWK.FuelTankStartingContents = Mathf.Clamp(TWK.FuelTankStartingContents + amt, 0f, TWK.FuelTankCapacity);
        // The sound plays for any nonzero amount, even when clamping leaves the contents
        // unchanged.
        if (amt != 0f)
        {
            BarSFX.play = true;
        }
    }

    public void FuelChange(float amt)
    {
        // A zero target also zeroes the current rate, so Update stops adding fuel at once instead
        // of easing down.
        if (amt == 0f)
        {
            fuelChangeRate = 0f;
        }
        targetFuelChangeRate = amt;
    }

    //We leave capacity and initial contents as full units, but display them as percentages.
    public static void UpdatePredictorAndLapSpeedHint()
    {
        // The shared mod table is cleared before every tree re-applies, so values don't pile up
        // across calls; the copy below is a snapshot of the result.
        UpgradeNode.appliedMods.Clear();
        foreach (var uTree in UpgradeTree.inst.componentUpgradeTrees)
        {
            uTree.ApplyInstalled(); //collects info from the states of all of the nodes
        }
        var appliedMods = new Dictionary<string, int>(UpgradeNode.appliedMods);
        // Fuel per lap is the efficiency table entry at the engine upgrade level times the
        // specialism's consumption factor; both mod keys must be present or the lookup throws.
        float lapSpeedPerTank = UpgradeTree.inst.upgradedEngineEffiency[appliedMods["EngineEfficiency"]] * Specialisms.inst.fuelConsumption;
        // Gearbox level 0 keeps the factor at 1 and level 15 or higher lowers it to 0.85; level
        // 7.5 gives 0.925.
        float GBconsumption = Mathf.Lerp(1f, 0.85f, Mathf.InverseLerp(0f, 15f, appliedMods["GearboxEfficiency"]));
        lapSpeedPerTank *= GBconsumption;
        //necesary in case of change of tire, however this only affects calculated value
        lapSpeedPerTank *= TWK.LapEstimateConsumptionFactor;

        float startingFuel = TWK.FuelTankStartingContents;
        TWK.FuelFraction = startingFuel / TWK.FuelTankCapacity;
        TWK.FuelRelatedLapSpeedHint = Mathf.Lerp(maxLapSpeed, minLapSpeed, Mathf.InverseLerp(0f, TWK.FuelTankCapacity, startingFuel));

        // Laps the starting fuel covers; a full tank at 1.5 units per lap with a capacity of 6
        // predicts 4.
        float predictedLapEnd = startingFuel / lapSpeedPerTank; //from measuring in-game with an UI only version of a fuel indicator, they are the same value

        // Below 0.9 laps is red and below 1.2 is yellow, while everything else is green. Values
        // within 0.2 of a whole-number boundary show a range, and anything from 4.2 up is capped
        // at "4 laps".
        if (predictedLapEnd < 0.9f)
        {
            TWK.LapsHintCol = Color.red;
            TWK.LapsHint = ("0 laps");

        }
        else if (predictedLapEnd < 1.2f)
        {
            TWK.LapsHintCol = Color.yellow;
            TWK.LapsHint = ("0-1 laps");
        }
        else if (predictedLapEnd < 1.8f)
        {
            TWK.LapsHintCol = Color.green;
            TWK.LapsHint = ("1 lap");
        }
        else if (predictedLapEnd < 2.2f)
        {
            TWK.LapsHintCol = Color.green;
            TWK.LapsHint = ("1-2 laps");
        }
        else if (predictedLapEnd < 2.8f)
        {
            TWK.LapsHintCol = Color.green;
            TWK.LapsHint = ("2 laps");
        }
        else if (predictedLapEnd < 3.2f)
        {
            TWK.LapsHintCol = Color.green;
            TWK.LapsHint = ("2-3 laps");
        }
        else if (predictedLapEnd < 3.8f)
        {
            TWK.LapsHintCol = Color.green;
            TWK.LapsHint = ("3 laps");
        }
        else if (predictedLapEnd < 4.2f)
        {
            TWK.LapsHintCol = Color.green;
            TWK.LapsHint = ("3-4 laps");
        }
        else
        {
            TWK.LapsHintCol = Color.green;
            TWK.LapsHint = ("4 laps");
        }
    }
}
