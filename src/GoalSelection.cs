/*
 * Tracks a career's three active sponsor goals, chosen from a pool of goal kinds, with a target, a
 * progress count and a reward kept in plain fields for each kind. Randomise resets the target,
 * progress and reward of every kind and prices each reward through Economy.GoalReward. It then
 * walks a shuffled list of kinds and keeps the first three that CanPursueGoal accepts alongside
 * those already chosen. During play the Inc methods raise progress only for an active kind and
 * report each step through Feedback, and ViewActive builds a card for each goal from a template.
 * Every field can also be read and written by string key through Contextualise and ContextSet,
 * saved to and loaded from CareerData under keys prefixed with the object's name, or copied from
 * another instance with CloneFrom.
 */
using UnityEngine;
using UnityEngine.UI;

using Object = UnityEngine.Object;

// Selection of historical/random goal data.
public class GoalSelection : BaseMonoContext
{
	// Shared team goal data:
	public string goal1String;
	/// <summary>
	/// goal1String to goal3String hold the localised descriptions Randomise built when it picked
	/// the goals. Nothing else in this class refreshes them, so ViewGoal calls GetTargetDescription
	/// afresh instead of reading them.
	/// </summary>
	public string goal2String;
	public string goal3String;
	/// <summary>
	/// pitstopCount and worstImpact are not touched by Randomise or by any Inc method. In this
	/// class they change only through ContextSet, their properties or CloneFrom.
	/// </summary>
	public int pitstopCount;
	public float worstImpact;
	
	// Goals and their rewards:
	public int reward1, reward2, reward3, eventsRaced;
	
	/// <summary>
	/// Each kind below follows the same pattern. goal is how many completions are needed, progress
	/// is how many have been counted, and reward is the payout Randomise prices through
	/// Economy.GoalReward. The matching Inc method stops raising progress once it reaches goal. The
	/// Frac value divides progress by goal, capped at 1, and is zero when goal is not positive.
	/// </summary>
	public int goalWinGP;					// Win a Grand Prix.
	public int progressWinGP;
	public int rewardWinGP;
	
	public int goalPodiumGP;				// Podium in a Grand Prix.
	public int progressPodiumGP;
	public int rewardPodiumGP;
	
	public int goalBeatTimeTrial;			// Beat an average time in a time trial.
	public int progressBeatTimeTrial;
	public int rewardBeatTimeTrial;
	
	public int goalWinElimination;			// Win an elimination race.
	public int progressWinElimination;
	public int rewardWinElimination;
	
	public int goalWinMirror;				// Win a mirrored race.
	public int progressWinMirror;
	public int rewardWinMirror;
	
	public int goalPodiumMirror;			// Podium in a mirrored race.
	public int progressPodiumMirror;
	public int rewardPodiumMirror;
	
	public int goalWinH2H;					// Win a Head to Head race.
	public int progressWinH2H;
	public int rewardWinH2H;
	
	public int goalBeatCheckpoint;			// Beat a time in a checkpoint race.
	public int progressBeatCheckpoint;
	public int rewardBeatCheckpoint;
	
	public int goalWinTrophies;				// Win particular # of trophies.
	public int progressWinTrophies;
	public int rewardWinTrophies;
	
	/// <summary>
	/// specBeatRival is a driver id read from TWK.RaceData when Randomise runs.
	/// GetTargetDescription and IncBeatRival both use it as an index into CastList.inst.drivers to
	/// fetch the driver's FullName, so it must stay a valid index there for as long as the goal can
	/// be shown or advanced.
	/// </summary>
	public int specBeatRival;				// Beat a particular rival/driver.
	public int goalBeatRival;
	public int progressBeatRival;
	public int rewardBeatRival;
	
	public int goalCustomWing;				// Upgrade the custom wing.
	public int progressCustomWing;
	public int rewardCustomWing;
	
	public int goalWinWet;					// Win a grand prix in wet weather.
	public int progressWinWet;
	public int rewardWinWet;
	
	/// <summary>
	/// For the overtake kinds, spec is how many overtakes to make and count is the tally so far.
	/// goal stays 1, and progress becomes 1 only on the call where count reaches spec. So goal and
	/// progress record completion while count and spec record the partial tally, and the two pairs
	/// are saved, loaded and copied separately.
	/// </summary>
	public int countOvertakeBoost, specOvertakeBoost;	// Make num overtakes with a boost available
	public int goalOvertakeBoost;
	public int progressOvertakeBoost;
	public int rewardOvertakeBoost;
	
	public int goalWinNoCrash;				// Win a grand prix without crashing.
	public int progressWinNoCrash;
	public int rewardWinNoCrash;
	
	public int goalWin1Stop;				// Win a grand prix with only 1 pitstop.
	public int progressWin1Stop;
	public int rewardWin1Stop;
	
	public int goalWin2Stop;				// Win a grand prix with 2 pitstops.
	public int progressWin2Stop;
	public int rewardWin2Stop;
	
	public int countOvertake, specOvertake;	// Make num overtakes.
	public int goalOvertake;
	public int progressOvertake;
	public int rewardOvertake;
	
	/// <summary>
	/// Same count/spec/goal/progress layout as the overtake counters above. The difference lies in
	/// IncOvertakeLap, which reports every counted overtake rather than only the last.
	/// </summary>
	public int countOvertakeLap, specOvertakeLap; // Make num overtakes on a lap.
	public int goalOvertakeLap;
	public int progressOvertakeLap;
	public int rewardOvertakeLap;
	
	/// <summary>
	/// specBeatTTBy is the margin Randomise draws from 3 to 10. It appears as the argument in both
	/// the description and the feedback key, and it sets the reward scale. goal and progress count
	/// a single completion.
	/// </summary>
	public int specBeatTTBy, goalBeatTTBy;	// Beat time trial by % margin.
	public int progressBeatTTBy;
	public int rewardBeatTTBy;
	
	/// <summary>
	/// The _NB kinds repeat eight earlier kinds with their own counters. Randomise gives each a
	/// larger reward scale than its plain counterpart, for example 5 against 3 for winning a Grand
	/// Prix. CanPursueGoal stops each _NB kind from joining a set that already holds its plain
	/// counterpart.
	/// </summary>
	public int goalWinGP_NB;				// Win a Grand Prix.
	public int progressWinGP_NB;
	public int rewardWinGP_NB;
	
	public int goalPodiumGP_NB;				// Podium in a Grand Prix.
	public int progressPodiumGP_NB;
	public int rewardPodiumGP_NB;
	
	public int goalBeatTimeTrial_NB;		// Beat an average time in a time trial.
	public int progressBeatTimeTrial_NB;
	public int rewardBeatTimeTrial_NB;
	
	public int goalWinElimination_NB;		// Win an elimination race.
	public int progressWinElimination_NB;
	public int rewardWinElimination_NB;
	
	public int goalWinMirror_NB;			// Win a mirrored race.
	public int progressWinMirror_NB;
	public int rewardWinMirror_NB;
	
	public int goalPodiumMirror_NB;			// Podium in a mirrored race.
	public int progressPodiumMirror_NB;
	public int rewardPodiumMirror_NB;
	
	public int goalWinH2H_NB;				// Win a Head to Head race.
	public int progressWinH2H_NB;
	public int rewardWinH2H_NB;
	
	public int goalBeatCheckpoint_NB;		// Beat a time in a checkpoint race.
	public int progressBeatCheckpoint_NB;
	public int rewardBeatCheckpoint_NB;
	
	public int goalBuyUpgrade;				// Buy an upgrade
	public int progressBuyUpgrade;
	public int rewardBuyUpgrade;
	
	
	/// <summary>
	/// The three active kinds. A slot stays None (0) when Randomise runs out of compatible kinds.
	/// IsGoalActive and NotPursuing read these slots, and ViewActive maps them to Hook0, Hook1 and
	/// Hook2 in this order.
	/// </summary>
	public Type goal1, goal2, goal3;
	// Original number of events when the goals were set, 0 or less if fixtures are
	//   limitless (personal career).
	public int goalEndFixture;
	
	// Assign base values to the goals.
	// Setting on career start, recover stored data on career load later.
	public void Randomise (int randOffset)
	{
		// Each reward comes from Economy.GoalReward, called with the current league and a
		// difficulty scale chosen here, so changing one scale changes only that kind's payout.
		// Targets are 1 and progress 0 unless a target is drawn below. The integer Random.Range
		// calls used here exclude their upper bound.
		goalWinGP = 1;
		progressWinGP = 0;
		rewardWinGP = Economy.GoalReward (TWK.LeagueNumber, 3f);
		
		goalPodiumGP = 1;
		progressPodiumGP = 0;
		rewardPodiumGP = Economy.GoalReward (TWK.LeagueNumber, 2f);
		
		goalBeatTimeTrial = 1;
		progressBeatTimeTrial = 0;
		rewardBeatTimeTrial = Economy.GoalReward (TWK.LeagueNumber, 2f);
		
		goalWinElimination = 1;
		progressWinElimination = 0;
		rewardWinElimination = Economy.GoalReward (TWK.LeagueNumber, 3f);
		
		goalWinMirror = 1;
		progressWinMirror = 0;
		rewardWinMirror = Economy.GoalReward (TWK.LeagueNumber, 3f);
		
		goalPodiumMirror = 1;
		progressPodiumMirror = 0;
		rewardPodiumMirror = Economy.GoalReward (TWK.LeagueNumber, 2f);
		
		goalWinH2H = 1;
		progressWinH2H = 0;
		rewardWinH2H = Economy.GoalReward (TWK.LeagueNumber, 2f);
		
		goalBeatCheckpoint = 1;
		progressBeatCheckpoint = 0;
		rewardBeatCheckpoint = Economy.GoalReward (TWK.LeagueNumber, 1f);
		
		// The target is 1, 2 or 3 trophies, and the same number is passed as the reward scale. So
		// three trophies are priced at scale 3, against 1 for a single trophy.
		goalWinTrophies = Random.Range (1, 4);
		progressWinTrophies = 0;
		rewardWinTrophies = Economy.GoalReward (TWK.LeagueNumber, goalWinTrophies);
		
		int c;
		// Taking the lower of two draws from 0 to 8 favours the front of the list. The chance of
		// index k is (17 − 2k)/81, so 0 comes up 17 times in 81 and 8 only once in 81.
		c = Mathf.Min (
			Random.Range (0, 9),
			Random.Range (0, 9));
		// c can reach 8, so teamsInRace must hold at least nine entries whenever Randomise runs.
		// The stored value is the driver's id, not the index c.
		specBeatRival = TWK.RaceData.teamsInRace[c].driver.id;
		goalBeatRival = 1;
		progressBeatRival = 0;
		// The scale falls linearly from 3 at index 0 toward 0.5 at 9. So c = 0 gives 3, c = 4
		// gives about 1.89, and c = 8, the largest possible, gives about 0.78. Rivals nearer the
		// front of the list pay more.
		rewardBeatRival = Economy.GoalReward (TWK.LeagueNumber, Mathf.Lerp (3f, 0.5f, (float) c / 9f));
		
		goalCustomWing = 1;
		progressCustomWing = 0;
		rewardCustomWing = Economy.GoalReward (TWK.LeagueNumber, 0.5f);
		
		goalWinWet = 1;
		progressWinWet = 0;
		rewardWinWet = Economy.GoalReward (TWK.LeagueNumber, 2f);
		
		goalBuyUpgrade = 1;
		progressBuyUpgrade = 0;
		rewardBuyUpgrade = Economy.GoalReward (TWK.LeagueNumber, 1f);
		
		// The target is 3 to 9 overtakes. Lerp(0.2, 4, s/9) gives about 1.47 for 3 overtakes and 4
		// for 9. countOvertakeBoost is not cleared here, so the tally is carried over from earlier
		// state.
		specOvertakeBoost = Random.Range (3, 10);
		goalOvertakeBoost = 1;
		progressOvertakeBoost = 0;
		rewardOvertakeBoost = Economy.GoalReward (TWK.LeagueNumber, Mathf.Lerp (0.2f, 4f, (float) specOvertakeBoost / 9f));
		
		goalWinNoCrash = Random.Range (1, 4);
		progressWinNoCrash = 0;
		// The target is 1 to 3 wins, and the scale 2·n·√n grows faster than the count: 2 for one
		// win, about 5.66 for two and about 10.39 for three.
		rewardWinNoCrash = Economy.GoalReward (TWK.LeagueNumber,
			2f * goalWinNoCrash * Mathf.Sqrt (goalWinNoCrash));
		
		goalWin1Stop = 1;
		progressWin1Stop = 0;
		rewardWin1Stop = Economy.GoalReward (TWK.LeagueNumber, 3.5f);
		
		goalWin2Stop = 1;
		progressWin2Stop = 0;
		rewardWin2Stop = Economy.GoalReward (TWK.LeagueNumber, 3f);
		
		// Same draw and pricing as the boost overtakes: 3 to 9 overtakes, with a scale of about
		// 1.47 at 3 rising to 4 at 9.
		specOvertake = Random.Range (3, 10);
		goalOvertake = 1;
		progressOvertake = 0;
		rewardOvertake = Economy.GoalReward (TWK.LeagueNumber, Mathf.Lerp (0.2f, 4f, (float) specOvertake / 9f));
		
		// The target is 4 to 7 overtakes on a lap. Lerp(0.2, 3, s/7) gives 1.8 for 4 and 3 for 7.
		specOvertakeLap = Random.Range (4, 8);
		goalOvertakeLap = 1;
		progressOvertakeLap = 0;
		rewardOvertakeLap = Economy.GoalReward (TWK.LeagueNumber, Mathf.Lerp (0.2f, 3f, (float) specOvertakeLap / 7f));
		
		// The margin is 3 to 10. Lerp(1, 4, s/10) gives 1.9 for 3 and 4 for 10, so the largest
		// margin pays about twice the smallest.
		specBeatTTBy = Random.Range (3, 11);
		goalBeatTTBy = 1;
		progressBeatTTBy = 0;
		rewardBeatTTBy = Economy.GoalReward (TWK.LeagueNumber, Mathf.Lerp (1f, 4f, (float) specBeatTTBy / 10f));
		
		
		goalWinGP_NB = 1;
		progressWinGP_NB = 0;
		rewardWinGP_NB = Economy.GoalReward (TWK.LeagueNumber, 5f);
		
		goalPodiumGP_NB = 1;
		progressPodiumGP_NB = 0;
		rewardPodiumGP_NB = Economy.GoalReward (TWK.LeagueNumber, 3f);
		
		goalBeatTimeTrial_NB = 1;
		progressBeatTimeTrial_NB = 0;
		rewardBeatTimeTrial_NB = Economy.GoalReward (TWK.LeagueNumber, 4f);
		
		goalWinElimination_NB = 1;
		progressWinElimination_NB = 0;
		rewardWinElimination_NB = Economy.GoalReward (TWK.LeagueNumber, 5f);
		
		goalWinMirror_NB = 1;
		progressWinMirror_NB = 0;
		rewardWinMirror_NB = Economy.GoalReward (TWK.LeagueNumber, 5f);
		
		goalPodiumMirror_NB = 1;
		progressPodiumMirror_NB = 0;
		rewardPodiumMirror_NB = Economy.GoalReward (TWK.LeagueNumber, 3f);
		
		goalWinH2H_NB = 1;
		progressWinH2H_NB = 0;
		rewardWinH2H_NB = Economy.GoalReward (TWK.LeagueNumber, 4f);
		
		goalBeatCheckpoint_NB = 1;
		progressBeatCheckpoint_NB = 0;
		rewardBeatCheckpoint_NB = Economy.GoalReward (TWK.LeagueNumber, 4f);
		
		// The slots are cleared before picking because NotPursuing reads all three while the
		// choices are made. A None slot sets only bit 0, which no TypeMask value uses, so empty
		// slots exclude nothing.
		goal1 = Type.None;
		goal2 = Type.None;
		goal3 = Type.None;
		
		int kindCount;
		// With Count at 29 there are 28 candidates, filled as 1 to 28. None is therefore never a
		// candidate, and each kind appears exactly once.
		kindCount = (int) Type.Count - 1;
		Type[] suborder;
		suborder = new Type[kindCount];
		for (int i = 0;i < kindCount;i ++)
		{suborder[i] = (Type) (i + 1);}
		// The Shuffle extension receives a seed made from the scaled Time.time plus randOffset,
		// and an iteration count of four per kind (112 here). Because randOffset is added to the
		// seed, two calls at the same Time.time pass different first arguments.
		suborder.Shuffle<Type>((int) (Time.time * 145321f) + randOffset, kindCount * 4);
		// Each goal is searched for after the previous one in the shuffled order.
		int f;
		// f starts before the first entry. Each loop advances it and stops at the first acceptable
		// kind, so the three loops share one pass through the shuffled list. Example: if the list
		// starts WinGP, PodiumGP, WinWet, goal1 becomes WinGP, PodiumGP is rejected because WinGP
		// is active, and goal2 becomes WinWet.
		f = -1;
		while (f < kindCount - 1)
		{f ++;
		 if (CanPursueGoal (suborder[f])) {goal1 = suborder[f]; break;}}
		// Each loop resumes after the kind just taken, so no kind is tested twice and no duplicate
		// can be chosen. If the list runs out, this slot and any later one stay None.
		while (f < kindCount - 1)
		{f ++;
		 if (CanPursueGoal (suborder[f])) {goal2 = suborder[f]; break;}}
		while (f < kindCount - 1)
		{f ++;
		 if (CanPursueGoal (suborder[f])) {goal3 = suborder[f]; break;}}
		
		// The descriptions are built only after all three picks are made. Each one reads its own
		// kind's target or spec fields, which were set above.
		goal1String = GetTargetDescription (goal1);
		goal2String = GetTargetDescription (goal2);
		goal3String = GetTargetDescription (goal3);
		
		// Rewards are read back by key through GetRewardValue, so they reflect the reward fields
		// priced above. A None slot builds the key RewardNone, which Contextualise does not list
		// and passes to the base class.
		reward1 = GetRewardValue (goal1);
		reward2 = GetRewardValue (goal2);
		reward3 = GetRewardValue (goal3);
	}
	
	/// <summary>
	/// Decides whether kind t may join the goals already chosen. Most cases reject t when a related
	/// kind is already active. Only the candidate's own case is consulted, so whether two kinds can
	/// share the set depends on the list of whichever kind is tested later.
	/// </summary>
	private bool CanPursueGoal (Type t)
	{
		switch (t)
		{
		case Type.WinGP:
			return NotPursuing (TypeMask.PodiumGP | TypeMask.BeatRival | TypeMask.Win1Stop |
								TypeMask.Win2Stop | TypeMask.WinGP_NB);
		case Type.PodiumGP:
			return NotPursuing (TypeMask.WinGP | TypeMask.Win1Stop | TypeMask.Win2Stop |
								TypeMask.WinGP_NB | TypeMask.PodiumGP_NB);
		case Type.BeatTimeTrial:
			return NotPursuing (TypeMask.BeatTTBy | TypeMask.BeatTimeTrial_NB);
		case Type.WinElimination:
			return NotPursuing (TypeMask.WinElimination_NB);
		case Type.WinMirror:
			return NotPursuing (TypeMask.PodiumMirror | TypeMask.BeatRival | TypeMask.Win1Stop |
								TypeMask.Win2Stop | TypeMask.WinMirror_NB);
		case Type.PodiumMirror:
			return NotPursuing (TypeMask.WinMirror | TypeMask.Win1Stop | TypeMask.Win2Stop |
								TypeMask.WinMirror_NB | TypeMask.PodiumMirror_NB);
		case Type.WinH2H:
			return NotPursuing (TypeMask.WinH2H_NB);
		case Type.BeatCheckpoint:
			return NotPursuing(TypeMask.BeatCheckpoint_NB);
		case Type.WinTrophies:
			// Do not allow win trophies if there are only 10 incomplete trophies:
			if (CONT.Tier.trophiesComplete >= CONT.Tier.trophiesTotal - 10)
				return false;
			// Breaking out of the switch leads to the final return true. Example: with 40 trophies
			// in the tier, 29 complete is allowed because 29 < 30, but 30 complete is refused.
			break;
		case Type.BeatRival:
			return NotPursuing (TypeMask.WinGP | TypeMask.WinMirror | TypeMask.WinGP_NB |
								TypeMask.WinMirror_NB);
		case Type.BuyUpgrade:
			// This depends only on whether an upgrade can be bought now, not on the other goals
			// already chosen.
			return CONT.Upgrades.PurchaseAvailable ();
		// Both pitstop kinds share one exclusion list, and neither lists the other, so Win1Stop
		// and Win2Stop may be active together.
		case Type.Win1Stop:
		case Type.Win2Stop:
			return NotPursuing (TypeMask.WinGP | TypeMask.WinMirror | TypeMask.BeatRival |
								TypeMask.WinGP_NB | TypeMask.WinMirror_NB);
		case Type.BeatTTBy:
			return NotPursuing (TypeMask.BeatTimeTrial);
		case Type.WinGP_NB:
			return NotPursuing (TypeMask.WinGP | TypeMask.PodiumGP | TypeMask.BeatRival |
								TypeMask.Win1Stop | TypeMask.Win2Stop | TypeMask.PodiumGP_NB);
		case Type.PodiumGP_NB:
			return NotPursuing (TypeMask.PodiumGP | TypeMask.WinGP_NB);
		case Type.BeatTimeTrial_NB:
			return NotPursuing (TypeMask.BeatTimeTrial | TypeMask.BeatTTBy);
		case Type.WinElimination_NB:
			return NotPursuing (TypeMask.WinElimination);
		case Type.WinMirror_NB:
			return NotPursuing (TypeMask.WinMirror | TypeMask.PodiumMirror | TypeMask.BeatRival |
								TypeMask.Win1Stop | TypeMask.Win2Stop | TypeMask.PodiumMirror_NB);
		case Type.PodiumMirror_NB:
			return NotPursuing (TypeMask.PodiumMirror | TypeMask.WinMirror_NB);
		case Type.WinH2H_NB:
			return NotPursuing (TypeMask.WinH2H);
		case Type.BeatCheckpoint_NB:
			return NotPursuing(TypeMask.BeatCheckpoint);
		}
		
		
		// Kinds with no case here (CustomWing, WinWet, OvertakeBoost, WinNoCrash, Overtake,
		// OvertakeLap) are always accepted. WinTrophies is accepted too while enough trophies
		// remain.
		return true;
	}
	
	/// <summary>
	/// Builds a bit set of the active kinds by shifting 1 by each slot's Type value, then tests it
	/// against the mask. Example: goal1 = WinGP with the other slots None gives bits 0 and 1 (value
	/// 3), so a mask containing TypeMask.WinGP (2) yields false. Type values must stay below 64 for
	/// each shift to land on its own bit.
	/// </summary>
	private bool NotPursuing (TypeMask t)
	{
		return (((1L << (int) goal1) |
				 (1L << (int) goal2) |
				 (1L << (int) goal3)) & (long) t) == 0L;
	}
	
	// Place each goal into the hierachy root, using the appropriate template.
	// Assume that there are 3 goals each one is hooked to.
	public void ViewActive (GameObject root, GameObject[] templates)
	{ViewGoal (root, goal1, "Hook0", templates);
	 ViewGoal (root, goal2, "Hook1", templates);
	 ViewGoal (root, goal3, "Hook2", templates);}
	
	/// <summary>
	/// Builds one card under the named hook. The card gets its description text, its reward
	/// formatted as money and its progress fill. The hook must exist under root, because its result
	/// is used without a check.
	/// </summary>
	private void ViewGoal (GameObject root, Type goal, string hookname, GameObject[] templates)
	{if (goal < Type.None)
	 return;
	 GameObject hook;
	 hook = root.FindInChildren (hookname);
	 // Existing children are removed first, so a repeated call replaces the card instead of adding
	 // a second one.
	 hook.DestroyChildren (0);
	 GameObject sub;
	 // The template array is indexed by the goal's Type value, so it must be ordered by Type and
	 // hold an entry for every kind that can be active.
	 sub = Object.Instantiate<GameObject> (templates[(int) goal], hook.transform);
	 sub.SetChildText ("Text_Target_Desc", GetTargetDescription (goal));
	 sub.SetChildText ("Text_Reward_Value", GetRewardValue (goal).ToBux ());
	 // The fill comes from GetProgressFraction, so it shows progress against target. For the
	 // overtake kinds that means empty or full, not the running tally.
	 sub.GetImage ("Img_C_Fill").fillAmount = GetProgressFraction (goal);}
	
	// Get goal description/target in localised string format.
	public string GetTargetDescription (Type goal)
	{string format;
	 // Keys take the form [SPONSORTARGET_n…], where n is the Type value. Each case adds the
	 // closing bracket and, for kinds that need one, a single argument in braces.
	 format = "[SPONSORTARGET_" + ((int) goal);
	 switch (goal)
	 {
	 // With goalWinNoCrash at 3 the key becomes [SPONSORTARGET_15P]{3}. With 1 it is
	 // [SPONSORTARGET_15S] and carries no number.
	 case Type.WinNoCrash:
		 // Plural picker case.
		 if (goalWinNoCrash > 1)
		 format += "P]{" + goalWinNoCrash + "}";
		 else
		 format += "S]";
		 break;
	 // For example, a target of 2 trophies gives [SPONSORTARGET_9]{2}.
	 case Type.WinTrophies:
		 // One argument version, just number.
		 format += "]{" + goalWinTrophies + "}";
		 break;
	 case Type.OvertakeBoost:
		 // One argument version, just number.
		 format += "]{" + specOvertakeBoost + "}";
		 break;
	 case Type.Overtake:
		 // One argument version, just number.
		 format += "]{" + specOvertake + "}";
		 break;
	 case Type.OvertakeLap:
		 // One argument version, just number.
		 format += "]{" + specOvertakeLap + "}";
		 break;
	 case Type.BeatTTBy:
		 // One argument version, just number.
		 format += "]{" + specBeatTTBy + "}";
		 break;
	 // specBeatRival is used as the index into the drivers list, and that driver's FullName entry
	 // goes in the braces.
	 case Type.BeatRival:
		 // One string argument, driver name.
		 format += "]{" + CastList.inst.drivers[specBeatRival]["FullName"] + "}";
		 break;
	 default:
		 // No arguments version.
		 format += "]";
		 break;
	 }
	 return Locale.Get (format);}
	
	// Get goal reward value, using the goal name as a key suffix.
	public int GetRewardValue (Type t)
	{return (this["Reward" + t].ToInt ());}
	// Get goal progress/target in float ratio format (for interpolating fills).
	public float GetProgressFraction (Type t)
	{return (this["Frac" + t].ToFloat ());}
	
	/// <summary>
	/// True when any of the three slots holds t. Every Inc method checks this first, so an event
	/// for an inactive kind changes nothing.
	/// </summary>
	private bool IsGoalActive (Type t)
	{return goal1 == t || goal2 == t || goal3 == t;}
	
	/// <summary>
	/// Each Inc method follows this shape. It skips unless the kind is active, stops once progress
	/// has reached its target, and otherwise adds one and shows feedback with the old value, the
	/// new value and the target. The short key number equals the Type value, 1 for WinGP. A win
	/// goal with target 1 therefore reports once, 0 to 1, and ignores later wins.
	/// </summary>
	public void IncWinGP () {if (!IsGoalActive (Type.WinGP)) return;if (progressWinGP >= goalWinGP) return;
	 progressWinGP ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_1]", progressWinGP - 1, progressWinGP, goalWinGP);}
	
	public void IncPodiumGP () {if (!IsGoalActive (Type.PodiumGP)) return;if (progressPodiumGP >= goalPodiumGP) return;
	 progressPodiumGP ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_2]", progressPodiumGP - 1, progressPodiumGP, goalPodiumGP);}
	
	public void IncBeatTimeTrial () {if (!IsGoalActive (Type.BeatTimeTrial)) return;if (progressBeatTimeTrial >= goalBeatTimeTrial) return;
	 progressBeatTimeTrial ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_3]", progressBeatTimeTrial - 1, progressBeatTimeTrial, goalBeatTimeTrial);}
	
	public void IncWinElimination () {if (!IsGoalActive (Type.WinElimination)) return;if (progressWinElimination >= goalWinElimination) return;
	 progressWinElimination ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_4]", progressWinElimination - 1, progressWinElimination, goalWinElimination);}
	
	public void IncWinMirror () {if (!IsGoalActive (Type.WinMirror)) return;if (progressWinMirror >= goalWinMirror) return;
	 progressWinMirror ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_5]", progressWinMirror - 1, progressWinMirror, goalWinMirror);}
	
	public void IncPodiumMirror () {if (!IsGoalActive (Type.PodiumMirror)) return;if (progressPodiumMirror >= goalPodiumMirror) return;
	 progressPodiumMirror ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_6]", progressPodiumMirror - 1, progressPodiumMirror, goalPodiumMirror);}
	
	public void IncWinH2H () {if (!IsGoalActive (Type.WinH2H)) return;if (progressWinH2H >= goalWinH2H) return;
	 progressWinH2H ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_7]", progressWinH2H - 1, progressWinH2H, goalWinH2H);}
	
	public void IncBeatCheckpoint () {if (!IsGoalActive (Type.BeatCheckpoint)) return;if (progressBeatCheckpoint >= goalBeatCheckpoint) return;
	 progressBeatCheckpoint ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_8]", progressBeatCheckpoint - 1, progressBeatCheckpoint, goalBeatCheckpoint);}
	
	public void IncWinTrophies () {if (!IsGoalActive (Type.WinTrophies)) return;if (progressWinTrophies >= goalWinTrophies) return;
	 progressWinTrophies ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_9]", progressWinTrophies - 1, progressWinTrophies, goalWinTrophies);}
	
	public void IncBeatRival () {if (!IsGoalActive (Type.BeatRival)) return;if (progressBeatRival >= goalBeatRival) return;
	 // The rival's full name is added to the key in braces, looked up the same way as in
	 // GetTargetDescription.
	 progressBeatRival ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_10]{" + CastList.inst.drivers[specBeatRival]["FullName"] + "}", progressBeatRival - 1, progressBeatRival, goalBeatRival);}
	
	public void IncCustomWing () {if (!IsGoalActive (Type.CustomWing)) return;if (progressCustomWing >= goalCustomWing) return;
	 progressCustomWing ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_11]", progressCustomWing - 1, progressCustomWing, goalCustomWing);}
	
	public void IncWinWet () {if (!IsGoalActive (Type.WinWet)) return;if (progressWinWet >= goalWinWet) return;
	 progressWinWet ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_12]", progressWinWet - 1, progressWinWet, goalWinWet);}
	
	public void IncBuyUpgrade () {if (!IsGoalActive (Type.BuyUpgrade)) return;if (progressBuyUpgrade >= goalBuyUpgrade) return;
	 progressBuyUpgrade ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_13]", progressBuyUpgrade - 1, progressBuyUpgrade, goalBuyUpgrade);}
	
	/// <summary>
	/// Each call while the goal is incomplete adds one overtake to the tally, but progress and
	/// feedback change only on the call that reaches spec. Example with spec 5: the first four
	/// calls raise count to 4 silently. The fifth sets count to 5 and progress to 1 and shows 4 to
	/// 5 of 5. Later calls return at the progress check.
	/// </summary>
	public void IncOvertakeBoost ()
	{
		if (!IsGoalActive (Type.OvertakeBoost)) return;
		if (progressOvertakeBoost >= goalOvertakeBoost) return;
		// Stops the tally at spec even while progress is below goal, for example after ContextSet
		// lowers progress without clearing count.
		if (countOvertakeBoost >= specOvertakeBoost) return;
		countOvertakeBoost ++;
		if (countOvertakeBoost == specOvertakeBoost)
		{
			progressOvertakeBoost ++;
			Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_14]", countOvertakeBoost - 1, countOvertakeBoost, specOvertakeBoost);
		}
	}
	
	public void IncWinNoCrash () {if (!IsGoalActive (Type.WinNoCrash)) return;if (progressWinNoCrash >= goalWinNoCrash) return;
	 progressWinNoCrash ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_15]", progressWinNoCrash - 1, progressWinNoCrash, goalWinNoCrash);}
	
	public void IncWin1Stop () {if (!IsGoalActive (Type.Win1Stop)) return;if (progressWin1Stop >= goalWin1Stop) return;
	 progressWin1Stop ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_16]", progressWin1Stop - 1, progressWin1Stop, goalWin1Stop);}
	
	public void IncWin2Stop () {if (!IsGoalActive (Type.Win2Stop)) return;if (progressWin2Stop >= goalWin2Stop) return;
	 progressWin2Stop ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_17]", progressWin2Stop - 1, progressWin2Stop, goalWin2Stop);}
	
	/// <summary>
	/// Same tallying as IncOvertakeBoost. It stays silent until count reaches spec, then sets
	/// progress and shows feedback once, with count and spec as the figures.
	/// </summary>
	public void IncOvertake ()
	{
		if (!IsGoalActive (Type.Overtake)) return;
		if (progressOvertake >= goalOvertake) return;
		if (countOvertake >= specOvertake) return;
		countOvertake ++;
		if (countOvertake == specOvertake)
		{
			progressOvertake ++;
			Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_18]", countOvertake - 1, countOvertake, specOvertake);
		}
	}
	
	/// <summary>
	/// Unlike the two overtake counters above, this one shows feedback on every counted overtake,
	/// not only the last.
	/// </summary>
	public void IncOvertakeLap ()
	{
		if (!IsGoalActive (Type.OvertakeLap)) return;
		if (progressOvertakeLap >= goalOvertakeLap) return;
		if (countOvertakeLap >= specOvertakeLap) return;
		countOvertakeLap ++;
		if (countOvertakeLap == specOvertakeLap) {progressOvertakeLap ++;}
		// Example with spec 4: the calls show 0→1, 1→2 and 2→3 of 4, and the fourth also sets
		// progress to 1 while showing 3→4. In this class, countOvertakeLap changes only here and
		// through its property, ContextSet, LoadCareerData and CloneFrom.
		Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_19]", countOvertakeLap - 1, countOvertakeLap, specOvertakeLap);
	}
	
	/// <summary>
	/// The margin goes into the key in braces, matching the argument used in the description.
	/// </summary>
	public void IncBeatTTBy () {if (!IsGoalActive (Type.BeatTTBy)) return;if (progressBeatTTBy >= goalBeatTTBy) return;
	 progressBeatTTBy ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_20]{" + specBeatTTBy + "}", progressBeatTTBy - 1, progressBeatTTBy, goalBeatTTBy);}
	
	/// <summary>
	/// The _NB kinds use short keys 21 to 28, which again equal their Type values.
	/// </summary>
	public void IncWinGP_NB () {if (!IsGoalActive (Type.WinGP_NB)) return;if (progressWinGP_NB >= goalWinGP_NB) return;
	 progressWinGP_NB ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_21]", progressWinGP_NB - 1, progressWinGP_NB, goalWinGP_NB);}
	
	public void IncPodiumGP_NB () {if (!IsGoalActive (Type.PodiumGP_NB)) return;if (progressPodiumGP_NB >= goalPodiumGP_NB) return;
	 progressPodiumGP_NB ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_22]", progressPodiumGP_NB - 1, progressPodiumGP_NB, goalPodiumGP_NB);}
	
	public void IncBeatTimeTrial_NB () {if (!IsGoalActive (Type.BeatTimeTrial_NB)) return;if (progressBeatTimeTrial_NB >= goalBeatTimeTrial_NB) return;
	 progressBeatTimeTrial_NB ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_23]", progressBeatTimeTrial_NB - 1, progressBeatTimeTrial_NB, goalBeatTimeTrial_NB);}
	
	public void IncWinElimination_NB () {if (!IsGoalActive (Type.WinElimination_NB)) return;if (progressWinElimination_NB >= goalWinElimination_NB) return;
	 progressWinElimination_NB ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_24]", progressWinElimination_NB - 1, progressWinElimination_NB, goalWinElimination_NB);}
	
	public void IncWinMirror_NB () {if (!IsGoalActive (Type.WinMirror_NB)) return;if (progressWinMirror_NB >= goalWinMirror_NB) return;
	 progressWinMirror_NB ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_25]", progressWinMirror_NB - 1, progressWinMirror_NB, goalWinMirror_NB);}
	
	public void IncPodiumMirror_NB () {if (!IsGoalActive (Type.PodiumMirror_NB)) return;if (progressPodiumMirror_NB >= goalPodiumMirror_NB) return;
	 progressPodiumMirror_NB ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_26]", progressPodiumMirror_NB - 1, progressPodiumMirror_NB, goalPodiumMirror_NB);}
	
	public void IncWinH2H_NB () {if (!IsGoalActive (Type.WinH2H_NB)) return;if (progressWinH2H_NB >= goalWinH2H_NB) return;
	 progressWinH2H_NB ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_27]", progressWinH2H_NB - 1, progressWinH2H_NB, goalWinH2H_NB);}
	
	public void IncBeatCheckpoint_NB () {if (!IsGoalActive (Type.BeatCheckpoint_NB)) return;if (progressBeatCheckpoint_NB >= goalBeatCheckpoint_NB) return;
	 progressBeatCheckpoint_NB ++;Feedback.inst.ShowGoalProgress ("[SHORTSPONSORTARGET_28]", progressBeatCheckpoint_NB - 1, progressBeatCheckpoint_NB, goalBeatCheckpoint_NB);}
	
	
	// Save/load hooks:
	private void OnEnable ()
	{
		// Registers as a context provider, subscribes to the career-wide save and load broadcasts,
		// and boxes itself under its UID. OnDisable removes the same two handlers, so a disabled
		// object is no longer called on save or load.
		RegisterProvider ();
		CareerData.saveAllCareerData += SaveCareerData;
		CareerData.loadAllCareerData += LoadCareerData;
		Context.Box (UID (), this);
	}
	
	private void OnDisable ()
	{
		CareerData.saveAllCareerData -= SaveCareerData;
		CareerData.loadAllCareerData -= LoadCareerData;
	}
	
	/// <summary>
	/// The UID is the GameObject's name and prefixes every save key. Renaming the object changes
	/// the keys, and two objects with the same name write to the same keys.
	/// </summary>
	public override string UID () {return name;}
	
	// Passively pick up context requests:
	public override object Contextualise (string key)
	{
		// Keys mirror the field names with a capital first letter. Values come back boxed: ints
		// and floats as numbers, and goal slots as Type values. Keys not listed here go to the
		// base class.
		switch (key)
		{
		case "Goal1String":
			return goal1String;
		case "Goal2String":
			return goal2String;
		case "Goal3String":
			return goal3String;
		
		case "PitstopCount":
			return pitstopCount;
		case "WorstImpact":
			return worstImpact;
		
		case "Reward1":
			return reward1;
		case "Reward2":
			return reward2;
		case "Reward3":
			return reward3;
		
		case "EventsRaced":
			return eventsRaced;
		
		case "GoalWinGP":
			return goalWinGP;
		case "ProgressWinGP":
			return progressWinGP;
		case "RewardWinGP":
			return rewardWinGP;
		
		case "GoalPodiumGP":
			return goalPodiumGP;
		case "ProgressPodiumGP":
			return progressPodiumGP;
		case "RewardPodiumGP":
			return rewardPodiumGP;
		
		case "GoalBeatTimeTrial":
			return goalBeatTimeTrial;
		case "ProgressBeatTimeTrial":
			return progressBeatTimeTrial;
		case "RewardBeatTimeTrial":
			return rewardBeatTimeTrial;
		
		case "GoalWinElimination":
			return goalWinElimination;
		case "ProgressWinElimination":
			return progressWinElimination;
		case "RewardWinElimination":
			return rewardWinElimination;
		
		case "GoalWinMirror":
			return goalWinMirror;
		case "ProgressWinMirror":
			return progressWinMirror;
		case "RewardWinMirror":
			return rewardWinMirror;
		
		case "GoalPodiumMirror":
			return goalPodiumMirror;
		case "ProgressPodiumMirror":
			return progressPodiumMirror;
		case "RewardPodiumMirror":
			return rewardPodiumMirror;
		
		case "GoalWinH2H":
			return goalWinH2H;
		case "ProgressWinH2H":
			return progressWinH2H;
		case "RewardWinH2H":
			return rewardWinH2H;
		
		case "GoalBeatCheckpoint":
			return goalBeatCheckpoint;
		case "ProgressBeatCheckpoint":
			return progressBeatCheckpoint;
		case "RewardBeatCheckpoint":
			return rewardBeatCheckpoint;
		
		case "GoalWinTrophies":
			return goalWinTrophies;
		case "ProgressWinTrophies":
			return progressWinTrophies;
		case "RewardWinTrophies":
			return rewardWinTrophies;
		
		case "SpecBeatRival":
			return specBeatRival;
		case "GoalBeatRival":
			return goalBeatRival;
		case "ProgressBeatRival":
			return progressBeatRival;
		case "RewardBeatRival":
			return rewardBeatRival;
		
		case "GoalCustomWing":
			return goalCustomWing;
		case "ProgressCustomWing":
			return progressCustomWing;
		case "RewardCustomWing":
			return rewardCustomWing;
		
		case "GoalWinWet":
			return goalWinWet;
		case "ProgressWinWet":
			return progressWinWet;
		case "RewardWinWet":
			return rewardWinWet;
		
		case "CountOvertakeBoost":
			return countOvertakeBoost;
		case "SpecOvertakeBoost":
			return specOvertakeBoost;
		case "GoalOvertakeBoost":
			return goalOvertakeBoost;
		case "ProgressOvertakeBoost":
			return progressOvertakeBoost;
		case "RewardOvertakeBoost":
			return rewardOvertakeBoost;
		
		case "GoalWinNoCrash":
			return goalWinNoCrash;
		case "ProgressWinNoCrash":
			return progressWinNoCrash;
		case "RewardWinNoCrash":
			return rewardWinNoCrash;
		
		case "GoalWin1Stop":
			return goalWin1Stop;
		case "ProgressWin1Stop":
			return progressWin1Stop;
		case "RewardWin1Stop":
			return rewardWin1Stop;
		
		case "GoalWin2Stop":
			return goalWin2Stop;
		case "ProgressWin2Stop":
			return progressWin2Stop;
		case "RewardWin2Stop":
			return rewardWin2Stop;
		
		case "CountOvertake":
			return countOvertake;
		case "SpecOvertake":
			return specOvertake;
		case "GoalOvertake":
			return goalOvertake;
		case "ProgressOvertake":
			return progressOvertake;
		case "RewardOvertake":
			return rewardOvertake;
		
		case "CountOvertakeLap":
			return countOvertakeLap;
		case "SpecOvertakeLap":
			return specOvertakeLap;
		case "GoalOvertakeLap":
			return goalOvertakeLap;
		case "ProgressOvertakeLap":
			return progressOvertakeLap;
		case "RewardOvertakeLap":
			return rewardOvertakeLap;
		
		case "SpecBeatTTBy":
			return specBeatTTBy;
		case "GoalBeatTTBy":
			return goalBeatTTBy;
		case "ProgressBeatTTBy":
			return progressBeatTTBy;
		case "RewardBeatTTBy":
			return rewardBeatTTBy;
		
		case "GoalWinGP_NB":
			return goalWinGP_NB;
		case "ProgressWinGP_NB":
			return progressWinGP_NB;
		case "RewardWinGP_NB":
			return rewardWinGP_NB;
		
		case "GoalPodiumGP_NB":
			return goalPodiumGP_NB;
		case "ProgressPodiumGP_NB":
			return progressPodiumGP_NB;
		case "RewardPodiumGP_NB":
			return rewardPodiumGP_NB;
		
		case "GoalBeatTimeTrial_NB":
			return goalBeatTimeTrial_NB;
		case "ProgressBeatTimeTrial_NB":
			return progressBeatTimeTrial_NB;
		case "RewardBeatTimeTrial_NB":
			return rewardBeatTimeTrial_NB;
		
		case "GoalWinElimination_NB":
			return goalWinElimination_NB;
		case "ProgressWinElimination_NB":
			return progressWinElimination_NB;
		case "RewardWinElimination_NB":
			return rewardWinElimination_NB;
		
		case "GoalWinMirror_NB":
			return goalWinMirror_NB;
		case "ProgressWinMirror_NB":
			return progressWinMirror_NB;
		case "RewardWinMirror_NB":
			return rewardWinMirror_NB;
		
		case "GoalPodiumMirror_NB":
			return goalPodiumMirror_NB;
		case "ProgressPodiumMirror_NB":
			return progressPodiumMirror_NB;
		case "RewardPodiumMirror_NB":
			return rewardPodiumMirror_NB;
		
		case "GoalWinH2H_NB":
			return goalWinH2H_NB;
		case "ProgressWinH2H_NB":
			return progressWinH2H_NB;
		case "RewardWinH2H_NB":
			return rewardWinH2H_NB;
		
		case "GoalBeatCheckpoint_NB":
			return goalBeatCheckpoint_NB;
		case "ProgressBeatCheckpoint_NB":
			return progressBeatCheckpoint_NB;
		case "RewardBeatCheckpoint_NB":
			return rewardBeatCheckpoint_NB;
		
		case "GoalBuyUpgrade":
			return goalBuyUpgrade;
		case "ProgressBuyUpgrade":
			return progressBuyUpgrade;
		case "RewardBuyUpgrade":
			return rewardBuyUpgrade;
		
		// The value is returned as a boxed Type, which the Goal cases in ContextSet can cast
		// straight back.
		case "Goal1":
			return goal1;
		case "Goal2":
			return goal2;
		case "Goal3":
			return goal3;
		
		case "GoalEndFixture":
			return goalEndFixture;
		
		case "Reward1String":
			// These three return the reward already formatted as money through ToBux, unlike
			// Reward1 to Reward3, which return raw ints.
			return reward1.ToBux ();
		case "Reward2String":
			return reward2.ToBux ();
		case "Reward3String":
			return reward3.ToBux ();
		
		case "GoalFixturesLeft":
			// A goalEndFixture at or below zero means no limit, so both keys read 0. Example: an
			// end of 10 with 7 events raced gives 3 left and −3 for the Neg form. At 12 raced they
			// give −2 and 2.
			return goalEndFixture > 0 ? goalEndFixture - eventsRaced : 0;
		case "GoalFixturesLeftNeg":
			return goalEndFixture > 0 ? eventsRaced - goalEndFixture : 0;
		
		case "FracWinGP":
			// Example: progress 2 against a target of 3 gives about 0.67. Progress past the target
			// is capped at 1, and a target of zero or less gives 0 instead of dividing by zero.
			return goalWinGP > 0 ? Mathf.Min (1f, (float) progressWinGP / (float) goalWinGP) : 0f;

		case "FracPodiumGP":
			return goalPodiumGP > 0 ? Mathf.Min (1f, (float) progressPodiumGP / (float) goalPodiumGP) : 0f;

		case "FracBeatTimeTrial":
			return goalBeatTimeTrial > 0 ? Mathf.Min (1f, (float) progressBeatTimeTrial / (float) goalBeatTimeTrial) : 0f;

		case "FracWinElimination":
			return goalWinElimination > 0 ? Mathf.Min (1f, (float) progressWinElimination / (float) goalWinElimination) : 0f;

		case "FracWinMirror":
			return goalWinMirror > 0 ? Mathf.Min (1f, (float) progressWinMirror / (float) goalWinMirror) : 0f;

		case "FracPodiumMirror":
			return goalPodiumMirror > 0 ? Mathf.Min (1f, (float) progressPodiumMirror / (float) goalPodiumMirror) : 0f;

		case "FracWinH2H":
			return goalWinH2H > 0 ? Mathf.Min (1f, (float) progressWinH2H / (float) goalWinH2H) : 0f;

		case "FracBeatCheckpoint":
			return goalBeatCheckpoint > 0 ? Mathf.Min (1f, (float) progressBeatCheckpoint / (float) goalBeatCheckpoint) : 0f;
		
		case "FracWinTrophies":
			return goalWinTrophies > 0 ? Mathf.Min (1f, (float) progressWinTrophies / (float) goalWinTrophies) : 0f;
		
		case "FracBeatRival":
			return goalBeatRival > 0 ? Mathf.Min (1f, (float) progressBeatRival / (float) goalBeatRival) : 0f;
		
		case "FracCustomWing":
			return goalCustomWing > 0 ? Mathf.Min (1f, (float) progressCustomWing / (float) goalCustomWing) : 0f;

		case "FracWinWet":
			return goalWinWet > 0 ? Mathf.Min (1f, (float) progressWinWet / (float) goalWinWet) : 0f;
		
		case "FracBuyUpgrade":
			return goalBuyUpgrade > 0 ? Mathf.Min (1f, (float) progressBuyUpgrade /
													   (float) goalBuyUpgrade) : 0f;
		
		case "FracOvertakeBoost":
			// Like FracOvertake and FracOvertakeLap below, this uses progress against goal, both 0
			// or 1 after Randomise. So the fill stays empty until the tally reaches spec and then
			// jumps to full. countOvertakeBoost plays no part in it.
			return goalOvertakeBoost > 0 ? Mathf.Min (1f, (float) progressOvertakeBoost /
														  (float) goalOvertakeBoost) : 0f;
		
		case "FracWinNoCrash":
			return goalWinNoCrash > 0 ? Mathf.Min (1f, (float) progressWinNoCrash /
													   (float) goalWinNoCrash) : 0f;
		case "FracWin1Stop":
			return goalWin1Stop > 0 ? Mathf.Min (1f, (float) progressWin1Stop /
													 (float) goalWin1Stop) : 0f;
		
		case "FracWin2Stop":
			return goalWin2Stop > 0 ? Mathf.Min (1f, (float) progressWin2Stop /
													 (float) goalWin2Stop) : 0f;
		
		case "FracOvertake":
			return goalOvertake > 0 ? Mathf.Min (1f, (float) progressOvertake /
													 (float) goalOvertake) : 0f;
		
		case "FracOvertakeLap":
			return goalOvertakeLap > 0 ? Mathf.Min (1f, (float) progressOvertakeLap /
														(float) goalOvertakeLap) : 0f;
		
		case "FracBeatTTBy":
			return goalBeatTTBy > 0 ? Mathf.Min (1f, (float) progressBeatTTBy /
													 (float) goalBeatTTBy) : 0f;

		case "FracWinGP_NB":
			return goalWinGP_NB > 0 ? Mathf.Min (1f, (float) progressWinGP_NB / (float) goalWinGP_NB) : 0f;

		case "FracPodiumGP_NB":
			return goalPodiumGP_NB > 0 ? Mathf.Min (1f, (float) progressPodiumGP_NB / (float) goalPodiumGP_NB) : 0f;

		case "FracBeatTimeTrial_NB":
			return goalBeatTimeTrial_NB > 0 ? Mathf.Min (1f, (float) progressBeatTimeTrial_NB / (float) goalBeatTimeTrial_NB) : 0f;

		case "FracWinElimination_NB":
			return goalWinElimination_NB > 0 ? Mathf.Min (1f, (float) progressWinElimination_NB / (float) goalWinElimination_NB) : 0f;

		case "FracWinMirror_NB":
			return goalWinMirror_NB > 0 ? Mathf.Min (1f, (float) progressWinMirror_NB / (float) goalWinMirror_NB) : 0f;

		case "FracPodiumMirror_NB":
			return goalPodiumMirror_NB > 0 ? Mathf.Min (1f, (float) progressPodiumMirror_NB / (float) goalPodiumMirror_NB) : 0f;

		case "FracWinH2H_NB":
			return goalWinH2H_NB > 0 ? Mathf.Min (1f, (float) progressWinH2H_NB / (float) goalWinH2H_NB) : 0f;

		case "FracBeatCheckpoint_NB":
			return goalBeatCheckpoint_NB > 0 ? Mathf.Min (1f, (float) progressBeatCheckpoint_NB / (float) goalBeatCheckpoint_NB) : 0f;
			
			// Pass it up the chain to the base class.
		default:
			return base.Contextualise (key);
		}
	}
	
	public override void ContextSet (string key, object value)
	{
		// Counterpart of Contextualise: each key writes the field it reads, converting through
		// ToInt, ToFloat or ToString, and keys not listed go to the base class. Nothing here
		// checks ranges or recomputes descriptions, rewards or fractions, so writing a target does
		// not reprice its reward.
		switch (key)
		{
		case "Goal1String":
			// The value is stored as text through ToString, whatever type the boxed value has.
			goal1String = value.ToString ();
			return;
		case "Goal2String":
			goal2String = value.ToString ();
			return;
		case "Goal3String":
			goal3String = value.ToString ();
			return;
		
		case "PitstopCount":
			pitstopCount = value.ToInt ();
			return;
		case "WorstImpact":
			worstImpact = value.ToFloat ();
			return;
		
		case "Reward1":
			reward1 = value.ToInt ();
			return;
		case "Reward2":
			reward2 = value.ToInt ();
			return;
		case "Reward3":
			reward3 = value.ToInt ();
			return;
		
		case "EventsRaced":
			eventsRaced = value.ToInt ();
			return;
		
		case "GoalWinGP":
			goalWinGP = value.ToInt ();
			return;
		case "ProgressWinGP":
			progressWinGP = value.ToInt ();
			return;
		case "RewardWinGP":
			rewardWinGP = value.ToInt ();
			return;
		
		case "GoalPodiumGP":
			goalPodiumGP = value.ToInt ();
			return;
		case "ProgressPodiumGP":
			progressPodiumGP = value.ToInt ();
			return;
		case "RewardPodiumGP":
			rewardPodiumGP = value.ToInt ();
			return;
		
		case "GoalBeatTimeTrial":
			goalBeatTimeTrial = value.ToInt ();
			return;
		case "ProgressBeatTimeTrial":
			progressBeatTimeTrial = value.ToInt ();
			return;
		case "RewardBeatTimeTrial":
			rewardBeatTimeTrial = value.ToInt ();
			return;
		
		case "GoalWinElimination":
			goalWinElimination = value.ToInt ();
			return;
		case "ProgressWinElimination":
			progressWinElimination = value.ToInt ();
			return;
		case "RewardWinElimination":
			rewardWinElimination = value.ToInt ();
			return;
		
		case "GoalWinMirror":
			goalWinMirror = value.ToInt ();
			return;
		case "ProgressWinMirror":
			progressWinMirror = value.ToInt ();
			return;
		case "RewardWinMirror":
			rewardWinMirror = value.ToInt ();
			return;
		
		case "GoalPodiumMirror":
			goalPodiumMirror = value.ToInt ();
			return;
		case "ProgressPodiumMirror":
			progressPodiumMirror = value.ToInt ();
			return;
		case "RewardPodiumMirror":
			rewardPodiumMirror = value.ToInt ();
			return;
		
		case "GoalWinH2H":
			goalWinH2H = value.ToInt ();
			return;
		case "ProgressWinH2H":
			progressWinH2H = value.ToInt ();
			return;
		case "RewardWinH2H":
			rewardWinH2H = value.ToInt ();
			return;
		
		case "GoalBeatCheckpoint":
			goalBeatCheckpoint = value.ToInt ();
			return;
		case "ProgressBeatCheckpoint":
			progressBeatCheckpoint = value.ToInt ();
			return;
		case "RewardBeatCheckpoint":
			rewardBeatCheckpoint = value.ToInt ();
			return;
		
		case "GoalWinTrophies":
			goalWinTrophies = value.ToInt ();
			return;
		case "ProgressWinTrophies":
			progressWinTrophies = value.ToInt ();
			return;
		case "RewardWinTrophies":
			rewardWinTrophies = value.ToInt ();
			return;
		
		case "SpecBeatRival":
			specBeatRival = value.ToInt ();
			return;
		case "GoalBeatRival":
			goalBeatRival = value.ToInt ();
			return;
		case "ProgressBeatRival":
			progressBeatRival = value.ToInt ();
			return;
		case "RewardBeatRival":
			rewardBeatRival = value.ToInt ();
			return;
		
		case "GoalCustomWing":
			goalCustomWing = value.ToInt ();
			return;
		case "ProgressCustomWing":
			progressCustomWing = value.ToInt ();
			return;
		case "RewardCustomWing":
			rewardCustomWing = value.ToInt ();
			return;
		
		case "GoalWinWet":
			goalWinWet = value.ToInt ();
			return;
		case "ProgressWinWet":
			progressWinWet = value.ToInt ();
			return;
		case "RewardWinWet":
			rewardWinWet = value.ToInt ();
			return;
		
		case "CountOvertakeBoost":
			countOvertakeBoost = value.ToInt ();
			return;
		case "SpecOvertakeBoost":
			specOvertakeBoost = value.ToInt ();
			return;
		case "GoalOvertakeBoost":
			goalOvertakeBoost = value.ToInt ();
			return;
		case "ProgressOvertakeBoost":
			progressOvertakeBoost = value.ToInt ();
			return;
		case "RewardOvertakeBoost":
			rewardOvertakeBoost = value.ToInt ();
			return;
		
		case "GoalWinNoCrash":
			goalWinNoCrash = value.ToInt ();
			return;
		case "ProgressWinNoCrash":
			progressWinNoCrash = value.ToInt ();
			return;
		case "RewardWinNoCrash":
			rewardWinNoCrash = value.ToInt ();
			return;
		
		case "GoalWin1Stop":
			goalWin1Stop = value.ToInt ();
			return;
		case "ProgressWin1Stop":
			progressWin1Stop = value.ToInt ();
			return;
		case "RewardWin1Stop":
			rewardWin1Stop = value.ToInt ();
			return;
		
		case "GoalWin2Stop":
			goalWin2Stop = value.ToInt ();
			return;
		case "ProgressWin2Stop":
			progressWin2Stop = value.ToInt ();
			return;
		case "RewardWin2Stop":
			rewardWin2Stop = value.ToInt ();
			return;
		
		case "CountOvertake":
			countOvertake = value.ToInt ();
			return;
		case "SpecOvertake":
			specOvertake = value.ToInt ();
			return;
		case "GoalOvertake":
			goalOvertake = value.ToInt ();
			return;
		case "ProgressOvertake":
			progressOvertake = value.ToInt ();
			return;
		case "RewardOvertake":
			rewardOvertake = value.ToInt ();
			return;
		
		case "CountOvertakeLap":
			countOvertakeLap = value.ToInt ();
			return;
		case "SpecOvertakeLap":
			specOvertakeLap = value.ToInt ();
			return;
		case "GoalOvertakeLap":
			goalOvertakeLap = value.ToInt ();
			return;
		case "ProgressOvertakeLap":
			progressOvertakeLap = value.ToInt ();
			return;
		case "RewardOvertakeLap":
			rewardOvertakeLap = value.ToInt ();
			return;
		
		case "SpecBeatTTBy":
			specBeatTTBy = value.ToInt ();
			return;
		case "GoalBeatTTBy":
			goalBeatTTBy = value.ToInt ();
			return;
		case "ProgressBeatTTBy":
			progressBeatTTBy = value.ToInt ();
			return;
		case "RewardBeatTTBy":
			rewardBeatTTBy = value.ToInt ();
			return;
		
		case "GoalWinGP_NB":
			goalWinGP_NB = value.ToInt ();
			return;
		case "ProgressWinGP_NB":
			progressWinGP_NB = value.ToInt ();
			return;
		case "RewardWinGP_NB":
			rewardWinGP_NB = value.ToInt ();
			return;

		case "GoalPodiumGP_NB":
			goalPodiumGP_NB = value.ToInt ();
			return;
		case "ProgressPodiumGP_NB":
			progressPodiumGP_NB = value.ToInt ();
			return;
		case "RewardPodiumGP_NB":
			rewardPodiumGP_NB = value.ToInt ();
			return;

		case "GoalBeatTimeTrial_NB":
			goalBeatTimeTrial_NB = value.ToInt ();
			return;
		case "ProgressBeatTimeTrial_NB":
			progressBeatTimeTrial_NB = value.ToInt ();
			return;
		case "RewardBeatTimeTrial_NB":
			rewardBeatTimeTrial_NB = value.ToInt ();
			return;

		case "GoalWinElimination_NB":
			goalWinElimination_NB = value.ToInt ();
			return;
		case "ProgressWinElimination_NB":
			progressWinElimination_NB = value.ToInt ();
			return;
		case "RewardWinElimination_NB":
			rewardWinElimination_NB = value.ToInt ();
			return;

		case "GoalWinMirror_NB":
			goalWinMirror_NB = value.ToInt ();
			return;
		case "ProgressWinMirror_NB":
			progressWinMirror_NB = value.ToInt ();
			return;
		case "RewardWinMirror_NB":
			rewardWinMirror_NB = value.ToInt ();
			return;

		case "GoalPodiumMirror_NB":
			goalPodiumMirror_NB = value.ToInt ();
			return;
		case "ProgressPodiumMirror_NB":
			progressPodiumMirror_NB = value.ToInt ();
			return;
		case "RewardPodiumMirror_NB":
			rewardPodiumMirror_NB = value.ToInt ();
			return;

		case "GoalWinH2H_NB":
			goalWinH2H_NB = value.ToInt ();
			return;
		case "ProgressWinH2H_NB":
			progressWinH2H_NB = value.ToInt ();
			return;
		case "RewardWinH2H_NB":
			rewardWinH2H_NB = value.ToInt ();
			return;

		case "GoalBeatCheckpoint_NB":
			goalBeatCheckpoint_NB = value.ToInt ();
			return;
		case "ProgressBeatCheckpoint_NB":
			progressBeatCheckpoint_NB = value.ToInt ();
			return;
		case "RewardBeatCheckpoint_NB":
			rewardBeatCheckpoint_NB = value.ToInt ();
			return;
		
		case "GoalBuyUpgrade":
			goalBuyUpgrade = value.ToInt ();
			return;
		case "ProgressBuyUpgrade":
			progressBuyUpgrade = value.ToInt ();
			return;
		case "RewardBuyUpgrade":
			rewardBuyUpgrade = value.ToInt ();
			return;
		
		case "Goal1":
			// This is a direct unboxing cast, so value must already hold a goal kind value or its
			// underlying int. A string or another numeric type such as a long throws
			// InvalidCastException.
			goal1 = (Type) value;
			return;
		case "Goal2":
			goal2 = (Type) value;
			return;
		case "Goal3":
			goal3 = (Type) value;
			return;
		
		case "GoalEndFixture":
			goalEndFixture = value.ToInt ();
			return;
		
		default:
			base.ContextSet (key, value);
			return;
		}
	}
	
	public override void SaveCareerData ()
	{
		string uid;
		// Every key is the UID, an underscore and the field name. For example, an object named
		// Goals saves rewardWinGP under Goals_RewardWinGP, and LoadCareerData builds identical
		// keys to read it back.
		uid = UID ();

		// The chosen rewards are saved as amounts, so a load restores the priced values without
		// calling Economy again.
		CareerData.SaveObject (uid + "_Reward1", reward1);
		CareerData.SaveObject (uid + "_Reward2", reward2);
		CareerData.SaveObject (uid + "_Reward3", reward3);
		
		CareerData.SaveObject (uid + "_EventsRaced", eventsRaced);
		
		CareerData.SaveObject (uid + "_GoalWinGP", goalWinGP);
		CareerData.SaveObject (uid + "_ProgressWinGP", progressWinGP);
		CareerData.SaveObject (uid + "_RewardWinGP", rewardWinGP);
		
		CareerData.SaveObject (uid + "_GoalPodiumGP", goalPodiumGP);
		CareerData.SaveObject (uid + "_ProgressPodiumGP", progressPodiumGP);
		CareerData.SaveObject (uid + "_RewardPodiumGP", rewardPodiumGP);
		
		CareerData.SaveObject (uid + "_GoalBeatTimeTrial", goalBeatTimeTrial);
		CareerData.SaveObject (uid + "_ProgressBeatTimeTrial", progressBeatTimeTrial);
		CareerData.SaveObject (uid + "_RewardBeatTimeTrial", rewardBeatTimeTrial);
		
		CareerData.SaveObject (uid + "_GoalWinElimination", goalWinElimination);
		CareerData.SaveObject (uid + "_ProgressWinElimination", progressWinElimination);
		CareerData.SaveObject (uid + "_RewardWinElimination", rewardWinElimination);
		
		CareerData.SaveObject (uid + "_GoalWinMirror", goalWinMirror);
		CareerData.SaveObject (uid + "_ProgressWinMirror", progressWinMirror);
		CareerData.SaveObject (uid + "_RewardWinMirror", rewardWinMirror);
		
		CareerData.SaveObject (uid + "_GoalPodiumMirror", goalPodiumMirror);
		CareerData.SaveObject (uid + "_ProgressPodiumMirror", progressPodiumMirror);
		CareerData.SaveObject (uid + "_RewardPodiumMirror", rewardPodiumMirror);
		
		CareerData.SaveObject (uid + "_GoalWinH2H", goalWinH2H);
		CareerData.SaveObject (uid + "_ProgressWinH2H", progressWinH2H);
		CareerData.SaveObject (uid + "_RewardWinH2H", rewardWinH2H);
		
		CareerData.SaveObject (uid + "_GoalBeatCheckpoint", goalBeatCheckpoint);
		CareerData.SaveObject (uid + "_ProgressBeatCheckpoint", progressBeatCheckpoint);
		CareerData.SaveObject (uid + "_RewardBeatCheckpoint", rewardBeatCheckpoint);
		
		CareerData.SaveObject (uid + "_GoalWinTrophies", goalWinTrophies);
		CareerData.SaveObject (uid + "_ProgressWinTrophies", progressWinTrophies);
		CareerData.SaveObject (uid + "_RewardWinTrophies", rewardWinTrophies);

		CareerData.SaveObject (uid + "_SpecBeatRival", specBeatRival);
		CareerData.SaveObject (uid + "_GoalBeatRival", goalBeatRival);
		CareerData.SaveObject (uid + "_ProgressBeatRival", progressBeatRival);
		CareerData.SaveObject (uid + "_RewardBeatRival", rewardBeatRival);

		CareerData.SaveObject (uid + "_GoalCustomWing", goalCustomWing);
		CareerData.SaveObject (uid + "_ProgressCustomWing", progressCustomWing);
		CareerData.SaveObject (uid + "_RewardCustomWing", rewardCustomWing);

		CareerData.SaveObject (uid + "_GoalWinWet", goalWinWet);
		CareerData.SaveObject (uid + "_ProgressWinWet", progressWinWet);
		CareerData.SaveObject (uid + "_RewardWinWet", rewardWinWet);

		CareerData.SaveObject (uid + "_CountOvertakeBoost", countOvertakeBoost);
		CareerData.SaveObject (uid + "_SpecOvertakeBoost", specOvertakeBoost);
		CareerData.SaveObject (uid + "_GoalOvertakeBoost", goalOvertakeBoost);
		CareerData.SaveObject (uid + "_ProgressOvertakeBoost", progressOvertakeBoost);
		CareerData.SaveObject (uid + "_RewardOvertakeBoost", rewardOvertakeBoost);

		CareerData.SaveObject (uid + "_GoalWinNoCrash", goalWinNoCrash);
		CareerData.SaveObject (uid + "_ProgressWinNoCrash", progressWinNoCrash);
		CareerData.SaveObject (uid + "_RewardWinNoCrash", rewardWinNoCrash);

		CareerData.SaveObject (uid + "_GoalWin1Stop", goalWin1Stop);
		CareerData.SaveObject (uid + "_ProgressWin1Stop", progressWin1Stop);
		CareerData.SaveObject (uid + "_RewardWin1Stop", rewardWin1Stop);

		CareerData.SaveObject (uid + "_GoalWin2Stop", goalWin2Stop);
		CareerData.SaveObject (uid + "_ProgressWin2Stop", progressWin2Stop);
		CareerData.SaveObject (uid + "_RewardWin2Stop", rewardWin2Stop);

		CareerData.SaveObject (uid + "_CountOvertake", countOvertake);
		CareerData.SaveObject (uid + "_SpecOvertake", specOvertake);
		CareerData.SaveObject (uid + "_GoalOvertake", goalOvertake);
		CareerData.SaveObject (uid + "_ProgressOvertake", progressOvertake);
		CareerData.SaveObject (uid + "_RewardOvertake", rewardOvertake);

		CareerData.SaveObject (uid + "_CountOvertakeLap", countOvertakeLap);
		CareerData.SaveObject (uid + "_SpecOvertakeLap", specOvertakeLap);
		CareerData.SaveObject (uid + "_GoalOvertakeLap", goalOvertakeLap);
		CareerData.SaveObject (uid + "_ProgressOvertakeLap", progressOvertakeLap);
		CareerData.SaveObject (uid + "_RewardOvertakeLap", rewardOvertakeLap);

		CareerData.SaveObject (uid + "_SpecBeatTTBy", specBeatTTBy);
		CareerData.SaveObject (uid + "_GoalBeatTTBy", goalBeatTTBy);
		CareerData.SaveObject (uid + "_ProgressBeatTTBy", progressBeatTTBy);
		CareerData.SaveObject (uid + "_RewardBeatTTBy", rewardBeatTTBy);
		
		CareerData.SaveObject (uid + "_GoalWinGP_NB", goalWinGP_NB);
		CareerData.SaveObject (uid + "_ProgressWinGP_NB", progressWinGP_NB);
		CareerData.SaveObject (uid + "_RewardWinGP_NB", rewardWinGP_NB);
		
		CareerData.SaveObject (uid + "_GoalPodiumGP_NB", goalPodiumGP_NB);
		CareerData.SaveObject (uid + "_ProgressPodiumGP_NB", progressPodiumGP_NB);
		CareerData.SaveObject (uid + "_RewardPodiumGP_NB", rewardPodiumGP_NB);

		CareerData.SaveObject (uid + "_GoalBeatTimeTrial_NB", goalBeatTimeTrial_NB);
		CareerData.SaveObject (uid + "_ProgressBeatTimeTrial_NB", progressBeatTimeTrial_NB);
		CareerData.SaveObject (uid + "_RewardBeatTimeTrial_NB", rewardBeatTimeTrial_NB);

		CareerData.SaveObject (uid + "_GoalWinElimination_NB", goalWinElimination_NB);
		CareerData.SaveObject (uid + "_ProgressWinElimination_NB", progressWinElimination_NB);
		CareerData.SaveObject (uid + "_RewardWinElimination_NB", rewardWinElimination_NB);

		CareerData.SaveObject (uid + "_GoalWinMirror_NB", goalWinMirror_NB);
		CareerData.SaveObject (uid + "_ProgressWinMirror_NB", progressWinMirror_NB);
		CareerData.SaveObject (uid + "_RewardWinMirror_NB", rewardWinMirror_NB);

		CareerData.SaveObject (uid + "_GoalPodiumMirror_NB", goalPodiumMirror_NB);
		CareerData.SaveObject (uid + "_ProgressPodiumMirror_NB", progressPodiumMirror_NB);
		CareerData.SaveObject (uid + "_RewardPodiumMirror_NB", rewardPodiumMirror_NB);

		CareerData.SaveObject (uid + "_GoalWinH2H_NB", goalWinH2H_NB);
		CareerData.SaveObject (uid + "_ProgressWinH2H_NB", progressWinH2H_NB);
		CareerData.SaveObject (uid + "_RewardWinH2H_NB", rewardWinH2H_NB);

		CareerData.SaveObject (uid + "_GoalBeatCheckpoint_NB", goalBeatCheckpoint_NB);
		CareerData.SaveObject (uid + "_ProgressBeatCheckpoint_NB", progressBeatCheckpoint_NB);
		CareerData.SaveObject (uid + "_RewardBeatCheckpoint_NB", rewardBeatCheckpoint_NB);
		
		CareerData.SaveObject (uid + "_GoalBuyUpgrade", goalBuyUpgrade);
		CareerData.SaveObject (uid + "_ProgressBuyUpgrade", progressBuyUpgrade);
		CareerData.SaveObject (uid + "_RewardBuyUpgrade", rewardBuyUpgrade);
		
		// The goal slots are saved as Type values, and LoadCareerData reads them back with
		// LoadObjects<Type>.
		CareerData.SaveObject (uid + "_Goal1", goal1);
		CareerData.SaveObject (uid + "_Goal2", goal2);
		CareerData.SaveObject (uid + "_Goal3", goal3);
		
		// After a load, goalEndFixture together with eventsRaced (saved above) drives the
		// GoalFixturesLeft values.
		CareerData.SaveObject (uid + "_GoalEndFixture", goalEndFixture);
	}
	
	public override void LoadCareerData ()
	{
		string uid;
		// Reads back the keys SaveCareerData wrote, one field at a time through ref parameters.
		// goal1String to goal3String are not among the loaded keys, so ViewGoal, which builds its
		// text afresh, reflects the loaded fields.
		uid = UID ();

		CareerData.LoadObjects<int> (uid + "_Reward1", ref reward1);
		CareerData.LoadObjects<int> (uid + "_Reward2", ref reward2);
		CareerData.LoadObjects<int> (uid + "_Reward3", ref reward3);
		
		CareerData.LoadObjects<int> (uid + "_EventsRaced", ref eventsRaced);
		
		CareerData.LoadObjects<int> (uid + "_GoalWinGP", ref goalWinGP);
		CareerData.LoadObjects<int> (uid + "_ProgressWinGP", ref progressWinGP);
		CareerData.LoadObjects<int> (uid + "_RewardWinGP", ref rewardWinGP);
		
		CareerData.LoadObjects<int> (uid + "_GoalPodiumGP", ref goalPodiumGP);
		CareerData.LoadObjects<int> (uid + "_ProgressPodiumGP", ref progressPodiumGP);
		CareerData.LoadObjects<int> (uid + "_RewardPodiumGP", ref rewardPodiumGP);
		
		CareerData.LoadObjects<int> (uid + "_GoalBeatTimeTrial", ref goalBeatTimeTrial);
		CareerData.LoadObjects<int> (uid + "_ProgressBeatTimeTrial", ref progressBeatTimeTrial);
		CareerData.LoadObjects<int> (uid + "_RewardBeatTimeTrial", ref rewardBeatTimeTrial);
		
		CareerData.LoadObjects<int> (uid + "_GoalWinElimination", ref goalWinElimination);
		CareerData.LoadObjects<int> (uid + "_ProgressWinElimination", ref progressWinElimination);
		CareerData.LoadObjects<int> (uid + "_RewardWinElimination", ref rewardWinElimination);
		
		CareerData.LoadObjects<int> (uid + "_GoalWinMirror", ref goalWinMirror);
		CareerData.LoadObjects<int> (uid + "_ProgressWinMirror", ref progressWinMirror);
		CareerData.LoadObjects<int> (uid + "_RewardWinMirror", ref rewardWinMirror);
		
		CareerData.LoadObjects<int> (uid + "_GoalPodiumMirror", ref goalPodiumMirror);
		CareerData.LoadObjects<int> (uid + "_ProgressPodiumMirror", ref progressPodiumMirror);
		CareerData.LoadObjects<int> (uid + "_RewardPodiumMirror", ref rewardPodiumMirror);
		
		CareerData.LoadObjects<int> (uid + "_GoalWinH2H", ref goalWinH2H);
		CareerData.LoadObjects<int> (uid + "_ProgressWinH2H", ref progressWinH2H);
		CareerData.LoadObjects<int> (uid + "_RewardWinH2H", ref rewardWinH2H);
		
		CareerData.LoadObjects<int> (uid + "_GoalBeatCheckpoint", ref goalBeatCheckpoint);
		CareerData.LoadObjects<int> (uid + "_ProgressBeatCheckpoint", ref progressBeatCheckpoint);
		CareerData.LoadObjects<int> (uid + "_RewardBeatCheckpoint", ref rewardBeatCheckpoint);
		
		CareerData.LoadObjects<int> (uid + "_GoalWinTrophies", ref goalWinTrophies);
		CareerData.LoadObjects<int> (uid + "_ProgressWinTrophies", ref progressWinTrophies);
		CareerData.LoadObjects<int> (uid + "_RewardWinTrophies", ref rewardWinTrophies);

		CareerData.LoadObjects<int> (uid + "_SpecBeatRival", ref specBeatRival);
		CareerData.LoadObjects<int> (uid + "_GoalBeatRival", ref goalBeatRival);
		CareerData.LoadObjects<int> (uid + "_ProgressBeatRival", ref progressBeatRival);
		CareerData.LoadObjects<int> (uid + "_RewardBeatRival", ref rewardBeatRival);

		CareerData.LoadObjects<int> (uid + "_GoalCustomWing", ref goalCustomWing);
		CareerData.LoadObjects<int> (uid + "_ProgressCustomWing", ref progressCustomWing);
		CareerData.LoadObjects<int> (uid + "_RewardCustomWing", ref rewardCustomWing);

		CareerData.LoadObjects<int> (uid + "_GoalWinWet", ref goalWinWet);
		CareerData.LoadObjects<int> (uid + "_ProgressWinWet", ref progressWinWet);
		CareerData.LoadObjects<int> (uid + "_RewardWinWet", ref rewardWinWet);

		CareerData.LoadObjects<int> (uid + "_CountOvertakeBoost", ref countOvertakeBoost);
		CareerData.LoadObjects<int> (uid + "_SpecOvertakeBoost", ref specOvertakeBoost);
		CareerData.LoadObjects<int> (uid + "_GoalOvertakeBoost", ref goalOvertakeBoost);
		CareerData.LoadObjects<int> (uid + "_ProgressOvertakeBoost", ref progressOvertakeBoost);
		CareerData.LoadObjects<int> (uid + "_RewardOvertakeBoost", ref rewardOvertakeBoost);

		CareerData.LoadObjects<int> (uid + "_GoalWinNoCrash", ref goalWinNoCrash);
		CareerData.LoadObjects<int> (uid + "_ProgressWinNoCrash", ref progressWinNoCrash);
		CareerData.LoadObjects<int> (uid + "_RewardWinNoCrash", ref rewardWinNoCrash);

		CareerData.LoadObjects<int> (uid + "_GoalWin1Stop", ref goalWin1Stop);
		CareerData.LoadObjects<int> (uid + "_ProgressWin1Stop", ref progressWin1Stop);
		CareerData.LoadObjects<int> (uid + "_RewardWin1Stop", ref rewardWin1Stop);

		CareerData.LoadObjects<int> (uid + "_GoalWin2Stop", ref goalWin2Stop);
		CareerData.LoadObjects<int> (uid + "_ProgressWin2Stop", ref progressWin2Stop);
		CareerData.LoadObjects<int> (uid + "_RewardWin2Stop", ref rewardWin2Stop);

		CareerData.LoadObjects<int> (uid + "_CountOvertake", ref countOvertake);
		CareerData.LoadObjects<int> (uid + "_SpecOvertake", ref specOvertake);
		CareerData.LoadObjects<int> (uid + "_GoalOvertake", ref goalOvertake);
		CareerData.LoadObjects<int> (uid + "_ProgressOvertake", ref progressOvertake);
		CareerData.LoadObjects<int> (uid + "_RewardOvertake", ref rewardOvertake);

		CareerData.LoadObjects<int> (uid + "_CountOvertakeLap", ref countOvertakeLap);
		CareerData.LoadObjects<int> (uid + "_SpecOvertakeLap", ref specOvertakeLap);
		CareerData.LoadObjects<int> (uid + "_GoalOvertakeLap", ref goalOvertakeLap);
		CareerData.LoadObjects<int> (uid + "_ProgressOvertakeLap", ref progressOvertakeLap);
		CareerData.LoadObjects<int> (uid + "_RewardOvertakeLap", ref rewardOvertakeLap);

		CareerData.LoadObjects<int> (uid + "_SpecBeatTTBy", ref specBeatTTBy);
		CareerData.LoadObjects<int> (uid + "_GoalBeatTTBy", ref goalBeatTTBy);
		CareerData.LoadObjects<int> (uid + "_ProgressBeatTTBy", ref progressBeatTTBy);
		CareerData.LoadObjects<int> (uid + "_RewardBeatTTBy", ref rewardBeatTTBy);
		
		CareerData.LoadObjects<int> (uid + "_GoalWinGP_NB", ref goalWinGP_NB);
		CareerData.LoadObjects<int> (uid + "_ProgressWinGP_NB", ref progressWinGP_NB);
		CareerData.LoadObjects<int> (uid + "_RewardWinGP_NB", ref rewardWinGP_NB);

		CareerData.LoadObjects<int> (uid + "_GoalPodiumGP_NB", ref goalPodiumGP_NB);
		CareerData.LoadObjects<int> (uid + "_ProgressPodiumGP_NB", ref progressPodiumGP_NB);
		CareerData.LoadObjects<int> (uid + "_RewardPodiumGP_NB", ref rewardPodiumGP_NB);

		CareerData.LoadObjects<int> (uid + "_GoalBeatTimeTrial_NB", ref goalBeatTimeTrial_NB);
		CareerData.LoadObjects<int> (uid + "_ProgressBeatTimeTrial_NB", ref progressBeatTimeTrial_NB);
		CareerData.LoadObjects<int> (uid + "_RewardBeatTimeTrial_NB", ref rewardBeatTimeTrial_NB);

		CareerData.LoadObjects<int> (uid + "_GoalWinElimination_NB", ref goalWinElimination_NB);
		CareerData.LoadObjects<int> (uid + "_ProgressWinElimination_NB", ref progressWinElimination_NB);
		CareerData.LoadObjects<int> (uid + "_RewardWinElimination_NB", ref rewardWinElimination_NB);

		CareerData.LoadObjects<int> (uid + "_GoalWinMirror_NB", ref goalWinMirror_NB);
		CareerData.LoadObjects<int> (uid + "_ProgressWinMirror_NB", ref progressWinMirror_NB);
		CareerData.LoadObjects<int> (uid + "_RewardWinMirror_NB", ref rewardWinMirror_NB);

		CareerData.LoadObjects<int> (uid + "_GoalPodiumMirror_NB", ref goalPodiumMirror_NB);
		CareerData.LoadObjects<int> (uid + "_ProgressPodiumMirror_NB", ref progressPodiumMirror_NB);
		CareerData.LoadObjects<int> (uid + "_RewardPodiumMirror_NB", ref rewardPodiumMirror_NB);

		CareerData.LoadObjects<int> (uid + "_GoalWinH2H_NB", ref goalWinH2H_NB);
		CareerData.LoadObjects<int> (uid + "_ProgressWinH2H_NB", ref progressWinH2H_NB);
		CareerData.LoadObjects<int> (uid + "_RewardWinH2H_NB", ref rewardWinH2H_NB);

		CareerData.LoadObjects<int> (uid + "_GoalBeatCheckpoint_NB", ref goalBeatCheckpoint_NB);
		CareerData.LoadObjects<int> (uid + "_ProgressBeatCheckpoint_NB", ref progressBeatCheckpoint_NB);
		CareerData.LoadObjects<int> (uid + "_RewardBeatCheckpoint_NB", ref rewardBeatCheckpoint_NB);
		
		CareerData.LoadObjects<int> (uid + "_GoalBuyUpgrade", ref goalBuyUpgrade);
		CareerData.LoadObjects<int> (uid + "_ProgressBuyUpgrade", ref progressBuyUpgrade);
		CareerData.LoadObjects<int> (uid + "_RewardBuyUpgrade", ref rewardBuyUpgrade);
		
		// The loaded slots decide which Inc calls take effect, because IsGoalActive reads them.
		CareerData.LoadObjects<Type> (uid + "_Goal1", ref goal1);
		CareerData.LoadObjects<Type> (uid + "_Goal2", ref goal2);
		CareerData.LoadObjects<Type> (uid + "_Goal3", ref goal3);
		
		CareerData.LoadObjects<int> (uid + "_GoalEndFixture", ref goalEndFixture);
	}
	
	// Copy in the details of an independent copy of this script.
	public void CloneFrom (GoalSelection from)
	{
		// Copies each field of from one at a time. All of them are numbers, enums or strings, so
		// afterwards this instance shares no mutable state with from. Event subscriptions and the
		// name are not copied, so save keys still follow this object's own name.
		goal1String = from.goal1String;
		goal2String = from.goal2String;
		goal3String = from.goal3String;
		
		pitstopCount = from.pitstopCount;
		worstImpact = from.worstImpact;
		
		reward1 = from.reward1;
		reward2 = from.reward2;
		reward3 = from.reward3;
		
		eventsRaced = from.eventsRaced;
		
		goalWinGP = from.goalWinGP;
		progressWinGP = from.progressWinGP;
		rewardWinGP = from.rewardWinGP;
		
		goalPodiumGP = from.goalPodiumGP;
		progressPodiumGP = from.progressPodiumGP;
		rewardPodiumGP = from.rewardPodiumGP;
		
		goalBeatTimeTrial = from.goalBeatTimeTrial;
		progressBeatTimeTrial = from.progressBeatTimeTrial;
		rewardBeatTimeTrial = from.rewardBeatTimeTrial;
		
		goalWinElimination = from.goalWinElimination;
		progressWinElimination = from.progressWinElimination;
		rewardWinElimination = from.rewardWinElimination;
		
		goalWinMirror = from.goalWinMirror;
		progressWinMirror = from.progressWinMirror;
		rewardWinMirror = from.rewardWinMirror;
		
		goalPodiumMirror = from.goalPodiumMirror;
		progressPodiumMirror = from.progressPodiumMirror;
		rewardPodiumMirror = from.rewardPodiumMirror;
		
		goalWinH2H = from.goalWinH2H;
		progressWinH2H = from.progressWinH2H;
		rewardWinH2H = from.rewardWinH2H;
		
		goalBeatCheckpoint = from.goalBeatCheckpoint;
		progressBeatCheckpoint = from.progressBeatCheckpoint;
		rewardBeatCheckpoint = from.rewardBeatCheckpoint;
		
		goalWinTrophies = from.goalWinTrophies;
		progressWinTrophies = from.progressWinTrophies;
		rewardWinTrophies = from.rewardWinTrophies;

		specBeatRival = from.specBeatRival;
		goalBeatRival = from.goalBeatRival;
		progressBeatRival = from.progressBeatRival;
		rewardBeatRival = from.rewardBeatRival;

		goalCustomWing = from.goalCustomWing;
		progressCustomWing = from.progressCustomWing;
		rewardCustomWing = from.rewardCustomWing;
		
		goalWinWet = from.goalWinWet;
		progressWinWet = from.progressWinWet;
		rewardWinWet = from.rewardWinWet;

		countOvertakeBoost = from.countOvertakeBoost;
		specOvertakeBoost = from.specOvertakeBoost;
		goalOvertakeBoost = from.goalOvertakeBoost;
		progressOvertakeBoost = from.progressOvertakeBoost;
		rewardOvertakeBoost = from.rewardOvertakeBoost;

		goalWinNoCrash = from.goalWinNoCrash;
		progressWinNoCrash = from.progressWinNoCrash;
		rewardWinNoCrash = from.rewardWinNoCrash;

		goalWin1Stop = from.goalWin1Stop;
		progressWin1Stop = from.progressWin1Stop;
		rewardWin1Stop = from.rewardWin1Stop;

		goalWin2Stop = from.goalWin2Stop;
		progressWin2Stop = from.progressWin2Stop;
		rewardWin2Stop = from.rewardWin2Stop;

		countOvertake = from.countOvertake;
		specOvertake = from.specOvertake;
		goalOvertake = from.goalOvertake;
		progressOvertake = from.progressOvertake;
		rewardOvertake = from.rewardOvertake;

		countOvertakeLap = from.countOvertakeLap;
		specOvertakeLap = from.specOvertakeLap;
		goalOvertakeLap = from.goalOvertakeLap;
		progressOvertakeLap = from.progressOvertakeLap;
		rewardOvertakeLap = from.rewardOvertakeLap;

		specBeatTTBy = from.specBeatTTBy;
		goalBeatTTBy = from.goalBeatTTBy;
		progressBeatTTBy = from.progressBeatTTBy;
		rewardBeatTTBy = from.rewardBeatTTBy;
		
		goalWinGP_NB = from.goalWinGP_NB;
		progressWinGP_NB = from.progressWinGP_NB;
		rewardWinGP_NB = from.rewardWinGP_NB;
		
		goalPodiumGP_NB = from.goalPodiumGP_NB;
		progressPodiumGP_NB = from.progressPodiumGP_NB;
		rewardPodiumGP_NB = from.rewardPodiumGP_NB;

		goalBeatTimeTrial_NB = from.goalBeatTimeTrial_NB;
		progressBeatTimeTrial_NB = from.progressBeatTimeTrial_NB;
		rewardBeatTimeTrial_NB = from.rewardBeatTimeTrial_NB;

		goalWinElimination_NB = from.goalWinElimination_NB;
		progressWinElimination_NB = from.progressWinElimination_NB;
		rewardWinElimination_NB = from.rewardWinElimination_NB;

		goalWinMirror_NB = from.goalWinMirror_NB;
		progressWinMirror_NB = from.progressWinMirror_NB;
		rewardWinMirror_NB = from.rewardWinMirror_NB;

		goalPodiumMirror_NB = from.goalPodiumMirror_NB;
		progressPodiumMirror_NB = from.progressPodiumMirror_NB;
		rewardPodiumMirror_NB = from.rewardPodiumMirror_NB;

		goalWinH2H_NB = from.goalWinH2H_NB;
		progressWinH2H_NB = from.progressWinH2H_NB;
		rewardWinH2H_NB = from.rewardWinH2H_NB;

		goalBeatCheckpoint_NB = from.goalBeatCheckpoint_NB;
		progressBeatCheckpoint_NB = from.progressBeatCheckpoint_NB;
		rewardBeatCheckpoint_NB = from.rewardBeatCheckpoint_NB;
		
		goalBuyUpgrade = from.goalBuyUpgrade;
		progressBuyUpgrade = from.progressBuyUpgrade;
		rewardBuyUpgrade = from.rewardBuyUpgrade;
		
		goal1 = from.goal1;
		goal2 = from.goal2;
		goal3 = from.goal3;
		
		goalEndFixture = from.goalEndFixture;
	}
	
	// Property accessors:
	public int PitstopCount {get {return pitstopCount;} set {pitstopCount = value;}}
	/// <summary>
	/// These properties read and write the fields directly with no checks. Setting a target or
	/// progress here bypasses the caps in the Inc methods.
	/// </summary>
	public float WorstImpact {get {return worstImpact;} set {worstImpact = value;}}
	public int EventsRaced {get {return eventsRaced;} set {eventsRaced = value;}}
	
	public int GoalWinGP {get {return goalWinGP;} set {goalWinGP = value;}}
	public int ProgressWinGP {get {return progressWinGP;} set {progressWinGP = value;}}
	public int RewardWinGP {get {return rewardWinGP;} set {rewardWinGP = value;}}
	
	public int GoalPodiumGP {get {return goalPodiumGP;} set {goalPodiumGP = value;}}
	public int ProgressPodiumGP {get {return progressPodiumGP;} set {progressPodiumGP = value;}}
	public int RewardPodiumGP {get {return rewardPodiumGP;} set {rewardPodiumGP = value;}}
	
	public int GoalBeatTimeTrial {get {return goalBeatTimeTrial;} set {goalBeatTimeTrial = value;}}
	public int ProgressBeatTimeTrial {get {return progressBeatTimeTrial;} set {progressBeatTimeTrial = value;}}
	public int RewardBeatTimeTrial {get {return rewardBeatTimeTrial;} set {rewardBeatTimeTrial = value;}}
	
	public int GoalWinElimination {get {return goalWinElimination;} set {goalWinElimination = value;}}
	public int ProgressWinElimination {get {return progressWinElimination;} set {progressWinElimination = value;}}
	public int RewardWinElimination {get {return rewardWinElimination;} set {rewardWinElimination = value;}}
	
	public int GoalWinMirror {get {return goalWinMirror;} set {goalWinMirror = value;}}
	public int ProgressWinMirror {get {return progressWinMirror;} set {progressWinMirror = value;}}
	public int RewardWinMirror {get {return rewardWinMirror;} set {rewardWinMirror = value;}}
	
	public int GoalPodiumMirror {get {return goalPodiumMirror;} set {goalPodiumMirror = value;}}
	public int ProgressPodiumMirror {get {return progressPodiumMirror;} set {progressPodiumMirror = value;}}
	public int RewardPodiumMirror {get {return rewardPodiumMirror;} set {rewardPodiumMirror = value;}}
	
	public int GoalWinH2H {get {return goalWinH2H;} set {goalWinH2H = value;}}
	public int ProgressWinH2H {get {return progressWinH2H;} set {progressWinH2H = value;}}
	public int RewardWinH2H {get {return rewardWinH2H;} set {rewardWinH2H = value;}}
	
	public int GoalBeatCheckpoint {get {return goalBeatCheckpoint;} set {goalBeatCheckpoint = value;}}
	public int ProgressBeatCheckpoint {get {return progressBeatCheckpoint;} set {progressBeatCheckpoint = value;}}
	public int RewardBeatCheckpoint {get {return rewardBeatCheckpoint;} set {rewardBeatCheckpoint = value;}}
	
	public int GoalWinTrophies {get {return goalWinTrophies;} set {goalWinTrophies = value;}}
	public int ProgressWinTrophies {get {return progressWinTrophies;} set {progressWinTrophies = value;}}
	public int RewardWinTrophies {get {return rewardWinTrophies;} set {rewardWinTrophies = value;}}
	
	public int SpecBeatRival {get {return specBeatRival;} set {specBeatRival = value;}}
	public int GoalBeatRival {get {return goalBeatRival;} set {goalBeatRival = value;}}
	public int ProgressBeatRival {get {return progressBeatRival;} set {progressBeatRival = value;}}
	public int RewardBeatRival {get {return rewardBeatRival;} set {rewardBeatRival = value;}}
	
	public int GoalCustomWing {get {return goalCustomWing;} set {goalCustomWing = value;}}
	public int ProgressCustomWing {get {return progressCustomWing;} set {progressCustomWing = value;}}
	public int RewardCustomWing {get {return rewardCustomWing;} set {rewardCustomWing = value;}}
	
	public int GoalWinWet {get {return goalWinWet;} set {goalWinWet = value;}}
	public int ProgressWinWet {get {return progressWinWet;} set {progressWinWet = value;}}
	public int RewardWinWet {get {return rewardWinWet;} set {rewardWinWet = value;}}
	
	public int CountOvertakeBoost {get {return countOvertakeBoost;} set {countOvertakeBoost = value;}}
	public int SpecOvertakeBoost {get {return specOvertakeBoost;} set {specOvertakeBoost = value;}}
	public int GoalOvertakeBoost {get {return goalOvertakeBoost;} set {goalOvertakeBoost = value;}}
	public int ProgressOvertakeBoost {get {return progressOvertakeBoost;} set {progressOvertakeBoost = value;}}
	public int RewardOvertakeBoost {get {return rewardOvertakeBoost;} set {rewardOvertakeBoost = value;}}
	
	public int GoalWinNoCrash {get {return goalWinNoCrash;} set {goalWinNoCrash = value;}}
	public int ProgressWinNoCrash {get {return progressWinNoCrash;} set {progressWinNoCrash = value;}}
	public int RewardWinNoCrash {get {return rewardWinNoCrash;} set {rewardWinNoCrash = value;}}
	
	public int GoalWin1Stop {get {return goalWin1Stop;} set {goalWin1Stop = value;}}
	public int ProgressWin1Stop {get {return progressWin1Stop;} set {progressWin1Stop = value;}}
	public int RewardWin1Stop {get {return rewardWin1Stop;} set {rewardWin1Stop = value;}}
	
	public int GoalWin2Stop {get {return goalWin2Stop;} set {goalWin2Stop = value;}}
	public int ProgressWin2Stop {get {return progressWin2Stop;} set {progressWin2Stop = value;}}
	public int RewardWin2Stop {get {return rewardWin2Stop;} set {rewardWin2Stop = value;}}
	
	public int CountOvertake {get {return countOvertake;} set {countOvertake = value;}}
	public int SpecOvertake {get {return specOvertake;} set {specOvertake = value;}}
	public int GoalOvertake {get {return goalOvertake;} set {goalOvertake = value;}}
	public int ProgressOvertake {get {return progressOvertake;} set {progressOvertake = value;}}
	public int RewardOvertake {get {return rewardOvertake;} set {rewardOvertake = value;}}
	
	public int CountOvertakeLap {get {return countOvertakeLap;} set {countOvertakeLap = value;}}
	public int SpecOvertakeLap {get {return specOvertakeLap;} set {specOvertakeLap = value;}}
	public int GoalOvertakeLap {get {return goalOvertakeLap;} set {goalOvertakeLap = value;}}
	public int ProgressOvertakeLap {get {return progressOvertakeLap;} set {progressOvertakeLap = value;}}
	public int RewardOvertakeLap {get {return rewardOvertakeLap;} set {rewardOvertakeLap = value;}}
	
	public int SpecBeatTTBy {get {return specBeatTTBy;} set {specBeatTTBy = value;}}
	public int GoalBeatTTBy {get {return goalBeatTTBy;} set {goalBeatTTBy = value;}}
	public int ProgressBeatTTBy {get {return progressBeatTTBy;} set {progressBeatTTBy = value;}}
	public int RewardBeatTTBy {get {return rewardBeatTTBy;} set {rewardBeatTTBy = value;}}
	
	public int GoalWinGP_NB {get {return goalWinGP_NB;} set {goalWinGP_NB = value;}}
	public int ProgressWinGP_NB {get {return progressWinGP_NB;} set {progressWinGP_NB = value;}}
	public int RewardWinGP_NB {get {return rewardWinGP_NB;} set {rewardWinGP_NB = value;}}
	
	public int GoalPodiumGP_NB {get {return goalPodiumGP_NB;} set {goalPodiumGP_NB = value;}}
	public int ProgressPodiumGP_NB {get {return progressPodiumGP_NB;} set {progressPodiumGP_NB = value;}}
	public int RewardPodiumGP_NB {get {return rewardPodiumGP_NB;} set {rewardPodiumGP_NB = value;}}
	
	public int GoalBeatTimeTrial_NB {get {return goalBeatTimeTrial_NB;} set {goalBeatTimeTrial_NB = value;}}
	public int ProgressBeatTimeTrial_NB {get {return progressBeatTimeTrial_NB;} set {progressBeatTimeTrial_NB = value;}}
	public int RewardBeatTimeTrial_NB {get {return rewardBeatTimeTrial_NB;} set {rewardBeatTimeTrial_NB = value;}}
	
	public int GoalWinElimination_NB {get {return goalWinElimination_NB;} set {goalWinElimination_NB = value;}}
	public int ProgressWinElimination_NB {get {return progressWinElimination_NB;} set {progressWinElimination_NB = value;}}
	public int RewardWinElimination_NB {get {return rewardWinElimination_NB;} set {rewardWinElimination_NB = value;}}
	
	public int GoalWinMirror_NB {get {return goalWinMirror_NB;} set {goalWinMirror_NB = value;}}
	public int ProgressWinMirror_NB {get {return progressWinMirror_NB;} set {progressWinMirror_NB = value;}}
	public int RewardWinMirror_NB {get {return rewardWinMirror_NB;} set {rewardWinMirror_NB = value;}}
	
	public int GoalPodiumMirror_NB {get {return goalPodiumMirror_NB;} set {goalPodiumMirror_NB = value;}}
	public int ProgressPodiumMirror_NB {get {return progressPodiumMirror_NB;} set {progressPodiumMirror_NB = value;}}
	public int RewardPodiumMirror_NB {get {return rewardPodiumMirror_NB;} set {rewardPodiumMirror_NB = value;}}
	
	public int GoalWinH2H_NB {get {return goalWinH2H_NB;} set {goalWinH2H_NB = value;}}
	public int ProgressWinH2H_NB {get {return progressWinH2H_NB;} set {progressWinH2H_NB = value;}}
	public int RewardWinH2H_NB {get {return rewardWinH2H_NB;} set {rewardWinH2H_NB = value;}}
	
	public int GoalBeatCheckpoint_NB {get {return goalBeatCheckpoint_NB;} set {goalBeatCheckpoint_NB = value;}}
	public int ProgressBeatCheckpoint_NB {get {return progressBeatCheckpoint_NB;} set {progressBeatCheckpoint_NB = value;}}
	public int RewardBeatCheckpoint_NB {get {return rewardBeatCheckpoint_NB;} set {rewardBeatCheckpoint_NB = value;}}
	
	public int GoalBuyUpgrade {get {return goalBuyUpgrade;} set {goalBuyUpgrade = value;}}
	public int ProgressBuyUpgrade {get {return progressBuyUpgrade;} set {progressBuyUpgrade = value;}}
	public int RewardBuyUpgrade {get {return rewardBuyUpgrade;} set {rewardBuyUpgrade = value;}}
	
	public Type Goal1 {get {return goal1;} set {goal1 = value;}}
	public Type Goal2 {get {return goal2;} set {goal2 = value;}}
	public Type Goal3 {get {return goal3;} set {goal3 = value;}}
	
	public int GoalEndFixture {get {return goalEndFixture;} set {goalEndFixture = value;}}
	
	/// <summary>
	/// The same rule as the GoalFixturesLeft keys in Contextualise: zero when goalEndFixture is not
	/// positive.
	/// </summary>
	public int GoalFixturesLeft {get {return goalEndFixture > 0 ? goalEndFixture - eventsRaced : 0;}}
	public int GoalFixturesLeftNeg {get {return goalEndFixture > 0 ? eventsRaced - goalEndFixture : 0;}}
	
	/// <summary>
	/// Each Frac property repeats the matching Contextualise case: progress over target, capped at
	/// 1, and zero for a target that is not positive.
	/// </summary>
	public float FracWinGP {get {return goalWinGP > 0 ? Mathf.Min (1f, (float) progressWinGP / (float) goalWinGP) : 0f;}}
	public float FracPodiumGP {get {return goalPodiumGP > 0 ? Mathf.Min (1f, (float) progressPodiumGP / (float) goalPodiumGP) : 0f;}}
	public float FracBeatTimeTrial {get {return goalBeatTimeTrial > 0 ? Mathf.Min (1f, (float) progressBeatTimeTrial / (float) goalBeatTimeTrial) : 0f;}}
	public float FracWinElimination {get {return goalWinElimination > 0 ? Mathf.Min (1f, (float) progressWinElimination / (float) goalWinElimination) : 0f;}}
	public float FracWinMirror {get {return goalWinMirror > 0 ? Mathf.Min (1f, (float) progressWinMirror / (float) goalWinMirror) : 0f;}}
	public float FracPodiumMirror {get {return goalPodiumMirror > 0 ? Mathf.Min (1f, (float) progressPodiumMirror / (float) goalPodiumMirror) : 0f;}}
	public float FracWinH2H {get {return goalWinH2H > 0 ? Mathf.Min (1f, (float) progressWinH2H / (float) goalWinH2H) : 0f;}}
	public float FracBeatCheckpoint {get {return goalBeatCheckpoint > 0 ? Mathf.Min (1f, (float) progressBeatCheckpoint / (float) goalBeatCheckpoint) : 0f;}}
	public float FracWinTrophies {get {return goalWinTrophies > 0 ? Mathf.Min (1f, (float) progressWinTrophies / (float) goalWinTrophies) : 0f;}}
	public float FracBeatRival {get {return goalBeatRival > 0 ? Mathf.Min (1f, (float) progressBeatRival / (float) goalBeatRival) : 0f;}}
	public float FracCustomWing {get {return goalCustomWing > 0 ? Mathf.Min (1f, (float) progressCustomWing / (float) goalCustomWing) : 0f;}}
	public float FracWinWet {get {return goalWinWet > 0 ? Mathf.Min (1f, (float) progressWinWet / (float) goalWinWet) : 0f;}}
	public float FracBuyUpgrade {get {return goalBuyUpgrade > 0 ? Mathf.Min (1f, (float) progressBuyUpgrade / (float) goalBuyUpgrade) : 0f;}}
	public float FracOvertakeBoost {get {return goalOvertakeBoost > 0 ? Mathf.Min (1f, (float) progressOvertakeBoost / (float) goalOvertakeBoost) : 0f;}}
	public float FracWinNoCrash {get {return goalWinNoCrash > 0 ? Mathf.Min (1f, (float) progressWinNoCrash / (float) goalWinNoCrash) : 0f;}}
	public float FracWin1Stop {get {return goalWin1Stop > 0 ? Mathf.Min (1f, (float) progressWin1Stop / (float) goalWin1Stop) : 0f;}}
	public float FracWin2Stop {get {return goalWin2Stop > 0 ? Mathf.Min (1f, (float) progressWin2Stop / (float) goalWin2Stop) : 0f;}}
	public float FracOvertake {get {return goalOvertake > 0 ? Mathf.Min (1f, (float) progressOvertake / (float) goalOvertake) : 0f;}}
	public float FracOvertakeLap {get {return goalOvertakeLap > 0 ? Mathf.Min (1f, (float) progressOvertakeLap / (float) goalOvertakeLap) : 0f;}}
	public float FracBeatTTBy {get {return goalBeatTTBy > 0 ? Mathf.Min (1f, (float) progressBeatTTBy / (float) goalBeatTTBy) : 0f;}}
	public float FracWinGP_NB {get {return goalWinGP_NB > 0 ? Mathf.Min (1f, (float) progressWinGP_NB / (float) goalWinGP_NB) : 0f;}}
	public float FracPodiumGP_NB {get {return goalPodiumGP_NB > 0 ? Mathf.Min (1f, (float) progressPodiumGP_NB / (float) goalPodiumGP_NB) : 0f;}}
	public float FracBeatTimeTrial_NB {get {return goalBeatTimeTrial_NB > 0 ? Mathf.Min (1f, (float) progressBeatTimeTrial_NB / (float) goalBeatTimeTrial_NB) : 0f;}}
	public float FracWinElimination_NB {get {return goalWinElimination_NB > 0 ? Mathf.Min (1f, (float) progressWinElimination_NB / (float) goalWinElimination_NB) : 0f;}}
	public float FracWinMirror_NB {get {return goalWinMirror_NB > 0 ? Mathf.Min (1f, (float) progressWinMirror_NB / (float) goalWinMirror_NB) : 0f;}}
	public float FracPodiumMirror_NB {get {return goalPodiumMirror_NB > 0 ? Mathf.Min (1f, (float) progressPodiumMirror_NB / (float) goalPodiumMirror_NB) : 0f;}}
	public float FracWinH2H_NB {get {return goalWinH2H_NB > 0 ? Mathf.Min (1f, (float) progressWinH2H_NB / (float) goalWinH2H_NB) : 0f;}}
	public float FracBeatCheckpoint_NB {get {return goalBeatCheckpoint_NB > 0 ? Mathf.Min (1f, (float) progressBeatCheckpoint_NB / (float) goalBeatCheckpoint_NB) : 0f;}}
	
	// Goal kinds; the numbers index the goal card templates and localisation keys.
	public enum Type : int
	{
		/// <summary>
		/// None stays 0, so an empty slot sets only bit 0 in NotPursuing, and no TypeMask value
		/// uses that bit.
		/// </summary>
		None = 0,
		WinGP = 1,
		PodiumGP = 2,
		BeatTimeTrial = 3,
		WinElimination = 4,
		WinMirror = 5,
		PodiumMirror = 6,
		WinH2H = 7,
		BeatCheckpoint = 8,
		WinTrophies = 9,
		BeatRival = 10,
		CustomWing = 11,
		WinWet = 12,
		BuyUpgrade = 13,
		OvertakeBoost = 14,
		WinNoCrash = 15,
		Win1Stop = 16,
		Win2Stop = 17,
		Overtake = 18,
		OvertakeLap = 19,
		BeatTTBy = 20,
		WinGP_NB = 21,
		PodiumGP_NB = 22,
		BeatTimeTrial_NB = 23,
		WinElimination_NB = 24,
		WinMirror_NB = 25,
		PodiumMirror_NB = 26,
		WinH2H_NB = 27,
		BeatCheckpoint_NB = 28,
		/// <summary>
		/// Count must stay one above the highest kind. Randomise makes its candidates from 1 to
		/// Count − 1, so a kind numbered at or above Count would never be picked.
		/// </summary>
		Count = 29,
	}
	
	// One bit per goal kind, at the bit index of its Type value.
	public enum TypeMask : ulong
	{
		/// <summary>
		/// Each mask must use the same shift as its Type value, because NotPursuing builds its bits
		/// from Type values. CanPursueGoal ORs several masks together to form one exclusion list.
		/// </summary>
		WinGP = 1UL << 1,
		PodiumGP = 1UL << 2,
		BeatTimeTrial = 1UL << 3,
		WinElimination = 1UL << 4,
		WinMirror = 1UL << 5,
		PodiumMirror = 1UL << 6,
		WinH2H = 1UL << 7,
		BeatCheckpoint = 1UL << 8,
		WinTrophies = 1UL << 9,
		BeatRival = 1UL << 10,
		CustomWing = 1UL << 11,
		WinWet = 1UL << 12,
		BuyUpgrade = 1UL << 13,
		OvertakeBoost = 1UL << 14,
		WinNoCrash = 1UL << 15,
		Win1Stop = 1UL << 16,
		Win2Stop = 1UL << 17,
		Overtake = 1UL << 18,
		OvertakeLap = 1UL << 19,
		BeatTTBy = 1UL << 20,
		WinGP_NB = 1UL << 21,
		PodiumGP_NB = 1UL << 22,
		BeatTimeTrial_NB = 1UL << 23,
		WinElimination_NB = 1UL << 24,
		WinMirror_NB = 1UL << 25,
		PodiumMirror_NB = 1UL << 26,
		WinH2H_NB = 1UL << 27,
		BeatCheckpoint_NB = 1UL << 28,
	}
}
