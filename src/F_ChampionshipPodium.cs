/*
 * Shows the championship podium screen, finding it even while it is inactive. On PodiumContinue it
 * moves on to the multiplayer end segue in scene 2, passing true so that championship progress
 * advances.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class F_ChampionshipPodium : Flow
{

    Screen_ChampionshipPodium scrn;

    public F_ChampionshipPodium() {
        scrn = GameObject.FindObjectOfType<Screen_ChampionshipPodium>(true);
        scrn.gameObject.SetActive(true);
    }

	public override Flow Message(Packet pack)
	{
		if (pack.name == "PodiumContinue")
		{
            return new F_MultiplayerEnd_Segue(true).Scene(2);
        }

		return base.Message(pack);
	}

}
