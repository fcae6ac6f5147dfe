using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scenes hold for the career news between races, built as they would be: the race
/// scene's interview set (panel, answer buttons, camera, the race cameras it turns off, the
/// player's car and the results), the pit wall news panel, the menu canvas with the phone call and
/// dilemma screens, and the droplet chains the scenes wire up. The steps a player takes go through
/// the same buttons.
/// </summary>
public static class CareerNewsScene
{
	/// <summary>
	/// The loaded career as the race events screen refreshes it, with the F5 grand prix as its
	/// event, the car in full repair and money in the bank.
	/// </summary>
	public static void Career()
	{
		TWK.LastEventKeyId = "Italy.F5.NormalRace";
		CareerData.RefreshTweaks();
		CONT.WorldEvent.MakeCurrent(true);
		CONT.WorldEvent.participatingTeams.AddRange(TWK.RaceData.teamsInRace);
		CONT.Tier.reliability = 100;
		TWK.Bux = 1000;
	}

	/// <summary>
	/// A droplet that cools down for five races once it fires; interviews follow normal and mirror
	/// races.
	/// </summary>
	public static T Drop<T>(string name, Droplet pass = null, Droplet fail = null) where T : Droplet
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		T d = g.AddComponent<T>();
		d.cooldowns.Add(new DropletCooldown { type = DropletCooldown.Type.Races, value = new Vector2Int(5, 5) });
		if (pass != null) d.passStreams.Add(pass);
		if (fail != null) d.failStreams.Add(fail);
		if (d is BaseInterviewDroplet interview) interview.validRaceTypes.AddRange(new[] { "NormalRace", "Mirror" });
		g.SetActive(true);
		return d;
	}

	/// <summary>
	/// The race scene after the finish: the player placed as given, the rest in team order.
	/// </summary>
	public static Interview RaceScene(Droplet interviewWaterfall, int playerPlace)
	{
		GameObject env = new GameObject("Environment");
		env.SetActive(false);
		env.AddComponent<Environment>().surfaces = new SurfaceData[0];
		env.SetActive(true);
		// The racing contexts with their cameras and the player's car; nothing is driven any more.
		GameObject contexts = new GameObject("RacingContextManager");
		contexts.SetActive(false);
		RacingContextManager manager = contexts.AddComponent<RacingContextManager>();
		manager.racingContexts = new List<RacingContext>();
		for (int i = 0; i < 4; i++)
		{
			RacingContext rc = Child(contexts, "RC" + (i + 1), false).AddComponent<RacingContext>();
			rc.playerIndex = i;
			rc.mainCamera = rc.gameObject.AddComponent<Camera>();
			rc.hudCamera = Child(rc.gameObject, "HUDCamera").AddComponent<Camera>();
			rc.racingLine = Child(rc.gameObject, "RacingLine");
			manager.racingContexts.Add(rc);
		}
		manager.activeRacingContexts.Add(manager.SinglePlayer);
		manager.outlineOverlays = new[] { Child(contexts, "Outline") };
		manager.SinglePlayer.vehicle = Child(manager.SinglePlayer.gameObject, "PlayerCar").AddComponent<Vehicle>();
		contexts.SetActive(true);
		Results(playerPlace);
		manager.SinglePlayer.vehicle.raceRecord = TWK.PlayerTeamData.raceRecord;
		Feedback(new GameObject("Feedback"));

		GameObject panel = new GameObject("Interview");
		panel.SetActive(false);
		Interview interview = panel.AddComponent<Interview>();
		interview.interviewTitle = Child(panel, "Title").AddComponent<TextMeshProUGUI>();
		interview.interviewText = Child(panel, "Body").AddComponent<TextMeshProUGUI>();
		interview.opt1Text = Answer(panel, "Opt1", () => interview.AnswerDilemma(1));
		interview.opt2Text = Answer(panel, "Opt2", () => interview.AnswerDilemma(2));
		interview.cameraObject = Child(panel, "InterviewCamera", false);
		interview.cameraObject.AddComponent<Camera>();
		interview.interviewWaterfall = interviewWaterfall;
		panel.SetActive(true);
		return interview;
	}

	static GameObject Answer(GameObject panel, string name, UnityEngine.Events.UnityAction click)
	{
		GameObject button = Child(panel, name);
		button.AddComponent<Button>().onClick.AddListener(click);
		Child(button, "Text").AddComponent<TextMeshProUGUI>();
		return button;
	}

	/// <summary>
	/// The finishing order as the race leaves it: every team's record and last result.
	/// </summary>
	public static void Results(int playerPlace)
	{
		RaceOutcome.inst.Reset();
		List<TeamData> order = new List<TeamData>(TWK.RaceData.teamsInRace);
		order.Remove(TWK.PlayerTeamData);
		order.Insert(playerPlace - 1, TWK.PlayerTeamData);
		foreach (TeamData team in order)
		{
			team.raceRecord = new RaceOutcome.RaceRecord { teamData = team, position = RaceOutcome.inst.records.Count + 1 };
			team.lastResult = team.raceRecord.position;
			RaceOutcome.inst.records.Add(team.raceRecord);
		}
		TWK.LastPlayerResult = playerPlace;
		TWK.RacePosition1 = order[0].UID();
	}

	/// <summary>
	/// The overlay that shows tweets, with its tweet card (head hook, message, name, role).
	/// </summary>
	public static Feedback Feedback(GameObject g)
	{
		Feedback feedback = g.AddComponent<Feedback>();
		feedback.overlayCam = g.AddComponent<Camera>();
		feedback.tweetHook = Child(g, "TweetHook").transform;
		feedback.tweetTemplate = Child(g, "TweetTemplate", false);
		feedback.tweetTemplate.AddComponent<Tweet>();
		Child(feedback.tweetTemplate, "HeadHook");
		foreach (string text in new[] { "Message", "Name", "Role" })
			Child(feedback.tweetTemplate, text).AddComponent<TextMeshProUGUI>();
		return feedback;
	}

	/// <summary>
	/// The pit wall news panel before the race, with its camera, texts and entrance animation.
	/// </summary>
	public static PitWallNews PitWall(Droplet news)
	{
		GameObject g = new GameObject("PitWallNews");
		g.SetActive(false);
		Child(g, "PitWallCamera", false).AddComponent<Camera>();
		PitWallNews panel = g.AddComponent<PitWallNews>();
		panel.newsText = Child(g, "News").AddComponent<TextMeshProUGUI>();
		panel.newsHintTitle = Child(g, "HintTitle").AddComponent<TextMeshProUGUI>();
		panel.entranceAnim = g.AddComponent<Animator>();
		panel.pitWallNewsWaterfall = Drop<PitWallNewsDroplet>("PitWallNewsWaterfall", news);
		g.SetActive(true);
		return panel;
	}

	/// <summary>
	/// The menu scene's canvas with the race events screen under the phone call and dilemma
	/// screens, and the pre-race waterfall object.
	/// </summary>
	public static PreRaceWaterfall MenuScene(Droplet waterfall)
	{
		GameObject canvas = new GameObject("MenuCanvas");
		canvas.SetActive(false);
		Child(canvas, "Screen_Race_Events");
		GameObject phone = Child(canvas, "Dialog_PhoneCall", false);
		phone.AddComponent<PhoneCall>();
		Child(phone, "Text_Body").AddComponent<TextMeshProUGUI>();
		Child(Child(phone, "2 Button Layout"), "Button1").AddComponent<Button>();
		GameObject dilemma = Child(canvas, "Screen_Dilemma", false);
		foreach (string option in new[] { "DilemmaOpt1", "DilemmaOpt2" })
			Child(dilemma, option).AddComponent<TextMeshProUGUI>();
		canvas.AddComponent<MenuStack>();
		canvas.SetActive(true);
		MenuStack.ResetStack("Screen_Race_Events");
		GameObject holder = new GameObject("PreRaceWaterfall") { tag = "PreRaceWaterfall" };
		PreRaceWaterfall pre = holder.AddComponent<PreRaceWaterfall>();
		pre.waterfall = waterfall;
		return pre;
	}

	/// <summary>
	/// The perk screen's list: a display for each perk, hooked up as the screen does, under the
	/// relay that the displays' buttons call.
	/// </summary>
	public static Perks.PerkActivationRelay PerkList(params Perks.Perk[] perks)
	{
		GameObject list = new GameObject("PerkList");
		foreach (Perks.Perk perk in perks)
			PerkDisplay(list, perk.name).HookUp(perk);
		return list.AddComponent<Perks.PerkActivationRelay>();
	}

	/// <summary>
	/// A perk's display, as the perk template prefab holds it: its rect, animator, texts, icons and
	/// the outline a list shows on the selected one.
	/// </summary>
	public static Perks.PerkDisplay PerkDisplay(GameObject parent, string name)
	{
		GameObject g = Child(parent, name);
		g.AddComponent<RectTransform>();
		Perks.PerkDisplay display = g.AddComponent<Perks.PerkDisplay>();
		display.lockedUnlockedOwned = g.AddComponent<Animator>();
		display.titleText = Child(g, "Title").AddComponent<TextMeshProUGUI>();
		display.descriptionText = Child(g, "Description").AddComponent<TextMeshProUGUI>();
		Child(g, "ApplyText").AddComponent<TextMeshProUGUI>();
		foreach (string image in new[] { "Img_Eng", "Img_Com", "Img_Pit", "Img_Perk_Icon" })
			Child(g, image).AddComponent<Image>();
		Child(g, "Img_Outline_SELECTED");
		return display;
	}

	public static GameObject Screen(string name)
	{
		return MyExtensions.FindEvenInactive(name);
	}

	public static string Top { get { return MenuStack.inst.stack[MenuStack.inst.stack.Count - 1].name; } }

	/// <summary>
	/// Answers the open phone call as its buttons do, and waits for the call to close.
	/// </summary>
	public static void Call(int outcome)
	{
		TWK.CallOutcome = outcome;
		Wait(2.5f);
	}

	public static void Wait(float seconds)
	{
		StandInEngine.Steps((int)(seconds * 60) + 2);
	}

	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		g.SetActive(active);
		return g;
	}
}
