/*
 * Shows one perk as a UI card and drives an Animator from the perk's state, which is Active while
 * the perk sits in CONT.Tier.activePerks, Owned when owned, and Locked otherwise. HookUp binds the
 * perk and fills in the text, staff icons, category sprite and first animation. Update then pushes
 * the state to the Animator every frame. Activate moves the perk into the selected slot or clears
 * it from the slots, depending on the state.
 */
using UnityEngine;
using TMPro;

namespace Perks
{
    public class PerkDisplay : MonoBehaviour
    {
        /// <summary>
        /// The int values 0, 1 and 2 are sent to the Animator's "State" parameter, so reordering
        /// these values changes which animation shows.
        /// </summary>
        public enum State
        {
            Locked, 
            Owned,
            Active
        }

        public Animator lockedUnlockedOwned;
        public Perk perk;

        public TMP_Text titleText;
        public TMP_Text descriptionText;

        /// <summary>
        /// Active is tested before owned, so a slotted perk reports Active even though it is also
        /// owned.
        /// </summary>
        public State EffectiveState()
        {
            if (CONT.Tier.activePerks.Contains(perk))
                return State.Active;
            if (perk.owned)
                return State.Owned;

            return State.Locked;
        }

        public void HookUp(Perk p)
        {
            perk = p;

            titleText.SetUnlocalisedText(perk.Title());
            descriptionText.SetUnlocalisedText(perk.Description());

            this.lockedUnlockedOwned.SetInteger("State", (int)EffectiveState());
            // The matching clip is played at once. Active uses "PerkOwned" and Owned uses
            // "PerkUnlocked"; the button reads DISABLE for an active perk and ENABLE for an owned
            // one, and stays as it is when locked.
            switch (EffectiveState())
            {
                case State.Locked:
                    this.lockedUnlockedOwned.Play("PerkLocked");
                    break;
                case State.Active:
                    this.lockedUnlockedOwned.Play("PerkOwned");
                    this.gameObject.SetChildText("ApplyText", "[DISABLE]".Loc());
                    break;
                case State.Owned:
                    this.lockedUnlockedOwned.Play("PerkUnlocked");
                    this.gameObject.SetChildText("ApplyText", "[ENABLE]".Loc());
                    break;
            }

            this.gameObject.FindInChildren("Img_Eng").SetActive(p.staffType == CastList.CharType.Engineer);
            this.gameObject.FindInChildren("Img_Com").SetActive(p.staffType == CastList.CharType.Commercial);
            this.gameObject.FindInChildren("Img_Pit").SetActive(p.staffType == CastList.CharType.PitCrew);
            this.gameObject.GetImage("Img_Perk_Icon").sprite = p.categorySprite;


            // Layer 2 gets weight 1 when the hired staff isn't Functional or the cooldown is
            // positive, for example onCooldown 2, and weight 0 otherwise.
            bool unusuable = !CastList.inst.GetHiredStaff(perk.staffType).Functional() | p.onCooldown > 0;
            this.lockedUnlockedOwned.SetLayerWeight(2, unusuable ? 1 : 0);
            Locale.LocaliseObject(this.gameObject);
        }


        private void OnEnable()
        {
            
        }

        private void Update()
        {
            this.lockedUnlockedOwned.SetInteger("State", (int)EffectiveState());
        }


        public void Activate()
        {
            switch (EffectiveState())//Different actions for each state
            {
                case State.Locked:
                    Hullabaloo.AutoPlay("Error");
                    break;
                case State.Active:
                    Hullabaloo.AutoPlay("Select");
                    this.gameObject.SetChildText("ApplyText", "[ENABLE]".Loc());
                    // Every slot holding this perk is cleared, not just the first one found.
                    for (int i = 0; i < CONT.Tier.activePerks.Length; i++)
                    {
                        if (CONT.Tier.activePerks[i] == this.perk)
                            CONT.Tier.activePerks[i] = null;
                    }
                    break;
                case State.Owned:
                    // A negative slot means no slot has been picked yet, so the click plays an
                    // error and changes nothing.
                    if (TWK.SelectedPerkSlot < 0)
                    {
                        Hullabaloo.AutoPlay("Error");
                        break;
                    }
                    Hullabaloo.AutoPlay("Select");
                    // Whatever was already in the chosen slot is overwritten; the selection then
                    // resets to -1, so the next click needs a new slot.
                    CONT.Tier.activePerks[TWK.SelectedPerkSlot] = this.perk;
                    this.perk.OnSlotted();
                    TWK.SelectedPerkSlot = -1;
                    break;
            }
        }


    }
}
