using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The garage, as its prefab and the menu scene hold it: the upgrade tree with an engine tree
/// (the worn stock engine, and from it a turbo to research and an eco engine researched but not
/// installed; a race engine behind the turbo) and two
/// F5 body shells (the stock one owned); on the menu canvas the garage screen with its upgrade
/// reel, sponsor decals with their tab dots, acceleration bar, tab strip, paint swatch and perk
/// slot, the upgrade tree screen with a display a node,
/// and the body shell screen with a card a shell in its snapping list (a drag on a card scrolls
/// the list) and the garage car.
/// </summary>
public static class UpgradeScene
{
	public static readonly string[] Nodes = { "Engine_Stock", "Engine_Turbo", "Engine_Eco", "Engine_Race" };

	/// <summary>
	/// The upgrade tree prefab, in place of the host's empty one; its league limit is two levels.
	/// </summary>
	public static UpgradeTree BuildTree()
	{
		GameObject g = new GameObject("UpgradeTree");
		g.SetActive(false);
		UpgradeTree tree = g.AddComponent<UpgradeTree>();
		tree.upperLimits = new[] { 2, 2, 2, 2, 2, 2 };
		foreach (string sprite in new[] { "installed", "notInstalled", "researchAvailable", "researchAvailableInstalled", "researchUnaffordable", "inaccessible" })
			typeof(UpgradeTree).GetField(sprite + "Image").SetValue(tree, Named<Sprite>(sprite));
		UpgradeNode stock = Node(g, Nodes[0], 1, 0);
		stock.isBaseComponent = stock.installed = true;
		stock.notchesOwned = 1;
		stock.wear = 5f;
		stock.cachedReliability = 50f;
		UpgradeNode turbo = Node(stock.gameObject, Nodes[1], 2, 1);
		UpgradeNode eco = Node(stock.gameObject, Nodes[2], 1, 1);
		eco.notchesOwned = 1;
		turbo.children.Add(Node(turbo.gameObject, Nodes[3], 1, 2));
		stock.children.Add(turbo);
		stock.children.Add(eco);
		stock.componentType = UpgradeNode.Type.Engine;
		tree.componentUpgradeTrees.Add(stock);

		tree.bodyshellSettings = new BodyshellSettings { topSpeedRange = new Vector2(6, 12), handlingRange = new Vector2(3, 9) };
		tree.bodyshells = new Bodyshell[2];
		tree.cosmeticShells = new CosmeticShell[2];
		for (int i = 0; i < 2; i++)
		{
			BodyshellRig rig = new BodyshellRig { mesh = new Mesh { name = "Shell" + i }, frontWingMesh = new Mesh(), rearWingMesh = new Mesh(), materials = new[] { Named<Material>("Paint" + i) } };
			rig.chassisDecalData = new DecalData();
			rig.frontWingDecalData = new DecalData();
			rig.rearWingDecalData = new DecalData();
			tree.bodyshells[i] = new Bodyshell { rigs = new[] { rig }, tierAvailability = new[] { false, false, false, false, false, true } };
			tree.cosmeticShells[i] = new CosmeticShell { owned = i == 0, cost = 300 };
		}
		UnityEngine.Object.DontDestroyOnLoad(g);
		g.SetActive(true);
		return tree;
	}

	/// <summary>
	/// A node with notches that each add a point of power (one research turn, 100 bux each).
	/// </summary>
	static UpgradeNode Node(GameObject parent, string name, int notches, int level)
	{
		UpgradeNode node = Child(parent, name).AddComponent<UpgradeNode>();
		node.level = level;
		for (int i = 0; i < notches; i++)
			node.notches.Add(new UpgradeNotch { realCost = 100, researchTime = 1, modifiers = new List<StatModifier> { new StatModifier { stat = "Power", amount = level * 2 + i + 1 } } });
		return node;
	}

	public static void Build()
	{
		GameObject canvas = GameObject.Find("MenuCanvas");
		Garage(canvas);
		TreeScreen(canvas);
		ShellScreen(canvas);
	}

	static void Garage(GameObject canvas)
	{
		GameObject screen = Child(canvas, "Screen_PreRace_Upgrades");
		screen.SetActive(false);
		screen.AddComponent<Animator>();
		UpgradeShop shop = screen.AddComponent<UpgradeShop>();
		shop.upgradeButtonsParent = Child(screen, "Upgrades").transform;
		foreach (string upgrade in new[] { "Acceleration", "Acceleration2", "Aerodynamics", "TyreGrip", "TyreWear", "Braking", "GearChange", "Efficiency", "Speed" })
		{
			GameObject button = Child(shop.upgradeButtonsParent.gameObject, "Button_Upgrade_" + upgrade);
			button.AddComponent<Button>();
			button.AddComponent<Animator>();
		}
		// The upgrade reel: one page an upgrade, the visible one on, and its price.
		GameObject reel = Child(screen, "Reel");
		for (int i = 0; i < 8; i++)
			Child(reel, "Page_" + i);
		AddFeed<SelectChild>(reel, "VisibleUpgrade", Feed.UpdatePolicy.Continuous);
		AddFeed<TextFeed>(Text(screen, "Text_Cost").gameObject, "UpgradeCost", Feed.UpdatePolicy.Continuous).text = screen.transform.Find("Text_Cost").GetComponent<TMP_Text>();
		AddFeed<TextFeed>(Text(screen, "Text_Level").gameObject, "Upgrades.Acceleration", Feed.UpdatePolicy.Continuous).text = screen.transform.Find("Text_Level").GetComponent<TMP_Text>();

		// The custom colours button, then a button a sponsor decal, a list that feeds the dots
		// under them.
		shop.sponsorButtonList = Child(screen, "Sponsors").transform;
		for (int i = 0; i < 4; i++)
		{
			GameObject button = Rect(shop.sponsorButtonList.gameObject, i == 0 ? "Button_Custom_Colours" : "Button_Sponsor_" + (i - 1));
			Child(button, "Decal").AddComponent<Animator>();
			Child(button, "Img_Outline_SELECTED");
		}
		Serialized(shop.sponsorButtonList.gameObject.AddComponent<NavScrollList>()).feedTabDotDisplay = true;
		TabDotDisplay dots = Child(screen, "Tab_Dots").AddComponent<TabDotDisplay>();
		dots.gameObject.AddComponent<RectTransform>();
		dots.dotTemplate = Child(Child(screen, "Templates"), "Dot");
		dots.dotTemplate.transform.parent.gameObject.SetActive(false);
		Child(dots.dotTemplate, "Img_Dot");
		Child(dots.dotTemplate, "Img_Dot_Selected").SetActive(false);

		// The acceleration bar, on the league's scale; the tab strip; the league's paint.
		BarReadout bar = Bar(screen, "Bar_Acceleration");
		bar.fillTweak = "Upgrades.Acceleration";
		bar.maxScaleValue = bar.visibleScaleValue = 2;
		bar.wholeBarsOnly = true;
		ParameterFeed tabs = Serialized(Child(screen, "Tabs").AddComponent<ParameterFeed>());
		tabs.animator = tabs.gameObject.AddComponent<Animator>();
		tabs.floatTweakName = "UpgradeTab";
		tabs.parameterName = "Tab";
		tabs.isInt = true;
		GameObject paint = Child(screen, "Img_Paint");
		AddFeed<ColourFeed>(paint, "Tier.CarColAColor", Feed.UpdatePolicy.Continuous).image = paint.AddComponent<Image>();

		shop.carWobbleAnimator = Child(screen, "Car").AddComponent<Animator>();
		shop.perkSlotParent = Child(screen, "Perk_Slots");
		shop.perkListParent = Child(screen, "Perk_List");
		shop.perkNavigation = Child(shop.perkListParent, "Perks").AddComponent<NavScrollList>();
		shop.perkTemplate = CareerNewsScene.PerkDisplay(dots.dotTemplate.transform.parent.gameObject, "Perk").gameObject;
		GameObject slot = Child(shop.perkSlotParent, "Perk_Slot_0");
		foreach (string text in new[] { "Text_Perk_Desc", "Text_Buy", "Text_Select", "Text_Perk_Name" })
			Text(slot, text);
		shop.perkSlots = new[] { slot.AddComponent<Animator>() };
	}

	static void TreeScreen(GameObject canvas)
	{
		GameObject screen = Child(canvas, "Screen_Upgrade_Tree");
		screen.SetActive(false);
		foreach (string node in Nodes)
		{
			GameObject display = Child(screen, node);
			UpgradeDisplay d = node == Nodes[0] ? display.AddComponent<BaseComponentDisplay>() : display.AddComponent<UpgradeDisplay>();
			d.statBars = new[] { new StatBarConfig { displayName = "POWER", statName = "Power", maxValue = 10 } };
			Text(display, "Text_Full");
			Text(display, "Text_Upgrade_Timer_Value");
			Child(display, "Upgrade_Timer").AddComponent<Animation>();
			Child(display, "Specialism_Boost_Pos");
			Child(display, "Specialism_Boost_Neg");
			Child(display, "img_button").AddComponent<Image>();
			GameObject stat = Child(display, "POWER");
			foreach (string hint in new[] { "img_Hint_Pos", "img_Hint_Neg" })
				Text(Rect(stat, hint), "Text_Hint");
			Bar(stat, "Bar");
		}
	}

	static void ShellScreen(GameObject canvas)
	{
		GameObject screen = Child(canvas, "Screen_Bodyshell");
		screen.SetActive(false);
		SnappingList list = Child(screen, "Shell_List").AddComponent<SnappingList>();
		list.referencePoint = Child(screen, "Snap_Point").transform;
		list.content = Rect(list.gameObject, "Content").GetComponent<RectTransform>();
		for (int i = 0; i < 2; i++)
		{
			GameObject card = Child(list.content.gameObject, "Shell_" + i);
			card.transform.localPosition = new Vector3(0f, -400f * i, 0f);
			card.AddComponent<SnappingListEntry>();
			Text(card, "Text_Bux");
			Bar(card, "SpeedReadout");
			Bar(card, "HandlingReadout");
			Child(card, "Equipped");
			Child(card, "Button_Equip");
			Child(Child(card, "Button_Buy"), "img_button").AddComponent<Image>();
			card.AddComponent<BodyshellDisplay>().index = i;
			card.AddComponent<ScrollableEventTrigger>();
		}

		// The garage car, dressed in the installed shell and the league's livery.
		GameObject car = Child(canvas, "Garage_Car");
		car.SetActive(false);
		GameObject chassis = Child(car, "Car_chasis");
		chassis.AddComponent<MeshFilter>();
		chassis.AddComponent<MeshRenderer>();
		foreach (string wing in new[] { "FrontWing", "RearWing" })
		{
			GameObject mesh = Child(Child(car, wing), "Mesh");
			mesh.AddComponent<MeshFilter>();
			mesh.AddComponent<MeshRenderer>();
		}
		AddFeed<PlayerLiveryFeed>(car, "", Feed.UpdatePolicy.Continuous);
		// The screen's relays bring the car in and out.
		foreach (string relay in new[] { "TriggerMeIn", "TriggerMeOut" })
		{
			ActionRelay a = Child(canvas, relay).AddComponent<ActionRelay>();
			a.action = new UnityEvent();
			bool show = relay == "TriggerMeIn";
			a.action.AddListener(() => car.SetActive(show));
		}
	}

	public static T AddFeed<T>(GameObject g, string key, Feed.UpdatePolicy update) where T : Feed
	{
		T feed = Serialized(g.AddComponent<T>());
		feed.contentKey = key;
		feed.update = update;
		return feed;
	}

	/// <summary>
	/// The string fields that the scene leaves blank are empty, as Unity's serialiser makes them.
	/// </summary>
	public static T Serialized<T>(T c) where T : Component
	{
		foreach (System.Reflection.FieldInfo f in c.GetType().GetFields())
			if (f.FieldType == typeof(string) && f.GetValue(c) == null)
				f.SetValue(c, "");
		return c;
	}

	static BarReadout Bar(GameObject parent, string name)
	{
		GameObject bar = Child(parent, name);
		bar.AddComponent<Image>();
		return Serialized(bar.AddComponent<BarReadout>());
	}

	static T Named<T>(string name) where T : UnityEngine.Object
	{
		T o = (T)Activator.CreateInstance(typeof(T), true);
		o.name = name;
		return o;
	}

	static TMP_Text Text(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<TextMeshProUGUI>();
	}

	static GameObject Rect(GameObject parent, string name)
	{
		GameObject g = Child(parent, name);
		g.AddComponent<RectTransform>();
		return g;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		return g;
	}
}
