using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class PauseMenu : MonoBehaviour {
	private Player player;

	// Pause menu state
	private bool paused = false;
	private bool blockInput = false;
	private float cachedTimeScale;
	private bool cachedMouse;
	List<ControllerButtonEvents> dynamicControllerEvents = new List<ControllerButtonEvents>();

	private int playerInControl = -1;
	
	public Canvas myCanvas;
	public Animator myEntranceAnim;
	public Animator Buttons_Settings_Select;

	// Prepares anything that needs to be setup before the menu is loaded
	private void Awake(){
		// Inactive children are included. Buttons set to read all controllers are switched to
		// follow only the player who paused.
		ControllerButtonEvents[] allButtonEvents = GetComponentsInChildren<ControllerButtonEvents>(true);
		foreach(ControllerButtonEvents o in allButtonEvents){
			if(o.readAllControllers){
				o.readAllControllers = false;
				dynamicControllerEvents.Add(o);
			}
		}
	}

	// Initialise Rewired player
	void Start () {
        player =  ReInput.players.GetPlayer(0);
		TWK.RacePaused = 0;
	}
	
	void Update () {
		if(TWK.RaceState != "Racing"){ //No pausing during the pre-race, or countdown/postrace
			return;
		}

		if(TWK.RewindBackingUp != 0){ //No pausing while a Rewind is in progress
			return;
		}

		if(TWK.ChallengeEventOver == 1){ // No pausing after the controllable player driver has finished
			return;
		}
        
		if(blockInput == true){ //If the pause menu is pressed while its open to get out, don't let the game pause again before it can execute the quitting
			return;
		}

		if(LoadingScreen.Visible()){ //No pausing while the Loading Screen is on
			return;
		}
		if(RacingContextManager.inst.SinglePlayer.pitMinigame.playingMinigame){ // No pausing while minigame is up
			return;
		}


        foreach(RacingContext activeContext in RacingContextManager.inst.activeRacingContexts){
            if (activeContext.player.GetButtonDown("Pause")){
                // The same button opens and closes the menu. Only the first context that pressed
                // it this frame is handled.
                Pause(activeContext.player.id,!paused);
				break;
            }
        }


	}
	
	public void Pause(bool pause){ //Called by button: when in the pause menu, and tap it again to pause
		Pause (playerInControl, pause);
	}

	public void Pause(int pausedBy, bool pause){
		// -1 means nobody holds the menu. Once someone has paused, only that player can unpause.
		if(playerInControl != -1 && playerInControl != pausedBy){
			return;
		}

		paused = pause;

		if(pause == true){

			playerInControl = pausedBy;
			foreach(ControllerButtonEvents o in dynamicControllerEvents){
				// Menu buttons now answer to the pausing player's controller.
				o.playerNumber = pausedBy;
			}
			myCanvas.gameObject.SetActive(true);
			// The previous time scale is cached and restored on unpause instead of assuming 1.
			cachedTimeScale = Time.timeScale;
			Time.timeScale = 0;
			cachedMouse = UISettings.uiWantsMouse;
			UISettings.uiWantsMouse = true;
			TWK.RacePaused = 1;
			Hullabaloo.DampGamePush(0.1f, 0.1f);
			RacingContextManager.inst.Pause();
		
			myEntranceAnim.Play("Entrance", -1, 0f);
	        Rumble.StopVibrate();
		
			if(TWK.OneShotGPs == 1 && CONT.WorldEvent.raceType == "NormalRace")
			{
				//Restart as Player, and Restart as Team, only unlocked when the Crew Member's perk "Chance to Restart at GPs" activates. 
				Button restartButton = gameObject.GetComponentInChild<Button>("Button_RESTART");
				restartButton.interactable = Perks.PerkRegistry.restartGPs;
			
				//Retire
				gameObject.FindInChildren("Button_EXIT").GetComponentInChildren<TMPro.TMP_Text>().SetUnlocalisedText("[RETIRE]");
			}
		} else {
			myCanvas.gameObject.SetActive(false); // Disabling the canvas is not enough to turn off the input module.  
			// Releasing ownership lets any player pause next time.
			playerInControl = -1;
			Time.timeScale = cachedTimeScale;
			UISettings.uiWantsMouse = cachedMouse;
			TWK.RacePaused = 0;
			Hullabaloo.DampGamePop(0.05f);
			RacingContextManager.inst.Unpause();
			TWK.PauseSettings = 0;
		}
		myCanvas.enabled = paused;
	}

	public void Quit(){
		// Stops Update from pausing again before the quit is handled.
		blockInput = true;
		// Quit doesn't go through Pause(false), so time is restarted and the canvas hidden here
		// directly.
		Time.timeScale = 1;
		myCanvas.enabled = false;
		TWK.QuitRace = 1;
	}

	public void RestartRace(){
		// Stops Update from pausing again before the restart message is sent.
		blockInput = true;
		StartCoroutine(_RestartRace ());
	}
	IEnumerator _RestartRace(){
		yield return null;//Wait a frame for Time.timeScale to reset
		PositionTracker.inst = null;
		FlowPump.Message("RestartRace"); // Technically it doesn't matter if the points are ripped or not, because the points should resetOnNextRace.
	}


}
