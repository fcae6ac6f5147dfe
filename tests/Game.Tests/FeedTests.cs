using Perks;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Job: the feeds and widgets of the menu screens. On the players screen each card's feeds read
// their own player through the card's Subtext token (text, livery colour, the team's car stripped
// of its driver and body, the driver's head and mood); in the garage the sponsor dots, the tab
// strip, the upgrade bar and the paint swatch follow the career, and a drag on a body shell card
// scrolls the list instead of snapping it.
public class FeedTests : HubFixture
{
	static string Text(Transform t, string path)
	{
		return t.Find(path).GetComponent<TMP_Text>().text;
	}

	[Fact]
	public void TheScreensFeedsShowWhatTheirContextsHoldAndTheirWidgetsFollow()
	{
		StartSavedCareer(() => TWK.Bux = 1000);
		UpgradeTree tree = UpgradeScene.BuildTree();
		MultiplayerScene.BuildPersistent();
		MultiplayerScene.GiveTeamsCars(tree);
		OnSceneLoad(scene => { if (scene.buildIndex == 2) { UpgradeScene.Build(); MultiplayerScene.Build(); } });
		TWK.LastMultiplayerP1Team = -1;
		TWK.ChampOrCustom = 1;
		FlowPump.Message("GoToMenu_Screen_Multiplayer");
		StandInEngine.Steps(40);
		Transform one = Top().transform.Find("Player_1"), two = Top().transform.Find("Player_2");
		two.GetComponent<MPlayerSlot>().Join();
		RacingDriver driver = CONT.Multiplayer.playerTeamData[1].driver;
		driver["Happiness"] = 2f;
		StandInEngine.Steps(2);
		Assert.Equal("P1X", Text(one, "Options/Text_TLA"));
		Assert.Equal("P2X", Text(two, "Options/Text_TLA"));
		Assert.Equal("F5", Text(two, "Options/Text_Era"));
		Assert.Equal(Color.red, one.Find("Options/Img_Livery").GetComponent<Image>().color);
		Assert.Equal(Color.white, two.Find("Options/Img_Livery").GetComponent<Image>().color);
		Transform car = one.Find("Car_Preview");
		Assert.Equal(1, car.childCount);
		Transform copy = car.GetChild(0);
		Assert.True(copy.gameObject.activeSelf);
		Assert.NotNull(copy.Find("Car_chasis"));
		Assert.Null(copy.Find("Driver"));
		Assert.Null(copy.GetComponent<Rigidbody>());
		Assert.Equal(1, one.Find("Options/Driver_Head").childCount);
		// Player two's driver is happy: the happy face, the mood's colour and words, and the rise
		// played once.
		Transform mood = two.Find("Options/Relationship");
		Assert.True(mood.Find("Happy").gameObject.activeSelf);
		Assert.False(mood.Find("Neutral").gameObject.activeSelf);
		Assert.Equal(ColoursAndGradients.RelationshipGradient(2f), mood.GetComponent<Image>().color);
		Assert.Equal(driver["EmotionString"].ToString(), Text(mood, "Text_Emotion"));
		Assert.True(mood.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Relationship_POS"));
		Assert.Equal(2f, driver["DisplayedHappiness"].ToFloat());

		FlowPump.Message("MenuPop");
		Assert.IsType<F_GameModeInCareer>(Current);
		EnterHub();
		FlowPump.Message("GoToMenu_Screen_PreRace_Upgrades");
		StandInEngine.Step();
		Transform garage = Top().transform;
		UpgradeShop shop = garage.GetComponent<UpgradeShop>();
		// Two sponsors' decals owned: three dots with the custom colours; the last one picked
		// lights the last dot. The tab strip is on the decals tab.
		PerkRegistry.sponsorsActive[0] = PerkRegistry.sponsorsActive[2] = true;
		shop.ChangeUpgradeTab(3);
		shop.NavigateReel(-1);
		StandInEngine.Steps(2);
		Transform sponsors = garage.Find("Sponsors"), dots = garage.Find("Tab_Dots");
		Assert.False(sponsors.Find("Button_Sponsor_1").gameObject.activeSelf);
		sponsors.GetComponent<NavScrollList>().SelectIndex(3);
		StandInEngine.Steps(2);
		Assert.True(sponsors.Find("Button_Sponsor_2/Img_Outline_SELECTED").gameObject.activeSelf);
		Assert.Equal(3, dots.childCount);
		Assert.True(dots.GetChild(2).Find("Img_Dot_Selected").gameObject.activeSelf);
		Assert.False(dots.GetChild(0).Find("Img_Dot_Selected").gameObject.activeSelf);
		Assert.Equal(3, garage.Find("Tabs").GetComponent<Animator>().GetInteger("Tab"));
		// The bar fills with the level bought, in whole bars of the league's scale.
		shop.ChangeUpgradeTab(-3);
		Color empty = garage.Find("Bar_Acceleration").GetComponent<Image>().color;
		Assert.Equal(0f, empty.g);
		shop.BuyUpgrade("Acceleration");
		StandInEngine.Step();
		Color bar = garage.Find("Bar_Acceleration").GetComponent<Image>().color;
		Assert.Equal(7 * 17 / 255f, bar.g, 4);
		Assert.Equal(15 * 17 / 255f, bar.r, 4);
		Assert.Equal(CONT.Tier.CarColAColor, garage.Find("Img_Paint").GetComponent<Image>().color);

		// The body shell list snaps to the card nearest its point, but not while a card is dragged.
		FlowPump.Message("GoToMenu_Screen_Bodyshell");
		Transform shells = Top().transform.Find("Shell_List");
		SnappingList list = shells.GetComponent<SnappingList>();
		list.referencePoint.localPosition = new Vector3(0f, -100f, 0f);
		StandInEngine.Step();
		Assert.Equal(-3000f, list.velocity.y, 1);
		ScrollableEventTrigger card = shells.Find("Content/Shell_1").GetComponent<ScrollableEventTrigger>();
		PointerEventData drag = new PointerEventData(EventSystem.current) { delta = new Vector2(0f, 5f) };
		card.OnBeginDrag(drag);
		card.OnDrag(drag);
		list.velocity = Vector2.zero;
		StandInEngine.Step();
		Assert.Equal(Vector2.zero, list.velocity);
		card.OnEndDrag(drag);
		StandInEngine.Step();
		Assert.Equal(-3000f, list.velocity.y, 1);
	}
}
