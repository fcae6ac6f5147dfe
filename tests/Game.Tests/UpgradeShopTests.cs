using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job: the garage. From the hub, the upgrades button opens the garage, whose reel buys the visible
// upgrade up to the league's limit; its upgrade tree researches, installs and repairs the parts of
// the car, and keeps the parts that nothing leads to locked; its body shell screen buys and
// installs shells, and the garage car wears the installed one in the league's livery.
public class UpgradeShopTests : HubFixture
{
	UpgradeTree tree;

	void EnterGarage(int bux)
	{
		StartSavedCareer(() => TWK.Bux = bux);
		tree = UpgradeScene.BuildTree();
		OnSceneLoad(scene => { if (scene.buildIndex == 2) UpgradeScene.Build(); });
		EnterHub();
		FlowPump.Message("GoToMenu_Screen_PreRace_Upgrades");
		Assert.IsType<F_UpgradeHub>(Current);
		Assert.Equal("Screen_PreRace_Upgrades", Top().name);
		StandInEngine.Step();
	}

	static string Text(GameObject screen, string path)
	{
		return screen.transform.Find(path).GetComponent<TMP_Text>().text;
	}

	[Fact]
	public void TheReelBuysTheVisibleUpgradeUpToTheLeaguesLimit()
	{
		EnterGarage(1000);
		GameObject garage = Top();
		UpgradeShop shop = garage.GetComponent<UpgradeShop>();
		int cost = CONT.Upgrades.costAcceleration;
		Assert.True(cost > 0);
		Assert.Equal(cost.ToString(), Text(garage, "Text_Cost"));
		Assert.True(garage.transform.Find("Reel/Page_0").gameObject.activeSelf);
		Assert.False(garage.transform.Find("Reel/Page_1").gameObject.activeSelf);
		// The perk list shows the engineer's perks, each on its own display.
		Assert.Equal(new[] { "F5LowWear", "F5LowWear2" }, shop.perkNavigation.elements.ConvertAll(e => e.GetComponent<Perks.PerkDisplay>().perk.name));

		shop.BuyCurrentlyVisibleUpgrade();
		Assert.Equal(1, CONT.Upgrades.acceleration);
		Assert.Equal(1000 - cost, TWK.Bux);
		StandInEngine.Step();
		Assert.Equal("1", Text(garage, "Text_Level"));
		// The purchase is saved with the career.
		PlayerFile.Load();
		Assert.Equal("1", PlayerFile.GetString("Career1F5Upgrades_Acceleration"));

		// The second level is the league's last: the buttons of the upgrade close, a third is refused.
		shop.BuyUpgrade("Acceleration");
		Assert.Equal(2, CONT.Upgrades.acceleration);
		Transform button = shop.upgradeButtonsParent.Find("Button_Upgrade_Acceleration");
		Assert.False(button.GetComponent<Button>().interactable);
		Assert.True(button.GetComponent<Animator>().GetBool("Complete"));
		Assert.True(shop.upgradeButtonsParent.Find("Button_Upgrade_Speed").GetComponent<Button>().interactable);
		int bux = TWK.Bux;
		shop.BuyUpgrade("Acceleration");
		Assert.Equal(2, CONT.Upgrades.acceleration);
		Assert.Equal(bux, TWK.Bux);

		// Too few bux, or no engineer fit to work, buys nothing.
		TWK.Bux = CONT.Upgrades.costSpeed - 1;
		shop.BuyUpgrade("Speed");
		TWK.Bux = 1000;
		CastList.inst.hiredEngineer.injured = 1;
		shop.BuyUpgrade("Speed");
		Assert.Equal(0, CONT.Upgrades.speed);
		Assert.Equal(1000, TWK.Bux);

		// The reel turns to the next upgrade.
		shop.NavigateReel(-1);
		StandInEngine.Steps(2);
		Assert.Equal(1, TWK.VisibleUpgrade);
		Assert.True(garage.transform.Find("Reel/Page_1").gameObject.activeSelf);
		Assert.Equal(CONT.Upgrades.costSpeed.ToString(), Text(garage, "Text_Cost"));

		FlowPump.Message("MenuPop");
		Assert.IsType<F_RaceEventsScreen>(Current);
		Assert.Equal("Screen_Race_Events", Top().name);
	}

	[Fact]
	public void TheUpgradeTreeRepairsResearchesAndInstallsPartsAndKeepsTheRestLocked()
	{
		EnterGarage(1000);
		FlowPump.Message("GoToMenu_Screen_Upgrade_Tree");
		Assert.IsType<F_UpgradeTree>(Current);
		GameObject screen = Top();
		Assert.Equal("Screen_Upgrade_Tree", screen.name);
		UpgradeNode stock = tree.FindUpgradeNode("Engine_Stock"), turbo = tree.FindUpgradeNode("Engine_Turbo"), eco = tree.FindUpgradeNode("Engine_Eco");
		UpgradeDisplay Display(string node) => screen.transform.Find(node).GetComponent<UpgradeDisplay>();
		Sprite Button(string node) => screen.transform.Find(node + "/img_button").GetComponent<Image>().sprite;
		// The worn stock engine offers its repair; the turbo can be researched; nothing leads to
		// the race engine yet.
		int repair = stock.RepairCost();
		Assert.True(repair > 0);
		Assert.Equal(repair.ToBux() + " " + Locale.Get("[REPAIR]", false), Text(screen, "Engine_Stock/Text_Full"));
		Assert.Same(tree.researchAvailableImage, Button("Engine_Turbo"));
		Assert.Equal(Locale.Get("[LOCKED]", false), Text(screen, "Engine_Race/Text_Full"));
		Assert.Same(tree.inaccessibleImage, Button("Engine_Race"));
		Assert.Equal("+3", Text(screen, "Engine_Turbo/POWER/img_Hint_Pos/Text_Hint"));

		Display("Engine_Stock").ButtonUpgradePressed();
		Assert.Equal(0f, stock.wear);
		Assert.Equal(1000 - repair, TWK.Bux);
		Display("Engine_Turbo").ButtonUpgradePressed();
		Assert.Equal(1, turbo.researchTimer);
		Assert.Equal(900 - repair, TWK.Bux);
		StandInEngine.Step();
		Assert.Equal(Locale.Get("[INSTALLED]", false), Text(screen, "Engine_Stock/Text_Full"));
		Assert.True(screen.transform.Find("Engine_Turbo/Upgrade_Timer").gameObject.activeSelf);
		Assert.Equal(Locale.Get("[RESEARCHING]", false), Text(screen, "Engine_Turbo/Text_Full"));

		// The eco engine, owned, goes in on the stock one; the race engine is still out of reach.
		Assert.Equal(Locale.Get("[INSTALL]", false), Text(screen, "Engine_Eco/Text_Full"));
		Display("Engine_Eco").ButtonUpgradePressed();
		Assert.True(eco.installed && stock.installed);
		Assert.Equal(1, stock.defaultInstallPath);
		Assert.Equal(1, TWK.InstalledEngineLevel);
		StandInEngine.Step();
		Assert.Equal(Locale.Get("[INSTALLED]", false), Text(screen, "Engine_Eco/Text_Full"));
		Assert.Same(tree.installedImage, Button("Engine_Eco"));
		Assert.Same(tree.inaccessibleImage, Button("Engine_Race"));

		FlowPump.Message("MenuPop");
		Assert.IsType<F_UpgradeHub>(Current);
		Assert.Equal("Screen_PreRace_Upgrades", Top().name);
	}

	[Fact]
	public void TheBodyShellScreenBuysAndInstallsShellsThatTheGarageCarWears()
	{
		EnterGarage(500);
		FlowPump.Message("GoToMenu_Screen_Bodyshell");
		Assert.IsType<F_BodyShell>(Current);
		GameObject screen = Top();
		Assert.Equal("Screen_Bodyshell", screen.name);
		GameObject car = GameObject.Find("MenuCanvas").transform.Find("Garage_Car").gameObject;
		Assert.True(car.activeSelf);
		StandInEngine.Step();
		Transform stockCard = screen.transform.Find("Shell_List/Content/Shell_0"), newCard = screen.transform.Find("Shell_List/Content/Shell_1");
		Assert.True(stockCard.Find("Equipped").gameObject.activeSelf);
		Assert.False(stockCard.Find("Button_Buy").gameObject.activeSelf);
		Assert.True(newCard.Find("Button_Buy").gameObject.activeSelf);
		Assert.False(newCard.Find("Equipped").gameObject.activeSelf);
		Assert.Equal(12f, newCard.Find("SpeedReadout").GetComponent<BarReadout>().visibleScaleValue);
		// The car wears the installed shell, painted in the league's two livery colours.
		Transform chassis = car.transform.Find("Car_chasis");
		Assert.Same(tree.bodyshells[0].rigs[0].mesh, chassis.GetComponent<MeshFilter>().sharedMesh);
		Material paint = chassis.GetComponent<MeshRenderer>().sharedMaterials[0];
		Assert.Equal(CONT.Tier.CarColAColor, paint.GetColor("_ColorA"));
		Assert.Equal(CONT.Tier.CarColBColor, paint.GetColor("_ColorB"));

		// Not owned, the new shell can't go in; bought, it can.
		BodyshellDisplay shell = newCard.GetComponent<BodyshellDisplay>();
		shell.Install();
		Assert.Equal(0, CONT.Tier.installedBodyShell);
		shell.Purchase();
		Assert.True(tree.cosmeticShells[1].owned);
		Assert.Equal(200, TWK.Bux);
		PlayerFile.Load();
		Assert.Equal("True", PlayerFile.GetString("Career1CosmeticShell1"));
		StandInEngine.Step();
		Assert.True(newCard.Find("Button_Equip").gameObject.activeSelf);
		shell.Install();
		Assert.Equal(1, CONT.Tier.installedBodyShell);
		StandInEngine.Step();
		Assert.True(newCard.Find("Equipped").gameObject.activeSelf);
		Assert.True(stockCard.Find("Button_Equip").gameObject.activeSelf);
		Assert.Same(tree.bodyshells[1].rigs[0].mesh, chassis.GetComponent<MeshFilter>().sharedMesh);

		// A second shell owned, the garage may switch between them.
		FlowPump.Message("MenuPop");
		Assert.IsType<F_UpgradeHub>(Current);
		Assert.False(car.activeSelf);
		Assert.Equal(1, TWK.BodyshellSelection);
	}
}
