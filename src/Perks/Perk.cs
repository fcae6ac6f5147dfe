/*
 * Base component for a perk: it holds the text shown for it, the staff type it depends on, the
 * league window it can be awarded in, and its ownership and cooldown state. It also declares
 * virtual hooks that subclasses override to apply effects, report a reward, react to being slotted
 * and run at race start and end. Description swaps in status messages when the perk can't be used,
 * and Awardable decides whether the perk may be granted.
 */
using UnityEngine;

namespace Perks
{
    public abstract class Perk : MonoBehaviour
    {
        [SerializeField]
        protected string infix;
        [SerializeField]
        protected string title;
        [SerializeField]
        protected string description;
        [SerializeField]
        protected string request;
        [SerializeField]
        protected string fallout;

        public Perk upgrade;
        public CastList.CharType staffType;
        public Vector2Int racingTiers = new Vector2Int(5, 1);//First number is the highest league the perk can activate in, lower number is the lowest
        public Sprite categorySprite;

        public float value;
        /// <summary>
        /// Remaining cooldown count; any positive value shows the cooldown message here and greys
        /// the card in PerkDisplay.
        /// </summary>
        public int onCooldown;
        public bool owned;
        /// <summary>
        /// Static, so one monitor is shared by every perk instance.
        /// </summary>
        public static PerkStatusMonitor inRacePerkMonitor;



        public virtual string Title()
        {
            return title;
        }
        /// <summary>
        /// With liveState false the raw text comes back unchanged. Otherwise the checks run in
        /// order (cooldown, then no hired staff with id 0, then injury), so a perk on cooldown
        /// reports the cooldown even when no staff is hired.
        /// </summary>
        public virtual string Description(bool liveState = true)
        {
            if (!liveState)
                return description;

            StaffCharacter staffer = CastList.inst.GetHiredStaff(staffType);
            if (onCooldown > 0)
                return "[PERK_COOLDOWN]".WithParams(onCooldown);
            if (staffer.id == 0)
                return "[PERK_NO_STAFF]";
            if (staffer.injured > 0)
                return "[PERK_INJURED_STAFF]".WithParams(staffer.injured);

            return description;
        }
        public virtual string Request()
        {
            return request.Loc();
        }
        /// <summary>
        /// Unlike Request, the cooldown count is put into the text before it is localised.
        /// </summary>
        public virtual string Fallout()
        {
            return fallout.WithParams(onCooldown).Loc();
        }
        public virtual void Apply()
        { }


        public virtual int GetReward()
        {
            return 0;
        }
        public virtual void OnSlotted() { }
        /// <summary>
        /// Passing true skips only the staff check; owned perks and perks outside the league window
        /// are still refused.
        /// </summary>
        public bool Awardable(bool allowNotInPost)
        {
            if (!allowNotInPost && CastList.inst.GetHiredStaff(this.staffType).id <= 0)//if you dont have the staff, don't even count the perk for descriptions.
                return false;

            if (owned)//If you already have the perk, disallow
                return false;

            int lid = TWK.LeagueNumber;
            // With the default (5, 1), leagues 1 to 5 pass and league 6 or 0 is refused; if x were
            // below y, no league would pass.
            if (lid > racingTiers.x || lid < racingTiers.y)//make sure it's the right league
                return false;

            return true;
        }


        public virtual void OnRaceStart()
        { }
        public virtual void OnRaceEnd()
        { }


        public delegate void PerkStatusMonitor();

    }
}
