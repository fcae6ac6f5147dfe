/*
 * Edits the player's look, name and car livery from UI buttons. Each Cycle method steps one TWK
 * profile value or tier field by dir, wrapping where bounds are checked. Appearance changes funnel
 * into the static RefreshAppearanceCode, which rebuilds the appearance string, clears the cached
 * appearance when that string changes and refreshes the localized option names in TWK. Livery
 * changes write to CONT.Tier, refresh tweaks or copy colours to the suit, and tint the optional
 * paint spray. LateUpdate shows the on-screen keyboard for a focused name field.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProfileCustomiser : MonoBehaviour
{
	public static void RefreshAppearanceCode()
	{
		string gender = CastList.inst.thePlayer.gender;
		// The code is a comma-separated key/value list, e.g.
		// "M,Skin,2,HCOL,1,Head,0,Hair,3,Facial,0,AccA,0,AccB,1,Helmet,2"; Head is always 0.
		string text = gender + ",Skin," + TWK.ProfileSkin.ToString() + ",";
		text = text + "HCOL," + TWK.ProfileHairColour.ToString() + ",";
		text += "Head,0,";
		text = text + "Hair," + TWK.ProfileHair.ToString() + ",";
		text = text + "Facial," + TWK.ProfileFacialHair.ToString() + ",";
		text = text + "AccA," + TWK.ProfileAccessory.ToString() + ",";
		text = text + "AccB," + TWK.ProfileAccessory2.ToString() + ",";
		text = text + "Helmet," + TWK.ProfileHelmet.ToString();
		// Only a changed code clears the cached appearance and re-picks the helmet livery by
		// ProfileHelmet index; the name strings below refresh on every call.
		if (CastList.inst.thePlayer.appearanceCode != text)
		{
			CastList.inst.thePlayer.appearanceCode = text;
			CastList.inst.thePlayer.appearance = null;
			CastList.inst.thePlayer.helmetLivery = PlayerHeadGenerator.Inst.playerHelmetLiveries[TWK.ProfileHelmet];
		}
		TWK.ProfileHairName = Locale.GetGendered(PlayerHeadGenerator.Inst.GetDescription(gender, "Hair", TWK.ProfileHair), gender, false);
		TWK.ProfileHelmetString = Locale.GetGendered(PlayerHeadGenerator.Inst.GetDescription(gender, "Helmet", TWK.ProfileHelmet), gender, false);
		TWK.ProfileAccessoryName = Locale.GetGendered(PlayerHeadGenerator.Inst.GetDescription(gender, "AccA", TWK.ProfileAccessory), gender, false);
		TWK.ProfileAccessory2Name = Locale.GetGendered(PlayerHeadGenerator.Inst.GetDescription(gender, "AccB", TWK.ProfileAccessory2), gender, false);
		TWK.ProfileFacialHairName = Locale.GetGendered(PlayerHeadGenerator.Inst.GetDescription(gender, "Facial", TWK.ProfileFacialHair), gender, false);
		// The raw hair colour counter is reduced with PosMod against the number of hair materials
		// before the [HAIRCOLn] key is built.
		int num = TWK.ProfileHairColour.PosMod(PlayerAttireTable.inst.hairMat.Count);
		TWK.ProfileHairColourName = Locale.GetGendered("[HAIRCOL" + num.ToString() + "]", gender, false);
	}

	public void OnEnable()
	{
		ProfileCustomiser.RefreshAppearanceCode();
	}

	public void CycleGender(int dir)
	{
		// dir is ignored: M becomes F and any other value becomes M.
		CastList.inst.thePlayer.gender = ((CastList.inst.thePlayer.gender == "M") ? "F" : "M");
		ProfileCustomiser.RefreshAppearanceCode();
	}

	public void CycleSkinTone(int dir)
	{
		int num = TWK.ProfileSkin;
		num += dir;
		// Skin is 1-based and wraps: with five skins, 5 + 1 gives 1, and 1 - 1 gives 0, which
		// becomes 5.
		if (num < 1)
		{
			num = PlayerAttireTable.inst.skin.Count;
		}
		if (num > PlayerAttireTable.inst.skin.Count)
		{
			num = 1;
		}
		TWK.ProfileSkin = num;
		// The list is 0-based, hence the - 1.
		CastList.inst.thePlayer.skinMaterial = PlayerAttireTable.inst.skin[TWK.ProfileSkin - 1];
		ProfileCustomiser.RefreshAppearanceCode();
	}

	public void CycleHairstyle(int dir)
	{
		TWK.ProfileHair += dir;
		ProfileCustomiser.RefreshAppearanceCode();
	}

	public void CycleFacialHair(int dir)
	{
		TWK.ProfileFacialHair += dir;
		ProfileCustomiser.RefreshAppearanceCode();
	}

	public void CycleHairColour(int dir)
	{
		TWK.ProfileHairColour += dir;
		ProfileCustomiser.RefreshAppearanceCode();
	}

	public void CycleAccessories(int dir)
	{
		TWK.ProfileAccessory += dir;
		ProfileCustomiser.RefreshAppearanceCode();
	}

	public void CycleAltAccessories(int dir)
	{
		TWK.ProfileAccessory2 += dir;
		ProfileCustomiser.RefreshAppearanceCode();
	}

	public void CycleAttire(int dir)
	{
		int num = TWK.ProfileAttire;
		num += dir;
		// Attire uses the same 1-based wrap as skin but only updates TWK.ProfileAttire, without
		// calling RefreshAppearanceCode.
		if (num < 1)
		{
			num = PlayerAttireTable.inst.clothing.Count;
		}
		if (num > PlayerAttireTable.inst.clothing.Count)
		{
			num = 1;
		}
		TWK.ProfileAttire = num;
	}

	public void CycleHelmet(int dir)
	{
		TWK.ProfileHelmet += dir;
		// Helmet indices run from 0 to PlayerHelmetMax inclusive and wrap at both ends.
		if (TWK.ProfileHelmet < 0)
		{
			TWK.ProfileHelmet = TWK.PlayerHelmetMax;
		}
		if (TWK.ProfileHelmet > TWK.PlayerHelmetMax)
		{
			TWK.ProfileHelmet = 0;
		}
		ProfileCustomiser.RefreshAppearanceCode();
	}

	public void CycleCarLiveryPattern(int dir)
	{
		if (this.awardAchievement)
		{
			TrophyCabinet.Award("Customise");
		}
		int num = CONT.Tier.installedBodyShellPattern;
		num += dir;
		// Patterns wrap within 0–2, and RefreshTweaks follows the write.
		if (num < 0)
		{
			num = 2;
		}
		if (num > 2)
		{
			num = 0;
		}
		CONT.Tier.installedBodyShellPattern = num;
		UpgradeTree.inst.RefreshTweaks();
		if (this.paintSpray)
		{
			ParticleSystem.MainModule main = this.paintSpray.main;
			main.startColor = CarColourTable.inst.liveryColours[CONT.Tier.carColA];
		}
	}

	public void CycleCarLiveryColourA(int dir)
	{
		if (this.awardAchievement)
		{
			TrophyCabinet.Award("Customise");
		}
		this.CycleCarLiveryColour("CarColA", dir);
		// The driver suit follows the car's first colour, which PlayerLiveryFeed's Installed pick
		// paints onto the suit texture.
		CONT.Tier.suitColA = CONT.Tier.carColA;
		if (this.paintSpray)
		{
			ParticleSystem.MainModule main = this.paintSpray.main;
			main.startColor = CarColourTable.inst.liveryColours[CONT.Tier.carColA];
		}
	}

	public void CycleCarLiveryColourB(int dir)
	{
		if (this.awardAchievement)
		{
			TrophyCabinet.Award("Customise");
		}
		this.CycleCarLiveryColour("CarColB", dir);
		CONT.Tier.suitColB = CONT.Tier.carColB;
		if (this.paintSpray)
		{
			ParticleSystem.MainModule main = this.paintSpray.main;
			main.startColor = CarColourTable.inst.liveryColours[CONT.Tier.carColB];
		}
	}

	private void CycleCarLiveryColour(string s, int dir)
	{
		// Reads and writes the tier field by name through its indexer, wrapping over 0 to Count -
		// 1 of the livery colours.
		int num = CONT.Tier[s].ToInt();
		num += dir;
		if (num < 0)
		{
			num = CarColourTable.inst.liveryColours.Count - 1;
		}
		if (num >= CarColourTable.inst.liveryColours.Count)
		{
			num = 0;
		}
		CONT.Tier[s] = num;
	}

	public void RandomiseLivery()
	{
		if (this.awardAchievement)
		{
			TrophyCabinet.Award("Customise");
		}
		// Random.Range with int bounds excludes the maximum, so colours land in 0 to Count - 1 and
		// the pattern in 0–2; suit colours are set to match.
		CONT.Tier.carColA = (CONT.Tier.suitColA = UnityEngine.Random.Range(0, CarColourTable.inst.liveryColours.Count));
		CONT.Tier.carColB = (CONT.Tier.suitColB = UnityEngine.Random.Range(0, CarColourTable.inst.liveryColours.Count));
		CONT.Tier.installedBodyShellPattern = UnityEngine.Random.Range(0, 3);
		UpgradeTree.inst.RefreshTweaks();
		if (this.paintSpray)
		{
			ParticleSystem.MainModule main = this.paintSpray.main;
			main.startColor = CarColourTable.inst.liveryColours[CONT.Tier.carColA];
		}
	}

	public void StartEditFirstName()
	{
	}

	public void StartEditLastName()
	{
	}

	public void SetFirstName(string n)
	{
		// Blank or whitespace-only input leaves the current name unchanged.
		n = n.Trim();
		if (n.Length > 0)
		{
			CastList.inst.thePlayer.firstName = n;
		}
	}

	public void SetLastName(string n)
	{
		n = n.Trim();
		if (n.Length > 0)
		{
			CastList.inst.thePlayer.lastName = n;
			RacingDriver thePlayer = CastList.inst.thePlayer;
			string text = n;
			int startIndex = 0;
			int length = Mathf.Min(n.Length, 3) - 0;
			// The three-letter abbreviation is the first three characters, or fewer for a shorter
			// name: "Smith" gives "Smi" and "Li" gives "Li".
			thePlayer.tla = text.Substring(startIndex, length);
		}
	}

	private void LateUpdate()
	{
		if (this.onScreenKeyboard)
		{
			// The keyboard is shown only when TWK.MouseControllerHide is 1 and a name field has
			// focus, and that field becomes its target; otherwise it is hidden.
			bool active = false;
			if (TWK.MouseControllerHide == 1)
			{
				if (this.firstNameInputField.isFocused)
				{
					active = true;
					OnScreenKeyboard.inputField = this.firstNameInputField;
				}
				if (this.lastNameInputField.isFocused)
				{
					active = true;
					OnScreenKeyboard.inputField = this.lastNameInputField;
				}
			}
			this.onScreenKeyboard.SetActive(active);
		}
	}

	public GameObject onScreenKeyboard;

	public TMP_InputField firstNameInputField;

	public TMP_InputField lastNameInputField;

	public ParticleSystem paintSpray;

	public bool awardAchievement;
}
