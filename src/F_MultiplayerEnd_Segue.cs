/*
 * Returns from a multiplayer race to the options screen, switching to UI music and damping game
 * audio. Championship progress is incremented and saved only when the race was completed.
 */
using UnityEngine;

public class F_MultiplayerEnd_Segue : F_Segue
{
    bool advanceChampionship;
	protected override Flow MoveOn()
	{
        
        Time.timeScale = 1;
		Feedback.inst.Show();
        if(advanceChampionship) {
            CONT.Multiplayer.championshipProgress++;
            CONT.Multiplayer.SaveChampProgress();
        }
		return new F_MultiplayerOptionsScreen(null);
	}

	public F_MultiplayerEnd_Segue(bool raceCompleted)
	{
		HBMusic.inst.Segue("MusicUI");
        Hullabaloo.DampGame(0.1f, .1f);
        advanceChampionship = raceCompleted;
	}


}
