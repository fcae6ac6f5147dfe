using UnityEngine;

/// <summary>
/// The career screens' goal cards: one template a goal kind, indexed by GoalSelection.Type.
/// </summary>
public class Goals : MonoBehaviour
{
	public static Goals inst;

	public GameObject[] goalTemplates;

	void Awake()
	{
		inst = this;
	}

	/// <summary>
	/// Empties the current league's three goal slots: no goal, its description, and no reward.
	/// </summary>
	public void ClearGoals()
	{
		GoalSelection goals = CONT.Goals;
		goals.goal1 = goals.goal2 = goals.goal3 = GoalSelection.Type.None;
		goals.goal1String = goals.goal2String = goals.goal3String = goals.GetTargetDescription(GoalSelection.Type.None);
		goals.reward1 = goals.reward2 = goals.reward3 = 0;
	}
}
