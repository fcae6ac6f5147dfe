/*
 * Runs the tutorial race. The segue opens F_Tutorial, which marks the tutorial as seen, loads
 * career data, resets the race outcome, makes the tutorial world event current and activates the
 * Tutorial race type. Quitting clears the pit blocks, applies career perks and heads to the
 * profile in scene 1. Restarting reloads the tutorial circuit.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class F_TutorialSegue : F_Segue
{
	protected override Flow MoveOn()
	{
		return new F_Tutorial();
	}
}

public class F_Tutorial : Flow
{
	public F_Tutorial()
	{
		RaceType_Tutorial.seenTutorialThisCareer = true;
		CareerData.Load();
		RaceOutcome.inst.Reset();

		WorldEventsLibrary.Inst.GetComponentInChildren<WorldEvent_Tutorial>().MakeCurrent(true);
        TrySetRaceType("Tutorial");

	}
    /// <summary>
    /// Activates the child of the PlugNPlay object that has the given name and returns true. An
    /// empty name or a missing child only logs a warning and returns false.
    /// </summary>
    public bool TrySetRaceType(string name){
        Debug.LogWarning("Attempting to set race type["+name+"]");
        if(name.Length > 0){

            GameObject go = null;

            Transform t = GameObject.FindObjectOfType<PlugNPlay>(true).transform.Find(name);
            if(t != null){
                go = t.gameObject;
            }

            if(go == null){
                Debug.LogWarning("PNP: Could not find race race type["+name+"]");
			} else {
                Debug.LogWarning("Starting race type ["+name+"]");
				go.SetActive(true);
                return true;
			}
		}
        return false;
	}
	public override Flow Message(Packet pack)
	{
		if (pack.name == "QuitRace")
		{
            // All three pit minigame blocks are cleared together before leaving the race.
            PitMinigame.blockExit = PitMinigame.blockFuel = PitMinigame.blockParts = false; 
            Perks.PerkRegistry.inst.ApplyCareerPerks();
			return new F_TitleToProfileSegue().Scene(1);
		}

		if (pack.name == "RestartRace")
		{
			return new F_TutorialSegue().Scene("Tutorial_Circuit");
		}

		return this;
	}
}
