using System.Linq;
using Perks;
using UnityEngine;
using Xunit;

// Job: the team between races. A new career fills the three staff posts; a perk won with a trophy
// is slotted and works through its staff member, whose happiness follows the perks in use; a new
// hire replaces one; the career keeps all of it through a save and a load.
public class CareerTeamTests : GameFixture
{
	[Fact]
	public void ASlottedPerkWorksThroughItsStaffAndTheCareerKeepsTheTeam()
	{
		StartGame();
		CareerData.Load();
		CastList cast = CastList.inst;
		Assert.Equal(3, cast.StaffInPost());
		TWK.OnePerkHappinessBoost = 0.5f;

		// The perk list's card slots an owned perk into the chosen slot; the shop then applies perks.
		Perk wear = PerkRegistry.inst.GetPerkByName("F5LowWear");
		wear.owned = true;
		TWK.SelectedPerkSlot = 0;
		PerkDisplay card = new GameObject("PerkCard").AddComponent<PerkDisplay>();
		card.perk = wear;
		card.Activate();
		PerkRegistry.inst.ApplyCareerPerks();
		Assert.Same(wear, CONT.Tier.activePerks[0]);
		Assert.Equal(0.8f, PerkRegistry.componentWearMod);

		// At a race's end each hired member's happiness moves by its trajectory.
		EngineerCharacter engineer = cast.hiredEngineer;
		engineer["RelMod"] = engineer["HappinessTrajectory"];
		Assert.Equal(0.5f, engineer.happiness);

		// A new engineer takes the post; the one replaced leaves angry.
		EngineerCharacter next = cast.engineers[3 - engineer.id];
		Assert.Same(engineer, cast.StaffHire(next));
		Assert.Equal(-3f, engineer.happiness);
		Assert.Same(next, ContextBox.Get("Engineer").unboxed);

		CareerData.Save();
		cast.StaffQuit(next);
		wear.owned = false;
		CONT.Tier.activePerks[0] = null;
		PerkRegistry.componentWearMod = 1f;
		CareerData.Load();
		Assert.Same(next, cast.hiredEngineer);
		Assert.Equal(-3f, engineer.happiness);
		Assert.True(wear.owned);
		Assert.Same(wear, CONT.Tier.activePerks[0]);
		Assert.Equal(0.8f, PerkRegistry.componentWearMod);
	}

	[Fact]
	public void StaffHappinessInjuryAndPostsFollowTheRules()
	{
		StartGame();
		CareerData.Load();
		CastList cast = CastList.inst;
		PitCrewCharacter crew = cast.hiredPitCrew;
		// Happiness stays in -4..3; a further fall at -4 puts the member at risk of quitting, and
		// only a rise above -3 ends the risk.
		crew["RelMod"] = -3.5f;
		crew["RelMod"] = -1f;
		Assert.Equal(-4f, crew.happiness);
		Assert.False(crew.quitRisk);
		crew["RelMod"] = -1f;
		Assert.True(crew.quitRisk);
		crew["RelMod"] = 1f;
		Assert.True(crew.quitRisk);
		crew["RelMod"] = 0.5f;
		Assert.False(crew.quitRisk);
		crew["RelMod"] = 10f;
		Assert.Equal(3f, crew.happiness);
		// An injured member does not work until recovered; recovery stops at zero.
		crew.injured = 2;
		Assert.False(crew.Functional());
		crew["Recover"] = 5;
		Assert.Equal(0, crew.injured);
		Assert.True(crew.Functional());

		// Quitting leaves the post to nobody (slot 0), whom happiness changes do not touch, and a
		// hire into an empty post leaves nobody as it was.
		PitCrewCharacter nobody = cast.pitCrew[0];
		cast.StaffQuit(crew);
		Assert.Same(nobody, cast.hiredPitCrew);
		Assert.Equal(2, cast.StaffInPost());
		Assert.False(nobody.Functional());
		nobody["RelMod"] = -2f;
		Assert.Same(nobody, cast.StaffHire(crew));
		Assert.Equal(0f, nobody.happiness);
		Assert.Equal(3f, crew.happiness);

		// A random staff member (a prank's target) is one in post, each as likely as the others.
		int[] picks = new int[3];
		for (int i = 0; i < 1200; i++)
		{
			StandInEngine.Step();
			StaffCharacter s = cast.GetRandomStaff();
			picks[s is EngineerCharacter ? 0 : s is CommercialManagerCharacter ? 1 : 2]++;
		}
		Assert.All(picks, n => Assert.InRange(n, 340, 460));
		// So is a commentary face among those in the mask.
		string[] faces = Enumerable.Range(0, 3000).Select(i => CastList.RandomExpressionString(CastList.ExpressionMask.RandomCommentary)).ToArray();
		foreach (string face in new[] { "Happy", "Neutral", "Thinking" })
			Assert.InRange(faces.Count(f => f == face), 900, 1100);
		cast.StaffQuit(cast.hiredEngineer);
		cast.StaffQuit(cast.hiredCommercial);
		cast.StaffQuit(cast.hiredPitCrew);
		Assert.Null(cast.GetRandomStaff());
	}

	[Fact]
	public void MoneyInAndOutRoundsDownToThePriceTables()
	{
		StartGame();
		CareerData.Load();
		Economy economy = Object.FindObjectOfType<Economy>();
		// Goal rewards scale the league's top reward (F5: 1200) and round down to 20, never below 20.
		Assert.Equal(380, Economy.GoalReward(5, 0.33f));
		Assert.Equal(20, Economy.GoalReward(5, 0.001f));
		Assert.Equal(-20, Economy.RoundDown(-30f, 20, 20));
		// A staff member's demand rounds down to 50, at least 100, the bonus being half of it; the
		// next level's price is the table's next entry, and none past its end.
		economy.engineerDemands[5] = 1290;
		EngineerCharacter engineer = CastList.inst.hiredEngineer;
		Assert.Equal(1250, engineer["DemandCost"]);
		Assert.Equal(600, engineer["BonusCost"]);
		Assert.Equal(200, engineer["LevelCost"]);
		TWK.EngineerLevel = 5;
		Assert.Equal(0, engineer["LevelCost"]);
		// An upgrade at the league's top level is never affordable.
		Assert.Equal(int.MaxValue, Economy.UpgradeBux(1f, 16));
		Assert.Equal(325, Economy.UpgradeBux(1.1f, 2));

		// A repair pays for the wear (up to one full bar) at the level's price, by the team's
		// specialism; a refresh of the specialisms sets their modifiers back to neutral.
		economy.repairCosts[2] = 1000f;
		UpgradeNode engine = new GameObject("Engine").AddComponent<UpgradeNode>();
		engine.componentType = UpgradeNode.Type.Engine;
		engine.level = 2;
		engine.cachedReliability = 1f;
		engine.wear = 0.5f;
		Specialisms.inst.repairCostModifiers[UpgradeNode.Type.Engine] = 0.5f;
		TWK.Bux = 1000;
		engine.Repair();
		Assert.Equal(760, TWK.Bux);
		Assert.Equal(0, engine.RepairCost());
		Specialisms.inst.Refresh();
		engine.wear = 3f;
		Assert.Equal(1000, engine.RepairCost());
	}

	[Fact]
	public void RivalsDriveByDifficultyAndGridPlace()
	{
		StartGame();
		TeamTraits traits = new TeamTraits();
		// Pole takes the top of the difficulty's range and keeps up the pace longer; ninth and
		// below take the bottom; a lower cornering figure corners harder.
		traits.Config_ByDifficulty("[HARD]", 1);
		Assert.Equal(new[] { 1f, 1f, 1f, 1f, 6f }, Profile(traits));
		traits.Config_ByDifficulty("[HARD]", 5);
		Assert.Equal(new[] { 0.9f, 0.85f, 0.9f, 1.15f, 3.5f }, Profile(traits));
		traits.Config_ByDifficulty("[HARD]", 12);
		Assert.Equal(new[] { 0.8f, 0.7f, 0.8f, 1.3f, 1f }, Profile(traits));
		Assert.Equal(traits.profileThisRace.topSpeed, traits.dropOffTo.topSpeed);
		TWK.PermanentMaxAggression = 1;
		traits.Config_ByDifficulty("[EASY]", 9);
		Assert.Equal(new[] { 0.5f, 0.6f, 0.6f, 1.5f, 100f }, Profile(traits));
	}

	static float[] Profile(TeamTraits t)
	{
		DrivingProfile p = t.profileThisRace;
		return new[] { p.acceleration, p.topSpeed, p.braking, p.cornering, t.dropOffAfter }.Select(v => (float)System.Math.Round(v, 3)).ToArray();
	}
}
