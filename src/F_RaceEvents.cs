/*
 * Defines the career-mode menu states around the race events globe and the pre-race screens; each
 * class is a Flow that shows a menu screen or dialog when constructed and answers named packets in
 * Message. Message returns this to stay put, a new Flow to go deeper, or, after popping its menu,
 * returnTo.Resume() to hand control back to the state that created it. Most states offer the
 * packet to EnterFlow.HeaderButtons before their own cases. F_RaceEventsScreen picks one opening
 * animation: promotion then new-season card, new-season card alone, or a plane flight to the next
 * globe location. All of these states share game state through the global TWK and CONT values
 * rather than through fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Career hub state on the globe screen. The constructor compares the stored displayed season and
/// displayed progress with the real tier progress, so each opening animation plays only once for
/// the progress it announces.
/// </summary>
public class F_RaceEventsScreen : Flow
{
	Flow returnTo;
	GlobeControl globe;
	ScreenRaceEvents scrn;
	private bool lockInput = false;

	public F_RaceEventsScreen(Flow from, bool showPromotionAnim = false)
	{
		//are we at the end of the season?
		int num = CONT.Tier.seasonProgress / CONT.Tier.seasonLength  + 1;
		// num is the 1-based season being played: with seasonLength 6 and seasonProgress 12, num =
		// 12 / 6 + 1 = 3, and 12 % 6 == 0 marks a season boundary. seasonLength must be nonzero,
		// or the division throws.
		if (CONT.Tier.seasonProgress % CONT.Tier.seasonLength == 0 && CONT.Tier.displayedSeason < num)
		{
			// At a season boundary that hasn't been shown yet, the globe selection goes back to
			// the first location.
			TWK.GlobeSelectedLoc = 0;
		}

		// Set to 1 only after the first season and only while the league number is above the
		// highest unlocked league; otherwise 0.
		TWK.IsRepeatSeason = (num > 1 && TWK.LeagueNumber > TWK.MaxLeagueUnlocked) ? 1 : 0;

		//Give out title when finishing a season
		if (num > 1 || TWK.MaxLeagueUnlocked < 5)
		{
			// Runs on every construction that meets the condition, not only at a season boundary.
			TrophyCabinet.Award("FinishSeason");
		}

		returnTo = from;
		CareerData.Save();

		// Hints stay off while the screen is set up. Each branch below turns them back on: the
		// flight and plain branches at once, the card branches only after the card closes.
		TWK.FtueHintsEnabled = 0;
		CareerData.RefreshTweaks();
		// scrn and globe must be set before any coroutine below starts, because all three
		// coroutines read them.
		scrn = MenuStack.SHideAndPush("Screen_Race_Events").GetComponent<ScreenRaceEvents>();
		globe = scrn.globe;
		UISettings.uiWantsMouse = true;

		//Play any flying animations needed
		if (showPromotionAnim)
		{
			StartCoroutine(ShowPromotionAnim());
			// Catching displayedProgress up here stops ShouldFlyToNewLocation from starting a
			// flight on a later visit for this same progress.
			CONT.Tier.displayedProgress = CONT.Tier.seasonProgress;
		}
		else if (CONT.Tier.seasonProgress % CONT.Tier.seasonLength == 0 && CONT.Tier.displayedSeason < num && (num > 1 || TWK.LeagueNumber < 5))
		{
			// The same boundary test as above, plus num > 1 or a league below 5. This skips the
			// card for the first season of league 5. displayedSeason is raised before the card
			// starts, so the card shows once per season.
			CONT.Tier.displayedSeason = num;
			StartCoroutine(ShowNewSeasonCard());
		}
		else
		{
			if (ShouldFlyToNewLocation())
			{
				//F_GameModeInCareer turns this off
				TWK.FtueHintsEnabled = 1;
				StartCoroutine(ShowFlightAnim());
			}
			else
			{
				TWK.FtueHintsEnabled = 1;
			}
		}

		// Career perks are applied on every construction, after whichever animation was started.
		Perks.PerkRegistry.inst.ApplyCareerPerks();
	}

	/// <summary>
	/// True only when the shown progress is behind the real progress and the league is not above
	/// the highest unlocked league.
	/// </summary>
	bool ShouldFlyToNewLocation()
	{
		//Dont show the animation when we're fake locked in tier 5
		if (TWK.LeagueNumber > TWK.MaxLeagueUnlocked)
		{
			return false;
		}

		return CONT.Tier.displayedProgress < CONT.Tier.seasonProgress;
	}

    /// <summary>
    /// Plane flight from the previous location to the next. It shrinks the car, advances the globe
    /// selection, flies for four seconds with rising engine sound, grows the car back, and
    /// re-enables Continue. Input stays blocked through TWK.BlockInput from the hint wait until the
    /// car is full size again.
    /// </summary>
    IEnumerator ShowFlightAnim()
    {
        //set the .tweaks marker
        TWK.GlobeLocationEvents = -2;
		var continueButton = scrn.continueButton;
		// Continue is disabled so the race can't be entered mid-flight; it is re-enabled once the
		// car has grown back.
		continueButton.interactable = false;
        scrn.continueHint.SetActive(false);
        //Wait for the UI to lay itself out correctly after the menu transition, then wait until the hints are no longer showing
		yield return null; //Needed for this to trigger directly after previous screen disappears
        yield return new WaitUntil(() => !FtueHintVisible.Currently);
        //but while we do, dont let player click on the globe and duplicate this!
        TWK.BlockInput = 1;
        yield return new WaitForSeconds(1f);

        // The sound starts at volume 0 and is raised frame by frame in the flight loop.
        NoiseHandle jetNoise = NoiseHandle.Obtain(scrn.gameObject, "JumboEngine_UI", false).Volume(0).Play();
        // Wait a short moment, then start the scaling down of the player's car at their current location while the plane is still on the ground.
        float time = 0;

        // The start location must be captured before SelectNextLocation, since nextLoc below is
        // read from the same CONT.CurrentLocation afterwards.
        GlobeLocation prevLoc = CONT.CurrentLocation;
        Transform carToScale = scrn.locationCar.transform.GetChild(0);
        // Scale drops by 10% per frame: from 1 it takes 44 frames to fall below 0.01 (0.9^44 ≈
        // 0.0097).
        while (carToScale.localScale.x > 0.01f)
        {
            carToScale.localScale = carToScale.localScale * 0.9f;
            yield return null;
        }

        //We need the globe to select the next location so that local car car the arrow are correctly aligned.
        globe.SelectNextLocation();

        TWK.GlobeLocationEvents = -1; //Simulate pre-flight-animation preparation.

        GlobeLocation nextLoc = CONT.CurrentLocation;
        scrn.flagPreview.sprite = nextLoc.flagSprite;
        globe.planeAnim.transform.position = prevLoc.transform.position;
        // The plane's distance from the globe centre is kept so that every interpolated point
        // below can be pushed back out to the surface.
        float origDistToCenter = prevLoc.transform.localPosition.magnitude;

        //turn plane to align with line to destination
        Vector3 planePos = globe.plane.transform.position;
        Vector3 destinationPos = nextLoc.transform.position;
        // Point the plane at the destination, then clear the local x and z angles so only the turn
        // about the local up axis remains and the plane doesn't pitch or roll.
        globe.plane.transform.forward = (destinationPos - planePos);
        Vector3 cleanRot = globe.plane.transform.localEulerAngles;
        cleanRot.x = 0f;
        cleanRot.z = 0f;
        globe.plane.transform.localEulerAngles = cleanRot;
        globe.planeAnim.Play("PlaneRide");
        globe.planeAnim.GetComponentInChildren<TrailRenderer>().emitting = true;

        // The globe animator is frozen here and then driven frame by frame through its speed, so
        // its motion follows the same easing as the plane.
        scrn.globeAnimator.speed = 0;
        float newSmoothTime = 0f;
        while (time < 4f)
        {
            yield return null;
            time += Time.deltaTime;

            //Volume and pitch increases over animation
            float vol = Mathf.Clamp01(time * 0.5f);
            float pitch = 0.25f + vol * 0.75f;
            jetNoise.Volume(vol).Pitch(pitch);

            //Move the plane smoothly from A to B.  time = 0 should orbit A, time = 4s should orbit B.
            float rawOldTime = time * 0.25f; // 1s = 90degrees = 0.25 of a circle. 4s = 1 rev = 360degrees.
            // Cosine ease-in-out from 0 to 1 over four seconds: t = 0 gives cos(π) → 0, t = 2
            // gives cos(π/2) → 0.5, and t = 4 gives cos(0) → 1.
            float targetSmoothTime = (Mathf.Cos(Mathf.PI - rawOldTime * Mathf.PI) * 0.5f + 0.5f);
            // speed × deltaTime equals 0.26 × this frame's eased step. The steps add up to the
            // eased total of 1, so across the flight the animator advances about 0.26 seconds of
            // its clip, faster in the middle than at the ends.
            scrn.globeAnimator.speed = 0.26f * (targetSmoothTime - newSmoothTime) / Time.deltaTime;
            newSmoothTime = targetSmoothTime;

            Vector3 lerpedPoint = Vector3.Lerp(prevLoc.transform.localPosition, nextLoc.transform.localPosition, targetSmoothTime);
            // The straight-line blend between the two local positions is rescaled to the original
            // radius, so the plane travels over the globe's surface rather than through it.
            globe.planeAnim.transform.localPosition = lerpedPoint.normalized * origDistToCenter;
            // The plane's up is the world direction of that point from the globe centre, so it
            // stays upright on the surface.
            globe.planeAnim.transform.up = globe.planeAnim.transform.parent.TransformDirection(lerpedPoint);

            //turn plane to align with line to destination
            planePos = globe.plane.transform.position;
            destinationPos = nextLoc.transform.position;
            globe.plane.transform.forward = (destinationPos - planePos);
            cleanRot = globe.plane.transform.localEulerAngles;
            cleanRot.x = 0f;
            cleanRot.z = 0f;
            globe.plane.transform.localEulerAngles = cleanRot;
        }

        scrn.globeAnimator.speed = 1;
        // The engine sound fades over two seconds and is then handed back.
        jetNoise.Decay(2f);
        jetNoise.Release();

        // Each frame closes 10% of the gap to full scale. From about 0.01 this takes about 44
        // frames to pass 0.99; the scale is then snapped to exactly one.
        while (carToScale.localScale.x < 0.99f)
        {
            carToScale.localScale = Vector3.Lerp(carToScale.localScale, Vector3.one, 0.1f);
            yield return null;
        }

        carToScale.localScale = Vector3.one;
        // Catching up displayedProgress here stops the flight from replaying on the next
        // construction.
        CONT.Tier.displayedProgress = CONT.Tier.seasonProgress;
        TWK.BlockInput = 0;
        scrn.continueHint.SetActive(true);
        continueButton.interactable = true;
        yield return new WaitForSeconds(2f);
		// The trail keeps emitting for two seconds after control returns, then stops.
		globe.planeAnim.GetComponentInChildren<TrailRenderer>().emitting = false;
    }

    TweenRunner tween;
    /// <summary>
    /// Shows the hidden dummy tier button for the current league and plays its unlock on animator
    /// layer 1, with input blocked. After two seconds it hides the button and goes on to the
    /// new-season card, flagged as a tier unlock.
    /// </summary>
    private IEnumerator ShowPromotionAnim()
    {
        TWK.BlockInput = 1;
        GameObject parentObject = GameObject.Find("Buttons_Tier_Select_DUMMIES").FindInChildren("Parent");
        parentObject.SetActive(true);
        // The name carries the league number, e.g. league 3 gives "Button_RaceTier 3".
        GameObject fakeButton = parentObject.FindInChildren("Button_RaceTier " + TWK.LeagueNumber);
        fakeButton.SetActive(true);
        yield return new WaitForSeconds(0.5f);
		Animator reveal = fakeButton.GetComponent<Animator>();
		reveal.Play("Unlocked", 1);
        yield return new WaitForSeconds(1.5f);
        fakeButton.SetActive(false);
        parentObject.SetActive(false);

        TWK.BlockInput = 0;
        CONT.Tier.displayedSeason = 1; //Only show the new season card once
        StartCoroutine(ShowNewSeasonCard(true));
    }

    /// <summary>
    /// Prepares three livery previews and shows the new-season card. It waits until
    /// TWK.NewSeasonCard goes back to 0, which this method never does itself. Only then are hints
    /// re-enabled and the tier buttons, location video and flag refreshed.
    /// </summary>
    private IEnumerator ShowNewSeasonCard(bool tierUnlocked = false)
	{
        //Prepare the animation of team liveries to be previewed
        TeamData[] teams = new TeamData[9];

        // Requires teamsInRace to hold at least nine teams; only the first nine are copied before
        // the shuffle.
        for (int i = 0; i < 9; i++)
        {
            teams[i] = TWK.RaceData.teamsInRace[i];
        }
        teams.Shuffle(Time.frameCount, 100);

        // Shuffled slots 1 to 3 go into the boxes "EraPrev1" to "EraPrev3"; slot 0 is not used.
        for (int i = 1; i <= 3; i++)
        {
            SlotCarAppearance appearance = new SlotCarAppearance();
            Context.Box("EraPrev" + i, appearance);

            TeamData team = teams[i];

            // The team car's chassis mesh is the lookup key: x gives the body shell and y its
            // pattern.
            Vector2Int bodyData = UpgradeTree.inst.chassisMeshToBodyshellIndex[team.carTemplate.FindInChildren("Car_chasis").GetComponent<MeshFilter>().sharedMesh];
            appearance.bodyShell = bodyData.x;
            appearance.bodyShellPattern = bodyData.y;
            appearance.liveryA = team.teamCol1;
            appearance.liveryB = team.teamCol2;
            appearance.sponsorA = 999; //Note: This should be equal to UpgradeTree.inst.spawns.Count, and not equal to the last spawnpoint index on this body shell.
        }

        // Any progress already made in the tier chooses the repeat-season welcome; zero progress
        // chooses the new-season welcome.
        if (CONT.Tier.seasonProgress > 0)
        {
            TWK.NewSeasonMessage = MyExtensions.Loc("[REPEAT_SEASON_WELCOME]");
        }
        else
        {
            TWK.NewSeasonMessage = MyExtensions.Loc("[NEW_SEASON_WELCOME]");
        }

		scrn.continueHint.SetActive(true);
		scrn.continueButton.interactable = true;

        TWK.NewSeasonCard = 1;

        // The value is set again after each wait below, so it still holds when the card closes.
        TWK.GlobeLocationEvents = -1;
        yield return null;

        //lock the world event that we play
        TWK.GlobeLocationEvents = -1;

		yield return new WaitUntil( () => TWK.NewSeasonCard == 0 );


        //lock the world event that we play
        TWK.GlobeLocationEvents = -1;

        TWK.FtueHintsEnabled = 1;

		if (tierUnlocked)
		{
			// Only the promotion path passes tierUnlocked, so only it raises this flag.
			TWK.FirstTimeTierUnlocked = 1;
		}

        scrn.RefreshTierButtons();
		scrn.ShowLocationVideo(CONT.CurrentLocation.locName);

		//Need to update world map flag now they have flown to their correct location
		var loc = CONT.CurrentLocation;
        scrn.flagPreview.sprite = loc.flagSprite;

    }

    /// <summary>
    /// While lockInput is set, every packet is swallowed. Otherwise header buttons are tried first.
    /// Each exit clears HintsActive. MenuPop pops the screen and opens F_GameModeInCareer instead
    /// of resuming returnTo.
    /// </summary>
    public override Flow Message(Packet pack)
    {
        if (lockInput)
        {
            return this;
        }

        Flow flow;
        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        switch (pack.name)
        {
            case "GoToMenu_Screen_PreRace_Upgrades":
                TWK.HintsActive = 0;
                return new F_UpgradeHub(this);
            case "GoToMenu_Dialog_Promotion":
                TWK.HintsActive = 0;
                return new F_ShowPromotion();
            case "Continue":
                TWK.HintsActive = 0;
                return new F_PreRaceConfirm(this);
            case "MenuPop":
                TWK.HintsActive = 0;
                MenuStack.SPop();
                return new F_GameModeInCareer();
        }

        return base.Message(pack);
    }

    public override Flow Resume(Packet pack)
    {
        Debug.Log("F_RaceEventsScreen RESUME");
        // Resume can run before the constructor has set globe, which is why globe is checked; when
        // set, the whole globe is redrawn on return from a child state.
        if (globe != null)
        {
            globe.RefreshAll(true);
        }
        return this;
    }
}

/// <summary>
/// Confirmation dialog shown on top of the events screen. It ends by closing (polled in Pump) or by
/// the EnterRace packet.
/// </summary>
public class F_PreRaceConfirm : Flow
{
    Flow returnTo;
    GameObject dialog;

    public F_PreRaceConfirm(Flow from)
    {
        returnTo = from;
        dialog = MenuStack.SPush("Dialog_Race_Confirmation");
    }

    public override Flow Pump()
    {
        // The dialog reports cancellation by deactivating itself. Pump checks for that on each
        // call, then pops the dialog and resumes the caller.
        if (!dialog.activeSelf)
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Pump();
    }

    public override Flow Message(Packet pack)
    {
        if (pack.name == "EnterRace")
        {
            MenuStack.SPop();
            // The waterfall gets returnTo, the screen that opened this dialog, rather than this
            // dialog, so the race later returns there.
            return new F_PreRaceWaterfall(returnTo);
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Runs the pre-race waterfall coroutine on the scene object tagged "PreRaceWaterfall", then enters
/// the race once that object sends "WaterfallDone". An object with that tag must exist in the
/// scene, or the lookup in the constructor is null.
/// </summary>
public class F_PreRaceWaterfall : Flow
{
    Flow returnTo;

    public F_PreRaceWaterfall(Flow from)
    {
        returnTo = from;

        var waterfall = GameObject.FindGameObjectWithTag("PreRaceWaterfall").GetComponent<PreRaceWaterfall>();
        waterfall.StartCoroutine(waterfall.CheckWaterfall());
    }

    public override Flow Message(Packet pack)
    {
        if (pack.name == "WaterfallDone")
        {
            return MoveOn();
        }

        return base.Message(pack);
    }

    private Flow MoveOn()
    {
        return EnterFlow.EnterRace(returnTo);
    }
}

/// <summary>
/// Trophy totals screen, opened on the tab for the current league.
/// </summary>
public class F_TrophyTotalsScreen : Flow
{
    Flow returnTo;

    public F_TrophyTotalsScreen(Flow from)
    {
        returnTo = from;
        //Default this to our current tier:
        TWK.TrophyTab = TWK.LeagueNumber;
        MenuStack.SHideAndPush("Screen_Trophy_Totals");

        UISettings.uiWantsMouse = true;
    }

    public override Flow Message(Packet pack)
    {
        // This screen's own menu request is answered before the header buttons, so a second trophy
        // screen is never stacked on this one.
        if (pack.name == "GoToMenu_Screen_Trophy_Totals")
        {
            //We're in a trophy sub-screen / dialog, dont go there!
            return this;
        }
        else if (pack.name == "GoToMenu_Screen_PreRace_Upgrades")
        {
            // Switching to upgrades replaces this screen and passes on the original returnTo, so
            // backing out of the hub skips this screen.
            MenuStack.SPop();
            return new F_UpgradeHub(returnTo);
        }

        Flow flow;
        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        if (pack.name == "MenuPop")
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }

    public override Flow Pump()
    {
        return base.Pump();
    }
}

/// <summary>
/// Multiplayer lobby. TWK.MultiplayerCars is 1 while this screen is showing: it is set here and
/// again on Resume, and cleared when moving to options or leaving.
/// </summary>
public class F_MultiplayerScreen : Flow
{
    Flow returnTo;

    public F_MultiplayerScreen(Flow from)
    {
        TWK.MultiplayerCars = 1;
        CareerData.RefreshTweaks();
        returnTo = from;
        MenuStack.SHideAndPush("Screen_Multiplayer");
        UISettings.uiWantsMouse = true;
    }

    public override Flow Message(Packet pack)
    {
        Flow flow;
        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        switch (pack.name)
        {
            case "GoToMenu_Screen_Multiplayer_Options":

                // All four slots are checked: any slot with a team whose driver is not ready keeps
                // the lobby open. For example, teams in slots 0 and 2 with slot 2 not ready return
                // this. Empty slots are ignored.
                for (int i = 0; i < 4; i++)
                {
                    if(CONT.Multiplayer.playerTeamData[i] != null ) {
                        if (CONT.Multiplayer.driverReady[i] == 0) { 
                            return this;
                        }
                    }
                }

                CONT.Multiplayer.ComputePlayerColours();
                TWK.MultiplayerCars = 0;
                return new F_MultiplayerOptionsScreen(this);

            case "MenuPop":
                MenuStack.SPop();
                TWK.InMultiplayerMode = 0;
                TWK.MultiplayerCars = 0;

                // The options screen builds this state with a null returnTo in its own fallback;
                // in that case leaving goes to F_GameModeInCareer.
                if (returnTo != null)
                {
                    return returnTo.Resume();
                }
                else
                {
                    return new F_GameModeInCareer();
                }
        }

        return base.Message(pack);
    }

    public override Flow Pump()
    {
        return base.Pump();
    }

    public override Flow Resume(Packet pack)
    {
        TWK.MultiplayerCars = 1;
        return this;
    }
}

/// <summary>
/// Multiplayer options. Championship progress is loaded before the screen is pushed, and
/// championship perks are applied both here and again just before the race starts.
/// </summary>
public class F_MultiplayerOptionsScreen : Flow
{
    Flow returnTo;

    public F_MultiplayerOptionsScreen(Flow from)
    {
        CONT.Multiplayer.LoadChampProgress();
        returnTo = from;
        MenuStack.SHideAndPush("Screen_Multiplayer_Options");
        UISettings.uiWantsMouse = true;
        //Refresh all perks
        Perks.PerkRegistry.inst.ApplyChampionshipPerks();
    }

    public override Flow Message(Packet pack)
    {
        Flow flow;
        flow = EnterFlow.HeaderButtons( this, pack );
        if (flow != null) { return flow; }

        switch (pack.name)
        {
            case "GoToMenu_Screen_Multiplayer_Leaderboard":
                // A ChampOrCustom of 0 opens the championship leaderboard; any other value opens
                // the general one.
                switch (TWK.ChampOrCustom)
                {
                    case 0: return new F_MultiplayerChampLeaderboards(this);
                    default: return new F_MultiplayerLeaderboards(this);
                }
            case "Continue":
                //Refresh all perks
                Perks.PerkRegistry.inst.ApplyChampionshipPerks();
                return EnterFlow.PrototypeMultiplayerRace();
            case "MenuPop":
                MenuStack.SPop();

                if (returnTo != null)
                {
                    return returnTo.Resume();
                }
                else
                {
                    return new F_MultiplayerScreen(null);
                }
        }

        return base.Message(pack);
    }

    public override Flow Pump()
    {
        return base.Pump();
    }
}

/// <summary>
/// Read-only leaderboard screen; its only own action is MenuPop back to the caller.
/// </summary>
public class F_MultiplayerLeaderboards : Flow
{
    Flow returnTo;

    public F_MultiplayerLeaderboards(Flow from)
    {
        returnTo = from;
        MenuStack.SHideAndPush("Screen_Multiplayer_Leaderboard");
        UISettings.uiWantsMouse = true;
    }

    public override Flow Message(Packet pack)
    {
        if (pack.name == "MenuPop")
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Championship leaderboard screen; its only own action is MenuPop back to the caller.
/// </summary>
public class F_MultiplayerChampLeaderboards : Flow
{
    Flow returnTo;

    public F_MultiplayerChampLeaderboards(Flow from)
    {
        returnTo = from;
        MenuStack.SHideAndPush("Screen_Champ_Leaderboard");
        UISettings.uiWantsMouse = true;
    }

    public override Flow Message(Packet pack)
    {
        if (pack.name == "MenuPop")
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Upgrade hub. It saves career data on every way out that pops its screen, and it opens the
/// upgrade tree and body shell screens as children.
/// </summary>
public class F_UpgradeHub : Flow
{
    Flow returnTo;

    public F_UpgradeHub(Flow from)
    {
        TWK.ShowUpgradeContinue = 0;
        returnTo = from;
        MenuStack.SHideAndPush("Screen_PreRace_Upgrades");
    }

    public override Flow Message(Packet pack)
    {
        // A request for this same screen arrives while a dialog is open over it, so it is ignored
        // rather than stacking another hub.
        if (pack.name == "GoToMenu_Screen_PreRace_Upgrades")
        {
            //We're in a dialog, dont go there!
            return this;
        }
        else if (pack.name == "GoToMenu_Screen_Trophy_Totals")
        {
            // The trophy screen replaces the hub and receives the hub's returnTo, so the two
            // screens swap without growing the stack.
            MenuStack.SPop();
            CareerData.Save();
            return new F_TrophyTotalsScreen(returnTo);
        }

        Flow flow;
        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        switch (pack.name)
        {
            // MenuPop and the home request are handled the same way: both pop, save and resume the
            // caller.
            case "MenuPop":
            case "GoToMenu_Screen_Home":
                TWK.HintsActive = 0;
                MenuStack.SPop();
                CareerData.Save();
                return returnTo.Resume();
            case "GoToMenu_Screen_Upgrade_Tree":
                return new F_UpgradeTree(this);
            case "GoToMenu_Screen_Bodyshell":
                return new F_BodyShell(this);
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Upgrade tree screen. UpgradeFinished is cleared each time it opens.
/// </summary>
public class F_UpgradeTree : Flow
{
    Flow returnTo;

    public F_UpgradeTree(Flow from)
    {
        returnTo = from;
        TWK.UpgradeFinished = 0;
        MenuStack.SHideAndPush("Screen_Upgrade_Tree");
    }

    public override Flow Message(Packet pack)
    {
        Flow flow;
        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        if (pack.name == "MenuPop")
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Body shell screen. It relays "TriggerMeIn" when it opens or is resumed, and "TriggerMeOut" on
/// each way out it handles, including a header-button jump.
/// </summary>
public class F_BodyShell: Flow
{
    Flow returnTo;

    public F_BodyShell(Flow from)
    {
        returnTo = from;
        MenuStack.SHideAndPush("Screen_Bodyshell");

		ActionRelay.Invoke("TriggerMeIn");

    }

    public override Flow Message(Packet pack)
    {
        Flow flow;
        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { 
			ActionRelay.Invoke("TriggerMeOut");
			return flow; 
		}

        if (pack.name == "MenuPop")
        {
			ActionRelay.Invoke("TriggerMeOut");
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }

    public override Flow Resume(Packet pack)
    {
        ActionRelay.Invoke("TriggerMeIn");
        return this;

    }
}

public class F_ViewSeasonLeaderboard : Flow
{
    Flow returnTo;

    /// <summary>
    /// After this loop every team's previous points equal its current points, so the leaderboard
    /// shows no pending change.
    /// </summary>
    public F_ViewSeasonLeaderboard(Flow from)
    {
        returnTo = from;

        //This "prev" value is already set to current when the player's totals are set in F_RaceResults
        foreach (TeamData team in TWK.RaceData.teamsInRace)
        {
            team.prevChampionshipPoints = team.championshipPoints;
        }

        MenuStack.SHideAndPush("Screen_Season_Leaderboard");
    }

    public override Flow Message(Packet pack)
    {
        Flow flow;

        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        if (pack.name == "MenuPop")
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// League view with a results panel that steps through the current tier's grand prix list. fixture
/// indexes curTierGPs, and Next and Prev wrap at both ends.
/// </summary>
public class F_ViewLeague : Flow
{
    Flow returnTo;

    Screen_LeagueView scr_League;
    Screen_ResultsView scr_Results;

    int fixture;

    List<string> curTierGPs;

    public F_ViewLeague(Flow from)
    {
        returnTo = from;
        TWK.ResultsTab = "Championship";

        curTierGPs = WorldEventsLibrary.Inst.gpEventsPerTier[TWK.League];
        fixture = 0;

        // The results open on the current world event's grand prix when it is in this tier's list;
        // otherwise on the first entry. The list must not be empty, since entry 0 is read below.
        if (CONT.WorldEvent != null)
        {
			for (int i = 0; i < curTierGPs.Count; i++)
			{
				if (curTierGPs[i].Equals(CONT.WorldEvent.keyId))
				{
					fixture = i;
					break;
				}
			}
		}
		scr_League = MenuStack.SHideAndPush("Screen_League").GetComponent<Screen_LeagueView>();
        // The results view is taken from the same object as the league view.
        scr_Results = scr_League.GetComponent<Screen_ResultsView>();
        scr_Results.PopulateResultsPanel(curTierGPs[fixture]);

        scr_League.PopulateChampionshipPanel();
    }

    public override Flow Message(Packet pack)
    {
        Flow flow;

        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        switch (pack.name)
        {
            case "MenuPop":
                MenuStack.SPop();
                return returnTo.Resume();
            case "ShowDriverDetails":
                return new F_ShowDriverDetails(this);
            case "GoToMenu_Screen_League_Ladder":
                return new F_ViewLeagueLadder(this);
            case "NextFixture":
                {
                    // With 5 fixtures, fixture 4 steps to (4 + 1) % 5 = 0.
                    fixture = (fixture + 1) % curTierGPs.Count;
                    scr_Results.PopulateResultsPanel(curTierGPs[fixture]);
                    return this;
                }

            case "PrevFixture":
                {
                    // The count is added before subtracting so the value never goes negative: with
                    // 5 fixtures, fixture 0 steps to (0 + 5 - 1) % 5 = 4.
                    fixture = (fixture + curTierGPs.Count - 1) % curTierGPs.Count;
                    scr_Results.PopulateResultsPanel(curTierGPs[fixture]);
                    return this;
                }
        }

        return base.Message(pack);
    }
}

/// <summary>
/// League ladder screen that scrolls so the current league's entry is on screen.
/// </summary>
public class F_ViewLeagueLadder : Flow
{
    GameObject scrn;
    Flow returnTo;

    public F_ViewLeagueLadder(Flow from)
    {
        returnTo = from;
        scrn = MenuStack.SHideAndPush("Screen_League_Ladder");
        TWK.LeagueLadderFooter = 0;
        // The entry is found by name, e.g. league value 2 gives "League_Ladder_2".
        var listItem = scrn.transform.FindInChildren("League_Ladder_" + TWK.League).GetComponent<SnappingListEntry>();
        //Snap the view so this item is on screen
        listItem.snapPlease = true;
        //Scroll to not only show this item, but to put it somewhere sensible on screen
        listItem.mePlease = true;
    }

    public override Flow Message(Packet pack)
    {
        if (pack.name == "MenuPop")
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Team details dialog. Pump copies the helmet setting into the "Rival" context box on every call,
/// so a change shows at once.
/// </summary>
public class F_ShowDriverDetails : Flow
{
    Flow returnTo;
    ContextBox rival;

    public F_ShowDriverDetails(Flow from)
    {
        returnTo = from;
        MenuStack.Push("Dialog_Team_Details");
        rival = ContextBox.Get("Rival");
    }

    public override Flow Pump()
    {
        // true only when TWK.Helmet is exactly "On".
        rival["ShowHelmet"] = TWK.Helmet == ("On");
        return base.Pump();
    }

    public override Flow Message(Packet pack)
    {
        switch (pack.name)
        {
            case "MenuPop":
                MenuStack.SPop();
                return returnTo.Resume();
            case "GoToMenu_Dialog_Team_Compare":
                return new F_CompareTeams(this);
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Team comparison dialog. Pump copies the same helmet setting into both the "Player" and "Rival"
/// context boxes on every call.
/// </summary>
public class F_CompareTeams : Flow
{
    Flow returnTo;
    ContextBox rival;
    ContextBox player;

    public F_CompareTeams(Flow from)
    {
        returnTo = from;
        MenuStack.SHideAndPush("Dialog_Team_Compare");

        rival = ContextBox.Get("Rival");
        player = ContextBox.Get("Player");
    }

    public override Flow Pump()
    {
        bool gotHelmet = TWK.Helmet == ("On");

        player["ShowHelmet"] = gotHelmet;
        rival["ShowHelmet"] = gotHelmet;

        return base.Pump();
    }

    public override Flow Message(Packet pack)
    {
        if (pack.name == "MenuPop")
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Staff selection. The three role info requests share F_StaffRoleInfo and differ only in the
/// dialog name passed in.
/// </summary>
public class F_StaffSelect : Flow
{
    Flow returnTo;

    public F_StaffSelect(Flow from)
    {
        returnTo = from;
        MenuStack.SHideAndPush("Screen_Staff_Select");
    }

    public override Flow Message(Packet pack)
    {
        Flow flow;
        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        switch (pack.name)
        {
            case "GoToMenu_Dialog_Engineer_Info":
                return new F_StaffRoleInfo("Dialog_Engineer_Info", this);
            case "GoToMenu_Dialog_Commercial_Info":
                return new F_StaffRoleInfo("Dialog_Commercial_Info", this);
            case "GoToMenu_Dialog_PitCrew_Info":
                return new F_StaffRoleInfo("Dialog_PitCrew_Info", this);
            case "GoToMenu_Screen_Staff":
                return new F_ViewStaff(this);
            case "MenuPop":
                MenuStack.SPop();
                return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Shows whichever dialog name it is given and returns to the caller on MenuPop.
/// </summary>
public class F_StaffRoleInfo : Flow
{
    Flow returnTo;

    public F_StaffRoleInfo(string scrnName, Flow from)
    {
        returnTo = from;
        MenuStack.Push(scrnName);
    }

    public override Flow Message(Packet pack)
    {
        Flow flow;

        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        if (pack.name == "MenuPop")
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Staff screen, reached from staff selection.
/// </summary>
public class F_ViewStaff : Flow
{
    Flow returnTo;

    public F_ViewStaff(Flow from)
    {
        returnTo = from;
        MenuStack.SHideAndPush("Screen_Staff");
    }

    public override Flow Message(Packet pack)
    {
        Flow flow;

        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        if (pack.name == "MenuPop")
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Contract dialog; its only own action is MenuPop back to the caller.
/// </summary>
public class F_ViewStaffContract : Flow
{
    Flow returnTo;

    public F_ViewStaffContract(Flow from)
    {
        returnTo = from;
        MenuStack.Push("Dialog_Contract");
    }

    public override Flow Message(Packet pack)
    {
        if (pack.name == "MenuPop")
        {
            MenuStack.SPop();
            return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Race roster screen, which leads on to the pre-race car screen.
/// </summary>
internal class F_RaceRoster : Flow
{
    Flow returnTo;

    public F_RaceRoster(Flow from)
    {
        returnTo = from;
        MenuStack.SHideAndPush("Screen_Race_Roster");
    }

    public override Flow Message(Packet pack)
    {
        Flow flow;

        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        switch (pack.name)
        {
            case "MenuPop":
                MenuStack.SPop();
                return returnTo.Resume();
            case "GoToMenu_Screen_PreRace_Car":
                return new F_PreRaceCar(this);
        }

        return base.Message(pack);
    }
}


/// <summary>
/// Pre-race car setup. Its child states (downforce, track info, strategy, tyres) open dialogs
/// through the public scrn and return with returnTo.Resume() without popping the menu stack. Resume
/// then calls ShowMainScreen to leave the dialog.
/// </summary>
internal class F_PreRaceCar : Flow
{
    Flow returnTo;

    public Screen_PreRaceCar scrn;

    public F_PreRaceCar(Flow from)
    {
        returnTo = from;
        scrn = MenuStack.SHideAndPush("Screen_PreRace_Car").GetComponent<Screen_PreRaceCar>();
    }

    public override Flow Message(Packet pack)
    {
        Flow flow;
        flow = EnterFlow.HeaderButtons(this, pack);
        if (flow != null) { return flow; }

        switch (pack.name)
        {
            case "MenuPop":
                TWK.HintsActive = 0;
                MenuStack.SPop();
                return returnTo.Resume();
            case "GoToMenu_Dialog_PreRace_Tyres":
                // Tyre and fuel dialogs open only under strategy 3, the custom choice. Under any
                // other strategy the break passes the packet on to base.Message.
                if (CurrentStrategy == 3)
                {
                    return new F_PreRaceTyres(this);
                }
                break;
            case "GoToMenu_Dialog_PreRace_Fuel":
                if (CurrentStrategy == 3)
                {
                    return new F_PreRaceFuel(this);
                }
                break;
            case "Info":
                return new F_TrackInfo(this);
            case "GoToMenu_Dialog_Downforce":
                return new F_PreRaceDownforce(this);
            case "PitStrategyDialog":
                return new F_PreRaceStrategy(this);
            case "EnterRace":
                return new F_PreRaceWaterfall(this);
        }

        return base.Message(pack);
    }

    /// <summary>
    /// Strategies are stored per league with a zero-based index, so league 1 reads element 0.
    /// </summary>
    private int CurrentStrategy
    {
        get
        {
            return CONT.ActiveTrackData.selectedStrategies[TWK.LeagueNumber - 1];
        }
    }

    public override Flow Resume(Packet pack)
    {
        scrn.ShowMainScreen();
        return this;
    }
}

/// <summary>
/// Aero dialog. Both wing values are saved on entry; Cancel restores them, while Confirm and
/// MenuPop keep the edits.
/// </summary>
internal class F_PreRaceDownforce : Flow
{
    F_PreRaceCar returnTo;

    int originalFrontWing;
    int originalRearWing;

    public F_PreRaceDownforce(F_PreRaceCar from)
    {
        originalFrontWing = TWK.FrontWing;
        originalRearWing = TWK.RearWing;
        returnTo = from;
        from.scrn.ShowAeroDialog();
    }

    public override Flow Message(Packet pack)
    {
        switch (pack.name)
        {
            case "MenuPop":
            case "Confirm":
                return returnTo.Resume();
            case "Cancel":
                TWK.FrontWing = originalFrontWing;
                TWK.RearWing = originalRearWing;
                return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

internal class F_TrackInfo : Flow
{
    F_PreRaceCar returnTo;

    public F_TrackInfo(F_PreRaceCar from)
    {
        returnTo = from;
        from.scrn.ShowTrackInfoDialog();
    }

    public override Flow Message(Packet pack)
    {
        if (pack.name == "MenuPop")
        {
            return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Strategy dialog. On Cancel the saved strategy is reapplied through the screen's own choice
/// methods. Saved values other than 1, 2 or 3 leave the current choice as it is.
/// </summary>
internal class F_PreRaceStrategy : Flow
{
    F_PreRaceCar returnTo;

    int originalValue;

    public F_PreRaceStrategy(F_PreRaceCar from)
    {
        originalValue = CONT.ActiveTrackData.selectedStrategies[TWK.LeagueNumber - 1];
        returnTo = from;
        from.scrn.ShowStrategyDialog();
    }

    public override Flow Message(Packet pack)
    {
        switch (pack.name)
        {
            case "MenuPop":
            case "Confirm":
                return returnTo.Resume();
            case "Cancel":
                switch (originalValue)
                {
                    case 1:
                        returnTo.scrn.Choose1Stop();
                        break;
                    case 2:
                        returnTo.scrn.Choose2Stop();
                        break;
                    case 3:
                        returnTo.scrn.ChooseCustom();
                        break;
                }
                return returnTo.Resume();
        }

        return base.Message(pack);
    }
}

/// <summary>
/// Tyre dialog. TWK.RaceTyres is the working value, and Pump copies it into the custom plan every
/// frame.
/// </summary>
internal class F_PreRaceTyres : Flow
{
    F_PreRaceCar returnTo;
    string originalChoice;

    public F_PreRaceTyres(F_PreRaceCar from)
    {
        returnTo = from;
        from.scrn.ShowTyreDialog();
        originalChoice = TWK.RaceTyres;
    }


    public override Flow Pump()
    {
        RefreshTyreChoices();
        return base.Pump();
    }

    private void RefreshTyreChoices()
    {
        // With forceWet set, the choice goes to the wet tyre slot; otherwise it goes to the normal
        // one.
        if (returnTo.scrn.forceWet == true)
        {
            returnTo.scrn.custom.wetTyreChoice = TWK.RaceTyres;
        }
        else
        {
            returnTo.scrn.custom.tyreChoice = TWK.RaceTyres;
        }
    }

    public override Flow Message(Packet pack)
    {
        switch (pack.name)
        {
            case "MenuPop":
            case "Confirm":
                return returnTo.Resume();
            case "Cancel":
                TWK.RaceTyres = originalChoice;
                // The restored choice is written into the plan right away, because after control
                // returns this state no longer runs Pump to copy it.
                RefreshTyreChoices();
                return returnTo.Resume();
        }

        return base.Message(pack);
    }
}
