using Perks;
using UnityEngine;
using Xunit;

// The perks in the slots of the league: which ones work, what they do to the staff's happiness,
// their levels, and the sponsors' goals and rewards.
public class PerkTests : GameFixture
{
	[Fact]
	public void OnlyWorkingPerksApplyAndTheHighestOwnedLevelTakesTheSlot()
	{
		StartGame();
		CareerData.Load();
		PerkRegistry registry = PerkRegistry.inst;
		Perk wear = registry.GetPerkByName("F5LowWear"), wear2 = registry.GetPerkByName("F5LowWear2"), fuel = registry.GetPerkByName("F5QuickFuel");
		TWK.NoPerkHappinessBoost = -0.5f;
		TWK.OnePerkHappinessBoost = 0.5f;
		CONT.Tier.activePerks[0] = wear;
		CONT.Tier.activePerks[1] = fuel;

		// With the pit crew injured the pits run slow and the crew's perk does not work, though it
		// still counts for the crew's happiness.
		CastList.inst.hiredPitCrew.injured = 1;
		registry.ApplyCareerPerks();
		Assert.Equal(0.5f, PerkRegistry.fuellingRateMod);
		Assert.Equal(3f, PerkRegistry.tyreChangeMod);
		Assert.Equal(0.5f, PerkRegistry.pitCrewHappiness);
		Assert.Equal(-0.5f, PerkRegistry.commercialHappiness);
		CastList.inst.hiredPitCrew.injured = 0;
		registry.ApplyCareerPerks();
		Assert.Equal(1.5f, PerkRegistry.fuellingRateMod);
		Assert.Equal(1f, PerkRegistry.tyreChangeMod);

		// A perk cooling down neither works nor counts.
		wear.onCooldown = 2;
		registry.ApplyCareerPerks();
		Assert.Equal(1f, PerkRegistry.componentWearMod);
		Assert.Equal(-0.5f, PerkRegistry.engineerHappiness);
		Assert.Equal(0, TWK.EngineerPerksActive);

		// Owning the next level puts it in the slot, with its stronger effect.
		wear.onCooldown = 0;
		wear.owned = wear2.owned = true;
		registry.CheckForUpgradedPerks();
		registry.ApplyCareerPerks();
		Assert.Same(wear2, CONT.Tier.activePerks[0]);
		Assert.Equal(0.6f, PerkRegistry.componentWearMod);
		// The trophy screen offers a perk first to a staff member who owns none in the league.
		Assert.Equal(2, registry.OwnedOfTypeByTier(CastList.CharType.Engineer));
		Assert.Equal(0, registry.OwnedOfTypeByTier(CastList.CharType.PitCrew));
		Assert.True(fuel.Awardable(false));
		Assert.False(wear.Awardable(false));
	}

	[Fact]
	public void ASponsorPaysOnlyForItsGoalMetInANormalRace()
	{
		StartGame();
		CareerData.Load();
		SponsorPerk sponsor = (SponsorPerk)PerkRegistry.inst.GetPerkByName("F5Sponsor");
		// Slotted, the sponsor's logo takes the car's first free place.
		CONT.Tier.activePerks[2] = sponsor;
		sponsor.OnSlotted();
		PerkRegistry.inst.ApplyCareerPerks();
		Assert.Equal(0, CONT.Tier.sponsorA);

		CONT.WorldEvent = Child(new GameObject("Events"), "GP").AddComponent<WorldEvent_GP>();
		TeamData team = TWK.PlayerTeamData;
		team.raceRecord = new RaceOutcome.RaceRecord { WorstImpact = 5f };
		team.lastResult = 1;
		Assert.Equal(500, sponsor.GetReward());
		team.lastResult = 2;
		Assert.Equal(0, sponsor.GetReward());
		// A clean win: a crash as hard as the threshold loses the reward.
		sponsor.achievementType = SponsorPerk.AchievementType.NoCrashes;
		sponsor.achievementThreshold = 5f;
		team.lastResult = 1;
		Assert.Equal(0, sponsor.GetReward());
		team.raceRecord = new RaceOutcome.RaceRecord { WorstImpact = 4f };
		Assert.Equal(500, sponsor.GetReward());
		// No reward in other events, or without a commercial manager at work.
		CONT.WorldEvent.raceType = "TimeTrial";
		Assert.Equal(0, sponsor.GetReward());
		CONT.WorldEvent.raceType = "NormalRace";
		CastList.inst.hiredCommercial.injured = 1;
		Assert.Equal(0, sponsor.GetReward());

		// Unslotted, the sponsor stops and its logo comes off the car.
		CONT.Tier.activePerks[2] = null;
		PerkRegistry.inst.ApplyCareerPerks();
		Assert.False(PerkRegistry.sponsorsActive[0]);
		Assert.Equal(-1, CONT.Tier.sponsorA);
	}
}
