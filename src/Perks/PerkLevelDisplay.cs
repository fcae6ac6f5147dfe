/*
 * Shows one staff level's group of perks and feeds its state to an Animator every frame. The group
 * is Locked until that staff type's level reaches staffLevelRequired, then Unlocked until every
 * child PerkDisplay's perk is owned, then Complete. Awake gathers the child displays.
 */
using UnityEngine;

namespace Perks
{
    public class PerkLevelDisplay : MonoBehaviour
    {
        public enum State
        {
            Locked,
            Unlocked,
            Complete,
        }

        public Animator lockedUnlockedAnim;
        public CastList.CharType staffType;
        public int staffLevelRequired;

        public PerkDisplay[] contents;


        /// <summary>
        /// If an unlocked level has no contents, the loop never runs and the level counts as
        /// Complete.
        /// </summary>
        public State EffectiveState()
        {
            if (!Unlocked())
                return State.Locked;
            foreach (var c in contents)
            {
                if (!c.perk.owned)
                    return State.Unlocked;
            }
            return State.Complete;
        }

        public bool Unlocked()
        {
            return GetStaffLevel() >= staffLevelRequired;
        }

        /// <summary>
        /// Staff types other than the three listed give 0, so such a level unlocks only when
        /// staffLevelRequired is 0 or less.
        /// </summary>
        private int GetStaffLevel()
        {
            switch (staffType)
            {
                case CastList.CharType.Engineer:
                    return TWK.EngineerLevel;
                case CastList.CharType.Commercial:
                    return TWK.CommercialLevel;
                case CastList.CharType.PitCrew:
                    return TWK.PitCrewLevel;
                default:
                    return 0;
            }
        }

        private void Awake()
        {
            contents = this.GetComponentsInChildren<PerkDisplay>();
        }

        private void Update()
        {
            this.lockedUnlockedAnim.SetInteger("State", (int)EffectiveState());
        }

    }
}
