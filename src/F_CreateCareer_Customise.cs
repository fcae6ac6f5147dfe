using UnityEngine;
using Perks;
using UnityEngine.SceneManagement;

/// <summary>
/// Driver-creation step of a new career. The garage camera position is tracked in
/// TWK.GarageCameraPos: 0 default, 1 driver, 3 helmet, 2 car, and MenuPop walks back through them
/// one step at a time.
/// </summary>
public class F_CreateCareer_Customise : Flow {
	UnityEngine.Animator garageCamAnim;
	Flow returnTo;
	public F_CreateCareer_Customise(Flow from) {
		returnTo = from;

		TWK.GarageCameraPos = 1;

		garageCamAnim = MyExtensions.FindEvenInactive("Screen_Driver_Creation").GetComponent<Animator>();
		garageCamAnim.SetTrigger("Go_Driver");
	}

	public override Flow Message(Packet pack) {
		switch(pack.name) {
		case "DriverCreationContinue":
			TWK.HintsActive = 0;
			// Seeding from the frame count makes each new career differ, since the frame on which
			// Continue is pressed varies.
			TWK.RandomSeed = Time.frameCount;

			return EnterNewCareer();

		case "MenuPop":
			// Back steps car (2) to helmet (3) to driver (1), and only leaving the driver view
			// returns to the previous flow. Any other position just stays on this screen.
			switch(TWK.GarageCameraPos) {
			case 1: // Driver
				garageCamAnim.SetTrigger("Go_Default");
				TWK.GarageCameraPos = 0;
				return returnTo.Resume();
			case 3: // Helmet
				garageCamAnim.SetTrigger("Go_Driver");
				TWK.GarageCameraPos = 1;
				break;
			case 2: // Car
				garageCamAnim.SetTrigger("Go_Helmet");
				TWK.GarageCameraPos = 3;
				break;
			}
			break;
		}
		return this;
	}

	Flow EnterNewCareer() {
		// Make sure all mech failure sequences are a random stream.
		// Dunno why it doesn't start this way. It's instantly ready after creating career,
		// but for some reason dev keeps getting the same failure seq in F5 qualification over and over.
		// Suspecting some component that doesn't know what a randomseed is.
		CONT.TierF1.GenerateMechFailSeq();
		// Every tier is regenerated, not only the starting one, so later leagues also get a fresh
		// sequence.
		CONT.TierF2.GenerateMechFailSeq();
		CONT.TierF3.GenerateMechFailSeq();
		CONT.TierF4.GenerateMechFailSeq();
		CONT.TierF5.GenerateMechFailSeq();

		// The seventh character of the career id is taken as a single digit, so a slot id like
		// "...3" gives slot 3. This only holds for slots 0 to 9.
		TWK.MostRecentSlot = CareerData.id[6]-'0';

		// Store settings file to remain up to date
		Tweaks.inst.SaveGlobals();
		// The globals are saved before the career so the settings file reflects this career's
		// slot.
		CareerData.Save(""); // slotdelete here

		bool seenTutorial = RaceType_Tutorial.seenTutorialThisCareer;
		// The flag is read and then cleared so it cannot carry into the next career created this
		// session.
		RaceType_Tutorial.seenTutorialThisCareer = false;

		if(seenTutorial) 
			return new F_GameModeSegue().Scene(2);

		// The world-event scene must be marked unready before the tutorial scene loads.
		ReadySteady.Unready("S_WorldEvent");
		return new F_TutorialAfterSaveSlotSegue().Scene("Tutorial_Circuit", false, false, true);
	}
}
