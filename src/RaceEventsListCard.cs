/*
 * Represents one race event card that links to a normal and an expanded counterpart. ShowNormal
 * and ShowExpanded activate the counterpart, set its locked or completed animation state from the
 * counterpart's own flags, deactivate this object and return the counterpart. When the counterpart
 * is null, they return this card unchanged. SelectWorldEvent hands the card to
 * RaceEventsList.Inst.SelectCard.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RaceEventsListCard : MonoBehaviour
{
    // ... worldEvent the info for lookups such as text - the actual info to pass to the flow system on 'continue'
    [HideInInspector]
    public WorldEvent worldEvent;

    [ReadOnly]
    public RaceEventsListCard normalCard;
    [ReadOnly]
    public RaceEventsListCard expandedCard;

    // Common card config
    [Header("Common card config")]
    public GameObject alert;

    public TMP_Text trophyEarned;
    public TMP_Text eventTitle;
    public TMP_Text eventCompleteTitle;
    public TMP_Text eventDesc;
    public TMP_Text lockedText;

    /// <summary>
    /// ShowNormal and ShowExpanded read these flags from the counterpart card, not from the card
    /// being called.
    /// </summary>
    public bool locked;
    public bool complete;

    [ReadOnly]
    public RewardsRow[] rewardRows;

    public RewardsRow[] rewardRowsComplete;

    public void GenerateRewardRows()
    {
        // Rows are gathered including inactive children.
        rewardRows = GetComponentsInChildren<RewardsRow>(true);
        // rewardRowsComplete must be taken before the next line overwrites rewardRows. Both splits
        // use Length/2, so 7 rows give halves of 3.
        rewardRowsComplete = rewardRows.SubArray(rewardRows.Length / 2, rewardRows.Length / 2);
        rewardRows = rewardRows.SubArray(0, rewardRows.Length / 2);

        for (int n = 0; n < rewardRows.Length; n++)
        {
            rewardRows[n].SetupRefs();
        }
        for (int n = 0; n < rewardRowsComplete.Length; n++)
        {
            rewardRowsComplete[n].SetupRefs();
        }
    }

    public RaceEventsListCard ShowNormal()
    {
        // Without a counterpart this card is returned still active, and RaceEventsList stores
        // whatever is returned.
        if (normalCard == null)
        {
            return this;
        }
        Debug.Log("Showing Normal", normalCard);
        normalCard.gameObject.SetActive(true);

        // The counterpart must have at least one child, since child 0 is read.
        AnimOnEnable anim = normalCard.transform.GetChild(0).GetComponent<AnimOnEnable>();
        if (anim && normalCard.locked)
        {
            anim.Play("Race_Event_Locked");
        }

        AnimOnEnable cardAnim = normalCard.GetComponent<AnimOnEnable>();
        if (cardAnim)
        {
            if (normalCard.locked)
            {
                cardAnim.SetBool("Locked");
                Debug.Log("Setting locked", cardAnim);
            }
            if (normalCard.complete)
            {
                cardAnim.SetBool("Completed");
                Debug.Log("Setting completed", cardAnim);
            }
        }

        // Only the returned counterpart is left active in place of this card.
        gameObject.SetActive(false);
        return normalCard;
    }

    public RaceEventsListCard ShowExpanded() 
    {
        if (expandedCard == null)
        {
            return this;
        }
        Debug.Log("Showing Expanded", expandedCard);
        expandedCard.gameObject.SetActive(true);

        AnimOnEnable anim = expandedCard.transform.GetChild(0).GetComponent<AnimOnEnable>();
        if (anim && expandedCard.locked)
        {
            anim.Play("Race_Event_Locked");
        }

        AnimOnEnable cardAnim = expandedCard.GetComponent<AnimOnEnable>();
        if (cardAnim)
        {
            if (expandedCard.locked)
            {
                cardAnim.SetBool("Locked");
                Debug.Log("Setting locked", cardAnim);
            }
            if (expandedCard.complete)
            {
                cardAnim.SetBool("Completed");
                Debug.Log("Setting completed", cardAnim);
            }
        }

        gameObject.SetActive(false);
        // Expanding deactivates this card in the same way as ShowNormal.
        return expandedCard;
    }

    public void SelectWorldEvent()
    {
        Debug.Log("SelectWorldEvent at [" + worldEvent.trackName + "]");
        // Goes through the list so that the other cards collapse and the callbacks run.
        RaceEventsList.Inst.SelectCard(this);
    }
}
