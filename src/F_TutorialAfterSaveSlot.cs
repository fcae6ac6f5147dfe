/*
 * Runs the tutorial race with an exit to game mode. Unlike F_Tutorial, it neither marks the
 * tutorial as seen nor applies career perks. Quitting clears the pit blocks and segues to game
 * mode in scene 2, and restarting reloads the tutorial circuit with the same extra flags.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class F_TutorialAfterSaveSlotSegue : F_Segue
{
	protected override Flow MoveOn()
	{
		return new F_TutorialAfterSaveSlot();
	}
}
public class F_TutorialAfterSaveSlot : Flow
{
	public F_TutorialAfterSaveSlot()
	{
		CareerData.Load();
		RaceOutcome.inst.Reset();

		WorldEventsLibrary.Inst.GetComponentInChildren<WorldEvent_Tutorial>().MakeCurrent(true);
        TrySetRaceType("Tutorial");

	}
    /// <summary>
    /// Finds the named child of the PlugNPlay object, activates it and returns true. An empty name
    /// or a missing child gives false after a warning.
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
            PitMinigame.blockExit = PitMinigame.blockFuel = PitMinigame.blockParts = false; 
			return new F_GameModeSegue().Scene(2);
		}

		if (pack.name == "RestartRace")
		{
			return new F_TutorialAfterSaveSlotSegue().Scene("Tutorial_Circuit", false, false, true);
		}

		return this;
	}
}
