/*
 * Applies a car body shell, a pattern and two livery colours to this object through UpgradeTree.
 * They come either from the installed tier setup or from the feed's boxed context. The shell is
 * re-applied only when one of them, or the tier's sponsor tally, changes.
 */
using UnityEngine;

public class PlayerLiveryFeed : Feed
{
	public override void Refresh()
	{
		if (UpgradeTree.inst == null)
		{
			return;
		}
		if (CONT.Tier == null)
		{
			return;
		}
		// The tier's car colours are the defaults; the Preview pick has no case below, so it keeps
		// the last shell with these colours and a null context.
		Color color = CarColourTable.inst.liveryColours[CONT.Tier.carColA];
		Color color2 = CarColourTable.inst.liveryColours[CONT.Tier.carColB];
		Vector2Int vector2Int = this.currentBodyShell;
		IContext context = null;
		switch (this.shellPick)
		{
		case PlayerLiveryFeed.ShellPick.Installed:
			context = CONT.Tier;
			vector2Int.x = CONT.Tier.installedBodyShell;
			vector2Int.y = CONT.Tier.installedBodyShellPattern;
			// The Installed pick also repaints the driver suit texture from the tier's suit
			// colours.
			PlayerAttireTable.inst.SetDriverClothingColours(CarColourTable.inst.liveryColours[CONT.Tier.suitColA], CarColourTable.inst.liveryColours[CONT.Tier.suitColB], null);
			break;
		case PlayerLiveryFeed.ShellPick.Context:
			context = this.content.boxedContext.unboxed;
			vector2Int = (Vector2Int)this.content.boxedContext["BodyShell"];
			color = (Color)this.content.boxedContext["LiveryA"];
			color2 = (Color)this.content.boxedContext["LiveryB"];
			break;
		}
		// Including sponsorTally means a sponsor change re-applies the shell even when the shape
		// and colours match.
		if (vector2Int != this.currentBodyShell || color != this.currentColA || color2 != this.currentColB || this.sponsorTally != CONT.Tier.sponsorTally)
		{
			this.currentBodyShell = vector2Int;
			this.currentColA = color;
			this.currentColB = color2;
			this.sponsorTally = CONT.Tier.sponsorTally;
			UpgradeTree.inst.ApplyBodyShell(base.transform, vector2Int.y, vector2Int.x, color, color2, context);
		}
	}

	public PlayerLiveryFeed.ShellPick shellPick;

	private Vector2Int currentBodyShell = new Vector2Int(-1, -1);

	private Color currentColA = Color.black;

	private Color currentColB = Color.black;

	private int sponsorTally = -1;

	public enum ShellPick
	{
		Installed,
		Preview,
		Context
	}
}
