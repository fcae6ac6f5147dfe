/*
 * Starts a new career in the given slot and shows the driver creation screen. The constructor
 * points CareerData at the slot, reboots persistent state, and reloads globals and career data. A
 * tutorial camera choice read before the reboot is then reapplied if it is not negative.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class F_CreateCareer_EnterName : Flow
{
	TMP_InputField firstName;
	TMP_InputField lastName;

	public F_CreateCareer_EnterName(string slot)
	{
        int camChosen = TWK.TutorialCamChosen;
        CareerData.id = "Career"+slot;
        Persistent.inst.Reboot();
        Tweaks.inst.LoadGlobals();
        CareerData.Load();
        if(camChosen >= 0){
            TWK.ChosenCamera = camChosen;
        }
		CareerData.RefreshTweaks();
		TWK.ProfileHelmetString = Locale.Get("[HELMET" + TWK.ProfileHelmet + "]");

		var scrn = MenuStack.SHideAndPush("Screen_Driver_Creation");
		firstName = scrn.GetComponentInChild<TMP_InputField>("FirstNameInput");
		lastName = scrn.GetComponentInChild<TMP_InputField>("LastNameInput");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name)
		{
			case "DriverCreationContinue":				
                
                return new F_CreateCareer_Customise(this);

			case "MenuPop":
				// MenuPop is swallowed while either name field has focus. The names are cleared
				// and the screen is left only once neither field is being edited.
				if (firstName.isFocused) { return this; }
				if (lastName.isFocused) { return this; }

				firstName.text = "";
				lastName.text = "";

				TWK.HintsActive = 0;
				MenuStack.SPop();
				return new F_SaveSlotSelect();
		}

		// Unhandled messages return this flow itself rather than going to the base handler.
		return this;
	}

	public override Flow Resume(Packet pack)
	{
		return base.Resume(pack);
	}
}
