/*
 * Lets a rival pull one prank chosen by league tier: repainting the player's car and removing
 * sponsors, randomising pit tyres, or injuring a staff member. CooledDown picks the nemesis and
 * gates on restart, race type, cooldown, a percentage roll and per-tier done flags. Execute
 * dispatches to that tier's prank, which sets its done flag and writes the rival driver and
 * fallout key into TWK before the pit-wall news.
 */
using System;
using System.Collections;
using UnityEngine;

public class RivalPrankDroplet : CooldownDroplet
{
    public int percentage;
    public string prankSequence = "ABC";
    [SerializeReference]
    public TeamData nemesis; // rival that performs the prank

    public override bool CooledDown()
    {
        if (TWK.IsRestart == 1) return false;

        // The nemesis is picked and stored on every check, before the later gates, so it changes
        // even when the check returns false.
        nemesis = CastList.GetRandomNemesisFromTier();

        // A forced pass overrides the pick with teamsInRace[6].
        if (debugForce == ForceMode.Pass) nemesis = TWK.RaceData.teamsInRace[6];

        if (nemesis == null) return false;

        if(CONT.WorldEvent.raceType != "NormalRace") return false;

        if (!base.CooledDown()) return false;

        // The roll is 0–99, so percentage 100 always passes and 0 passes only on a roll of 0.
        if (UnityEngine.Random.Range(0, 100) > percentage) return false;

        // Leagues 4 and 2 never prank. Leagues 5, 3 and 1 allow their prank only while the
        // matching done flag is not 1.
        switch (TWK.LeagueNumber)
        {
            case 5:
                if (TWK.DonePaintPrank == 1) return false;
                break;
            case 4:
                return false;
            case 3:
                if (TWK.DoneTyrePrank == 1) return false;
                break;
            case 2:
                return false;
            case 1:
                if (TWK.DoneInjureStaffPrank == 1) return false;
                break;
        }

        return true;
    }

    public override IEnumerator Execute()
    {
        //
        // Naughties now prank based on current tier.
        //

        switch (TWK.LeagueNumber)
        {
            case 5:
                yield return this.PaintCar();
                break;
            case 3:
                yield return this.RandomTyres();
                break;
            case 1:
                yield return this.InjureStaff();
                break;
        }
    }

    private IEnumerator InjureStaff()
    {
        // Setting the flag first makes CooledDown reject this prank while the flag stays 1.
        TWK.DoneInjureStaffPrank = 1;

        TWK.RivalPrankDriver = this.nemesis.driverId;
        TWK.RivalPrankFallout = "[FALLOUT_STAFF_INJURED]";
        TWK.NewsExpression = "Surprised";

        Context.Box("Nemesis", this.nemesis);

        // select a staff member
        StaffCharacter newsOpp = CastList.inst.GetRandomStaff();

        Context.Box("Injured", newsOpp);
        // The integer Range excludes its max, so injured becomes 2, 3 or 4.
        newsOpp.injured = UnityEngine.Random.Range(2, 5);
        newsOpp["RelMod"] = -2;

        yield return base.StartCoroutine(PitWallNews.inst.ShowFallout("[NEWS_STAFF_INJURED]", 0, true));

        // Career perks are reapplied once the injury and relationship change are in place.
        Perks.PerkRegistry.inst.ApplyCareerPerks();
    }

    private IEnumerator RandomTyres()
    {
        TWK.DoneTyrePrank = 1;

        TWK.RivalPrankDriver = this.nemesis.driverId;
        TWK.NewsExpression = "Surprised";
        TWK.RivalPrankFallout = "[FALLOUT_TYRES_RANDOM]";
        
        yield return base.StartCoroutine(PitWallNews.inst.ShowFallout("[NEWS_TYRES_RANDOM]".WithParams(this.nemesis.liveryDesc.Loc()), 0, true));
        // The pit minigame flag is set only after the news coroutine has finished.
        RacingContextManager.inst.SinglePlayer.pitMinigame.randomTyres = true;
    }

    private IEnumerator PaintCar()
    {
        TWK.DonePaintPrank = 1;

        TWK.RivalPrankDriver = this.nemesis.driverId;
        TWK.NewsExpression = "Surprised";
        TWK.RivalPrankFallout = "[FALLOUT_CAR_PAINTED]";

        yield return base.StartCoroutine(PitWallNews.inst.ShowFallout("[NEWS_CAR_PAINTED]".WithParams(this.nemesis.liveryDesc.Loc()), 0, true));

        int[] colourOptions = { 0, 2, 3, 4, 9, 14, 15, 16, 17 };

        int oldCarColA = CONT.Tier.carColA;
        int oldCarColB = CONT.Tier.carColB;
        int tries = 0;

        // Reseeds Unity's shared random state from the frame number before the colour draws.
        UnityEngine.Random.InitState(Time.frameCount);

        //In case a player keeps prolonging a championship or repeating the same tier for some reason, ensure the colors don't stay the same
        while (oldCarColA == CONT.Tier.carColA || oldCarColB == CONT.Tier.carColB)
        {
            // Both colours are redrawn together each pass and may come out equal to each other.
            CONT.Tier.carColA = colourOptions[UnityEngine.Random.Range(0, colourOptions.Length)];
            CONT.Tier.carColB = colourOptions[UnityEngine.Random.Range(0, colourOptions.Length)];

            // The loop stops after 101 draws even if a colour still matches its old value.
            if (++tries > 100) break;
        }

        //removes any sponsors
        CONT.Tier.sponsorA = -1;
        CONT.Tier.sponsorB = -1;
        CONT.Tier.sponsorC = -1;
        CONT.Tier.sponsorD = -1;
        CONT.Tier.sponsorE = -1;
    }
}
