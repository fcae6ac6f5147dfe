/*
 * Applies the perks slotted for the current tier by resetting a set of static modifier fields,
 * then letting each slotted perk overwrite or combine onto them. The registry is a scene component
 * that exposes itself through the static inst, so the static race methods need its Awake to have
 * run. Career data stores owned perks as name and cooldown pairs and stores five slot lists per
 * tier; loading rebuilds both and reapplies the modifiers. Race monitoring shares one delegate on
 * Perk: StartRace clears it and lets perks subscribe, FixedUpdate invokes it while racing, and
 * EndRace clears it again. Sponsor logo slots on the tier are reconciled with the active sponsor
 * flags after perks apply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Perks {
    public class PerkRegistry : MonoBehaviour {

        /// <summary>
        /// Set in Awake; StartRace and EndRace read allPerks through it.
        /// </summary>
        public static PerkRegistry inst;
        /// <summary>
        /// Indexed by tier number in ApplyDefaultPerks, so each of these three arrays needs an
        /// entry for every tier passed there.
        /// </summary>
        public float[] defaultOffTrackHandlingByTier;
        public float[] defaultImpairmentReductionByTier;
        public float[] defaultCollisionDamageByTier;
        /// <summary>
        /// Every perk the registry knows; renamed in Awake and used for race events, saving and
        /// ownership counts.
        /// </summary>
        public Perk[] allPerks;

        /// <summary>
        /// Modifiers written by perk Apply methods. ApplyDefaultPerks resets each one, so they only
        /// reflect perks applied since the last reset; multipliers reset to 1 and most additive
        /// values to 0.
        /// </summary>
        public static float slipstreamRangeMod = 0.0f;
        public static float slipstreamGatherMod = 0.0f;
        public static float turboEffectMod = 1.0f;
        public static float turboComsumpionMod = 1.0f;
        public static float turboDownforceMod = 0.0f;

        public static float collisionDamageMod = 1.0f;
        public static float componentWearMod = 1.0f;
        public static float wetWearInDryMod = 0.0f;
        public static float dryGripInWetMod = 0.0f;
        public static float reserveTankSize = 0.0f;
        public static float autoQuickStart = 0.0f;
        public static float offTrackHandling = 0.0f;
        public static float impairmentReduction = 0.0f;
        public static bool arcadePhysics = false;

        public static float engineerHappiness = 0.0f;
        public static float fuellingRateMod = 1.0f;
        public static float repairTimeMod = 1.0f;
        public static float tyreChangeMod = 1.0f;
        public static float pitWheelRateMod = 1.0f;
        public static bool warmTyres = false;
        public static bool autoTyres = false;
        public static bool autoFuel = false;
        public static bool infiniteRewinds = false;
        public static bool pitGivesRewind = false;
        public static bool lapGivesRewind = false;
        public static float respawnVelocity = 0.0f;
        public static float pitCrewHappiness = 0.0f;

        public static float shadyShield = 1.0f;
        public static float shadyConnections = 1.0f;
        public static float spinDoctor = 1.0f;
        public static float charmOffensive = 0.0f;
        public static float notoriety = 1.0f;
        public static int gridPosBoost = 0;
        public static float commercialHappiness = 0.0f;
        public static bool restartGPs = false;

        /// <summary>
        /// One flag per sponsor id, set by sponsor perks; each league reads its own block of ten,
        /// from (5 - league) * 10.
        /// </summary>
        public static bool[] sponsorsActive = new bool[50];


        /// <summary>
        /// Prefixing each perk with its parent's name gives the names that SaveCareerData writes
        /// and that loading looks up with FindInChildren, so Awake has to run before career data
        /// loads.
        /// </summary>
        void Awake() {
            inst = this;
            CareerData.saveAllCareerData += SaveCareerData;
            CareerData.loadAllCareerData += LoadCareerData;
            foreach (var aPerk in allPerks) {
                //replace name with a unique one based on the parent's name
                aPerk.name = aPerk.transform.parent.name + aPerk.name;
            }
        }
        /// <summary>
        /// Clearing the shared delegate first drops monitors left from the previous race, so none
        /// runs twice; each perk can then subscribe its own.
        /// </summary>
        public static void StartRace() {
            Perk.inRacePerkMonitor = null;
            foreach (var aPerk in inst.allPerks) {
                aPerk.OnRaceStart();
            }
        }

        /// <summary>
        /// Monitors are cleared before perks settle their end-of-race results, so no in-race check
        /// runs after this point.
        /// </summary>
        public static void EndRace() {
            Perk.inRacePerkMonitor = null;
            foreach (var aPerk in inst.allPerks) {
                aPerk.OnRaceEnd();
            }
        }

        public static void MonitorRace() {
            // The delegate is null whenever no perk subscribed for this race.
            if (Perk.inRacePerkMonitor != null) Perk.inRacePerkMonitor();
        }

        /// <summary>
        /// Writes owned perks as flat name,cooldown pairs, with the comma added only between pairs;
        /// owned A at cooldown 0 and B at cooldown 2 give "A,0,B,2". With nothing owned the string
        /// is empty.
        /// </summary>
        public void SaveCareerData() {
            StringBuilder sb = new StringBuilder(2000);
            bool useComma = false;
            foreach (var aPerk in allPerks) {
                if (aPerk.owned) {
                    if (useComma) sb.Append(',');
                    useComma = true;
                    sb.Append(aPerk.name);
                    sb.Append(",");
                    sb.Append(aPerk.onCooldown);
                }
            }
            CareerData.SaveString("PerksOwned", sb.ToString());

            // Each tier's five slots go under their own key, T5EnabledPerks through
            // T1EnabledPerks.
            SaveEnabledPerks(CONT.TierF5, "T5");
            SaveEnabledPerks(CONT.TierF4, "T4");
            SaveEnabledPerks(CONT.TierF3, "T3");
            SaveEnabledPerks(CONT.TierF2, "T2");
            SaveEnabledPerks(CONT.TierF1, "T1");
        }

        public void LoadCareerData() {
            string saved = CareerData.LoadString("PerksOwned", TWK.DefaultPerks);
            // An empty list returns here, so ownership, slot lists and modifiers stay exactly as
            // they were and nothing is reapplied.
            if (saved.Length == 0) return;
            string[] buffer = saved.Split(',');
            // Ownership is cleared first so only names found in the saved list end up owned.
            foreach (var aPerk in allPerks) {
                aPerk.owned = false;
            }

            // Steps over name,cooldown pairs. Names with no matching child are skipped, and a
            // cooldown that fails to parse becomes 0.
            for (int i = 0; i < buffer.Length; i += 2) {
                var bedp = transform.FindInChildren(buffer[i]);
                if (bedp) {
                    var p = bedp.GetComponent<Perk>();
                    p.owned = true;
                    int.TryParse(buffer[i + 1], out p.onCooldown);
                }
            }

            LoadEnabledPerks(CONT.TierF5, "T5", TWK.DefaultSlottedPerksT5);
            LoadEnabledPerks(CONT.TierF4, "T4", TWK.DefaultSlottedPerksT4);
            LoadEnabledPerks(CONT.TierF3, "T3", TWK.DefaultSlottedPerksT3);
            LoadEnabledPerks(CONT.TierF2, "T2", TWK.DefaultSlottedPerksT2);
            LoadEnabledPerks(CONT.TierF1, "T1", TWK.DefaultSlottedPerksT1);

            // Reapplied last so the static modifiers match the freshly loaded ownership and slots.
            ApplyCareerPerks();
        }

        /// <summary>
        /// Keeps slot positions by writing NONE for an empty slot, so slots A, empty, B, empty,
        /// empty save as "A,NONE,B,NONE,NONE".
        /// </summary>
        void SaveEnabledPerks(TierContext tc, string prefix) {
            string key = prefix + "EnabledPerks";
            string value = "";
            string comma = "";
            foreach (var aPerk in tc.activePerks) {
                value += comma;
                comma = ",";
                if ((bool)aPerk) {
                    value += aPerk.name;
                }
                else {
                    value += "NONE";
                }
            }
            CareerData.SaveString(key, value);
        }

        /// <summary>
        /// Always rebuilds exactly five slots. A missing entry, NONE or any name not found among
        /// the children leaves that slot null.
        /// </summary>
        private void LoadEnabledPerks(TierContext tc, string prefix, string defaults) {
            string key = prefix + "EnabledPerks";
            string[] buffer = CareerData.LoadString(key, defaults).Split(",");
            tc.activePerks = new Perk[5];
            for (int s = 0; s < 5; s++) {
                Transform tx = null;
                if (buffer.Length > s) {
                    tx = transform.FindInChildren(buffer[s]);
                }
                if ((bool)tx) {
                    tc.activePerks[s] = tx.GetComponent<Perk>();
                }
            }
        }

        public Perk GetPerkByName(string s) {
            // Expects the parent-prefixed name Awake assigns.
            return transform.FindInChildren(s).GetComponent<Perk>();
        }

        /// <summary>
        /// Replaces each slotted perk with the furthest owned perk along its upgrade chain. With A
        /// slotted, A.upgrade A2 owned and A2.upgrade A3 not owned, the slot becomes A2; empty
        /// slots stay null.
        /// </summary>
        public void CheckForUpgradedPerks() {
            for (int i = 0; i < CONT.Tier.activePerks.Length; i++) {
                var aPerk = CONT.Tier.activePerks[i];
                while (aPerk && aPerk.upgrade && aPerk.upgrade.owned) {
                    aPerk = aPerk.upgrade;
                }
                CONT.Tier.activePerks[i] = aPerk;
            }
        }

        /// <summary>
        /// Must run before perks apply, because some perks multiply or add onto these values rather
        /// than replace them. The tier picks the defaults for collision damage, off-track handling
        /// and impairment reduction.
        /// </summary>
        public void ApplyDefaultPerks(int tier) {
            slipstreamRangeMod = 0.0f;
            slipstreamGatherMod = 0.0f;
            turboEffectMod = 1.0f;
            turboComsumpionMod = 1.0f;
            turboDownforceMod = 0.0f;

            collisionDamageMod = defaultCollisionDamageByTier[tier];
            componentWearMod = 1.0f;
            wetWearInDryMod = 0.0f;
            dryGripInWetMod = 0.0f;
            reserveTankSize = 0.0f;
            autoQuickStart = 0.0f;
            offTrackHandling = defaultOffTrackHandlingByTier[tier];
            impairmentReduction = defaultImpairmentReductionByTier[tier];
            arcadePhysics = false;
            engineerHappiness = 0.0f;
            fuellingRateMod = 1.0f;
            repairTimeMod = 1.0f;
            tyreChangeMod = 1.0f;
            pitWheelRateMod = 1.0f;
            warmTyres = false;
            autoTyres = false;
            autoFuel = false;
            infiniteRewinds = false;
            pitGivesRewind = false;
            lapGivesRewind = false;
            respawnVelocity = 0.0f;
            pitCrewHappiness = 0.0f;
            shadyShield = 1.0f;
            shadyConnections = 10f;
            spinDoctor = 1.0f;
            charmOffensive = 0.0f;
            notoriety = 1.0f;
            gridPosBoost = 0;
            commercialHappiness = 0.0f;
            restartGPs = false;
			
            // Clears all 50 flags so only sponsors whose perks apply afterwards count as active.
            for (int i = 0; i < sponsorsActive.Length; i++) sponsorsActive[i] = false;
        }

        public void ApplyCareerPerks() {
            // The order matters: reset, pit crew penalty, counting, happiness, perk application,
            // then the logo update.
            ApplyDefaultPerks(TWK.LeagueNumber);
            // Without a functional hired pit crew, fuelling runs at half rate, repairs take twice
            // as long and tyre changes three times as long.
            if (!CastList.inst.hiredPitCrew.Functional()) {
                fuellingRateMod = 0.5f;
                repairTimeMod = 2.0f;
                tyreChangeMod = 3.0f;
            }

            int engineerCount = 0;
            int commericalCount = 0;
            int pitCount = 0;

            if (CONT.Tier) {
                foreach (var aPerk in CONT.Tier.activePerks) {
                    // Counting takes perks with a cooldown at or below zero and does not check
                    // staff function, while the application loop below needs a cooldown of exactly
                    // zero and functional staff.
                    if (aPerk != null && aPerk.onCooldown <= 0) {
                        switch (aPerk.staffType) {
                            case CastList.CharType.Engineer: engineerCount++;   break;
                            case CastList.CharType.Commercial:
                                commericalCount++;
                                break;
                            case CastList.CharType.PitCrew: pitCount++; break;
                        }
                    }
                }
            }

            TWK.EngineerPerksActive = engineerCount;
            TWK.CommercialPerksActive = commericalCount;
            TWK.PitCrewPerksActive = pitCount;

            // Set before perks apply because the happiness perks add onto these base values.
            engineerHappiness = PerkSlottedHappinessMod(engineerCount);
            commercialHappiness = PerkSlottedHappinessMod(commericalCount);
            pitCrewHappiness = PerkSlottedHappinessMod(pitCount);

            // Without a tier, nothing applies and the logo slots are left untouched.
            if (CONT.Tier == null) return;
            foreach (var aPerk in CONT.Tier.activePerks) {
                if (aPerk && CastList.inst.GetHiredStaff(aPerk.staffType).Functional()) {
                    if (aPerk.onCooldown == 0) {
                        aPerk.Apply();
                    }
                }
            }

            // Runs last because it reads sponsorsActive, which sponsor perks set during Apply.
            UpdateBodyshellLogos();
        }

        /// <summary>
        /// Maps the slotted count to a boost: 0, 1 and 2 get their own values, and 3 or more all
        /// get the three-perk boost, so four slots give the same as three.
        /// </summary>
        private float PerkSlottedHappinessMod(int count) {
            if (count >= 3) return TWK.ThreePerkHappinessBoost;
            if (count == 2) return TWK.TwoPerkHappinessBoost;
            if (count == 1) return TWK.OnePerkHappinessBoost;
            return TWK.NoPerkHappinessBoost;
        }

        /// <summary>
        /// Active sponsors in the current league block that sit in none of the five logo slots,
        /// consumed from the front as replacements.
        /// </summary>
        List<int> activeSponsorsWithoutSlot = new List<int>();
        /// <summary>
        /// For each sponsor id, the replacement already chosen when that slotted sponsor stopped
        /// being active; -1 means none yet.
        /// </summary>
        int[] remapChangedSponsors = new int[sponsorsActive.Length];
        private void UpdateBodyshellLogos() {
            activeSponsorsWithoutSlot.Clear();
            // League 5 covers ids 0 to 9 and league 1 covers ids 40 to 49.
            int baseSponsorID = (5 - TWK.LeagueNumber) * 10;
            for (int i = baseSponsorID; i < baseSponsorID + 10; i++) {
                if (sponsorsActive[i]) {
                    if (CONT.Tier.sponsorA == i ||
                       CONT.Tier.sponsorB == i ||
                       CONT.Tier.sponsorC == i ||
                       CONT.Tier.sponsorD == i ||
                       CONT.Tier.sponsorE == i) continue;
                    activeSponsorsWithoutSlot.Add(i);
                }
                // Active sponsors already slotted skip this reset, which is harmless because
                // CheckSponsorSlotted returns them before it reads the remap.
                remapChangedSponsors[i] = -1;
            }

            // Passing false keeps empty slots empty; only slots holding a sponsor that is no
            // longer active get a replacement.
            CONT.Tier.sponsorA = CheckSponsorSlotted(CONT.Tier.sponsorA, false);
            CONT.Tier.sponsorB = CheckSponsorSlotted(CONT.Tier.sponsorB, false);
            CONT.Tier.sponsorC = CheckSponsorSlotted(CONT.Tier.sponsorC, false);
            CONT.Tier.sponsorD = CheckSponsorSlotted(CONT.Tier.sponsorD, false);
            CONT.Tier.sponsorE = CheckSponsorSlotted(CONT.Tier.sponsorE, false);

            // All five slot times are backdated five seconds from now, and the tally counts each
            // time the slots are reconciled.
            CONT.Tier.sponsorATime = CONT.Tier.sponsorBTime = CONT.Tier.sponsorCTime =
                CONT.Tier.sponsorDTime = CONT.Tier.sponsorETime = Time.timeSinceLevelLoad - 5f;
            CONT.Tier.sponsorTally++;
        }

        /// <summary>
        /// A negative id is an empty slot. An active id stays, and an inactive id takes the first
        /// unslotted active sponsor. If slot A holds inactive 3 and the list is [5, 7], A becomes
        /// 5, remap[3] becomes 5 and the list becomes [7]; another slot holding 3 then also gets 5.
        /// With no candidates left, the slot is emptied to -1.
        /// </summary>
        private int CheckSponsorSlotted(int id, bool fillEmpty) {
            if (id < 0) {
                if (fillEmpty && activeSponsorsWithoutSlot.Count > 0) {
                    return activeSponsorsWithoutSlot.ExtractAt(0);
                }
                return -1;
            }

            if (sponsorsActive[id]) return id;

            if (remapChangedSponsors[id] >= 0) {
                return remapChangedSponsors[id];
            }
            else {
                if (activeSponsorsWithoutSlot.Count > 0) {
                    return remapChangedSponsors[id] = activeSponsorsWithoutSlot.ExtractAt(0);
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses the multiplayer tier's defaults and applies no slotted perks; every sponsor flag
        /// stays cleared.
        /// </summary>
        public void ApplyChampionshipPerks() {
            ApplyDefaultPerks(CONT.Multiplayer.tier);

            // A championship that turns on off-track handling replaces the tier defaults with 0.5
            // and 1.
            if ((CONT.Championship) && CONT.Championship.offTrackHandling > 0) {
                offTrackHandling = 0.5F;
                impairmentReduction = 1;
            }

            // Always set after the reset, whatever the championship settings.
            slipstreamRangeMod = 1.0f;
            turboDownforceMod = 1.0f;
        }

        /// <summary>
        /// racingTiers.x is the highest tier number and y the lowest, so a tier counts when y &lt;=
        /// tier &lt;= x. Only perks for the matched staff type count.
        /// </summary>
        public int OwnedOfTypeByTier(CastList.CharType match) {
            // At league 4, a perk with racingTiers x = 5 and y = 3 counts; at league 2 it does
            // not.
            int tier = TWK.LeagueNumber;
            int count = 0;
            foreach (var aPerk in allPerks) {
                if (aPerk.owned && aPerk.staffType == match) {
                    if (tier <= aPerk.racingTiers.x && tier >= aPerk.racingTiers.y) {
                        count += 1;
                    }
                }
            }
            return count;
        }
        private void FixedUpdate() {
            // Monitors run only on physics steps while the race state is exactly "Racing".
            if (TWK.RaceState == "Racing") {
                MonitorRace();
            }
        }
    }
}
