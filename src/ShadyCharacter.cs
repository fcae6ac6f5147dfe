/*
 * Character context adding a league-based Offer key and no helmet; other keys fall through to
 * BaseCharacter.
 */
using System;
using UnityEngine;

[Serializable]
public class ShadyCharacter : BaseCharacter
{
	public override object Contextualise(string key)
	{
		switch (key)
		{
			case "Offer":
				{
					return Economy.ShadyOffer(TWK.LeagueNumber);
				}
			case "ShowHelmet":
				{
					return false;
				}
		}
		return base.Contextualise(key);
	}
}
