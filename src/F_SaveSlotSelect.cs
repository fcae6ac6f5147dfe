/*
 * Builds the save slot screen and routes a chosen slot into an existing or a new career.
 * ReadySlots loads each of the three careers in turn through the shared CareerData. It copies
 * driver, car and progress details into per-slot tweaks, boxed context objects and preview
 * textures, and switches each slot's Active or Empty panel. Every load replaces the shared career
 * state, so the last filled slot stays loaded until EnterCareer reloads the chosen one. Empty
 * slots lead to driver creation, and deletion asks for confirmation first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;
using Rewired;

/// <summary>
/// Snapshot of one slot's car look, exposed through Contextualise keys. Sponsors and sponsor times
/// default to -1, and ReadySlots fills only the sponsor ids, never the times.
/// </summary>
public class SlotCarAppearance : BaseContext {
    public int bodyShell, bodyShellPattern;
    public int sponsorA = -1, sponsorB = -1, sponsorC = -1, sponsorD = -1, sponsorE = -1;
    public float sponsorATime = -1, sponsorBTime = -1, sponsorCTime = -1, sponsorDTime = -1, sponsorETime = -1;
    public Color liveryA, liveryB;

    public override string UID()
    {
        return "SCA";
    }

    public override object Contextualise(string key)
    {
        switch (key)
        {
            // Shell and pattern travel together as one Vector2Int, with x as the shell and y as
            // the pattern.
            case "BodyShell": return new Vector2Int(bodyShell, bodyShellPattern);
            case "LiveryA": return liveryA;
            case "LiveryB": return liveryB;
            // Builds a locale key from the shell number; for example, shell 3 looks up
            // [SHELL_NAME_3].
            case "BodyShellName": return Locale.Get("[SHELL_NAME_" + bodyShell + "]");
            case "SponsorA": return sponsorA;
            case "SponsorB": return sponsorB;
            case "SponsorC": return sponsorC;
            case "SponsorD": return sponsorD;
            case "SponsorE": return sponsorE;
            case "SponsorATime": return sponsorATime;
            case "SponsorBTime": return sponsorBTime;
            case "SponsorCTime": return sponsorCTime;
            case "SponsorDTime": return sponsorDTime;
            case "SponsorETime": return sponsorETime;
        }
        // Keys not listed above fall back to the base context lookup.
        return base.Contextualise(key);
    }
}
public class F_SaveSlotSelect : Flow
{
    /// <summary>
    /// Preview drivers for slots 1 to 3 at indexes 0 to 2. The array has four entries, and index 3
    /// stays null.
    /// </summary>
    static RacingDriver[] slotProxy;
    /// <summary>
    /// Per-slot clones of suit textures, so recolouring one preview leaves the others and the
    /// source material untouched.
    /// </summary>
    static Texture[] slotTextures = new Texture[4];
    
	public F_SaveSlotSelect()
	{
		UISettings.uiWantsMouse = true;
        Debug.Log("Entering Save Slot Select flow");
        // The character camera is on while slots are previewed. SelectSlot turns it off before
        // driver creation.
        MyExtensions.FindEvenInactive("CHARACTER_CAMERA").SetActive(true);
        ReadySlots();
	}

	public static void ReadySlots()
    {
        Tweaks.inst.LoadGlobals();
        
		slotProxy = new RacingDriver[4];
		for (int i = 0; i < 3; i++)
		{
            
            // Slots are numbered from 1, so index 0 becomes slot 1 and keys such as Career1STATEID
            // and Slot1Car.
            int slot = i+1;
		    SlotCarAppearance sca = new SlotCarAppearance();

			Context.Box("Slot"+slot+"Car", sca);
            
            slotProxy[i] = new RacingDriver();
            // A STATEID key marks a slot that holds a saved career, and only such slots are
            // loaded.
            if (PlayerFile.HasKey("Career"+slot+"STATEID"))
            {
                // Loading switches the shared career, cast and tier state to this slot, so every
                // read below comes from this slot.
                CareerData.id = "Career"+slot;
                
                CareerData.Load();
                
                ProfileCustomiser.RefreshAppearanceCode();

                slotProxy[i].firstName = CastList.inst.thePlayer.firstName; 
                slotProxy[i].lastName = CastList.inst.thePlayer.lastName; 
                slotProxy[i].happiness = 100f;
                slotProxy[i].gender = CastList.inst.thePlayer.gender; 
                slotProxy[i].helmetIndex = TWK.ProfileHelmet;
                // The suit material and then its texture are both cloned, so the later livery tint
                // lands only on this preview.
                slotProxy[i].suitMaterial = UnityEngine.Object.Instantiate<Material>(CastList.inst.thePlayer.suitMaterial);
                slotProxy[i].appearanceCode = CastList.inst.thePlayer.appearanceCode;
                slotProxy[i].appearance = CastList.inst.thePlayer.Appearance();

                slotTextures[i] = UnityEngine.Object.Instantiate(slotProxy[i].suitMaterial.mainTexture);
                slotProxy[i].suitMaterial.mainTexture = slotTextures[i];
                // The league label uses the highest unlocked league; for example, 2 looks up
                // [TROPHIES_T2].
                Tweaks.SetString("Slot"+slot+"League", Locale.Get("[TROPHIES_T"+TWK.MaxLeagueUnlocked+"]"));
                Tweaks.SetInt("Slot"+slot+"Bux", TWK.Bux);
                Tweaks.SetString("Slot"+slot+"Season", ""+TWK.Season);
                // With no active track data, the next race shows a dash.
                if(CONT.ActiveTrackData != null) {
                    Tweaks.SetString("Slot"+slot+"NextRace", Locale.Get(CONT.ActiveTrackData.nameString));
                } else {
                    Tweaks.SetString("Slot"+slot+"NextRace", "-");
                }
                Tweaks.SetInt("Slot"+slot+"Hair", TWK.ProfileHair);
                Tweaks.SetInt("Slot"+slot+"FacialHair", TWK.ProfileFacialHair);
                Tweaks.SetInt("Slot"+slot+"Accessory", TWK.ProfileAccessory);
                Tweaks.SetInt("Slot"+slot+"Skin", TWK.ProfileSkin);
                Tweaks.SetInt("Slot"+slot+"Attire", TWK.ProfileAttire);

                MyExtensions.FindSparsePath(new string[]{"SAVE_SLOT"+slot, "Active"}).SetActive(true);
                MyExtensions.FindSparsePath(new string[]{"SAVE_SLOT"+slot, "Empty"}).SetActive(false);
                
                sca.bodyShell = CONT.Tier.installedBodyShell;
                sca.bodyShellPattern = CONT.Tier.installedBodyShellPattern;
                // The tier stores colour indexes, which are turned into actual colours through the
                // livery table.
                sca.liveryA = CarColourTable.inst.liveryColours[CONT.Tier.carColA];
                sca.liveryB = CarColourTable.inst.liveryColours[CONT.Tier.carColB];
                sca.sponsorA = CONT.Tier.sponsorA;
                sca.sponsorB = CONT.Tier.sponsorB;
                sca.sponsorC = CONT.Tier.sponsorC;
                sca.sponsorD = CONT.Tier.sponsorD;
                sca.sponsorE = CONT.Tier.sponsorE;
                // Tints this slot's own cloned suit texture with the car's two livery colours.
                PlayerAttireTable.inst.SetDriverClothingColours(sca.liveryA, sca.liveryB, slotTextures[i] as Texture2D);
                
                
            } else {
                // An empty slot shows placeholder names and helmet 62, the same helmet value that
                // deletion writes back.
                slotProxy[i].firstName = Locale.Get("[EMPTY]");
                slotProxy[i].lastName = Locale.Get("[SLOT]");
                slotProxy[i].helmetIndex = 62;
                // Each slot tweak is overwritten with a dash or zero, so details from an earlier
                // filled slot are not shown here.
                Tweaks.SetString("Slot"+slot+"League", "-");
                Tweaks.SetString("Slot"+slot+"Season", "-");
                Tweaks.SetString("Slot"+slot+"NextRace", "-");
                Tweaks.SetInt("Slot"+slot+"Hair", 0);
                Tweaks.SetInt("Slot"+slot+"FacialHair", 0);
                Tweaks.SetInt("Slot"+slot+"Accessory", 0);
                Tweaks.SetInt("Slot"+slot+"Skin", 0);
                Tweaks.SetInt("Slot"+slot+"Attire", 0);

                MyExtensions.FindSparsePath(new string[]{"SAVE_SLOT"+slot, "Active"}).SetActive(false);
                MyExtensions.FindSparsePath(new string[]{"SAVE_SLOT"+slot, "Empty"}).SetActive(true);
            }

            // The preview driver is boxed under Slot plus the number for both filled and empty
            // slots.
            Context.Box("Slot"+slot, slotProxy[i]);
        }
        Debug.Log("Entering Save Slot Select flow2");
        
		MenuStack.ResetStack("Screen_Save_Slots");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name)
		{
			case "SelectSlot":
				// The slot is the first string parameter of the ParamPacket and is joined into
				// keys such as Career plus the slot plus STATEID.
				return SelectSlot(((ParamPacket)pack).parms[0]);
			case "DeleteSlot":
				return DeleteSlot(((ParamPacket)pack).parms[0]);
			case "MenuPop":
				SceneManager.LoadScene(0);
				return EnterFlow.EnterTitle();
		}

		return base.Message(pack);
	}

	Flow DeleteSlot(string slot)
	{
		// Only a slot with a saved career can be deleted. Otherwise the flow stays on this screen.
		if (PlayerFile.HasKey("Career"+slot+"STATEID"))
		{
			return new F_ConfirmDeletion(this, slot);
		}
		return this;
	}

	Flow SelectSlot(string slot)
	{
		if (PlayerFile.HasKey("Career"+slot+"STATEID"))
		{
			return EnterCareer(slot);
		}
		else
		{
			// The character camera is turned off only on the path into driver creation.
			MyExtensions.FindEvenInactive("CHARACTER_CAMERA").SetActive(false);
			return new F_CreateCareer_EnterName(slot);
		}
	}

	/// <summary>
	/// Stores the slot as the most recent and saves globals before the reboot, which lets
	/// F_TitleToGameModeSegue reopen this slot later. It then reloads globals and this slot's
	/// career and segues to game mode in scene 2.
	/// </summary>
	public static Flow EnterCareer(string slot)
	{
		TWK.MostRecentSlot = slot.ToInt();
		Tweaks.inst.SaveGlobals();
		CareerData.id = "Career"+slot;
		Persistent.inst.Reboot();
		Tweaks.inst.LoadGlobals();
		CareerData.Load();
		return new F_GameModeSegue().Scene(2);
	}
}
