/*
 * Drives the garage screen between races: buying car upgrades, unlocking and filling perk slots,
 * applying sponsor decals and cycling bodyshells. Most state lives outside the class, in TWK tweak
 * values and CONT.Tier career data; the class reads and writes that state and mirrors it into
 * Animator parameters and UI children. Each frame, Update moves the reel for the active tab one
 * step when NavigateReel has stored a direction, then clears that direction. Choosing a perk runs
 * as a coroutine that swaps the slot panel for a perk list until TWK.SelectedPerkSlot goes
 * negative. Awake resets the reels, and OnEnable refreshes the buttons, perk slots and costs.
 */
using Perks;
using Rewired;
using System.Collections;
using UnityEngine;

public class UpgradeShop : MonoSingleton<UpgradeShop>
{
    public Transform sponsorButtonList;
    public Transform jingleOrigin;
 
    public Transform[] bodyshellButtons;
 
    public Transform upgradeButtonsParent;

    public GameObject engineerPanel;
    public GameObject pitCrewPanel;
    public GameObject commercialPanel;

    public Animator carWobbleAnimator;

    public GameObject newBodyShellDialog;

    public NavScrollList perkNavigation;
    public Animator[] perkSlots;
    public GameObject perkSlotParent;
    public GameObject perkListParent;
    public GameObject perkTemplate;

    private Player player;

    /// <summary>
    /// Set while the perk picker coroutine is open, so ChangeUpgradeTab ignores tab changes until a
    /// perk is chosen.
    /// </summary>
    private bool tabLocked = false;
    private Animator anim;
    /// <summary>
    /// Set by RefreshPerkDisplay and cleared by the next Update, which selects the first element of
    /// the rebuilt list.
    /// </summary>
    private bool forceSelectTopPerk;

    /// <summary>
    /// One-frame reel input: positive or negative steps the reel, and Update resets it to 0 after
    /// use.
    /// </summary>
    private int reelNavigation = 0;

    /// <summary>
    /// anim must be assigned before ResetReels, because ResetReels writes Animator floats.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        TWK.UpgradeTab = 0; // Default to first tab
        anim = GetComponent<Animator>();
        anim.Play("Upgrade_Entry");
        ResetReels();
    }

    /// <summary>
    /// Child 0 of the list is the custom colours button, so child i shows sponsor id i - 1. The
    /// count starts at 1 to include that button. Sponsors that are not active are hidden; the one
    /// applied to the visible decal slot shows as purchased.
    /// </summary>
    public void RefreshSponsorButtons()
    {
        int applied = GetAppliedSponsor();
        int numberOfOwnedLogos = 1;
        for (int i = 1; i < sponsorButtonList.childCount; i++) // Don't include Custom Colours button
        {
            int sponId = i - 1;
            var button = sponsorButtonList.GetChild(i);

            string state = "Sponsor_Decal_Locked";

            if (PerkRegistry.sponsorsActive[sponId])
            {
                button.gameObject.SetActive(true);
                if (sponId == applied)
                    state = "Sponsor_Decal_Purchased";
                else
                    state = "Sponsor_Decal_Available";

                numberOfOwnedLogos++;
            }
            else
            {
                button.gameObject.SetActive(false);
            }

            button.GetChild(0).GetComponent<Animator>().Play(state);
        }

        TabDotDisplay.numberOfDots = numberOfOwnedLogos;
    }

    public void ResetReels() // Return all upgrade tabs to 0
    {
        TWK.VisibleUpgrade = 0;
        TWK.VisibleStaff = 0;
        TWK.VisibleSponsor = 0;
        // The garage shows on every tab except tab 4.
        TWK.GarageActive = TWK.UpgradeTab != 4 ? 1 : 0;

        anim.SetFloat("UpgradeReel", 0);
        anim.SetFloat("StaffReel", 0);
        anim.SetFloat("SponsorReel", 0);

        RefreshSponsorButtons();
        RefreshUpgradeButtons();
        RefreshPerkDisplay();
    }

    /// <summary>
    /// A slot at or past the unlocked count shows as locked, with its price. An unlocked slot
    /// holding a perk shows state 2 with its staff icon. An unlocked empty slot shows state 1.
    /// Layer 2 weight 1 marks a perk whose staff member is not functional or that is on cooldown.
    /// Career perks are reapplied at the end so they match the slots.
    /// </summary>
    public void RefreshPerkSlots()
    {
        for (int i = 0; i < perkSlots.Length; i++) // Loop through slots
        {
            var slot = perkSlots[i];

            if (i >= TWK.UnlockedPerkSlots) // Locked!
            {
                slot.SetInteger("State", 0);
                slot.gameObject.SetChildText("Text_Perk_Desc", "[SPONSOR_SLOT_LOCKED_DESC]".Loc());
                slot.SetLayerWeight(2, 0f);
                slot.gameObject.SetChildText("Text_Buy", Economy.PerkSlotCost(i).ToString());
            }
            else
            {
                var activePerk = CONT.Tier.activePerks[i];

                if (activePerk is object)
                {
                    slot.gameObject.FindInChildren("Img_Eng").SetActive(activePerk.staffType == CastList.CharType.Engineer);
                    slot.gameObject.FindInChildren("Img_Com").SetActive(activePerk.staffType == CastList.CharType.Commercial);
                    slot.gameObject.FindInChildren("Img_Pit").SetActive(activePerk.staffType == CastList.CharType.PitCrew);

                    slot.gameObject.GetImage("Img_Perk_Icon").sprite = activePerk.categorySprite;
                    slot.SetInteger("State", 2);
                    slot.gameObject.SetChildLocalisedText("Text_Perk_Name", activePerk.Title());
                    slot.gameObject.SetChildLocalisedText("Text_Perk_Desc", activePerk.Description(true));
                    slot.gameObject.SetChildText("Text_Select", "[REPLACE]".Loc());

                    bool hireConfirmRequired = !CastList.inst.GetHiredStaff(activePerk.staffType).Functional() || activePerk.onCooldown > 0;
                    slot.SetLayerWeight(2, hireConfirmRequired ? 1 : 0);
                }
                else
                {
                    slot.SetInteger("State", 1);
                    slot.gameObject.SetChildLocalisedText("Text_Perk_Desc", "[SPONSOR_SLOT_EMPTY_DESC]");
                    slot.gameObject.SetChildText("Text_Select", "[SELECT]".Loc());
                    slot.SetLayerWeight(2, 0);
                }
            }
        }

        PerkRegistry.inst.ApplyCareerPerks();
    }

    /// <summary>
    /// Only the next locked slot can be bought, when i equals the unlocked count; a higher slot
    /// errors and a lower one opens the picker. With 2 slots unlocked, i = 2 buys, i = 3 errors and
    /// i = 1 picks.
    /// </summary>
    public void PickPerkSlot(int i)
    {
        if (i == TWK.UnlockedPerkSlots) // Unlocking!
        {
            if (TWK.Bux >= Economy.PerkSlotCost(i)) // We can afford!
            {
                // Stops any running PickPerkForSlot, whose final loop never ends by itself, before
                // starting the unlock.
                StopAllCoroutines();
                StartCoroutine(UnlockPerkSlot(i));
            }
            else // Too poor!
            {
                Hullabaloo.AutoPlay("Error");
            }
        }
        else if (i > TWK.UnlockedPerkSlots) // Too advanced!
        {
            Hullabaloo.AutoPlay("Error");
        }
        else
        {
            // We're already unlocked so go to Sponsors tab

            TWK.SelectedPerkSlot = i;
            StopAllCoroutines();
            StartCoroutine(PickPerkForSlot());
        }
    }

    /// <summary>
    /// Blocks input for one second while the unlock animation plays. The cost is taken using the
    /// slot index before the unlocked count is raised, then the game saves. State 3 is set after
    /// RefreshPerkSlots so that it overrides the state the refresh wrote.
    /// </summary>
    private IEnumerator UnlockPerkSlot(int slot)
    {
        TWK.BlockInput = 1;
        TWK.Bux -= Economy.PerkSlotCost(slot);
        
        int unlockedPerkSlots = TWK.UnlockedPerkSlots + 1;
        TWK.UnlockedPerkSlots = unlockedPerkSlots;
        if (unlockedPerkSlots == perkSlots.Length)
        {
            TrophyCabinet.Award("AllPerkSlots");
        }
        CareerData.Save();
        RefreshPerkSlots();

        perkSlots[slot].SetInteger("State", 3);

        yield return new WaitForSeconds(1f);

        TWK.BlockInput = 0;
    }

    /// <summary>
    /// Only unlocked slots can be cleared; clearing sets the entry to null and redraws and
    /// reapplies perks.
    /// </summary>
    public void ClearPerkSlot(int i)
    {
        if (i >= TWK.UnlockedPerkSlots) // Too advanced!
        {
            Hullabaloo.AutoPlay("Error");
        }
        else
        {
            CONT.Tier.activePerks[i] = null;
            RefreshPerkSlots();
            PerkRegistry.inst.ApplyCareerPerks();
        }
    }

    /// <summary>
    /// Hides the Continue prompt and locks tabs, keeping the old Continue value to restore it
    /// later. The staff tab comes from PostRaceStaffTab, which is consumed once by resetting it to
    /// -1, or else from the perk already in the slot. An empty slot leaves VisibleStaff as it was.
    /// </summary>
    private IEnumerator PickPerkForSlot()
    {
        int cacheContinue = TWK.ShowUpgradeContinue;
        TWK.ShowUpgradeContinue = 0;
        tabLocked = true;
        
        perkListParent.SetActive(true);
        perkSlotParent.SetActive(false);
        if (TWK.PostRaceStaffTab >= 0)
        {
            TWK.VisibleStaff = TWK.PostRaceStaffTab;
            TWK.PostRaceStaffTab = -1;
        }
        else if (CONT.Tier.activePerks[TWK.SelectedPerkSlot])
        {
            switch (CONT.Tier.activePerks[TWK.SelectedPerkSlot].staffType)
            {
                case CastList.CharType.Engineer:
                    TWK.VisibleStaff = 0;
                    break;
                case CastList.CharType.Commercial:
                    TWK.VisibleStaff = 1;
                    break;
                case CastList.CharType.PitCrew:
                    TWK.VisibleStaff = 2;
                    break;
            }
        }
        RefreshPerkDisplay();

        // Waits until something outside this coroutine sets SelectedPerkSlot below 0, easing
        // SelectedStaff toward 1 meanwhile.
        while (TWK.SelectedPerkSlot >= 0)
        {
            TabDotDisplay.selectedDot = perkNavigation.selectedElement;
            anim.SetFloat("SelectedStaff", Mathf.Lerp(anim.GetFloat("SelectedStaff"), 1, Time.deltaTime * 3f));
            yield return null;
        }

        perkListParent.SetActive(false);
        perkSlotParent.SetActive(true);
        RefreshPerkSlots();
        PerkRegistry.inst.ApplyCareerPerks();
        
        tabLocked = false;
        TWK.ShowUpgradeContinue = cacheContinue;

        // After restoring the slot view, eases SelectedStaff back toward 0 with no end condition;
        // only StopAllCoroutines or disabling the object stops it.
        while (true)
        {
            anim.SetFloat("SelectedStaff", Mathf.Lerp(anim.GetFloat("SelectedStaff"), 0, 0.1f));
            yield return null;
        }
    }

    /// <summary>
    /// s is one above the sponsor id, matching the button numbering in RefreshSponsorButtons where
    /// child 0 is custom colours. Decal tabs 0 to 4 map to sponsors C, A, B, E and D.
    /// GetAppliedSponsor uses the same mapping, so the two must change together. Each change also
    /// records Time.timeSinceLevelLoad.
    /// </summary>
    public void ApplySponsor(int s) // Called by UI and R2D2
    {
        s--;

        TWK.HasCustomisedCar = 1;
        CONT.Tier.sponsorTally++;

        switch (TWK.VisibleSponsor)
        {
            case 0:
                CONT.Tier.sponsorC = s;
                CONT.Tier.sponsorCTime = Time.timeSinceLevelLoad;
                break;
            case 1:
                CONT.Tier.sponsorA = s;
                CONT.Tier.sponsorATime = Time.timeSinceLevelLoad;
                break;
            case 2:
                CONT.Tier.sponsorB = s;
                CONT.Tier.sponsorBTime = Time.timeSinceLevelLoad;
                break;
            case 3:
                CONT.Tier.sponsorE = s;
                CONT.Tier.sponsorETime = Time.timeSinceLevelLoad;
                break;
            case 4:
                CONT.Tier.sponsorD = s;
                CONT.Tier.sponsorDTime = Time.timeSinceLevelLoad;
                break;
        }

        RefreshSponsorButtons();
    }

    /// <summary>
    /// Returns 0 for any VisibleSponsor outside 0 to 4.
    /// </summary>
    public int GetAppliedSponsor()
    {
        switch (TWK.VisibleSponsor)
        {
            case 0:
                return CONT.Tier.sponsorC;
            case 1:
                return CONT.Tier.sponsorA;
            case 2:
                return CONT.Tier.sponsorB;
            case 3:
                return CONT.Tier.sponsorE;
            case 4:
                return CONT.Tier.sponsorD;
        }

        return 0;
    }

    /// <summary>
    /// The top-perk selection runs here, a frame after the list was rebuilt. Tab 0 has an 8-entry
    /// upgrade reel, tab 1 a 3-entry staff reel and tab 3 a 5-entry sponsor reel; other tabs have
    /// no reel. On tab 0 CheckForFullUpgrades runs every frame, but tweaks refresh only when the
    /// reel moved.
    /// </summary>
    private void Update()
    {
        if (forceSelectTopPerk)
        {
            perkNavigation.selectedElement = -1;
            perkNavigation.SelectIndex(0);
            forceSelectTopPerk = false;
        }

        switch (TWK.UpgradeTab)
        {
            case 0:
                bool cost = UpdateReel(TWK._VisibleUpgrade, 8, "UpgradeReel");
                CheckForFullUpgrades();
                if (cost)
                    UpgradeTree.inst.RefreshTweaks();
                break;
            case 1:
                if (UpdateReel(TWK._VisibleStaff, 3, "StaffReel"))
                    RefreshPerkDisplay();
                break;
            case 3:
                if (UpdateReel(TWK._VisibleSponsor, 5, "SponsorReel"))
                    RefreshSponsorButtons();
                break;
        }

        // Clearing here makes one NavigateReel call move the reel exactly one step.
        reelNavigation = 0;
    }

    public void NavigateReel(int dir)
    {
        reelNavigation = dir;
    }

    /// <summary>
    /// Rebuilds the list from scratch for the visible staff type: owned perks first from y = -165,
    /// then unowned ones continuing below, each 315 lower. Two owned perks sit at -165 and -480, so
    /// the first unowned one lands at -795.
    /// </summary>
    private void RefreshPerkDisplay()
    {
        perkNavigation.transform.DestroyChildren();
        perkNavigation.elements.Clear();
        
        CastList.CharType staffType = default;
        switch(TWK.VisibleStaff)
        {
            case 0:
                staffType = CastList.CharType.Engineer;
                break;
            case 1:
                staffType = CastList.CharType.Commercial;
                break;
            case 2:
                staffType = CastList.CharType.PitCrew;
                break;
        }

        int displayedPerks = 0;
        float y = SpawnPerks(staffType, true, -165f, -315f, ref displayedPerks);
        SpawnPerks(staffType, false, y, -315f, ref displayedPerks);

        TabDotDisplay.numberOfDots = displayedPerks;
        TabDotDisplay.selectedDot = 0;
        forceSelectTopPerk = true;
    }

    /// <summary>
    /// Tier must lie between racingTiers.y and racingTiers.x, both inclusive, so x is the upper
    /// bound. An owned perk is skipped when its upgrade is also owned, so only the newer version is
    /// shown. Returns the y for the next entry.
    /// </summary>
    private float SpawnPerks(CastList.CharType staffType, bool owned, float yPos, float step, ref int displayedPerkCount)
    {
        int tier = TWK.LeagueNumber;
        foreach (var p in PerkRegistry.inst.allPerks)
        {
            if (p.staffType == staffType
            && tier <= p.racingTiers.x && tier >= p.racingTiers.y
            && p.owned == owned)
            {
                if (!owned || !p.upgrade || !p.upgrade.owned)
                {
                    var spawn = Instantiate(perkTemplate, perkNavigation.transform);
                    spawn.transform.localPosition = new Vector2(0f, yPos);
                    ((RectTransform)spawn.transform).ForceUpdateRectTransforms();
                    perkNavigation.elements.Add(spawn.transform);

                    spawn.GetComponent<PerkDisplay>().HookUp(p);
                    yPos += step;
                    displayedPerkCount++;
                }
            }
        }

        return yPos;
    }

    public void ChangeUpgradeTab(int dir) // Called by UI
    {
        if (tabLocked)
            return;

        // Adding 6 keeps the sum non-negative for dir = -1, so with 6 tabs, tab 0 with dir -1
        // wraps to 5.
        TWK.UpgradeTab = (TWK.UpgradeTab + 6 + dir) % 6;

        TWK.GarageActive = TWK.UpgradeTab != 4 ? 1 : 0;

        RefreshUpgradeButtons();
    }

    /// <summary>
    /// A positive direction steps the index down and a negative one steps it up, both wrapping. The
    /// Animator float then moves 10% toward value / count the short way around the circle and is
    /// wrapped into [0, 1). With count 8, value 0 and the float at 0.875, the diff of -0.875
    /// becomes 0.125, giving 0.8875. Returns whether the index changed.
    /// </summary>
    private bool UpdateReel(IntTweak twk, int count, string param)
    {
        bool updatedTweak = false;

        if (reelNavigation > 0)
        {
            twk.value = (twk.value + count - 1) % count;
            updatedTweak = true;
        }
        if (reelNavigation < 0)
        {
            twk.value = (twk.value + 1) % count;
            updatedTweak = true;
        }

        float val = anim.GetFloat(param);
        float diff = ((float)twk.value / count) - val;
        if (diff < -0.5f)
            diff++;
        if (diff > 0.5f)
            diff--;
        val += diff * 0.1f;

        while (val >= 1)
            val--;
        while (val < 0)
            val++;

        anim.SetFloat(param, val);

        return updatedTweak;
    }

    private void UpdateBodyshell()
    {
    }

    /// <summary>
    /// Resets the upgrade reel to its first entry and refreshes costs, buttons, slots and the shell
    /// name on each enable; the picker panel is hidden and tabs are unlocked in case a picker was
    /// left open.
    /// </summary>
    private void OnEnable()
    {
        TWK.GarageActive = TWK.UpgradeTab != 4 ? 1 : 0; // Set garage

        PerkRegistry.inst.ApplyCareerPerks();
        
        CONT.Upgrades.RefreshCosts();

        player = ReInput.players.GetPlayer(0); // Primary player
 
        TWK.VisibleUpgrade = 0;
        RefreshUpgradeButtons();

        RefreshPerkSlots();

        InstallBodyShell(CONT.Tier.installedBodyShell % 3);
        perkListParent.SetActive(false);
        perkSlotParent.SetActive(true);
        anim.SetFloat("SelectedStaff", 0f);
        tabLocked = false;

        CheckForFullUpgrades();
        UpgradeTree.inst.RefreshTweaks();

        anim.SetFloat("SelectedEra", TWK.LeagueNumber);
    }

    /// <summary>
    /// Looks up the button named Button_Upgrade_ plus buttonName, which defaults to the upgrade
    /// key. It disables the button and marks it Complete once the level reaches the current
    /// league's limit. Acceleration drives two buttons this way.
    /// </summary>
    void EnableDisableUpgradeButton(string upgrade, string buttonName="")
    {
        if (buttonName == "")
            buttonName = upgrade;

        var b = upgradeButtonsParent.FindInChildren("Button_Upgrade_" + buttonName);
        int level = CONT.Upgrades[upgrade].ToInt();
        int limit = GetUpperLimit();
        bool max = level >= limit;
        b.GetComponent<UnityEngine.UI.Button>().interactable = !max;
        b.GetComponent<Animator>().SetBool("Complete", max);
    }

    public void RefreshUpgradeButtons()
    {
        EnableDisableUpgradeButton("Acceleration");
        EnableDisableUpgradeButton("Acceleration", "Acceleration2");
        EnableDisableUpgradeButton("Aerodynamics");
        EnableDisableUpgradeButton("TyreGrip");
        EnableDisableUpgradeButton("TyreWear");
        EnableDisableUpgradeButton("Braking");
        EnableDisableUpgradeButton("GearChange");
        EnableDisableUpgradeButton("Efficiency");
        EnableDisableUpgradeButton("Speed");

        // BodyshellSelection is 1 only when cycling forward gives a different shell, meaning there
        // is another shell to choose.
        int newInstalledBodyShell = UpgradeTree.inst.CycleBodyShell(CONT.Tier.installedBodyShell, TWK.LeagueNumber, 1);
        TWK.BodyshellSelection = newInstalledBodyShell == CONT.Tier.installedBodyShell ? 0 : 1;

        // Pattern selection is offered only when the installed shell has more than one rig.
        TWK.PatternSelection = UpgradeTree.inst.bodyshells[CONT.Tier.installedBodyShell].rigs.Length > 1 ? 1 : 0;
    }

    public void CycleBodyshell(int dir) // Called by UI
    {
        CONT.Tier.installedBodyShell = UpgradeTree.inst.CycleBodyShell(CONT.Tier.installedBodyShell, TWK.LeagueNumber, dir);
        TWK.InstalledBodyshellName = Locale.Get("[SHELL_NAME_" + CONT.Tier.installedBodyShell + "]", false);
        TWK.PatternSelection = UpgradeTree.inst.bodyshells[CONT.Tier.installedBodyShell].rigs.Length > 1 ? 1 : 0;
    }

    int GetUpperLimit()
    {
        return UpgradeTree.inst.upperLimits[TWK.LeagueNumber];
    }

    public void InstallBodyShell(int index)
    {
        TWK.InstalledBodyshellName = Locale.Get("[SHELL_NAME_" + CONT.Tier.installedBodyShell + "]", false);
        RefreshUpgradeButtons();
    }

    /// <summary>
    /// Needs a functional engineer. The price is read from the key "Cost" plus the upgrade type. A
    /// purchase needs the level below the league limit and enough Bux; it raises the level,
    /// charges, updates goals and trophies, and saves. The buttons refresh whether or not the
    /// purchase succeeds.
    /// </summary>
    public void BuyUpgrade(string upgradeType) // Called by UI
    {
        if (!CastList.inst.hiredEngineer.Functional())
        {
            Hullabaloo.AutoPlay("Error");
            return;
        }

        Debug.Log("BUYING: " + upgradeType);
        int upperLimit = GetUpperLimit();
        int currentLevel = CONT.Upgrades[upgradeType].ToInt();
        int cost = CONT.Upgrades["Cost" + upgradeType].ToInt();

        if (currentLevel < upperLimit
        && TWK.Bux >= cost)
        {
            TrophyCabinet.Award("OneUpgrade");
            Droplet.TriggerCooldown("CheckUpgradeLag", DropletCooldown.Type.Races, 3);
            CONT.Upgrades[upgradeType] = currentLevel + 1;
            if (currentLevel + 1 == upperLimit)
                Hullabaloo.AutoPlay("UpgradeComplete");

            TWK.Bux -= cost;

            CONT.Goals.IncBuyUpgrade();
            
            // FullUpgrade is awarded when CheapestUpgradeCost returns int.MaxValue.
            if (CONT.Upgrades.CheapestUpgradeCost() == int.MaxValue)
                TrophyCabinet.Award("FullUpgrade");

            CheckForFullUpgrades();
            CareerData.Save();
            
            Hullabaloo.AutoPlay("Buy");
            carWobbleAnimator.Play("Car_Wobble", -1, 0);

            // A preview opens when the level before buying, mod 3, is 0 or 2, asking for body 1 or
            // 3. Going from level 2 to 3 gives aero 2, so body 3 is shown, which
            // ShowNewBodyPreview draws as body 2. Going from 1 to 2 shows nothing.
            if (upgradeType == "Aerodynamics")
            {
                int aero = currentLevel % 3;
                if (aero == 0 || aero == 2)
                {
                    StartCoroutine(ShowNewBodyPreview(aero + 1));
                }
            }

            UpgradeTree.inst.RefreshTweaks();
        }
        else
        {
            Hullabaloo.AutoPlay("Error");
        }

        RefreshUpgradeButtons();
    }

    /// <summary>
    /// Shell index is (5 - LeagueNumber) * 3 + carBody, so each league has three consecutive
    /// shells. League 4 with body 2 gives 5. The appearance is boxed into the "NewBodyShell"
    /// context before the dialog is pushed, and the dialog is popped once it deactivates.
    /// </summary>
    private IEnumerator ShowNewBodyPreview(int aero)
    {
        int carBody = aero;
        // Skip level 3 aero, use 2 appearance and show notice
        if (carBody == 3)
        {
            carBody = 2;
        }

        var appearance = new SlotCarAppearance();
        appearance.bodyShell = ((5 - TWK.LeagueNumber) * 3) + carBody;
        appearance.bodyShellPattern = CONT.Tier.installedBodyShellPattern;
        appearance.liveryA = CarColourTable.inst.liveryColours[CONT.Tier.carColA];
        appearance.liveryB = CarColourTable.inst.liveryColours[CONT.Tier.carColB];
        appearance.sponsorA = CONT.Tier.sponsorA;
        appearance.sponsorB = CONT.Tier.sponsorB;
        appearance.sponsorC = CONT.Tier.sponsorC;
        appearance.sponsorD = CONT.Tier.sponsorD;
        appearance.sponsorE = CONT.Tier.sponsorE;

        Context.Box("NewBodyShell", appearance);
        var dialog = MenuStack.SPush("Dialog_BodyShell_Unlocked");
        yield return new WaitUntil(() => !dialog.activeSelf);
        MenuStack.SPop();

        TWK.PromptVisitCustomisation = 1;
    }

    void IncWithLimit(int limit, ref int value)
    {
        value = Mathf.Min(value + 1, limit);
    }

    /// <summary>
    /// Copies the real upgrades into the preview and raises only the visible stat by one, capped at
    /// the limit, so the UI can show the next level. Reel indices 0 to 7 must match
    /// BuyCurrentlyVisibleUpgrade. The MaxUpgrade award fires on each call while the visible stat
    /// is at the limit.
    /// </summary>
    void CheckForFullUpgrades()
    {
        int cur = 0;

        int limit = GetUpperLimit();
        CONT.UpgradePreview.Clone(CONT.Upgrades);
        switch (TWK.VisibleUpgrade)
        {
            case 0:
                IncWithLimit(limit, ref CONT.UpgradePreview.acceleration);
                cur = CONT.Upgrades.acceleration;
                break;
            case 1:
                IncWithLimit(limit, ref CONT.UpgradePreview.speed);
                cur = CONT.Upgrades.speed;
                break;
            case 2:
                IncWithLimit(limit, ref CONT.UpgradePreview.efficiency);
                cur = CONT.Upgrades.efficiency;
                break;
            case 3:
                IncWithLimit(limit, ref CONT.UpgradePreview.gearChange);
                cur = CONT.Upgrades.gearChange;
                break;
            case 4:
                IncWithLimit(limit, ref CONT.UpgradePreview.braking);
                cur = CONT.Upgrades.braking;
                break;
            case 5:
                IncWithLimit(limit, ref CONT.UpgradePreview.tyreWear);
                cur = CONT.Upgrades.tyreWear;
                break;
            case 6:
                IncWithLimit(limit, ref CONT.UpgradePreview.tyreGrip);
                cur = CONT.Upgrades.tyreGrip;
                break;
            case 7:
                IncWithLimit(limit, ref CONT.UpgradePreview.aerodynamics);
                cur = CONT.Upgrades.aerodynamics;
                break;
        }
        TWK.CurrentUpgradeLevel = cur;
        TWK.CompFullUpgrades = cur == limit ? 1 : 0;
        if (TWK.CompFullUpgrades == 1)
            TrophyCabinet.Award("MaxUpgrade");
    }

    /// <summary>
    /// Same index-to-upgrade order as CheckForFullUpgrades; indices outside 0 to 7 do nothing.
    /// </summary>
    public void BuyCurrentlyVisibleUpgrade()
    {
        switch (TWK.VisibleUpgrade)
        {
            case 0:
                BuyUpgrade("Acceleration");
                break;
            case 1:
                BuyUpgrade("Speed");
                break;
            case 2:
                BuyUpgrade("Efficiency");
                break;
            case 3:
                BuyUpgrade("GearChange");
                break;
            case 4:
                BuyUpgrade("Braking");
                break;
            case 5:
                BuyUpgrade("TyreWear");
                break;
            case 6:
                BuyUpgrade("TyreGrip");
                break;
            case 7:
                BuyUpgrade("Aerodynamics");
                break;
        }
    }
}
