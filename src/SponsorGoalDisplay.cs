/*
 * Rebuilds a sponsor goal card on each enable from the goal type stored under "Goal" plus index in
 * CONT.Goals.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SponsorGoalDisplay : MonoBehaviour
{
    public int index;

    void Start()
    {
        
    }
    void Update()
    {
        
    }

    private void OnEnable()
    {
        // Old cards are cleared first so enabling again does not stack them; a None goal leaves
        // the slot empty.
        foreach (Transform t in transform) { Destroy(t.gameObject); }
        GoalSelection.Type goalType = (GoalSelection.Type)CONT.Goals["Goal" + index.ToString()];
        if (goalType == GoalSelection.Type.None) return; //nothing to do here
        GameObject display = Instantiate(Goals.inst.goalTemplates[(int)goalType], transform);
        display.SetChildText("Text_Target_Desc", CONT.Goals.GetTargetDescription(goalType));
        int rewardValue = CONT.Goals.GetRewardValue(goalType);

        // The reward key counts from 1 while the goal key uses index as is: index 0 reads Goal0
        // and writes GoalReward1, which the reward TextFeed then shows.
        string rewardTweakRefName = "GoalReward" + (index + 1).ToString();
        TWK.registry[rewardTweakRefName].Set(rewardValue);

        TextFeed reward = display.GetComponentInChild<TextFeed>("Text_Reward_Value");
        reward.contentKey = rewardTweakRefName;
        reward.enabled = true;

        display.transform.FindInChildren("Img_C_Fill").GetComponent<UnityEngine.UI.Image>().fillAmount = CONT.Goals.GetProgressFraction(goalType);
    }
}
