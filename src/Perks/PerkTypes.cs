/*
 * Defines the concrete perks, each overriding Apply to write static modifiers on PerkRegistry,
 * mostly from the inherited value field. ApplyCareerPerks resets those modifiers and then applies
 * slotted perks in slot order, so a perk that assigns a field overrides an earlier perk writing
 * the same field, while perks using *= or += combine onto the reset value. SponsorPerk marks its
 * sponsor active, pays a post-race reward for its achievement type and subscribes in-race monitors
 * that announce a failure once. When slotted, it also claims the first empty logo slot on the
 * tier. GridPosSponsorPerk is a sponsor that gives a grid position boost and no reward.
 */
using UnityEngine;

namespace Perks {
    /// <summary>
    /// Sets component wear to 0.5 outright, so a wear perk applied earlier in slot order is
    /// discarded, while a later ReducedWearPerk of 0.8 multiplies this to 0.4.
    /// </summary>
    public class ArcadePhysicsPerk : Perk {
        public override void Apply() {
            PerkRegistry.arcadePhysics = true;
            PerkRegistry.componentWearMod = 0.5f;
        }
    }

    public class AutoFuelPerk : Perk {
        public override void Apply() {
            PerkRegistry.autoFuel = true;
        }
    }

    /// <summary>
    /// Sets the same two flags as AutoFuelPerk and AutoTyresPerk together.
    /// </summary>
    public class AutoPitstopPerk : Perk {
        public override void Apply() {
            PerkRegistry.autoFuel = true;
            PerkRegistry.autoTyres = true;
        }
    }

    public class AutoQuickstartPerk : Perk {
        public override void Apply() {
            PerkRegistry.autoQuickStart = value;
        }
    }

    public class AutoTyresPerk : Perk {
        public override void Apply() {
            PerkRegistry.autoTyres = true;
        }
    }

    public class CharmOffensivePerk : Perk {
        public override void Apply() {
            PerkRegistry.charmOffensive = value;
        }
    }

    /// <summary>
    /// Multiplies onto the tier default, so a default of 1.2 with value 0.5 gives 0.6.
    /// </summary>
    public class CollisionDamagePerk : Perk {
        public override void Apply() {
            PerkRegistry.collisionDamageMod *= value;
        }
    }

    /// <summary>
    /// Adds onto the base happiness that ApplyCareerPerks derives from the number of slotted
    /// commercial perks; the engineer and pit crew happiness perks below work the same way.
    /// </summary>
    public class CommercialHappinessPerk : Perk {
        public override void Apply() {
            PerkRegistry.commercialHappiness += value;
        }
    }

    public class EngineerHappinessPerk : Perk {
        public override void Apply() {
            PerkRegistry.engineerHappiness += value;
        }
    }

    /// <summary>
    /// Replaces any fuelling rate set before it, including the 0.5 that ApplyCareerPerks sets when
    /// no pit crew is functional.
    /// </summary>
    public class FuelRatePerk : Perk {
        public override void Apply() {
            PerkRegistry.fuellingRateMod = value;
        }
    }

    public class GPRestartPerk : Perk {
        public override void Apply() {
            PerkRegistry.restartGPs = true;
        }
    }

    /// <summary>
    /// Marks its sponsor active like the base class. The grid boost truncates value toward zero, so
    /// 2.7 gives 2, and the reward is always zero.
    /// </summary>
    public class GridPosSponsorPerk : SponsorPerk {
        public override void Apply() {
            PerkRegistry.sponsorsActive[sponsorIndex] = true;
            PerkRegistry.gridPosBoost = (int)value;
        }

        public override int GetReward() {
            return 0;
        }
    }

    public class InfiniteRewindsPerk : Perk {
        public override void Apply() {
            PerkRegistry.infiniteRewinds = true;
        }
    }

    public class NotorietyPerk : Perk {
        public override void Apply() {
            PerkRegistry.notoriety = value;
        }
    }

    public class OffTrackHandlingPerk : Perk {
        /// <summary>
        /// A second value of this perk, written over the tier's default impairment reduction.
        /// </summary>
        public float impairmentReduction;

        public override void Apply() {
            PerkRegistry.offTrackHandling = value;
            PerkRegistry.impairmentReduction = impairmentReduction;
        }
    }

    public class PitCrewHappinessPerk : Perk {
        public override void Apply() {
            PerkRegistry.pitCrewHappiness += value;
        }
    }

    /// <summary>
    /// Multiplies, so two wear perks of 0.8 each give 0.64.
    /// </summary>
    public class ReducedWearPerk : Perk {
        public override void Apply() {
            PerkRegistry.componentWearMod *= value;
        }
    }

    public class RepairSpeedPerk : Perk {
        public override void Apply() {
            PerkRegistry.repairTimeMod = value;
        }
    }

    public class ReserveTankPerk : Perk {
        public override void Apply() {
            PerkRegistry.reserveTankSize = value;
        }
    }

    public class RewindPerLapPerk : Perk {
        public override void Apply() {
            PerkRegistry.lapGivesRewind = true;
        }
    }

    public class RewindPerPitPerk : Perk {
        public override void Apply() {
            PerkRegistry.pitGivesRewind = true;
        }
    }

    public class RollingRespawnPerk : Perk {
        public override void Apply() {
            PerkRegistry.respawnVelocity = value;
        }
    }

    public class ShadyConnectionsPerk : Perk {
        public override void Apply() {
            PerkRegistry.shadyConnections = value;
        }
    }

    public class ShadyShieldPerk : Perk {
        public override void Apply() {
            PerkRegistry.shadyShield = value;
        }
    }

    public class SlipstreamRangePerk : Perk {
        public override void Apply() {
            PerkRegistry.slipstreamRangeMod = value;
        }
    }

    public class SpinDoctorPerk : Perk {
        public override void Apply() {
            PerkRegistry.spinDoctor = value;
        }
    }

    /// <summary>
    /// A perk tied to one sponsor id that pays a bonus after a race when its achievement is met.
    /// </summary>
    public class SponsorPerk : Perk {
        public enum AchievementType { Win, Podium, Participation, NoCrashes, WinBySeconds, OneStop, TwoStops, NoLeaveTrack, NoRewinds };
        /// <summary>
        /// Index into PerkRegistry.sponsorsActive and the value stored in the tier's logo slots.
        /// </summary>
        public int sponsorIndex;
        public AchievementType achievementType;
        /// <summary>
        /// Bonus paid when the achievement is met, or per lap for Participation; above 400 it also
        /// earns an award when slotted.
        /// </summary>
        public int achievementBonus;
        /// <summary>
        /// Limit compared against worst impact or off-track score, or the minimum winning margin in
        /// seconds for WinBySeconds.
        /// </summary>
        public float achievementThreshold;
        /// <summary>
        /// Set once a failure notice has been shown, so neither later monitor ticks nor OnRaceEnd
        /// repeat it.
        /// </summary>
        bool shownFailure;

        public override void Apply() {
            PerkRegistry.sponsorsActive[sponsorIndex] = true;
        }

        public override int GetReward() {
            // No functional commercial staff or an inactive sponsor pays nothing.
            if (!CastList.inst.hiredCommercial.Functional()) return 0;
            if (!PerkRegistry.sponsorsActive[sponsorIndex]) return 0;
            bool achieved = false;
            switch (achievementType) {
                case AchievementType.Win:
                    // lastResult is the finishing position, so 1 is a win and Podium accepts
                    // positions 1 to 3.
                    achieved = TWK.PlayerTeamData.lastResult == 1;
                    break;
                case AchievementType.Podium:
                    achieved = TWK.PlayerTeamData.lastResult < 4;
                    break;
                case AchievementType.Participation:                    
                    // Pays per lap and returns at once; a bonus of 20 over 12 laps gives 240.
                    return achievementBonus * TWK.PlayerTeamData.raceRecord.lapCount;
                case AchievementType.NoCrashes:
                    // This and every case below need a win before their extra condition counts.
                    if (TWK.PlayerTeamData.lastResult == 1) {
                        achieved = TWK.PlayerTeamData.raceRecord.WorstImpact < achievementThreshold;
                    }
                    break;
                case AchievementType.NoLeaveTrack:
                    if (TWK.PlayerTeamData.lastResult == 1) {
                        achieved = TWK.PlayerTeamData.raceRecord.ScoreOffTrack < achievementThreshold;
                    }
                    break;
                case AchievementType.OneStop:
                    if (TWK.PlayerTeamData.lastResult == 1) {
                        achieved = TWK.PlayerTeamData.raceRecord.pitCount == 1;
                    }
                    break;
                case AchievementType.TwoStops:
                    if (TWK.PlayerTeamData.lastResult == 1) {
                        achieved = TWK.PlayerTeamData.raceRecord.pitCount == 2;
                    }
                    break;
                case AchievementType.WinBySeconds:
                    if (TWK.PlayerTeamData.lastResult == 1 && RaceOutcome.inst.records.Count > 1) {
                        // The margin is second place's time minus the winner's. With 93.4 and 90.0
                        // the margin is 3.4, which meets a threshold of 3, and the case needs at
                        // least two records.
                        achieved = (RaceOutcome.inst.records[1].time - RaceOutcome.inst.records[0].time) >= achievementThreshold;
                    }
                    break;
                case AchievementType.NoRewinds:
                    if (TWK.PlayerTeamData.lastResult == 1) {
                        achieved = !Rewind.HasUsedRewinds();
                    }
                    break;
            }

            // The remaining achievement types pay only in normal races.
            if (CONT.WorldEvent.RaceType != "NormalRace") return 0;
            if (achieved) return achievementBonus;
            return 0;

        }

        public override string Description(bool liveState = true) {
            if (liveState) {
                // While live, a sponsor on cooldown or without functional commercial staff shows
                // the base description instead of its bonus terms.
                if (onCooldown > 0 || !CastList.inst.hiredCommercial.Functional()) {
                    return base.Description(liveState);
                }
            }
            return description.WithParams(achievementBonus, achievementThreshold);
        }
        public override string Request() {
            // Passes the name without its first two characters, so the name needs at least two.
            return request.WithParams(name.Substring(2, name.Length - 2)).Loc();
        }
        public override string Fallout() {
            return fallout.WithParams(onCooldown, name.Substring(2, name.Length - 2)).Loc();
        }

        /// <summary>
        /// Only normal races with this sponsor active get monitors. Win, Podium, Participation and
        /// WinBySeconds have none, and PerkRegistry drops every subscription when a race starts or
        /// ends.
        /// </summary>
        public override void OnRaceStart() {
            if (CONT.WorldEvent.RaceType != "NormalRace") return;
            if (!PerkRegistry.sponsorsActive[sponsorIndex]) return;
            shownFailure = false;
            switch (achievementType) {
                case AchievementType.OneStop:
                    inRacePerkMonitor += MonitorOneStop;
                    break;
                case AchievementType.TwoStops:
                    inRacePerkMonitor += MonitorTwoStops;
                    break;
                case AchievementType.NoCrashes:
                    inRacePerkMonitor += MonitorNoCrashes;
                    break;
                case AchievementType.NoRewinds:
                    inRacePerkMonitor += MonitorNoRewinds;
                    break;
                case AchievementType.NoLeaveTrack:
                    inRacePerkMonitor += MonitorNoLeaveTrack;
                    break;
            }
        }
        /// <summary>
        /// Catches what the monitors cannot see during the race, namely too few stops; a OneStop
        /// run with zero stops is reported here. This is skipped when a failure was already shown.
        /// </summary>
        public override void OnRaceEnd() {
            if (CONT.WorldEvent.RaceType != "NormalRace") return;
            if (!PerkRegistry.sponsorsActive[sponsorIndex]) return;
            if (shownFailure) return;
            switch (achievementType) {
                case AchievementType.OneStop:
                    if (RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.pitCount != 1) {
                        TrophyCabinet.Notify("OneStopFail");
                    }
                    break;
                case AchievementType.TwoStops:
                    if (RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.pitCount != 2) {
                        TrophyCabinet.Notify("TwoStopFail");
                    }
                    break;
            }
        }

        /// <summary>
        /// Reports once, as soon as stops exceed one.
        /// </summary>
        void MonitorOneStop() {
            if (shownFailure) return;
            if (RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.pitCount > 1) {
                TrophyCabinet.Notify("OneStopFail");
                shownFailure = true;
            }
        }

        void MonitorTwoStops() {
            if (shownFailure) return;
            if (RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.pitCount > 2) {
                TrophyCabinet.Notify("TwoStopFail");
                shownFailure = true;
            }
        }

        void MonitorNoCrashes() {
            if (shownFailure) return;
            // Fails at or above the threshold, which matches GetReward's strict below-threshold
            // test for success.
            if (RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.WorstImpact >= achievementThreshold) {
                TrophyCabinet.Notify("NoCrashesFail");
                shownFailure = true;
            }
        }

        void MonitorNoRewinds() {
            if (shownFailure) return;
            if (Rewind.HasUsedRewinds()) {
                TrophyCabinet.Notify("NoRewindsFail");
                shownFailure = true;
            }
        }

        void MonitorNoLeaveTrack() {
            if (shownFailure) return;
            if (RacingContextManager.inst.SinglePlayer.vehicle.raceRecord.ScoreOffTrack >= achievementThreshold) {
                TrophyCabinet.Notify("NoLeaveTrackFail");
                shownFailure = true;
            }
        }

        /// <summary>
        /// Logo slots are filled only when the car has not been customised. The sponsor takes the
        /// first empty slot from A to E with its time zeroed, and nothing changes if all five are
        /// taken.
        /// </summary>
        public override void OnSlotted() {
            if (achievementBonus > 400) TrophyCabinet.Award("SlotSponsor");

            TWK.PromptVisitSponsors = 1;
            if (TWK.HasCustomisedCar > 0) return;
            if (CONT.Tier.sponsorA < 0) {
                CONT.Tier.sponsorA = sponsorIndex;
                CONT.Tier.sponsorATime = 0;
                return;
            }
            if (CONT.Tier.sponsorB < 0) {
                CONT.Tier.sponsorB = sponsorIndex;
                CONT.Tier.sponsorBTime = 0;
                return;
            }
            if (CONT.Tier.sponsorC < 0) {
                CONT.Tier.sponsorC = sponsorIndex;
                CONT.Tier.sponsorCTime = 0;
                return;
            }
            if (CONT.Tier.sponsorD < 0) {
                CONT.Tier.sponsorD = sponsorIndex;
                CONT.Tier.sponsorDTime = 0;
                return;
            }
            if (CONT.Tier.sponsorE < 0) {
                CONT.Tier.sponsorE = sponsorIndex;
                CONT.Tier.sponsorETime = 0;
                return;
            }
        }
    }

    public class TurboDownforcePerk : Perk {
        public override void Apply() {
            PerkRegistry.turboDownforceMod = value;
        }
    }

    public class TurboDurationPerk : Perk {
        public override void Apply() {
            // Writes the turbo consumption modifier, not a duration field.
            PerkRegistry.turboComsumpionMod = value;
        }
    }

    public class TurboEffectPerk : Perk {
        public override void Apply() {
            PerkRegistry.turboEffectMod = value;
        }
    }

    public class TurboGatherSlipstreamPerk : Perk {
        public override void Apply() {
            PerkRegistry.slipstreamGatherMod = value;
        }
    }

    public class TyreChangePerk : Perk {
        public override void Apply() {
            PerkRegistry.tyreChangeMod = value;
        }
    }

    public class WarmTyrePerk : Perk {
        public override void Apply() {
            PerkRegistry.warmTyres = true;
        }
    }

    public class WellDrilledPerk : Perk {
        public override void Apply() {
            PerkRegistry.pitWheelRateMod = value;
        }
    }

    public class WetTyreWearPerk : Perk {
        public override void Apply() {
            PerkRegistry.wetWearInDryMod = value;
        }
    }

    public class WetWeatherGripPerk : Perk {
        public override void Apply() {
            PerkRegistry.dryGripInWetMod = value;
        }
    }
}
