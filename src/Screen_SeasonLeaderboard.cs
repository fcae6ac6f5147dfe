/*
 * Shows up to ten teams ordered by their previous championship points, then animates each row to
 * its place under the current points. OnEnable fills the table rows in the previous order and
 * stores each team's row index in prevChampOrder. It then starts DelayedShuffle, which waits one
 * frame, re-reads the row positions, re-sorts the same list by current points and starts one
 * RepositionTeam per team. Each RepositionTeam finds its row through prevChampOrder, waits two
 * seconds, then slides the row while counting its position and points to the new values.
 * ResetSeason rebuilds the table by calling OnEnable again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Screen_SeasonLeaderboard : MonoBehaviour
{
	private void OnEnable()
	{
		if (this.canvas)
        {
			// Rebuilds the layout right away so the row positions read below are current.
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.canvas.transform as RectTransform);
		}

		TWK.ResultsType = "Points";
		GameObject gameObject = base.gameObject.FindInChildren("Table").FindInChildren("Content");
		List<TeamData> list = new List<TeamData>(TWK.RaceData.teamsInRace);
		// The list is cut to ten before it is sorted, so the rows show the first ten entries of
		// teamsInRace, ranked among themselves.
		while (list.Count > 10)
        {
			list.RemoveAt(list.Count - 1);
		}
		Vector3[] array = new Vector3[list.Count];
		GameObject[] array2 = new GameObject[list.Count];
		list.Sort(new Comparison<TeamData>(TeamData.ByPreviousChampionshipPoints));
		// Fills as many rows as there are both rows and teams. Extra rows keep their old contents,
		// and array entries past the row count stay null or zero.
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{

			if(i >= list.Count)
			{
				break;
            }
			GameObject gameObject2 = gameObject.transform.GetChild(i).gameObject;
			array2[i] = gameObject2;
			array[i] = gameObject2.transform.localPosition;
			TeamData teamData = list[i];
			// This index is later the only link from a team back to its row in array2 and to its
			// starting position.
			teamData.prevChampOrder = i;


			// The pink tab marks only the top row.
			gameObject2.GetImage("Img_Pink_Tab").enabled = (i == 0);

			if (teamData == TWK.PlayerTeamData)
			{
				gameObject2.GetImage("Img_Slot_Bg").color = this.playerSlotBackground;
				gameObject2.GetChildTextObject("Text_DRIVER").color = this.playerSlotText;
				gameObject2.GetChildTextObject("Points").color = this.playerSlotText;

				if (i == 0)
				{
					gameObject2.GetChildTextObject("Text_PodiumSlot_PosA").color = this.playerPosTextColFirst;
					gameObject2.GetChildTextObject("Text_PodiumSlot_PosB").color = this.playerPosTextColFirst;
				}
				else
				{
					gameObject2.GetChildTextObject("Text_PodiumSlot_PosA").color = this.playerPosTextColNotFirst;
					gameObject2.GetChildTextObject("Text_PodiumSlot_PosB").color = this.playerPosTextColNotFirst;
				}
				// Scaling to zero hides the relationship indicator on the player's own row without
				// deactivating it.
				gameObject2.FindInChildren("Relationship").transform.localScale = Vector3.zero;
			}
			
			else
			{
				gameObject2.GetImage("Img_Slot_Bg").color = this.nonPlayerSlotBackground;
				gameObject2.GetChildTextObject("Text_DRIVER").color = this.nonPlayerSlotText;
				gameObject2.GetChildTextObject("Points").color = this.nonPlayerSlotText;
				gameObject2.GetChildTextObject("Text_PodiumSlot_PosA").color = this.nonPlayerSlotText;
				gameObject2.GetChildTextObject("Text_PodiumSlot_PosB").color = this.nonPlayerSlotText;
				RelationshipFeed componentInChild = gameObject2.GetComponentInChild<RelationshipFeed>("Relationship");
				// Each row gets its own context key built from its index, for example LB0 for the
				// top row.
				componentInChild.content = new ContextQuery("Happiness", Context.Box("LB" + i, teamData.driver));
				componentInChild.Refresh();
			}

			GameObject gameObject3 = gameObject2.FindInChildren("IMG_TEAM");
			// Clears the previous logo first, so enabling the screen again does not stack logos.
			gameObject3.transform.DestroyChildren(0, int.MaxValue);
			UnityEngine.Object.Instantiate<GameObject>(teamData.logo, gameObject3.transform);

			gameObject2.SetChildText("Text_PodiumSlot_PosA", (i + 1).ToString());
			// For example, i = 0 shows "1" and Ordinal(1).
			gameObject2.SetChildText("Text_PodiumSlot_PosB", MyExtensions.Ordinal(i + 1));
			gameObject2.SetChildText("Points", teamData.prevChampionshipPoints.ToString());
			gameObject2.SetChildText("Text_DRIVER", teamData.driver["BoldName"] as string);
		}
		// The list, rows and positions are handed over so the coroutine can work out where each
		// team moves.
		base.StartCoroutine(this.DelayedShuffle(gameObject, list, array2, array));
	}

	private IEnumerator DelayedShuffle(GameObject tableContent, List<TeamData> teams, GameObject[] initialSlots, Vector3[] verticalPositions)
	{
		// Waits one frame so the layout settles before the positions are read again.
		yield return null;
		for (int j = 0; j < tableContent.transform.childCount; j++)
        {
			if (j >= teams.Count)
			{
				break;
			}
			verticalPositions[j] = initialSlots[j].transform.localPosition;
		}
		// Sorting in place changes the list order, but each team's prevChampOrder still points at
		// its original row in initialSlots.
		teams.Sort(new Comparison<TeamData>(TeamData.ByChampionshipPoints));
		for (int i = 0; i < tableContent.transform.childCount; i++)
		{
			if (i >= teams.Count)
			{
				break;
			}
			// The row comes from the old index and the target position from the new index i, so
			// rows move without being re-created.
			int num = teams[i].prevChampOrder;
			base.StartCoroutine(this.RepositionTeam(teams[i], initialSlots[num], verticalPositions, i));
		}
		yield break;
	}

	private IEnumerator RepositionTeam(TeamData team, GameObject slot, Vector3[] verticalPositions, int newOrder)
	{
		Debug.Log("Checking for movement: " + team.teamName + " " + team.prevChampOrder.ToString() + " " + newOrder.ToString());
		// The 1.5 and 0.5 offsets make the later int casts land on whole values. Old order 0 gives
		// 1.5, shown as 1, and new order 2 ends near 3.5, shown as 3.
		float oldChampPos = team.prevChampOrder + 1.5f;
		float newChampPos = newOrder + 1.5f;
		// Going from 10 to 20 points, halfway gives 15.5, which is shown as 15.
		float oldPoints = team.prevChampionshipPoints + 0.5f;
		float newPoints = team.championshipPoints + 0.5f;
		yield return new WaitForSeconds(2f);

		// A team losing first place loses the pink tab, and the player's position text switches to
		// the not-first colour.
		if (team.prevChampOrder == 0 && newOrder != 0)
        {
			slot.GetImage("Img_Pink_Tab").enabled = false;
			if(team == TWK.PlayerTeamData)
            {
				slot.GetChildTextObject("Text_PodiumSlot_PosA").color = this.playerPosTextColNotFirst;
				slot.GetChildTextObject("Text_PodiumSlot_PosB").color = this.playerPosTextColNotFirst;
			}
		}

		float xoffset = 0;
		// Later siblings draw over earlier ones, so a rising row passes over the others and a
		// falling row passes under them. A team that keeps its place gets no sideways offset and
		// only its numbers animate.
		if (team.prevChampOrder < newOrder)
		{
			xoffset = -200f;
			slot.transform.SetAsFirstSibling();
		}
		else if (team.prevChampOrder > newOrder)
		{
			slot.transform.SetAsLastSibling();
			xoffset = 200f;
		}
		Vector3 endPos = verticalPositions[newOrder];
		Vector3 startPos = slot.transform.localPosition;
		float lerpRate = 0f;
		float lerpValue = 0f;
		// lerpRate starts at 0 and eases toward 0.1, so the movement starts slowly. lerpValue
		// closes in on 1 by a frame-rate-scaled fraction each frame, and the loop stops at 0.99
		// before the final values are set.
		while (lerpValue < 0.99f)
		{
			lerpValue = Mathf.Lerp(lerpValue, 1f, lerpRate * Time.deltaTime * 60f);
			lerpRate = Mathf.Lerp(lerpRate, 0.1f, Time.deltaTime * 2f);
			Vector3 newPos = Vector3.Lerp(startPos, endPos, lerpValue);
			// The sideways bulge xoffset·v·(1−v) is zero at both ends and peaks at v = 0.5, giving
			// 200 × 0.25 = 50 units.
			newPos.x += xoffset * lerpValue * (1f - lerpValue);
			slot.transform.localPosition = newPos;
			int curChampPos = (int)Mathf.Lerp(oldChampPos, newChampPos, lerpValue);
			int curPoints = (int)Mathf.Lerp(oldPoints, newPoints, lerpValue);
			slot.SetChildText("Text_PodiumSlot_PosA", curChampPos.ToString());
			slot.SetChildText("Text_PodiumSlot_PosB", MyExtensions.Ordinal(curChampPos));
			slot.SetChildText("Points", curPoints.ToString());
			yield return null;
		}
		// Sets the exact final text and position, because the loop stops just short of 1.
		slot.SetChildText("Text_PodiumSlot_PosA", (newOrder + 1).ToString());
		slot.SetChildText("Text_PodiumSlot_PosB", MyExtensions.Ordinal(newOrder + 1));
		slot.SetChildText("Points", team.championshipPoints.ToString());
		slot.transform.localPosition = endPos;

		if (newOrder == 0)
		{
			slot.GetImage("Img_Pink_Tab").enabled = true;
			if (team == TWK.PlayerTeamData)
			{
				slot.GetChildTextObject("Text_PodiumSlot_PosA").color = this.playerPosTextColFirst;
				slot.GetChildTextObject("Text_PodiumSlot_PosB").color = this.playerPosTextColFirst;
			}
		}

		yield break;
	}

    /// <summary>
    /// Returns the same localized string whatever team is passed in.
    /// </summary>
    private string RelationshipDescription(TeamData td)
    {	
		return Locale.Get("[REL-3]");
    }

    public void ResetSeason()
	{
		TWK.RaceData.ResetSeason();
		// Rounds progress down to the start of the current season. For example, progress 23 with
		// length 10 becomes 20.
		CONT.Tier.seasonProgress -= CONT.Tier.seasonProgress % CONT.Tier.seasonLength;
		// Runs the full table fill again, which also starts a new shuffle animation.
		this.OnEnable();
	}

	public void NextStat()
    {
		// Toggles between the two known values. Any other value is left as it is.
		switch(TWK.ResultsType)
        {
			case "Points":
				TWK.ResultsType = "Relation";
				break;
			case "Relation":
				TWK.ResultsType = "Points";
				break;
        }
    }

	/// <summary>
	/// Makes the same two swaps as NextStat, so with only two values both directions give the same
	/// result.
	/// </summary>
	public void PrevStat()
    {
		switch (TWK.ResultsType)
		{
			case "Relation":
				TWK.ResultsType = "Points";
				break;
			case "Points":
				TWK.ResultsType = "Relation";
				break;
		}
	}
	/// <summary>
	/// Colours for the player's row and text, which change between first place and any other place,
	/// and for all other rows.
	/// </summary>
	public Color playerPosTextColNotFirst;
	public Color playerPosTextColFirst;
	public Color playerSlotBackground;
	public Color playerSlotText;
	public Color nonPlayerSlotBackground;
	public Color nonPlayerSlotText;
	public Canvas canvas;
}
