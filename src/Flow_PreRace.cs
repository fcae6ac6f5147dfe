/*
 * Pre-race dialogs for fuel, weather and a last-chance repair. The fuel and weather dialogs go
 * back to the F_PreRaceCar flow that opened them through Resume. The repair dialog either charges
 * for a full repair or lets the player ignore it, and both paths enter the race scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Security.Cryptography;



class F_PreRaceFuel : Flow
{
	F_PreRaceCar returnTo;

	/// <summary>
	/// The fuel level when the dialog opened, restored on Cancel.
	/// </summary>
	float originalValue;

	public F_PreRaceFuel(F_PreRaceCar from)
	{
		returnTo = from;
		returnTo.scrn.ShowFuelDialog ();
		originalValue = TWK.FuelTankStartingContents;
	}

    public override Flow Pump()
    {
		// Copies the live fuel value into the car screen on every pump, truncated to an int.
		returnTo.scrn.custom.fuelLoad = (int)TWK.FuelTankStartingContents;
        return base.Pump();
    }

    public override Flow Message(Packet pack)
	{
		switch (pack.name) {
		// MenuPop and Confirm keep the edited value; only Cancel rolls it back.
		case "MenuPop":
		case "Confirm":
			return returnTo.Resume ();
		case "Cancel":
			TWK.FuelTankStartingContents = originalValue;
			returnTo.scrn.custom.fuelLoad = (int)TWK.FuelTankStartingContents;
			return returnTo.Resume ();
		}
		return base.Message (pack);
	}
}

class F_PreRaceWeather : Flow
{
	F_PreRaceCar returnTo;

	public F_PreRaceWeather(F_PreRaceCar from)
	{
		returnTo = from;
		GameObject screen = MenuStack.Push ("Dialog_PreRace_Weather");

		UICamera ce = screen.GetComponentInChild<UICamera> ("Img_Weather_Early");
		ce.SetSourceCamera (TWK.WeatherCamEarly);

		UICamera cm = screen.GetComponentInChild<UICamera> ("Img_Weather_Mid");
		cm.SetSourceCamera (TWK.WeatherCamMid);

		UICamera cl = screen.GetComponentInChild<UICamera> ("Img_Weather_Late");
		cl.SetSourceCamera (TWK.WeatherCamLate);
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name) {
		case "MenuPop":
			MenuStack.SPop ();
			return returnTo.Resume ();
		}
		return base.Message(pack);
	}
}

class F_LastChanceRepair : Flow
{
	Flow returnTo;

	public F_LastChanceRepair(Flow from)
	{
		returnTo = from;
		MenuStack.Push ("Dialog_Comp_Warning");
	}

	public override Flow Message(Packet pack)
	{
		switch (pack.name)
		{
		case "RepairAll": return RepairAll();
		case "Ignore":
			MenuStack.SPop ();
			return EnterFlow.EnterRaceScene ();
		}
		return base.Message(pack);
	}

	private Flow RepairAll()
	{
		// With enough Bux, the cost is paid, repairs are applied, tweaks are refreshed and career
		// data is saved before entering the race. Otherwise the dialog stays open.
		if (TWK.Bux >= TWK.RepairAllCost) {
			TWK.Bux -= TWK.RepairAllCost;
			CONT.Tier.RepairAll ();
			UpgradeTree.inst.RefreshTweaks ();
			CareerData.Save ();
			MenuStack.SPop ();
			return EnterFlow.EnterRaceScene ();
		} else
			return this;
	}
}
